using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Taltezo.Services.i18n;

namespace Taltezo.UI.Controls
{
    /// <summary>
    /// This class is an implementation of the IComparer interface.
    /// </summary>
    public class ListViewSorter : IComparer
    {
        /// <summary>
        /// Fixed at construction; changing column, type or order needs a new sorter.
        /// </summary>
        private readonly SortType sortType;
        private readonly SortOrder sortOrder;
        private readonly Int32 subItemIndex;

        /// <summary>
        /// Creates a comparer that is used by the Sort method.
        /// </summary>
        /// <param name="sortType">The type of sorting to be used.</param>
        /// <param name="sortOrder">The order of sorting.</param>
        /// <param name="subItemIndex">The index of the subitem to which sorting will be applied.</param>
        public ListViewSorter(SortType sortType, SortOrder sortOrder, Int32 subItemIndex)
        {
            this.sortType = sortType;
            this.sortOrder = sortOrder;
            this.subItemIndex = subItemIndex;
        }

        /// <summary>
        /// Gets the type of sorting to be used.
        /// </summary>
        protected SortType CurrentSortType
        {
            get { return this.sortType; }
        }

        /// <summary>
        /// Gets the order of sorting.
        /// </summary>
        protected SortOrder CurrentSortOrder
        {
            get { return this.sortOrder; }
        }

        /// <summary>
        /// Gets the index of the subitem to which sorting will be applied.
        /// </summary>
        protected int CurrentItemIndex
        {
            get { return this.subItemIndex; }
        }

        #region IComparer Members

        /// <summary>
        /// Implement the Compare method of the IComparer interface.
        /// </summary>
        /// <param name="x">The first item being compared.</param>
        /// <param name="y">The second item being compared.</param>
        /// <returns>An integer comparison value.</returns>
        public int Compare(Object x, Object y)
        {
            // Anything that is not a ListViewItem, null included, compares as equal.
            ListViewItem i1 = x as ListViewItem;
            ListViewItem i2 = y as ListViewItem;
            if (i1 == null || i2 == null)
            {
                return 0;
            }
            return Compare(i1, i2);
        }


        /// <summary>
        /// Implement the Compare method of the IComparer interface.
        /// </summary>
        /// <param name="x">The first item being compared.</param>
        /// <param name="y">The second item being compared.</param>
        /// <returns>An integer comparison value.</returns>
        protected virtual int Compare(ListViewItem x, ListViewItem y)
        {
            int compareResult = 0;

            // subItemIndex must exist on both items, otherwise SubItems throws
            // ArgumentOutOfRangeException.
            if (this.sortType == SortType.Numeric)
            {
                compareResult = ENFormat.StringToDouble(x.SubItems[this.subItemIndex].Text).CompareTo(ENFormat.StringToDouble(y.SubItems[this.subItemIndex].Text));
            }
            else if (this.sortType == SortType.DateTime)
            {
                // Convert.ToDateTime throws FormatException for text that does not parse in the
                // framework culture, which aborts the sort.
                DateTime dtX = Convert.ToDateTime(x.SubItems[this.subItemIndex].Text, ENFormat.FrameworkCulture);
                DateTime dtY = Convert.ToDateTime(y.SubItems[this.subItemIndex].Text, ENFormat.FrameworkCulture);

                compareResult = dtX.CompareTo(dtY);
            }
            else
            {
                // Culture-sensitive comparison using the current culture.
                compareResult = String.Compare(x.SubItems[this.subItemIndex].Text, y.SubItems[this.subItemIndex].Text);
            }

            // Descending only negates the result, so equal items stay equal.
            return this.CurrentSortOrder == SortOrder.Descending ? -1 * compareResult : compareResult;
        }

        #endregion
    }
}
