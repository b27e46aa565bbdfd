/*
 * Lays out a block of text lines in a PDF report paragraph. Each stored item is either fixed text
 * or a callback whose text is fetched anew whenever the element is measured, rendered or turned
 * into a string. Height wraps every item at word borders to MaxSize.Width through AdjustLine,
 * CutLines and CutLine, then multiplies the line count by LineHeight. Render instead joins the
 * items with line breaks and hands them to the canvas as one clipped text box.
 */
using System;
using System.Collections.Generic;
using System.Text;
using O2S.Components.PDF4NET.Graphics;
using System.Drawing;


using O2S.Components.PDF4NET.Graphics.Shapes;
using O2S.Components.PDF4NET.Graphics.Fonts;
using System.Text.RegularExpressions;
using System.Windows.Forms.VisualStyles;


namespace Taltezo.HmiLib.PdfReport.Element
{
    public class TextElement : ParagraphElement
    {
        private PDFFont _font;
        private List<TextItem> _lines;
        private PDFTextAlign _textAlign;

        /// <summary>
        /// Holds either literal text or an AutoFill callback; when the callback is set, ToString
        /// ignores Text and returns the callback's result.
        /// </summary>
        private struct TextItem
        {
            private string _text;
            private AutoFillDelegate _autoFill;

            public TextItem(string text, AutoFillDelegate autoFill)
            {
                _text = text;
                _autoFill = autoFill;
            }

            public string Text { get { return _text; } }
            public AutoFillDelegate AutoFill { get { return _autoFill; } }

            public override string ToString()
            {
                if (AutoFill == null)
                {
                    return Text;
                }
                return AutoFill();
            }
        }

        public TextElement(Paragraph owner, int index)
            : base(owner, index)
        {
            _font = new PDFFont(PDFFontFace.Helvetica, 12);
            _lines = new List<TextItem>();
            _textAlign = PDFTextAlign.TopLeft;
        }

        public PDFFont Font
        {
            get { return _font; }
            set { _font = value; }
        }

        /// <summary>
        /// Counts wrapped lines over all items and adds the vertical margin, and each item adds at
        /// least one line. Example: two items wrapping to 1 and 2 lines at size 12, with zero
        /// leading and zero margin, give 3 × 15.9996 ≈ 48.
        /// </summary>
        public override float Height
        {
            get
            {
                int lineCount = 0;
                foreach (TextItem item in _lines)
                {
                    ICollection<String> lines = AdjustLine(item.ToString(), MaxSize.Width);
                    lineCount += lines.Count;
                }

                return (lineCount * Convert.ToSingle(LineHeight)) + Margin.Vertical;
            }
        }

        /// <summary>
        /// The getter collapses all nine text alignments to left, center or right. The setter
        /// always picks the Top variant, so assigning Right replaces BottomRight with TopRight.
        /// </summary>
        public override HorizontalAlign Align
        {
            get 
            {
                switch (TextAlign)
                {
                    case PDFTextAlign.BaseLeft:
                    case PDFTextAlign.BottomLeft:
                    case PDFTextAlign.TopLeft:
                        return HorizontalAlign.Left;
                    case PDFTextAlign.BaseCenter:
                    case PDFTextAlign.BottomCenter:
                    case PDFTextAlign.TopCenter:
                        return HorizontalAlign.Center;
                    case PDFTextAlign.BaseRight:
                    case PDFTextAlign.BottomRight:
                    case PDFTextAlign.TopRight:
                        return HorizontalAlign.Right;
                }
                return HorizontalAlign.Left;
            }
            set 
            {
                switch (value)
                {
                    case HorizontalAlign.Center:
                        TextAlign = PDFTextAlign.TopCenter;
                        break;
                    case HorizontalAlign.Left:
                        TextAlign = PDFTextAlign.TopLeft;
                        break;
                    case HorizontalAlign.Right:
                        TextAlign = PDFTextAlign.TopRight;
                        break;
                }
            }
        }

        
        public PDFTextAlign TextAlign
        {
            get { return _textAlign; }
            set { _textAlign = value; }
        }

        public void AddLine(string line)
        {
            TextItem item = new TextItem(line, null);
            _lines.Add(item);
        }

        /// <summary>
        /// Stores an empty Text alongside the callback; only the callback's result is ever used for
        /// this item.
        /// </summary>
        public void AddLine(AutoFillDelegate autoFill)
        {
            TextItem item = new TextItem(string.Empty, autoFill);
            _lines.Add(item);
        }

        public void Clear()
        {
            _lines.Clear();
        }

        #region /* ParagraphElement Overrides */
        public override void Render(PDFCanvas canvas, RectangleF bounds)
        {
            StringBuilder text = new StringBuilder();
            foreach (TextItem item in _lines)
            {
                text.AppendLine(item.ToString());
            }
            
            PDFBrush brush = new PDFBrush(Forecolour);
            PDFTextFormatOptions options = new PDFTextFormatOptions();
            options.Align = TextAlign;
            options.ClipText = PDFClipText.Clip;
            options.LineSpacing = 1.0d;

            // The next line is based on the assumption that the textbox will fit the element bounds, 
            // otherwise the text will still continue to be printed.
            RectangleF elementBounds = ElementBounds(bounds);
            canvas.DrawTextBox(text.ToString(), Font, brush,
                elementBounds.Left,
                elementBounds.Top,
                elementBounds.Width,
                elementBounds.Height,
                options);
        }

        /// <summary>
        /// Uses the same join as Render, one line break after each item, so the result ends with a
        /// line break whenever there is at least one item.
        /// </summary>
        public override string ToString()
        {
            StringBuilder text = new StringBuilder();
            foreach (TextItem item in _lines)
            {
                text.AppendLine(item.ToString());
            }
            return text.ToString();
        }
        #endregion /* ParagraphElement Overrides */



        #region /* Implementation */
        /// <summary>
        /// Gets the height and stuff
        /// </summary>
        protected double LineHeight
        {
            get
            {
                return FontHeight + _font.Metrics.Leading;
            }
        }

        /// <summary>
        /// Gets the height and stuff
        /// </summary>
        protected double FontHeight
        {
            get
            {
                // Scales the font size by a fixed factor, so size 12 gives 15.9996; LineHeight
                // then adds the font's leading.
                return Font.Size * 1.3333;
            }
        }

        /// <summary>
        /// Adjusts the line to the max width.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <param name="maxWidth">Max width of the.</param>
        /// <returns></returns>
        private ICollection<String> AdjustLine(String line, double maxWidth)
        {   
            // Wraps one item's text into pieces no wider than maxWidth, wherever word borders
            // allow.
            List<string> lines = new List<string>();
            CutLines(line, maxWidth, ref lines);

            return lines;
        }

        /// <summary>
        /// Cuts the lines.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <param name="maxWidth">Max width of the.</param>
        /// <param name="lines">The lines.</param>
        private void CutLines(String line, double maxWidth, ref List<string> lines)
        {
            // Each call adds exactly one entry, then recurses on the trimmed leftover until
            // nothing remains, so a line that splits into n pieces takes n calls.
            StringBuilder leftOver = new StringBuilder();
            lines.Add(CutLine(line, maxWidth, ref leftOver));
            

            if (leftOver.Length > 0)
            {
                CutLines(leftOver.ToString().Trim(), maxWidth, ref lines);
            }
        }
        
        /// <summary>
        /// Cuts the line so that it fits the max width, and puts the rest in front of the left over.
        /// </summary>
        /// <param name="line">The line.</param>
        /// <param name="maxWidth">Max width.</param>
        /// <param name="leftOver">The left over.</param>
        /// <returns></returns>
        private String CutLine(String line, double maxWidth, ref StringBuilder leftOver)
        {
            // When the line is too wide, the text from the last whitespace run onward moves to the
            // front of leftOver, and the shorter prefix is measured again. Example: for "alpha
            // beta gamma" being too wide, " gamma" moves to leftOver and "alpha beta" is retried;
            // CutLines later trims the leftover to "gamma".
            double size = Font.MeasureString(line);
            if (size > maxWidth)
            {
                int lastWord = 0;
                // A single word with no whitespace before it is returned whole, even if it is
                // wider than maxWidth.
                if (FindLastWordBorder(line, out lastWord))
                {
                    leftOver.Insert(0, line.Substring(lastWord));
                    return CutLine(line.Substring(0, lastWord), maxWidth, ref leftOver);
                }
                else
                {
                    // Should render as much as possible anyway, and not throw anything away.
                    return line;
                }
            }
            return line;
        }

        /// <summary>
        /// Finds the last word border. 
        /// </summary>
        /// <param name="line">The line.</param>
        /// <param name="index">The index where the last word starts.</param>
        /// <returns></returns>
        private static bool FindLastWordBorder(string line, out int index)
        {
            // The match index is where the whitespace before the final word starts, so the cut
            // hands that whitespace to the leftover; a line ending in a space does not match.
            Match lastWordMatch = Regex.Match(line, @"\s+(?<lastWord>[^\s]+)$");
            if (lastWordMatch.Success)
            {
                index = lastWordMatch.Index;
                return true;
            }
            else
            {
                index = -1;
                return false;                
            }
        }
        #endregion /* Implementation */
       
    }
}
