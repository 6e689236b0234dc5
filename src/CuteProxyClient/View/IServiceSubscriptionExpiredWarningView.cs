/*
 * Abstracts a warning dialog whose only operation shows it and returns the result.
 */
using System.Windows.Forms;

namespace CuteProxyClient.View
{
    public interface IServiceSubscriptionExpiredWarningView
    {
        DialogResult ShowDialog();
    }
}
