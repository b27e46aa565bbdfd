using System;
using Taltezo.UI.Controls;
using System.Windows.Forms;
using Taltezo.Services.AppFramework.Events;

namespace Taltezo.UI.Forms
{
    /// <summary>
    /// This class is an implementation of the IComparer interface.
    /// </summary>
    class EventListViewSorter : ListViewSorter 
    {
        /// <summary>
        /// Creates a comparer that is used by the Sort method of EventListView.
        /// </summary>
        /// <param name="sortType">The type of sorting to be used.</param>
        /// <param name="sortOrder">The order of sorting.</param>
        /// <param name="subItemIndex">The index of the subitem to which sorting will be applied.</param>
        public EventListViewSorter(SortType sortType, SortOrder sortOrder, Int32 subItemIndex)
            : base(sortType, sortOrder, subItemIndex)
        {                                    
        }

        /// <summary>
        /// Implement the Compare method of the IComparer interface.
        /// </summary>
        /// <param name="x">The first item being compared.</param>
        /// <param name="y">The second item being compared.</param>
        /// <returns>An integer comparison value.</returns>
        protected override int Compare(ListViewItem x, ListViewItem y)
        {
            int compareResult = 0;

            if (this.CurrentSortType == SortType.DateTime)
            {
                // When both tags hold alarm entries, they are ordered by Key only in column 2, and
                // any other date column ranks them equal. If either tag is not an entry, the
                // comparison falls back to parsing the cell text.
                IAlarmEntry a = x.Tag as IAlarmEntry;
                IAlarmEntry b = y.Tag as IAlarmEntry;
                if (a != null && b != null)
                {
                    if (this.CurrentItemIndex == 2)
                    {
                        compareResult = a.Key.CompareTo(b.Key);
                    }
                }
                else
                {
                    compareResult = base.Compare(x, y);
                }
            }
            else
            {
                compareResult = base.Compare(x, y);
            }

            return compareResult;
        }
    }

    /// <summary>
    /// This class is an implementation of the IComparer interface.
    /// </summary>
    class EventHistoryListViewSorter : ListViewSorter
    {       
        /// <summary>
        /// Creates a comparer that is used by the Sort method of EventList.
        /// </summary>
        /// <param name="sortType">The type of sorting to be used.</param>
        /// <param name="sortOrder">The order of sorting.</param>
        /// <param name="subItemIndex">The index of the subitem to which sorting will be applied.</param>
        public EventHistoryListViewSorter(SortType sortType, SortOrder sortOrder, Int32 subItemIndex)
            : base(sortType, sortOrder, subItemIndex)
        { 
        }

        /// <summary>
        /// Implements the Compare method of the IComparer interface.
        /// </summary>
        /// <param name="x">The first item being compared.</param>
        /// <param name="y">The second item being compared.</param>
        /// <returns>An integer comparison value.</returns>
        protected override int Compare(ListViewItem x, ListViewItem y)
        {
            int compareResult = 0;

            if (this.CurrentSortType == SortType.DateTime)
            {
                // If either tag is missing, the comparison falls back to parsing the cell text.
                if (x.Tag == null || y.Tag == null)
                {
                    compareResult = base.Compare(x, y);
                }
                else
                {
                    // Non-null tags must be this KeyValuePair; a tag of any other type throws
                    // InvalidCastException when unboxed.
                    var a = (System.Collections.Generic.KeyValuePair<AlarmHistoryKey, IAlarmEntry>)x.Tag;
                    var b = (System.Collections.Generic.KeyValuePair<AlarmHistoryKey, IAlarmEntry>)y.Tag;
                    // In columns other than 2 and 5, tagged rows compare equal.
                    if (this.CurrentItemIndex == 2)
                    {
                        //TimeTag is used for sorting in the column "New"
                        compareResult = a.Key.TimeTag.CompareTo(b.Key.TimeTag);
                    }
                    else if (this.CurrentItemIndex == 5)
                    {
                        // Rows are ordered by acknowledge time only when both have one; otherwise
                        // they compare equal.
                        if (a.Value.AcknowledgedTime.HasValue && b.Value.AcknowledgedTime.HasValue)
                            compareResult = a.Value.AcknowledgedTime.Value.CompareTo(b.Value.AcknowledgedTime.Value);
                    }
                }
            }
            else
            {
                compareResult = base.Compare(x, y);
            }                
            return compareResult;
        }
    }

}
