/*
 * Warning dialog about an expired subscription whose retry flag gives Retry (DialogResult.Retry)
 * and Cancel (DialogResult.Cancel) buttons.
 */
namespace CuteProxyClient.View.Impl.WarningView
{
    public class ServiceSubscriptionExpireWarningView : BaseMessageView, IServiceSubscriptionExpiredWarningView
    {
        public ServiceSubscriptionExpireWarningView()
            : base("Service Subscription Has Expired", "Warning",
                "Your subscription to the CuteProxy service has expired.\nPlease renew it, then click Retry.", true)
        {
        }
    }
}
