/*
 * Warning dialog saying the server cannot reach its database; OK answers DialogResult.OK.
 */
namespace CuteProxyClient.View.Impl.WarningView
{
    public class RPCServerMySQLErrorWarningView : BaseMessageView
    {
        public RPCServerMySQLErrorWarningView()
            : base("Server Error", "Warning",
                "The CuteProxy server cannot reach its database at the moment.\nPlease try again later.")
        {
        }
    }
}
