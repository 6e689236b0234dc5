/*
 * Validates a UserInfo and reports the outcome as a UserValidationResult code.
 */
using CuteProxyClient.DTO;

namespace CuteProxyClient.Service
{
    public interface IUserService
    {
        UserValidationResult ValidateRegisterUser(UserInfo user);
    }
}
