/*
 * Base for elements drawn inside a Paragraph of a PDF report. It holds the element's index,
 * alignment, margins, text colour and owning paragraph, and raises IndexChanged when the index
 * changes. Subclasses supply Height and Render, and they use the margin helpers to turn the bounds
 * passed to Render into the area they draw in.
 */
using System;
using System.Runtime.CompilerServices;
using O2S.Components.PDF4NET.Graphics;
using System.Drawing;
using System.Windows.Forms.VisualStyles;

namespace Taltezo.HmiLib.PdfReport.Element
{
    #region Base Class
    public abstract class ParagraphElement
    {
        public delegate String AutoFillDelegate();

        /// <summary>
        /// New elements start left-aligned with all margins at 0 and a black text colour.
        /// </summary>
        public ParagraphElement(Paragraph owner, Int32 index)
        {
            _index = index;
            _align = HorizontalAlign.Left;
            _margins = new Margins() { Bottom = 0, Left = 0, Right = 0, Top = 0 };
            _foreColour = new PDFRgbColor(Color.Black);
            _owner = owner;
        }

        #region Fields
        private Int32 _index;
        private HorizontalAlign _align;
        private Margins _margins;
        private PDFRgbColor _foreColour;
        private Paragraph _owner;

        #endregion

        #region Events

        #region OnIndexChanged
        /// <summary>
        /// Both accessors are marked Synchronized, so adding and removing handlers take a lock on
        /// the element instance.
        /// </summary>
        public event EventHandler IndexChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _onIndexChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _onIndexChanged -= value; }
        }
        private EventHandler _onIndexChanged;
        protected virtual void OnIndexChanged(EventArgs e)
        {
            if (_onIndexChanged != null)
                _onIndexChanged(this, e);
        }
        #endregion
        #endregion

        #region Properties
        public Int32 Index
        {
            get { return _index; }
            set
            {
                // Setting the same index again raises no event.
                if (_index != value)
                {
                    _index = value;
                    OnIndexChanged(EventArgs.Empty);
                }
            }
        }
        public virtual HorizontalAlign Align
        {
            get { return _align; }
            set
            {
                _align = value;
            }
        }
        public Margins Margin
        {
            get { return _margins; }
        }
        public PDFRgbColor Forecolour
        {
            get { return _foreColour; }
            set { _foreColour = value; }
        }
        /// <summary>
        /// The owner's MaxSpace reduced by Margin.Horizontal and Margin.Vertical. For example, a
        /// 500×700 space with Horizontal 20 and Vertical 10 gives 480×690.
        /// </summary>
        public SizeF MaxSize
        {
            get
            {
                SizeF ownerSize = this.OwnerParagraph.MaxSpace;
                return new SizeF(ownerSize.Width - Margin.Horizontal, ownerSize.Height - Margin.Vertical);
            }
        }
        protected Paragraph OwnerParagraph
        {
            get { return _owner; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The top-left point for drawing, moved right by the left margin and down by the top
        /// margin.
        /// </summary>
        protected PointF StartCoordinate(RectangleF bounds)
        {
            return new PointF(bounds.X + Margin.Left, bounds.Y + Margin.Top);
        }
        /// <summary>
        /// Moves the origin the same way as StartCoordinate and shrinks the size by the margin
        /// totals used in MaxSize.
        /// </summary>
        protected RectangleF ElementBounds(RectangleF bounds)
        {
            return new RectangleF(bounds.X + Margin.Left, bounds.Y + Margin.Top,
                                  bounds.Width - Margin.Horizontal, bounds.Height - Margin.Vertical);
        }

        #endregion

        #region Abstract Methods
        public abstract float Height
        {
            get;
        }
        public abstract void Render(PDFCanvas canvas, RectangleF bounds);
        #endregion
    }
    #endregion


}
