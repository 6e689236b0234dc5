/*
 * Specialises the proxy record for proxies of the online kind, fixing its type to
 * ProxyType.ONLINE.
 */
namespace CuteProxyClient.DTO
{
    class OnlineProxyInfo : ProxyInfo
    {
        /**
         * constructor
         */
        public OnlineProxyInfo(string proxyAddress, 
            string proxyCountry, 
            string countryCode)
            : base(proxyAddress, proxyCountry, countryCode, ProxyType.ONLINE)
        {
        }
    }
}
