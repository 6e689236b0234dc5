/*
 * Abstracts a modal first-run window that callers show and whose result they set.
 */
using System.Windows.Forms;

namespace CuteProxyClient.View
{
    public interface IFirstRunView
    {
        DialogResult ShowView();

        DialogResult DialogResult { set; }
    }
}
