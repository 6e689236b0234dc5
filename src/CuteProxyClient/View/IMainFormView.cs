/*
 * Abstracts the main window behind one call that shows it.
 */
using System.Windows.Forms;

namespace CuteProxyClient.View
{
    public interface IMainFormView
    {
        void ShowView();
    }
}
