/*
 * Adapts IProxyService.GetCodeenProxyList to a parameterless method that a ThreadStart can run.
 * The caller sets UserInfo, starts RetrieveProxyList on a thread, then reads ProxyList after the
 * thread ends.
 */
using System;
using System.Collections;
using CuteProxyClient.DTO;

namespace CuteProxyClient.Service.Impl.ThreadWrapper
{
    public class CodeenProxyServiceWrapper
    {
        /// <summary>
        /// Null until RetrieveProxyList has run.
        /// </summary>
        private ArrayList _proxyList;
        private UserInfo _userInfo;
        private IProxyService _proxyService;

        public CodeenProxyServiceWrapper(IProxyService proxyService)
        {
            this._proxyService = proxyService;
        }

        public UserInfo UserInfo
        {
            set
            {
                this._userInfo = value;
            }
        }

        public ArrayList ProxyList
        {
            get
            {
                return _proxyList;
            }
        }

        public void RetrieveProxyList()
        {
            if (this._userInfo == null)
            {
                throw new ApplicationException("_userInfo should be set before calling");
            }

            try
            {
                _proxyList = _proxyService.GetCodeenProxyList(_userInfo.Username, _userInfo.Password);
            }
            catch
            {
                // Any exception from the service becomes an empty list, so a finished call never
                // leaves ProxyList null.
                _proxyList = new ArrayList();
            }
        }
    }
}
