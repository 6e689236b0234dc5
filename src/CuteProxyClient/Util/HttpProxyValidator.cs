/*
 * Tests one HTTP proxy by fetching a fixed test page through it and writing the outcome back onto
 * the HttpProxyInfo it was given. Success needs GetResponse to finish within 5000 ms and a body
 * containing a marker string. On success the proxy is marked available, its elapsed time is
 * stored, and the form's usable-proxy counter is raised. Every other outcome, including any
 * exception, marks it unavailable.
 */
using System;
using System.Linq;
using CuteProxyClient.DTO;
using System.IO;
using System.Net;
using CuteProxyClient.UI;
using CuteProxyClient.Properties;

namespace CuteProxyClient.Util
{
    class HttpProxyValidator
    {

        private CheckProxyForm checkProxyForm;
        private HttpProxyInfo proxyInfo;

        public HttpProxyValidator(CheckProxyForm checkProxyForm, HttpProxyInfo proxyInfo)
        {
            this.checkProxyForm = checkProxyForm;
            this.proxyInfo = proxyInfo;
        }

        /*
         *    判断代理是否可用
         * 
         * 
         * */
        public void ValidateProxy()
        {

            // Cleared before any network work, so it stays false even when the attempt throws.
            proxyInfo.NeedValidation = false;

            try
            {
                HttpWebRequest RequestObj = (HttpWebRequest)WebRequest.Create("http://www.proxytesthost.example/proxytest.html");

                WebProxy proxy = new WebProxy();
                // A malformed address makes the Uri constructor throw, and the catch below turns
                // that into STATE_UNAVAILABLE.
                proxy.Address = new Uri(proxyInfo.ProxyAddress);
                RequestObj.Proxy = proxy;

                RequestObj.Timeout = 5000;

                // Any setting other than mozilla or ie, including an empty one, falls through to
                // the Opera string.
                string userAgentSetting = CuteProxyClient.Properties.Settings.Default.UserAgent;

                if (userAgentSetting == "mozilla")
                {
                    RequestObj.UserAgent = "Mozilla/5.0 (Windows; U; Windows NT 5.1; zh-CN; rv:1.9.0.10) Gecko/2009042316 Firefox/3.0.10 (.NET CLR 3.5.30729)";
                }
                else if (userAgentSetting == "ie")
                {
                    RequestObj.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.1; Windows XP)";
                }
                else
                {
                    RequestObj.UserAgent = "Opera/9.61 (Windows NT 5.1; U; en) Presto/2.1.1";
                }

                // Timing starts after setup and ends after the body is read and searched, so
                // ResponseTime includes download time; e.g. 120 ms to headers plus 30 ms of
                // reading stores 150.
                DateTime startTime = DateTime.Now;

                using (WebResponse Response = RequestObj.GetResponse())
                {


                    using (StreamReader ResponseReader = new StreamReader(Response.GetResponseStream()))
                    {
                        string ResponseText = ResponseReader.ReadToEnd();
                        if (ResponseText.Contains("pinkflorid"))
                        {
                            this.proxyInfo.ProxyState = ProxyState.STATE_AVAILABLE;


                            DateTime endTime = DateTime.Now;

                            this.proxyInfo.ResponseTime = (int)(endTime - startTime).TotalMilliseconds;


                            this.checkProxyForm.increaseUsableProxyCounter();

                        }
                        else
                        {
                            this.proxyInfo.ProxyState = ProxyState.STATE_UNAVAILABLE;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Failed for proxy: " + this.proxyInfo.ProxyAddress);
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
                this.proxyInfo.ProxyState = ProxyState.STATE_UNAVAILABLE;
            }
        }
    }
}
