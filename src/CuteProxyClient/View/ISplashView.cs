/*
 * Abstracts a splash dialog with settable status text, Ok and Cancel operations, and modal
 * display.
 */
using System.Windows.Forms;

namespace CuteProxyClient.View
{
    public interface ISplashView
    {
        string StatusText { set; }

        void Ok();

        void Cancel();

        DialogResult ShowDialog();
    }
}
