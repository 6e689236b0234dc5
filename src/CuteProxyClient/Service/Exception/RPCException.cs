namespace CuteProxyClient.Service.Exception
{
    /// <summary>
    /// Signals that a call to a remote service failed; the cause is the inner exception.
    /// </summary>
    public class RPCException : System.ApplicationException
    {
        public RPCException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }
}
