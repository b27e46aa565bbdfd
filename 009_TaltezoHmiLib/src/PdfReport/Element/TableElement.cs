/*
 * Lays out a table of header columns and rows inside a report paragraph and draws it on a PDF
 * canvas. All columns must be added before the first row, because each row creates one cell per
 * column when it is built. Render first spreads the column widths over the width left after the
 * margins, then draws the header strip, then stacks the rows downward by their own heights. Height
 * sums the same parts, so the space the owner reserves matches what Render draws.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using O2S.Components.PDF4NET;
using O2S.Components.PDF4NET.Graphics;

namespace Taltezo.HmiLib.PdfReport.Element
{
    public class TableElement : ParagraphElement, ITableOwner
    {
        private List<TableElementColumn> _columns;
        private List<TableElementRow> _rows;
        /// <summary>
        /// Height of the header strip, 20 until changed; used both for drawing the headers and for
        /// offsetting the first row.
        /// </summary>
        private float _columnHeight;

        public TableElement(Paragraph owner, int index)
            : base(owner, index)
        {
            _columns = new List<TableElementColumn>();
            _rows = new List<TableElementRow>();
            _columnHeight = 20;
            ShowColumnHeaders = true;
        }

        /// <summary>
        /// With margins 5 top and bottom, two 20-high rows and headers shown, the result is 10 + 40
        /// + 20 = 70; a table with no columns reports 0.
        /// </summary>
        public override float Height
        {
            get
            {
                if (_columns.Count > 0)
                {
                    float height = Margin.Top + Margin.Bottom;

                    foreach (TableElementRow elementRow in _rows)
                        height += elementRow.Height;

                    // Header height here uses ColumnHeight, the same offset Render applies to rows.
                    if (ShowColumnHeaders)
                        return ColumnHeight + height;
                    else
                        return height;
                }
                else
                    return 0;
            }
        }

        public bool ShowColumnHeaders { get; set; }

        public float ColumnHeight
        {
            get { return _columnHeight; }
            set { _columnHeight = value; }
        }

        /// <summary>
        /// Space offered to rows and cells: the owner paragraph's space minus this element's
        /// horizontal and vertical margins.
        /// </summary>
        public SizeF MaxSpace
        {
            get
            {
                SizeF availableSpace = OwnerParagraph.MaxSpace;
                return new SizeF(availableSpace.Width - Margin.Horizontal, availableSpace.Height - Margin.Vertical);
            }
        }

        /// <summary>
        /// An index past the end returns null; a negative index is passed to the list indexer,
        /// which throws.
        /// </summary>
        public TableElementColumn ColumnAtIndex(int index)
        {
            if (index < _columns.Count)
                return _columns[index];
            else
                return null;
        }

        public TableElementRow RowAtIndex(int index)
        {
            if (index < _rows.Count)
                return _rows[index];
            else
                return null;
        }

        /// <summary>
        /// New columns get a border pen in the default colour, a grey fill and Auto sizing.
        /// </summary>
        public void NewColumn(string columnHeader)
        {
            if (_rows.Count == 0)
            {
                var column = new TableElementColumn(this, columnHeader);
                column.BorderPen = new PDFPen(new PDFRgbColor(), 1);
                column.FillBrush = new PDFBrush(new PDFRgbColor(192, 192, 192));
                column.SizeMode = TableElementCellSizeMode.Auto;
                _columns.Add(column);
            }
            else
                throw new InvalidOperationException("Not possible to add columns after rows have been added");
        }

        /// <summary>
        /// The row receives the table's own column list and builds its cells from it immediately.
        /// </summary>
        public void NewRow()
        {
            if (_columns.Count > 0)
            {
                var row = new TableElementRow(this, _columns);
                _rows.Add(row);
            }
            else
                throw new InvalidOperationException("No columns have been added");
        }

        public override void Render(PDFCanvas canvas, RectangleF bounds)
        {
            // Find out what we have on width and divide in columns
            var tableOrigin = new PointF(bounds.X + Margin.Left, bounds.Y + Margin.Top);

            // Point where rows start
            var rowOrigin = ShowColumnHeaders ? new PointF(tableOrigin.X, tableOrigin.Y + ColumnHeight) : new PointF(tableOrigin.X, tableOrigin.Y);
            // Width left for columns once the left and right margins are taken off.
            var tableWidth = bounds.Width - Margin.Horizontal;

            // Get column width
            SizeColumns(tableWidth);

            // Draw column headers
            if (ShowColumnHeaders)
                DrawColumns(canvas, tableOrigin, tableWidth);

            // Draw table rows
            DrawRows(canvas, rowOrigin, tableWidth);
        }

        /// <summary>
        /// Auto columns get an equal share, other columns keep their preset Width, and the last
        /// column takes whatever is left; each width is capped at the width still unused. With
        /// width 300, three Auto columns give 100, 100, 100; if the first is fixed at 200, they
        /// become 200, 100 and 0.
        /// </summary>
        private void SizeColumns(float tableWidth)
        {
            if (_columns.Count > 0)
            {
                var columnWidth = tableWidth / _columns.Count;
                float availableWidth = tableWidth;
                float totalColumnWidth = 0;
                for (int columnIndex = 0; columnIndex < _columns.Count; columnIndex++)
                {
                    var col = _columns[columnIndex];

                    // The last column absorbs rounding and any shortfall, whatever its SizeMode.
                    if (columnIndex == _columns.Count - 1)
                        col.Width = tableWidth - totalColumnWidth;
                    else if (col.SizeMode == TableElementCellSizeMode.Auto)
                        col.Width = columnWidth;

                    // Capping keeps the running total from going past the table width.
                    if (col.Width > availableWidth)
                        col.Width = availableWidth;
                    totalColumnWidth += col.Width;
                    availableWidth -= col.Width;
                }
            }
        }

        private void DrawColumns(PDFCanvas canvas, PointF offsetFromTopLeft, float tableWidth)
        {
            if (_columns.Count > 0)
            {
                // Header cells share one strip of ColumnHeight and are placed left to right by
                // their sized widths.
                var position = new RectangleF(offsetFromTopLeft.X, offsetFromTopLeft.Y, 0, ColumnHeight);

                foreach (var col in _columns)
                {
                    position.Width = col.Width;
                    col.Render(canvas, position);
                    position.X += position.Width;
                }
            }
        }

        /// <summary>
        /// The offset is a struct copy, so moving it down by each row's Height does not affect the
        /// caller's point.
        /// </summary>
        private void DrawRows(PDFCanvas canvas, PointF offsetFromTopLeft, float tableWidth)
        {
            if (_rows.Count > 0)
            {
                foreach (var row in this._rows)
                {
                    row.Render(canvas, offsetFromTopLeft, tableWidth);
                    offsetFromTopLeft.Y += row.Height;
                }
            }
        }
    }
}
