/*
 * Fetches proxy lists over XML-RPC and turns the returned XML into ProxyInfo objects. Each method
 * creates a new XML-RPC.NET client and calls the matching remote method with the credentials. It
 * then walks the /proxylist/proxy elements, reading the proxyaddress, country and countrycode
 * children, plus anonymity for HTTP. The HTTP method retries the call and reports failure as an
 * empty list with a warning dialog, while the Codeen and online methods make one attempt and wrap
 * any failure in RPCException. All parsing goes through CreateXmlReader.
 */
using System;
using System.Collections;
using CookComputing.XmlRpc;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using CuteProxyClient.Service.RPC;
using CuteProxyClient.DTO;
using Exception=System.Exception;
using System.Windows.Forms;
using CuteProxyClient.View.Impl.WarningView;
using CuteProxyClient.Service.Exception;
using Common.Logging;

namespace CuteProxyClient.Service.Impl
{
    public class ProxyServiceImpl : IProxyService
    {

        private readonly ILog _logger;

        public ProxyServiceImpl()
        {
            this._logger = LogManager.GetLogger(GetType());
        }

        /// <returns>Empty ArrayList is returned when the RPC service cannot be reached or when there's no proxy</returns>
        public ArrayList GetHttpProxyList(String email, String password)
        {
            // XmlRpcProxyGen builds the client at run time from the interface's attributes, which
            // supply the endpoint and the remote method names.
            IProxyServiceRPC proxy = XmlRpcProxyGen.Create<IProxyServiceRPC>();
            // Turns on the XML-RPC.NET client's compression option, so the server may send a
            // compressed response.
            proxy.EnableCompression = true;

            ArrayList proxyList = new ArrayList();

            String rpcResult = null;
            // Makes up to 5 attempts: any exception moves on to the next attempt, and the first
            // call that returns ends the loop. rpcResult therefore stays null only when all 5
            // attempts threw or the server returned null.
            for(int i = 0; i < 5; i++) {
                try
                {
                    rpcResult = proxy.GetHttpProxyXml(email, password);
                }
                catch (System.Exception)
                {
                    continue;
                }
                break;
            }

            // This failure does not throw: the warning dialog is modal, and callers receive an
            // empty list, just as when the server lists no proxies.
            if (rpcResult == null)
            {
                _logger.Warn("ProxyRPC service is down.");
                new ProxyRPCServiceIsDownWarningView().ShowDialog();
                return new ArrayList();
            }

            StringReader proxyXmlReader = new StringReader(rpcResult);
            XPathDocument doc = new XPathDocument(CreateXmlReader(proxyXmlReader));
            XPathNavigator nav = doc.CreateNavigator();

            XPathNodeIterator it = nav.Select("/proxylist/proxy");
            while (it.MoveNext())
            {
                XPathNavigator current = it.Current;
                // A proxy element missing any of these four children makes SelectSingleNode return
                // null and the .Value access throw; that exception leaves this method uncaught.
                HttpProxyInfo proxyInfo = new HttpProxyInfo(
                    current.SelectSingleNode("proxyaddress").Value,
                    current.SelectSingleNode("country").Value,
                    current.SelectSingleNode("countrycode").Value,
                    current.SelectSingleNode("anonymity").Value
                );
                proxyList.Add(proxyInfo);
            }
            proxyXmlReader.Dispose();
            return proxyList;
        }

        public ArrayList GetCodeenProxyList(String email, String password)
        {
            IProxyServiceRPC proxy = XmlRpcProxyGen.Create<IProxyServiceRPC>();
            proxy.EnableCompression = true;

            ArrayList proxyList = new ArrayList();


            // Everything in this block, including a null result or malformed XML, is caught below
            // and rethrown as RPCException with the original as the inner exception.
            try
            {
                String rpcResult = proxy.GetCodeenProxyXml(email, password);

                StringReader proxyXmlReader = new StringReader(rpcResult);
                XPathDocument doc = new XPathDocument(CreateXmlReader(proxyXmlReader));
                XPathNavigator nav = doc.CreateNavigator();

                XPathNodeIterator it = nav.Select("/proxylist/proxy");
                while (it.MoveNext())
                {
                    XPathNavigator current = it.Current;
                    CodeenProxyInfo proxyInfo = new CodeenProxyInfo(
                        current.SelectSingleNode("proxyaddress").Value,
                        current.SelectSingleNode("country").Value,
                        current.SelectSingleNode("countrycode").Value
                    );
                    proxyList.Add(proxyInfo);
                }
                proxyXmlReader.Dispose();

            }
            catch (System.Exception e)
            {
                throw new RPCException("RPC Exception occur", e);
            }
            return proxyList;
        }
        /// <summary>
        /// Follows the same flow as GetCodeenProxyList, but calls getOnlineProxyXml and builds
        /// OnlineProxyInfo entries.
        /// </summary>
        public ArrayList GetOnlineProxyList(String email, String password)
        {
            IProxyServiceRPC proxy = XmlRpcProxyGen.Create<IProxyServiceRPC>();
            proxy.EnableCompression = true;

            ArrayList proxyList = new ArrayList();


            try
            {
                String rpcResult = proxy.GetOnlineProxyXml(email, password);

                StringReader proxyXmlReader = new StringReader(rpcResult);
                XPathDocument doc = new XPathDocument(CreateXmlReader(proxyXmlReader));
                XPathNavigator nav = doc.CreateNavigator();

                XPathNodeIterator it = nav.Select("/proxylist/proxy");
                while (it.MoveNext())
                {
                    XPathNavigator current = it.Current;
                    OnlineProxyInfo proxyInfo = new OnlineProxyInfo(
                        current.SelectSingleNode("proxyaddress").Value,
                        current.SelectSingleNode("country").Value,
                        current.SelectSingleNode("countrycode").Value
                    );
                    proxyList.Add(proxyInfo);
                }
                proxyXmlReader.Dispose();

            }
            catch (System.Exception e)
            {
                throw new RPCException("RPC Exception occur", e);
            }
            return proxyList;
        }

        /// <summary>
        /// Reader settings for the server's XML: a DOCTYPE is skipped rather than processed, and
        /// with no XmlResolver no external entities or DTDs are fetched.
        /// </summary>
        private static XmlReader CreateXmlReader(TextReader textReader)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            return XmlReader.Create(textReader, settings);
        }
    }
}
