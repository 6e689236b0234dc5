/*
 * Asks a remote XML-RPC service whether a user's subscription is valid and maps the string code it
 * returns onto a UserValidationResult. Every failure leaves this method as an RPCException.
 */
using CookComputing.XmlRpc;
using CuteProxyClient.DTO;
using CuteProxyClient.Service.Exception;
using CuteProxyClient.Service.RPC;
using System;

namespace CuteProxyClient.Service.Impl
{
    public class UserServiceImpl : IUserService
    {
        public UserValidationResult ValidateRegisterUser(UserInfo user)
        {
            //User proxy to redirect to server
            IUserServiceRPC userServiceRpc = XmlRpcProxyGen.Create<IUserServiceRPC>();

            userServiceRpc.EnableCompression = true;

            try
            {
                // The call is synchronous, so it blocks until the server answers or the XML-RPC
                // proxy throws.
                string result = userServiceRpc.ValidateUserSubscription(user.Username, user.Password, "1");
                
                #region Check Error code and return result
               
                // Codes are compared as exact strings, so "0" maps to success, but " 0" or "00"
                // would fall through to the final else.
                if ("0".Equals(result)) {
                    return UserValidationResult.RESULT_SUCCESS;
                }

                else if ("801".Equals(result)) {
                    return UserValidationResult.RESULT_USER_NOT_REGISTER;
                }

                else if ("802".Equals(result)) {
                    return UserValidationResult.RESULT_USER_PASSWORD_NOT_MATCH;
                }

                else if ("803".Equals(result)) {
                    return UserValidationResult.RESULT_USER_NOT_ACTIVATED;
                }

                else if ("901".Equals(result)) {
                    return UserValidationResult.RESULT_NOT_SUBSCRIBE_SERVICE;
                }

                else if ("902".Equals(result)) {
                    return UserValidationResult.RESULT_SUBSCRIBED_SERVICE_EXPIRE;
                }

                else if ("1001".Equals(result)) {
                    return UserValidationResult.RESULT_SERVER_MYSQL_CANNOT_CONNECT;
                }

                else if ("1002".Equals(result)) {
                    return UserValidationResult.RESULT_SERVER_MYSQL_UNKNOWN_ERROR;
                }

                else {
                    // This throw sits inside the try, so the catch below wraps it again. An
                    // unknown code such as "804" therefore ends as an RPCException, with this
                    // ApplicationException as its inner exception.
                    throw new ApplicationException("Unexpected return value");
                }
                #endregion
            }
            catch (System.Exception ex)
            {
                
                // Callers such as UserServiceWrapper.validate only need to catch this one
                // exception type.
                throw new RPCException("RPCException occur", ex);
            }
        }
    }
}
