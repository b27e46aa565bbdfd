/*
 * Header cell of a table column: it shows one line of centred bold text and carries the width and
 * size mode that the table assigns when it lays out its columns.
 */
using System.Drawing;
using O2S.Components.PDF4NET;
using O2S.Components.PDF4NET.Graphics;
using O2S.Components.PDF4NET.Graphics.Fonts;

namespace Taltezo.HmiLib.PdfReport.Element
{
    public class TableElementColumn : TableElementCell
    {
        public const float COLUMN_HEIGHT = 20f;
        private TextElement _textElement;

        /// <summary>
        /// No column is passed to the base, so the base MaxSpace, which reads the column's width,
        /// cannot be used; the override below supplies its own.
        /// </summary>
        public TableElementColumn(IOwner owner, string headerText)
            : base(owner, null)
        {
            // Set up default alignment, font color and font
            // Override this class for specific behavior
            _textElement = Contents.AddNewTextElement();
            // Text fills the whole header cell with no inner margins, in bold Helvetica 12 in the
            // default colour.
            _textElement.TextAlign = PDFTextAlign.MiddleCenter;
            _textElement.Forecolour = new PDFRgbColor();
            _textElement.Font = new PDFFont(PDFFontFace.Helvetica, 12);
            _textElement.Font.Bold = true;
            _textElement.Margin.Top = 0;
            _textElement.Margin.Left = 0;
            _textElement.Margin.Bottom = 0;
            _textElement.Margin.Right = 0;
            _textElement.AddLine(headerText);
        }
        
       
        
        public override SizeF MaxSpace
        {
            // The height is fixed at COLUMN_HEIGHT here, even if the table's ColumnHeight is
            // changed.
            get { return new SizeF(Width, COLUMN_HEIGHT); }
        }

        public TableElementCellSizeMode SizeMode { get; set; }
        /// <summary>
        /// Set by the table's column sizing each time it renders; rows read it to place and size
        /// their cells.
        /// </summary>
        public float Width { get; set; }

        public PDFFont Font
        {
            // Forwards to the header text element, so changing it alters the header's font in
            // place.
            get { return _textElement.Font; } 
            set { _textElement.Font = value; }
        }
    }
}
