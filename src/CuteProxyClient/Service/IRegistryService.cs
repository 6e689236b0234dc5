/*
 * Stores and reads the user's saved credentials; ReadRegisteredUser gives null when none are
 * stored.
 */
using System;
using CuteProxyClient.DTO;

namespace CuteProxyClient.Service
{
    public interface IRegistryService
    {
        String ReadRegistryByKey(RegistryKey key);
        void WriteRegisteredUser(UserInfo userInfo);
        UserInfo ReadRegisteredUser();
    }
}
