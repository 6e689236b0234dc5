/*
 * Wraps one proxy-list fetch as a parameterless call. Set UserInfo, call RetrieveProxyList, then
 * read ProxyList; until the first retrieval, ProxyList is null.
 */
using System;
using System.Collections;
using CuteProxyClient.DTO;

namespace CuteProxyClient.Service.Impl.ThreadWrapper
{
    public class OnlineProxyServiceWrapper
    {
        private ArrayList _proxyList;
        private UserInfo _userInfo;
        private IProxyService _proxyService;

        public OnlineProxyServiceWrapper(IProxyService proxyService)
        {
            _proxyService = proxyService;
        }     

        public UserInfo UserInfo
        {
            set { _userInfo = value; }
        }

        public ArrayList ProxyList
        {
            get { return _proxyList; }
        }

        public void RetrieveProxyList()
        {
            if (_userInfo == null)
            {
                throw new ApplicationException("_userInfo should be set before calling");

            }
            try{
                _proxyList = _proxyService.GetOnlineProxyList(_userInfo.Username, _userInfo.Password);   
            }
            catch
            {
                // Any exception from the service is swallowed and leaves an empty list, so callers
                // cannot tell a failure from having no proxies.
                _proxyList = new ArrayList();
            }
        }
    }
}
