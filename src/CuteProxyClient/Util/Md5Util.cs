/*
 * Returns the MD5 digest of a string's UTF-8 bytes as 32 lowercase hex characters. Each byte is
 * formatted as two uppercase digits, and the whole string is then lowercased.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace CuteProxyClient.Util
{
    public class Md5Util
    {

        public static string CalculateMd5(string originalString)
        {
            string hashString = "";
   
            MD5 md5 = MD5.Create();
            byte[] hash = md5.ComputeHash(UTF8Encoding.UTF8.GetBytes(originalString));

            for (int i = 0; i < hash.Length; i++)
            {
                hashString += hash[i].ToString("X2");
            }

            return hashString.ToLower();
        }

    }

}
