/*
 * Orders two ProxyInfo objects by their ProxyCountry values, in a direction fixed when the
 * comparer is built, as a non-generic IComparer. Descending order comes from swapping the operands
 * to CompareTo, not from negating the result.
 */
using System;
using System.Collections.Generic;

namespace CuteProxy.UI.Comparer
{
    class CountryComparer : System.Collections.IComparer
    {
        private System.Windows.Forms.SortOrder sortOrder;

        public CountryComparer(System.Windows.Forms.SortOrder sortOrder)
        {
            this.sortOrder = sortOrder;
        }

        public int Compare(object x, object y)
        {
            // A null or any non-ProxyInfo argument fails the is check and throws
            // ArgumentException.
            if (!(x is CuteProxyClient.DTO.ProxyInfo) || !(y is CuteProxyClient.DTO.ProxyInfo))
            {
                throw new ArgumentException("parameters should both be ProxyInfo");

            }

            CuteProxyClient.DTO.ProxyInfo proxyx = x as CuteProxyClient.DTO.ProxyInfo;
            CuteProxyClient.DTO.ProxyInfo proxyy = y as CuteProxyClient.DTO.ProxyInfo;

            // Any order other than Ascending, including SortOrder.None, takes the descending
            // branch.
            if (sortOrder == System.Windows.Forms.SortOrder.Ascending)
            {
                return proxyx.ProxyCountry.CompareTo(proxyy.ProxyCountry);
            }
            else
            {
                return proxyy.ProxyCountry.CompareTo(proxyx.ProxyCountry);
            }

        }
    }
}
