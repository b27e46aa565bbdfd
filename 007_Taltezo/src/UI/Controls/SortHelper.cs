/*
 * Holds a column index and the sort direction applied to it.
 */
using System.Windows.Forms;

namespace Taltezo.UI.Controls
{
    public class SortHelper
    {
        public SortOrder Order { get; set; }
        public int Column { get; set; }
    }
}
