using System;
using System.Windows.Forms;
using Taltezo.Services.AppFramework.Events;

namespace Taltezo.UI.Forms
{
    /// <summary>
    /// A ListViewItem displayed in the AlarmBrowser. 
    /// </summary>
    class HistoryListViewItem : ListViewItem
    {
        /// <summary>
        /// Creates an instance with items.
        /// </summary>
        /// <param name="items"></param>
        public HistoryListViewItem(String[] items) : base(items)
        {
        }

        /// <summary>
        /// Set and read by the list's owner; the item itself never changes it.
        /// </summary>
        public bool Updated { get; set; }
    }
}
