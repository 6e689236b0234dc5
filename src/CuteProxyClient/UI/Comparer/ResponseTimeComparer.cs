/*
 * Orders ProxyInfo objects by response time for a list sort in either direction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CuteProxyClient.DTO;
using System.Collections;

namespace CuteProxyClient.UI.Comparer
{
    class ResponseTimeComparer : IComparer
    {
        private SortOrder sortOrder;

        public ResponseTimeComparer(SortOrder sortOrder)
        {
            this.sortOrder = sortOrder;
        }


        public int Compare(object x, object y)
        {
            if (!(x is ProxyInfo) || !(y is ProxyInfo))
            {
                throw new ArgumentException("parameters should both be ProxyInfo");
            }

            ProxyInfo proxyInfoX = x as ProxyInfo;
            ProxyInfo proxyInfoY = y as ProxyInfo;

            // A null response time counts as 9999, so it sorts after shorter times when ascending.
            // For example, X=120 and Y=null give 120-9999=-9879, which places X first.
            int timeX = proxyInfoX.ResponseTime == null ? 9999 : (int) proxyInfoX.ResponseTime;
            int timeY = proxyInfoY.ResponseTime == null ? 9999 : (int) proxyInfoY.ResponseTime;

            // Any order other than Ascending, including SortOrder.None, sorts descending.
            if (this.sortOrder == SortOrder.Ascending)
            {
                return timeX - timeY;
            }
            else
            {
                return timeY - timeX;
            }
        }
    }
}
