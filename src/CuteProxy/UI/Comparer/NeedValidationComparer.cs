/*
 * Sorts ProxyInfo items by their NeedValidation value for an IComparer-based sort, such as a
 * Windows Forms list sort, in a direction fixed at construction.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using CuteProxyClient.DTO;

namespace CuteProxy.UI.Comparer
{
    class NeedValidationComparer: IComparer
    {
        private SortOrder sortOrder; //保存记录此时正在按哪个排序方向进行排序

        public NeedValidationComparer(SortOrder sortOrder)
        {
            this.sortOrder = sortOrder;
        }

        public int Compare(Object x, Object y)
        {
            // A null or non-ProxyInfo argument throws ArgumentException instead of being ordered.
            if (!(x is ProxyInfo) || !(y is ProxyInfo))
            {
                throw new ArgumentException("parameters should both be ProxyInfo");
            }
            ProxyInfo left = x as ProxyInfo;
            ProxyInfo right = y as ProxyInfo;

            if (sortOrder == SortOrder.Ascending)
            {
                return left.NeedValidation.CompareTo(right.NeedValidation);
            }
            else
            {
                // Any order other than Ascending, including SortOrder.None, ends up here; swapping
                // the operands reverses the order.
                return right.NeedValidation.CompareTo(left.NeedValidation);
            }
        }
    }
}
