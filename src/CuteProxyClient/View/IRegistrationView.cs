/*
 * Abstracts a modal registration window that callers show and whose result they set.
 */
using System.Windows.Forms;

namespace CuteProxyClient.View
{
    public interface IRegistrationView
    {
        DialogResult ShowView();

        DialogResult DialogResult { set; }
    }
}
