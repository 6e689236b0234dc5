/*
 * Lets GetHttpProxyList run on a worker thread: UserInfo is set first, RetrieveProxyList runs as
 * the thread body, and ProxyList holds the result afterwards.
 */
using System;
using System.Collections;
using CuteProxyClient.DTO;
using CuteProxyClient.Service;

namespace CuteProxyClient.Service.Impl.ThreadWrapper
{
    public class HttpProxyServiceWrapper
    {

        private ArrayList _proxyList;
        private UserInfo _userInfo;
        private IProxyService _proxyService;

        public HttpProxyServiceWrapper(IProxyService proxyService)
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
            // This check runs on the worker thread, so the exception is thrown there, not in the
            // code that set up the wrapper.
            if(this._userInfo == null) {
                throw new ApplicationException("_userInfo should be set before calling");
            }

            try
            {
                _proxyList = _proxyService.GetHttpProxyList(_userInfo.Username, _userInfo.Password);
            }
            catch
            {
                // Catches failures such as unparsable XML; an unreachable server already comes
                // back from the service as an empty list.
                _proxyList = new ArrayList();
            }
        }
    }
}
