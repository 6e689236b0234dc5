namespace CuteProxyClient.View.Impl.WarningView
{
    public class RPCExceptionWarningView : BaseMessageView
    {
        public RPCExceptionWarningView()
            : base("Cannot Reach The Server", "Warning",
                "The CuteProxy server cannot be reached, so CuteProxy will close.\nPlease check your network connection and start it again.")
        {
        }
    }
}
