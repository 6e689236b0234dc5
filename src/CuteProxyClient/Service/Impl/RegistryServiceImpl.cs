/*
 * Keeps the user's username and password as values under the application's subkey of
 * HKEY_LOCAL_MACHINE. ReadRegisteredUser reads both values through ReadRegistryByKey and
 * GetRegistryValue, which opens the subkey fresh on each read and closes it again.
 * WriteRegisteredUser creates or opens the same subkey for writing.
 */
using System;
using Microsoft.Win32;
using CuteProxyClient.DTO;
using CuteProxyClient.Exceptions;

namespace CuteProxyClient.Service.Impl
{
    public class RegistryServiceImpl : IRegistryService
    {
        private readonly Common.Logging.ILog _logger;

        public RegistryServiceImpl()
	    {
            this._logger = Common.Logging.LogManager.GetLogger(GetType());
	    }

        /// <summary>
        /// The service's own RegistryKey enum, not Microsoft.Win32.RegistryKey, selects the value
        /// name; unknown enum values are logged and raise InvalidStateException.
        /// </summary>
        public String ReadRegistryByKey(RegistryKey key)
        {
            switch (key)
            {
                case RegistryKey.KEY_CUTEPROXY_USERNAME:
                    return GetRegistryValue("Username");
                case RegistryKey.KEY_CUTEPROXY_PASSWORD:
                    return GetRegistryValue("Password");
                default:
                    _logger.Warn("ReadRegistryByKey() read an unexpected key: " + key);
                    throw new InvalidStateException(String.Format("${0} is not an expect key", key));
            }
        }


        public void WriteRegisteredUser(UserInfo userInfo)
        {
            // CreateSubKey opens the key if it exists or creates it, writable either way; writing
            // under HKEY_LOCAL_MACHINE normally needs administrative rights.
            Microsoft.Win32.RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\DalveTro\CuteProxy");
            if(key == null) {
                _logger.Fatal(@"Create subkey Software\DalveTro\CuteProxy fails");
                throw new InvalidOperationException(@"Create subkey Software\DalveTro\CuteProxy fails");
            }

            key.SetValue("Username", userInfo.Username);
            key.SetValue("Password", userInfo.Password);
            key.Close();
            _logger.Debug("Write user information successfully to registry");
        }

        public UserInfo ReadRegisteredUser()
        {
            String username = ReadRegistryByKey(RegistryKey.KEY_CUTEPROXY_USERNAME);
            String password = ReadRegistryByKey(RegistryKey.KEY_CUTEPROXY_PASSWORD);

            // Example: on a first run the subkey is absent, both reads return null, and the user
            // is treated as unregistered. A username without a password is an inconsistent state
            // and throws.
            if (username == null)
            {
                _logger.Debug("Username key is empty.");
                return null;
            }
            if (password == null)
            {
                _logger.Warn("UserInformation in the registry is in an invalid state.");
                throw new InvalidStateException("User information is in an incorrect state");
            }
            return new UserInfo(username, password);
        }

        /// <summary>
        /// Returns null when either the subkey or the named value is missing; otherwise returns the
        /// stored value's string form.
        /// </summary>
        private String GetRegistryValue(String keyName)
        {
            Microsoft.Win32.RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\DalveTro\CuteProxy");
            if (key == null)
            {
                return null;
            }
            Object obj = key.GetValue(keyName);
            key.Close();
            if (obj == null)
            {
                return null;
            }
            return obj.ToString();
        }
    }
}
