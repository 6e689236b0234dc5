/*
 * Warning dialog saying the proxy list service is unreachable and the HTTP list is empty; OK
 * answers DialogResult.OK.
 */
namespace CuteProxyClient.View.Impl.WarningView
{
    public class ProxyRPCServiceIsDownWarningView : BaseMessageView
    {
        public ProxyRPCServiceIsDownWarningView()
            : base("Proxy Service Is Down", "Warning",
                "The proxy list service cannot be reached, so the HTTP list is empty.\nPlease try again later.")
        {
        }
    }
}
