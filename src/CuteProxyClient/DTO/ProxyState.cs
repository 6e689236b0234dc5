/*
 * The result of checking a proxy; OnlineProxyValidator sets AVAILABLE or UNAVAILABLE.
 */
namespace CuteProxyClient.DTO
{
    public enum ProxyState
    {
        STATE_UNKNOWN,
        STATE_AVAILABLE,
        STATE_UNAVAILABLE
    }
}
