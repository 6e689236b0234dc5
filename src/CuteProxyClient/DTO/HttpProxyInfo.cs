/*
 * Describes an HTTP proxy entry. The base ProxyInfo gets the address, country, country code and
 * ProxyType.HTTP. This class turns the server's anonymity text into a ProxyAnonymity value and
 * back into display text.
 */
namespace CuteProxyClient.DTO
{
    using System;

    class HttpProxyInfo :
        ProxyInfo
    {
        /// <summary>
        /// default(ProxyAnonymity) is ANONYMOUS, the enum's first member.
        /// </summary>
        protected ProxyAnonymity anonymity = default(ProxyAnonymity);

        public ProxyAnonymity ProxyAnonymity
        {
            get { return anonymity; }
            set { anonymity = value; }
        }

        public String ProxyAnonymityString
        {
            get
            {
                switch (anonymity)
                {
                    case ProxyAnonymity.ANONYMOUS: return "Anonymous";
                    case ProxyAnonymity.TRANSPARENT: return "Transparent";
                    case ProxyAnonymity.HIGHLY_ANONYMOUS: return "Highly Anonymous";
                }
                // Reached only for a value outside the three declared members.
                return "";
            }
        }


        public HttpProxyInfo(String proxyAddress, String proxyCountry, String countryCode, String anonymityString)
            : base(proxyAddress, proxyCountry, countryCode, ProxyType.HTTP)
        {
            // Matching is exact and case-sensitive, so any other text, including "Highly
            // Anonymous" or null, becomes HIGHLY_ANONYMOUS.
            if (anonymityString == "Transparent")
            {
                this.anonymity = ProxyAnonymity.TRANSPARENT;
            }
            else if (anonymityString == "Anonymous")
            {
                this.anonymity = ProxyAnonymity.ANONYMOUS;
            }
            else
            {
                this.anonymity = ProxyAnonymity.HIGHLY_ANONYMOUS;
            }
        }
    }
}
