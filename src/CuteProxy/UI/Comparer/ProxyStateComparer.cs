/*
 * Orders ProxyInfo objects by ProxyState for any sort that takes an IComparer, in a direction
 * fixed when the comparer is built.
 */
using CuteProxyClient.DTO;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

namespace CuteProxy.UI.Comparer
{
    class ProxyStateComparer : IComparer
    {       
        private SortOrder sortOrder;
        
        public ProxyStateComparer(SortOrder sortOrder)
        {
            this.sortOrder = sortOrder;
        }

        public int Compare(Object x, Object y)
        {
            // A null also fails the is test, so a null entry throws rather than sorting first.
            if(!(x is ProxyInfo) || !(y is ProxyInfo))
            {
                throw new ArgumentException("parameters should both be ProxyInfo");
            }

            ProxyInfo proxyInfoX = x as ProxyInfo;
            ProxyInfo proxyInfoY = y as ProxyInfo;

            if (sortOrder == SortOrder.Ascending)
            {
                return proxyInfoX.ProxyState.CompareTo(proxyInfoY.ProxyState);
            }
            else
            {
                // Swapping the operands reverses the order, and SortOrder.None also lands here.
                return proxyInfoY.ProxyState.CompareTo(proxyInfoX.ProxyState);
            }
        }
    }
}
