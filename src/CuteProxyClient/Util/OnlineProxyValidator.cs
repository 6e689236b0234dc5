/*
 * Checks one proxy by requesting its address directly, then records the outcome in the ProxyInfo
 * and on the CheckProxyForm.
 */
using System;
using CuteProxyClient.DTO;
using System.Net;

namespace CuteProxyClient.Util
{
    class OnlineProxyValidator
    {
        private UI.CheckProxyForm checkProxyForm;
        private ProxyInfo proxyInfo;

        public OnlineProxyValidator(UI.CheckProxyForm checkProxyForm, ProxyInfo proxyInfo)
        {
            this.checkProxyForm = checkProxyForm;
            this.proxyInfo = proxyInfo;
        }

        public void ValidateProxy()
        {
            // Cleared before the request, so it stays false whether the check succeeds or fails.
            this.proxyInfo.NeedValidation = false;

            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(this.proxyInfo.ProxyAddress);
                // The response is only needed to prove the request completed, so it is disposed at
                // once; an error status makes GetResponse throw WebException.
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {

                }
                checkProxyForm.increaseUsableProxyCounter();
                this.proxyInfo.ProxyState = ProxyState.STATE_AVAILABLE;
            }
            catch (Exception e)
            {
                Console.WriteLine("Failed for proxy: "+this.proxyInfo.ProxyAddress);
                Console.WriteLine(e.Message);
                this.proxyInfo.ProxyState = ProxyState.STATE_UNAVAILABLE;
            }
        }
    }
}
