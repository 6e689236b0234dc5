/*
 * Orders two HttpProxyInfo objects by their ProxyAnonymity values, in a direction fixed at
 * construction, as a non-generic IComparer. Descending order swaps the operands to CompareTo
 * rather than negating the result.
 */
using System;

using System.Collections;

using CuteProxyClient.DTO;
using CuteProxyClient.UI;
using System.Windows.Forms;

namespace CuteProxy.UI.Comparer
{
    class ProxyAnonymityComparer : System.Collections.IComparer
    {

        private System.Windows.Forms.SortOrder sortOrder;
        
        public ProxyAnonymityComparer(System.Windows.Forms.SortOrder sortOrder)
        {
            this.sortOrder = sortOrder;
        }

        public int Compare(object x, object y)
        {
            // Both arguments must be HttpProxyInfo; a null or any other object throws
            // ArgumentException.
            if (!(x is CuteProxyClient.DTO.HttpProxyInfo) || !(y is CuteProxyClient.DTO.HttpProxyInfo))
            {
                throw new ArgumentException("parameters should both be ProxyInfo");
            }

            CuteProxyClient.DTO.HttpProxyInfo proxyx = x as CuteProxyClient.DTO.HttpProxyInfo;
            CuteProxyClient.DTO.HttpProxyInfo proxyy = y as CuteProxyClient.DTO.HttpProxyInfo;


            // Any order other than Ascending, including SortOrder.None, sorts descending.
            if (sortOrder == System.Windows.Forms.SortOrder.Ascending)
            {
                return proxyx.ProxyAnonymity.CompareTo(proxyy.ProxyAnonymity);
            }
            else
            {
                return proxyy.ProxyAnonymity.CompareTo(proxyx.ProxyAnonymity);
            }


        }
    }
}
