using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Taltezo.UI.Controls;

namespace Taltezo.ClientConfiguration.Common.Control
{
    /// <summary>
    /// A column set with one heading shown above the headers of its columns.
    /// </summary>
    public class Group
    {
        private readonly DataGridView _grid;
        private readonly List<DataGridViewColumn> _columns = new List<DataGridViewColumn>();
        private string _heading = string.Empty;

        public Group(DataGridView grid)
        {
            _grid = grid;
        }

        public string Heading
        {
            get { return _heading; }
            set
            {
                _heading = value ?? string.Empty;
                _grid.Invalidate();
            }
        }

        public IList<DataGridViewColumn> Columns { get { return _columns; } }

        public void Add(DataGridViewColumn column)
        {
            _columns.Add(column);
            _grid.Invalidate();
        }
    }

    /// <summary>
    /// A data grid whose column header row is split in two: the upper half shows the heading of each
    /// group across its columns, the lower half the headers of the columns.
    /// </summary>
    public class GroupedDataGridView : CaldeviaDataGridView
    {
        private readonly List<Group> _groups = new List<Group>();

        public GroupedDataGridView()
        {
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            ColumnHeadersHeight = 2 * ColumnHeadersHeight;
        }

        public IList<Group> Groups { get { return _groups; } }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            if (e.RowIndex != -1 || e.ColumnIndex < 0 || GroupOf(Columns[e.ColumnIndex]) == null)
                return;
            // The column's own header takes the lower half of the header row.
            Rectangle lower = new Rectangle(e.CellBounds.X, e.CellBounds.Y + e.CellBounds.Height / 2, e.CellBounds.Width, e.CellBounds.Height - e.CellBounds.Height / 2);
            e.PaintBackground(e.CellBounds, false);
            TextRenderer.DrawText(e.Graphics, Columns[e.ColumnIndex].HeaderText, e.CellStyle.Font, lower, e.CellStyle.ForeColor,
                                  TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            e.Handled = true;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (Group group in _groups)
            {
                Rectangle span = Rectangle.Empty;
                foreach (DataGridViewColumn column in group.Columns)
                {
                    if (column.DataGridView != this || !column.Visible)
                        continue;
                    Rectangle cell = GetCellDisplayRectangle(column.Index, -1, true);
                    if (cell.Width > 0)
                        span = span.IsEmpty ? cell : Rectangle.Union(span, cell);
                }
                if (span.IsEmpty)
                    continue;
                Rectangle upper = new Rectangle(span.X, span.Y, span.Width - 1, span.Height / 2 - 1);
                using (Brush back = new SolidBrush(ColumnHeadersDefaultCellStyle.BackColor))
                    e.Graphics.FillRectangle(back, upper);
                using (Pen line = new Pen(GridColor))
                    e.Graphics.DrawLine(line, upper.Left, upper.Bottom, upper.Right, upper.Bottom);
                TextRenderer.DrawText(e.Graphics, group.Heading, ColumnHeadersDefaultCellStyle.Font ?? Font, upper,
                                      ColumnHeadersDefaultCellStyle.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        private Group GroupOf(DataGridViewColumn column)
        {
            foreach (Group group in _groups)
                if (group.Columns.Contains(column))
                    return group;
            return null;
        }
    }
}
