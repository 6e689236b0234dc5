/*
 * Warning dialog saying the server is unreachable and the program closes; OK answers
 * DialogResult.OK.
 */
namespace CuteProxyClient.View.Impl.WarningView
{
    public class RPCExceptionWarningView : BaseMessageView
    {
        public RPCExceptionWarningView()
            : base("Cannot Reach The Server", "Warning",
                "The CuteProxy server cannot be reached, so CuteProxy closes.\nPlease check your network connection, then start again.")
        {
        }
    }
}
