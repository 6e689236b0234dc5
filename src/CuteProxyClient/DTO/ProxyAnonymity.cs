/*
 * The anonymity levels an HTTP proxy entry can have; HttpProxyInfo maps server text onto them.
 */
namespace CuteProxyClient.DTO
{
    public enum ProxyAnonymity
    {
        ANONYMOUS,
        HIGHLY_ANONYMOUS,
        TRANSPARENT
    }
}
