/*
 * Selects which stored credential ReadRegistryByKey returns; this enum is unrelated to
 * Microsoft.Win32.RegistryKey.
 */
namespace CuteProxyClient.Service
{
    public enum RegistryKey
    {
        KEY_CUTEPROXY_USERNAME,
        KEY_CUTEPROXY_PASSWORD
    }
}
