/*
 * A ProxyInfo whose type is always ProxyType.CODEEN; the other three constructor values pass
 * straight through to the base.
 */
using System;
using CuteProxyClient.DTO;

namespace CuteProxyClient.DTO
{
    class CodeenProxyInfo : ProxyInfo
    {

        public CodeenProxyInfo(string proxyAddress, string proxyCountry, String countryCode)
            : base(proxyAddress, proxyCountry, countryCode, ProxyType.CODEEN) { }

    }
}
