/*
 * An ApplicationException that carries only a reason string as its message.
 */
using System;

namespace CuteProxyClient.Exceptions
{
    public class InvalidStateException : ApplicationException
    {
        public InvalidStateException(String reason)
            : base(reason)
        {
        }

    }
}
