/*
 * Orders ProxyInfo objects by their ProxyAddress values for Windows Forms sorting, with the stored
 * SortOrder choosing the direction.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using CuteProxyClient.DTO;

namespace CuteProxy.UI.Comparer
{
    class ProxyAddressComparer : IComparer
    {
        private SortOrder sortOrder;

        public ProxyAddressComparer(SortOrder sortOrder)
        {
            this.sortOrder = sortOrder;
        }

        #region IComparer 成员

        public int Compare(object x, object y)
        {
            // A null or non-ProxyInfo argument on either side throws rather than being ordered.
            if (!(x is ProxyInfo) || !(y is ProxyInfo))
            {
                throw new ArgumentException("parameters should both be ProxyInfo");
            }

            ProxyInfo first = x as ProxyInfo;
            ProxyInfo second = y as ProxyInfo;
            // Any order other than Ascending, SortOrder.None included, sorts descending by
            // swapping the operands.
            if (sortOrder == SortOrder.Ascending)
            {
                return first.ProxyAddress.CompareTo(second.ProxyAddress);
            }
            else
            {
                return second.ProxyAddress.CompareTo(first.ProxyAddress);
            }
        }

        #endregion
    }
}
