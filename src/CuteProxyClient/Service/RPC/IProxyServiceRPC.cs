/*
 * Describes the remote XML-RPC service: the interface attribute gives the endpoint and each method
 * attribute gives the remote method name. Every method takes the credentials and returns a proxy
 * list as an XML string.
 */
using System;
using CookComputing.XmlRpc;

namespace CuteProxyClient.Service.RPC
{
    [XmlRpcUrl("http://proxylist.example/rpc/ProxyServiceRPC.php")]
    public interface IProxyServiceRPC : IXmlRpcProxy
    {

        [XmlRpcMethod("getHttpProxyXml")]
        string GetHttpProxyXml(String email, String password);

        [XmlRpcMethod("getCodeenProxyXml")]
        string GetCodeenProxyXml(String email, String password);

        [XmlRpcMethod("getOnlineProxyXml")]
        string GetOnlineProxyXml(String email, String password);

    }
}
