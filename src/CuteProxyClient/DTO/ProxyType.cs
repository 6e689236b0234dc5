/*
 * The kind of list a proxy entry came from; HttpProxyInfo passes HTTP to its base.
 */
namespace CuteProxyClient.DTO
{
    public enum ProxyType
    {
        HTTP,
        ONLINE,
        CODEEN
    }
}
