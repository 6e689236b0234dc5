// Stand-in for XML-RPC.NET (CookComputing.XmlRpc): only the members that CuteProxyClient calls.
// The generated proxy posts an XML-RPC methodCall with string parameters and returns the string
// that the methodResponse holds.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using Castle.DynamicProxy;

namespace CookComputing.XmlRpc
{
    public interface IXmlRpcProxy
    {
        bool EnableCompression { get; set; }
    }

    [AttributeUsage(AttributeTargets.Interface)]
    public class XmlRpcUrlAttribute : Attribute
    {
        public XmlRpcUrlAttribute(string uri)
        {
            Uri = uri;
        }

        public string Uri { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class XmlRpcMethodAttribute : Attribute
    {
        public XmlRpcMethodAttribute(string method)
        {
            Method = method;
        }

        public string Method { get; private set; }
    }

    public static class XmlRpcProxyGen
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        /// <summary>
        /// A proxy that calls the XmlRpcUrl of T, by the default web proxy.
        /// </summary>
        public static T Create<T>()
        {
            XmlRpcUrlAttribute url = (XmlRpcUrlAttribute)Attribute.GetCustomAttribute(typeof(T), typeof(XmlRpcUrlAttribute));
            return (T)Generator.CreateInterfaceProxyWithoutTarget(typeof(T), new XmlRpcInterceptor(url.Uri));
        }

        private class XmlRpcInterceptor : IInterceptor
        {
            private readonly string _url;
            private bool _enableCompression;

            public XmlRpcInterceptor(string url)
            {
                _url = url;
            }

            public void Intercept(IInvocation invocation)
            {
                if (invocation.Method.Name == "set_EnableCompression")
                {
                    _enableCompression = (bool)invocation.Arguments[0];
                }
                else if (invocation.Method.Name == "get_EnableCompression")
                {
                    invocation.ReturnValue = _enableCompression;
                }
                else
                {
                    XmlRpcMethodAttribute method = (XmlRpcMethodAttribute)Attribute.GetCustomAttribute(invocation.Method, typeof(XmlRpcMethodAttribute));
                    invocation.ReturnValue = Call(method.Method, invocation.Arguments);
                }
            }

            /// <summary>
            /// Throws WebException when the server cannot be reached or answers an HTTP error, and
            /// an Exception with the fault string when it answers a fault.
            /// </summary>
            private string Call(string methodName, object[] parameters)
            {
                MemoryStream body = new MemoryStream();
                using (XmlWriter writer = XmlWriter.Create(body, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                {
                    writer.WriteStartElement("methodCall");
                    writer.WriteElementString("methodName", methodName);
                    writer.WriteStartElement("params");
                    foreach (object parameter in parameters)
                    {
                        writer.WriteStartElement("param");
                        writer.WriteStartElement("value");
                        // Every parameter is cast to string and written as an XML-RPC string, so a
                        // non-string argument throws InvalidCastException here. XML-RPC.NET
                        // instead also serializes ints, booleans, structs and arrays.
                        writer.WriteElementString("string", (string)parameter);
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_url);
                request.Method = "POST";
                request.ContentType = "text/xml";
                if (_enableCompression)
                {
                    request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                }
                byte[] bytes = body.ToArray();
                request.ContentLength = bytes.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(bytes, 0, bytes.Length);
                }

                XmlDocument response = new XmlDocument();
                using (WebResponse webResponse = request.GetResponse())
                {
                    response.Load(webResponse.GetResponseStream());
                }
                XmlNode fault = response.SelectSingleNode("/methodResponse/fault//member[name='faultString']/value");
                if (fault != null)
                {
                    // A fault raises a plain Exception here, whereas XML-RPC.NET throws
                    // XmlRpcFaultException carrying the fault code and string.
                    throw new Exception("XML-RPC fault: " + fault.InnerText);
                }
                // Only the text of the first response value is returned, unlike XML-RPC.NET, which
                // converts the response to the method's declared return type.
                return response.SelectSingleNode("/methodResponse/params/param/value").InnerText;
            }
        }
    }
}
