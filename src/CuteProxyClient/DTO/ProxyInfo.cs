/*
 * Holds what the client knows about one proxy server: its address, type, country and country code,
 * fixed at construction, plus a state, a validation flag and a response time that other code
 * updates later. The constructor starts every record in the unknown state, with no validation
 * requested and no response time. Two read-only properties turn stored values into images for
 * display, one by country code and one by state, and both fall back to an unknown image from the
 * resources. ToString gives a one-line text form for debugging.
 */
using System.Drawing;

namespace CuteProxyClient.DTO
{
    /// <summary>
    /// Base record that subclasses such as OnlineProxyInfo extend, each passing its own ProxyType
    /// to the constructor.
    /// </summary>
    public class ProxyInfo
    {
        /// <summary>
        /// The identifying fields below are set only in the constructor and exposed through
        /// read-only properties, so they stay fixed for the record's lifetime unless a subclass
        /// writes them, since they are protected.
        /// </summary>
        protected string proxyAddress;
        protected ProxyType proxyType;
        protected string proxyCountry;
        protected string proxyCountryCode;

        protected ProxyState proxyState;
        /// <summary>
        /// Unlike the other fields this one is private, so subclasses reach it only through the
        /// NeedValidation property; it starts false.
        /// </summary>
        private bool needValidation;

        /// <summary>
        /// Nullable so that a record whose time has never been set can be told apart from one set
        /// to zero; the constructor leaves it null.
        /// </summary>
        protected int? responseTime;

        /**
         * getter
         */
        public string ProxyAddress
        {
            get { return proxyAddress; }
        }

        /**
         * getter
         */
        public ProxyType ProxyType
        {
            get { return proxyType; }
        }

        /**
         * getter
         */
        public string ProxyCountry
        {
            get { return proxyCountry; }
        }

        /**
         * getter
         */
        public Image ProxyCountryFlag
        {
            get
            {
                // Maps the stored two-letter code to a flag image by exact, case-sensitive match,
                // so "br" or " BR" falls to the default branch; a null code also reaches the
                // default, because a C# string switch with no null case sends null there. Example:
                // "DE" returns Resources.de.
                switch (proxyCountryCode)
                {
                    case "BR":
                        return CuteProxyClient.Properties.Resources.br;
                    case "CN":
                        return CuteProxyClient.Properties.Resources.cn;
                    case "TW":
                        return CuteProxyClient.Properties.Resources.tw;
                    case "VN":
                        return CuteProxyClient.Properties.Resources.vn;
                    case "CA":
                        return CuteProxyClient.Properties.Resources.ca;
                    case "ID":
                        return CuteProxyClient.Properties.Resources.id;
                    case "US":
                        return CuteProxyClient.Properties.Resources.us;
                    case "GB":
                        return CuteProxyClient.Properties.Resources.gb;
                    case "UA":
                        return CuteProxyClient.Properties.Resources.ua;
                    case "PL":
                        return CuteProxyClient.Properties.Resources.pl;
                    case "TH":
                        return CuteProxyClient.Properties.Resources.th;
                    case "TN":
                        return CuteProxyClient.Properties.Resources.tn;
                    case "FR":
                        return CuteProxyClient.Properties.Resources.fr;
                    case "AT":
                        return CuteProxyClient.Properties.Resources.at;
                    case "KR":
                        return CuteProxyClient.Properties.Resources.kr;
                    case "RU":
                        return CuteProxyClient.Properties.Resources.ru;
                    case "LV":
                        return CuteProxyClient.Properties.Resources.lv;
                    case "DO":
                        // The resource names for DO and IN carry a leading underscore because do
                        // and in are C# keywords and cannot be used bare as property names.
                        return CuteProxyClient.Properties.Resources._do;
                    case "JP":
                        return CuteProxyClient.Properties.Resources.jp;
                    case "AM":
                        return CuteProxyClient.Properties.Resources.am;
                    case "DK":
                        return CuteProxyClient.Properties.Resources.dk;
                    case "SA":
                        return CuteProxyClient.Properties.Resources.sa;
                    case "IT":
                        return CuteProxyClient.Properties.Resources.it;
                    case "IN":
                        return CuteProxyClient.Properties.Resources._in;
                    case "IL":
                        return CuteProxyClient.Properties.Resources.il;
                    case "CO":
                        return CuteProxyClient.Properties.Resources.co;
                    case "SE":
                        return CuteProxyClient.Properties.Resources.se;
                    case "RO":
                        return CuteProxyClient.Properties.Resources.ro;
                    case "TR":
                        return CuteProxyClient.Properties.Resources.tr;
                    case "MX":
                        return CuteProxyClient.Properties.Resources.mx;
                    case "AR":
                        return CuteProxyClient.Properties.Resources.ar;
                    case "GU":
                        return CuteProxyClient.Properties.Resources.gu;
                    case "MY":
                        return CuteProxyClient.Properties.Resources.my;
                    case "DE":
                        return CuteProxyClient.Properties.Resources.de;
                    case "NL":
                        return CuteProxyClient.Properties.Resources.nl;
                    case "PH":
                        return CuteProxyClient.Properties.Resources.ph;
                    case "NP":
                        return CuteProxyClient.Properties.Resources.np;
                    case "MO":
                        return CuteProxyClient.Properties.Resources.mo;
                    case "CH":
                        return CuteProxyClient.Properties.Resources.ch;
                    case "PT":
                        return CuteProxyClient.Properties.Resources.pt;
                    case "MA":
                        return CuteProxyClient.Properties.Resources.ma;
                    case "LU":
                        return CuteProxyClient.Properties.Resources.lu;
                    case "SY":
                        return CuteProxyClient.Properties.Resources.sy;
                    case "FI":
                        return CuteProxyClient.Properties.Resources.fi;
                    case "MD":
                        return CuteProxyClient.Properties.Resources.md;
                    case "TD":
                        return CuteProxyClient.Properties.Resources.td;
                    case "ES":
                        return CuteProxyClient.Properties.Resources.es;
                    case "ZA":
                        return CuteProxyClient.Properties.Resources.za;
                    case "NO":
                        return CuteProxyClient.Properties.Resources.no;
                    case "AP":
                        // AP returns the same unknownflag image as the default branch, so this
                        // case and the EU case below give the same result as if they were absent.
                        return CuteProxyClient.Properties.Resources.unknownflag;
                    case "MQ":
                        return CuteProxyClient.Properties.Resources.mq;
                    case "BO":
                        return CuteProxyClient.Properties.Resources.bo;
                    case "NZ":
                        return CuteProxyClient.Properties.Resources.nz;
                    case "HU":
                        return CuteProxyClient.Properties.Resources.hu;
                    case "PY":
                        return CuteProxyClient.Properties.Resources.py;
                    case "EU":
                        return CuteProxyClient.Properties.Resources.unknownflag;
                    case "SG":
                        return CuteProxyClient.Properties.Resources.sg;
                    case "QA":
                        return CuteProxyClient.Properties.Resources.qa;
                    case "BG":
                        return CuteProxyClient.Properties.Resources.bg;
                    case "UY":
                        return CuteProxyClient.Properties.Resources.uy;
                    case "HK":
                        return CuteProxyClient.Properties.Resources.hk;
                    case "PK":
                        return CuteProxyClient.Properties.Resources.pk;
                    case "CR":
                        return CuteProxyClient.Properties.Resources.cr;
                    case "SV":
                        return CuteProxyClient.Properties.Resources.sv;
                    case "AU":
                        return CuteProxyClient.Properties.Resources.au;
                    case "SI":
                        return CuteProxyClient.Properties.Resources.si;
                    case "AO":
                        return CuteProxyClient.Properties.Resources.ao;
                    case "BD":
                        return CuteProxyClient.Properties.Resources.bd;
                    case "CZ":
                        return CuteProxyClient.Properties.Resources.cz;
                    // Any code without a matching case, including null and an empty string, gets
                    // the unknownflag placeholder image.
                    default:
                        return CuteProxyClient.Properties.Resources.unknownflag;
                }
            }
        }

        /**
         * getter and setter
         */
        public ProxyState ProxyState
        {
            // Readable and writable so that outside code can record the outcome of checking the
            // proxy; ProxyStateFlag reads this value on every call, so a change shows up in the
            // next image request.
            get { return proxyState; }
            set { proxyState = value; }
        }

        /**
         * getter and setter
         */
        public bool NeedValidation
        {
            // Setting this only stores the flag; nothing in this class acts on it.
            get { return needValidation; }
            set { needValidation = value; }
        }

        /**
         * getter
         */
        public Image ProxyStateFlag
        {
            get 
            { 
                // Picks the state image on every read rather than caching it, so the image always
                // matches the current proxyState.
                switch(proxyState)
                {
                    case ProxyState.STATE_AVAILABLE:
                        return CuteProxyClient.Properties.Resources.STATE_AVAILABLE;
                    case ProxyState.STATE_UNAVAILABLE:
                        return CuteProxyClient.Properties.Resources.STATE_UNAVAILABLE;
                    default:
                        // STATE_UNKNOWN and any other enum value not listed above share the
                        // unknown image, which is also what a freshly constructed record shows.
                        return CuteProxyClient.Properties.Resources.STATE_UNKNOWN;
                }
            }
        }

        /**
         * getter and setter
         */
        public int? ResponseTime
        {
            // Null means no time has been stored yet; assigning null again clears a stored time.
            get { return responseTime; }
            set { responseTime = value; }
        }

        /**
         * constructor
         */
        public ProxyInfo(
            string proxyAddress, 
            string proxyCountry, 
            string countryCode, 
            ProxyType proxyType)
        {
            // Values are stored as given, with no null or format checks, so a null country code is
            // kept and later yields the unknown flag.
            this.proxyAddress = proxyAddress;
            this.proxyType = proxyType;
            this.proxyCountry = proxyCountry;
            this.proxyCountryCode = countryCode;

            // Every new record begins in the unknown state with no validation requested, whichever
            // subclass creates it; responseTime is not assigned and so stays null.
            this.proxyState = ProxyState.STATE_UNKNOWN;
            this.needValidation = false;
        }

        /**
         * override the default function to print the ProxyInfo
         * for debug purposes.
         */
        public override string ToString()
        {
            // Includes only the address, type and country name, leaving out the country code,
            // state, validation flag and response time. The type prints through the enum's own
            // ToString, which gives its member name, such as ONLINE.
            return "[ProxyInfo]: " + 
                "ProxyAddress: " + ProxyAddress + 
                "; ProxyType: " + ProxyType + 
                "; ProxyCountry: " + ProxyCountry;
        }
    }
}
