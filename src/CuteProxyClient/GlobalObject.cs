/*
 * Holds shared client state: a UserInfo, three separate proxy lists and the interface IP to work
 * on. Each is a plain read/write property with no checks. Nothing here sets them, so they stay
 * null until a caller assigns them.
 */
using System.Collections;
using CuteProxyClient.DTO;

namespace CuteProxyClient
{
    public class GlobalObject
    {
        public UserInfo UserInfo { get; set; }
        /// <summary>
        /// These ArrayLists are untyped, so readers must cast each element. The getters return the
        /// stored list itself, so changes made through one caller show up for every holder of this
        /// object.
        /// </summary>
        private ArrayList _httpProxyList;
        private ArrayList _codeenProxyList;
        private ArrayList _onlineProxyList;
        private string _interfaceIP;             //用于工作的界面IP
        
        #region Property
        public ArrayList HttpProxyList
        {
            get
            {
                return this._httpProxyList;
            }
            set
            {
                this._httpProxyList = value;
            }
        }

        public ArrayList CodeenProxyList
        {
            get
            {
                return this._codeenProxyList;
            }
            set
            {
                this._codeenProxyList = value;
            }
        }

        public ArrayList OnlineProxyList
        {
            get
            {
                return this._onlineProxyList;
            }
            set
            {
                this._onlineProxyList = value;
            }
        }

        public string InterfaceIP
        {
            get
            {
                return this._interfaceIP;
            }
            set
            {
                this._interfaceIP = value;
            }
        }

        #endregion
    }
}
