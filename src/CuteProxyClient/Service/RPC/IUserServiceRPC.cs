/*
 * Declares an XML-RPC contract; the XML-RPC.NET library builds a proxy that sends each call to the
 * attribute's URL.
 */
using CookComputing.XmlRpc;

namespace CuteProxyClient.Service.RPC
{
    [XmlRpcUrl("http://proxyservice.example/rpc/UserServiceRPC.php")]
    public interface IUserServiceRPC : IXmlRpcProxy
    {
        [XmlRpcMethod("validateUserSubscription")]
        string ValidateUserSubscription(string email, string md5Password, string serviceId);
    }
}
