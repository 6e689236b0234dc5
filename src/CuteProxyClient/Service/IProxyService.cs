/*
 * Fetches the three proxy lists for an account; callers pass the stored username as the email
 * argument.
 */
using System;
using System.Collections;

namespace CuteProxyClient.Service
{
    public interface IProxyService
    {
        ArrayList GetHttpProxyList(String email, String password);
        ArrayList GetCodeenProxyList(String email, String password);
        ArrayList GetOnlineProxyList(String email, String password);
    }
}
