/*
 * Tests one proxy with a bare TCP connect and close to its host and port, then stores the outcome
 * on the shared ProxyInfo. It counts each success on the form and clears NeedValidation whether or
 * not the connection works.
 */
using CuteProxy.UI;
using CuteProxyClient.DTO;
using CuteProxyClient.UI;
using System;
using System.Net.Sockets;

namespace CuteProxy.Util
{
    class CodeenProxyValidator
    {
        private CheckProxyForm checkProxyForm;     

        private ProxyInfo proxyInfo;

        public CodeenProxyValidator(CheckProxyForm checkProxyForm, ProxyInfo proxyInfo)
        {
            this.checkProxyForm = checkProxyForm;
            this.proxyInfo = proxyInfo;
        }

        public void ValidateProxy()
        {
            string proxyAddress = proxyInfo.ProxyAddress;

            Console.WriteLine(proxyAddress.Substring(7));
            // Drops the first seven characters. An address shorter than that throws here, outside
            // the try, which leaves ProxyInfo untouched.
            proxyAddress = proxyAddress.Substring(7);

            string[] arrayStr = proxyAddress.Split(':');
            DateTime startTime = DateTime.Now;

            System.Net.Sockets.TcpClient tcpClient = new System.Net.Sockets.TcpClient();         
            try
            {
                // A missing colon or a port that is not a number also throws here, so the proxy is
                // marked unavailable.
                tcpClient.Connect(arrayStr[0], int.Parse(arrayStr[1]));
                tcpClient.Close();
                DateTime endTime = DateTime.Now;
                // The time covers both connect and close: a start at 0 ms and a close that ends at
                // 120 ms stores 120.
                proxyInfo.ResponseTime = (int)(endTime - startTime).TotalMilliseconds;
                Console.WriteLine("Successfully");
                proxyInfo.ProxyState = ProxyState.STATE_AVAILABLE;
                checkProxyForm.increaseUsableProxyCounter();
            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message);
                tcpClient.Close();
                proxyInfo.ProxyState = ProxyState.STATE_UNAVAILABLE;                
            }

            proxyInfo.NeedValidation = false;
        }
    }
}
