/*
 * Draws one table cell as a rectangle with a border and fill, and holds a Paragraph for its
 * contents, padded by 3 on every side. The cell acts as the owner of that paragraph, so the
 * paragraph's available space comes from the cell.
 */
using System.Drawing;
using O2S.Components.PDF4NET;
using O2S.Components.PDF4NET.Graphics;

namespace Taltezo.HmiLib.PdfReport.Element
{
    public class TableElementCell : IOwner
    {
        private Paragraph _contents;
        private IOwner _owner;
        private TableElementColumn _column;

        public TableElementCell(IOwner owner, TableElementColumn column)
        {
            _owner = owner;
            _column = column;

            _contents = new Paragraph(this, -1);
            _contents.Margin.Top = 3;
            _contents.Margin.Left = 3;
            _contents.Margin.Bottom = 3;
            _contents.Margin.Right = 3;
        }
             
        /// <summary>
        /// Width follows the cell's column as it was last sized, and height is whatever the cell's
        /// owner allows.
        /// </summary>
        public virtual SizeF MaxSpace
        {
            get { return new SizeF(_column.Width, _owner.MaxSpace.Height); }
        }

        public PDFPen BorderPen { get; set; }
        public PDFBrush FillBrush { get; set; }
        
        public Paragraph Contents
        {
            get { return _contents; }
        }

        /// <summary>
        /// The rectangle is drawn before the contents so that the text sits on top of the fill.
        /// </summary>
        public virtual void Render(PDFCanvas canvas, RectangleF bounds)
        {
            canvas.DrawRectangle(BorderPen, FillBrush, bounds);
            _contents.Render(canvas, bounds);
        }
    }
}
