/*
 * Represents one table row holding one cell per column and draws those cells side by side at a
 * given offset. The row keeps a reference to the table's column list and reads each column's
 * current Width when it renders, so it follows the table's most recent sizing.
 */
using System.Collections.Generic;
using System.Drawing;
using O2S.Components.PDF4NET;
using O2S.Components.PDF4NET.Graphics;

namespace Taltezo.HmiLib.PdfReport.Element
{
    public class TableElementRow : IOwner
    {
        private const float ROW_HEIGHT = 20f;
        private List<TableElementColumn> _columns;
        private List<TableElementCell> _cells;
        private IOwner _owner;
        /// <summary>
        /// Every row starts 20 high; the table adds each row's Height both for its own height and
        /// for the row offsets.
        /// </summary>
        private float _rowHeight = ROW_HEIGHT;

        /// <summary>
        /// One cell is created per column at construction with a black border and white fill; the
        /// cell count is fixed from then on.
        /// </summary>
        public TableElementRow(IOwner owner, List<TableElementColumn> columns)
        {
            _owner = owner;
            _cells = new List<TableElementCell>(columns.Count);
            // Stored as a reference, not a copy, so the row sees the same list the table sizes.
            _columns = columns;

            foreach (var column in columns)
            {
                var cell = new TableElementCell(this, column);
                cell.BorderPen = new PDFPen(new PDFRgbColor(Color.Black), 1);
                cell.FillBrush = new PDFBrush(new PDFRgbColor(Color.White));
                _cells.Add(cell);
            }
        }

        public SizeF MaxSpace
        {
            // Children get the owner's full width but only this row's height.
            get { return new SizeF(_owner.MaxSpace.Width, Height); }
        }

        public float Height
        {
            get { return _rowHeight; }
            set { _rowHeight = value; }
        }

        public TableElementCell this[int index]
        {
            get
            {
                // An index past the end returns null instead of throwing.
                if (index < _cells.Count)
                    return _cells[index];
                else
                    return null;
            }
        }

        public void Render(PDFCanvas canvas, PointF offset, float tableWidth)
        {
            if (_cells.Count > 0)
            {
                // The starting width of tableWidth divided by the cell count is replaced by each
                // column's own width before anything is drawn.
                var rowBounds = new RectangleF(offset.X, offset.Y, tableWidth / _cells.Count, _rowHeight);

                for (var columnIndex = 0; columnIndex < _columns.Count; columnIndex++)
                {
                    var column = _columns[columnIndex];
                    var cell = _cells[columnIndex];

                    rowBounds.Width = column.Width;
                    cell.Render(canvas, rowBounds);
                    // Each cell starts where the previous column ended, so the widths from the
                    // table's column sizing decide the horizontal layout.
                    rowBounds.X += rowBounds.Width;
                }
            }
        }
    }
}
