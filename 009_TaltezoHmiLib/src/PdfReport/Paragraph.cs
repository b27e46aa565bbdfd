/*
 * Lays out one block of a PDF report. The paragraph holds a collection of text, image, table and
 * bullet-list elements, gives them the owner's space shrunk by its own margins, and renders them
 * one below another. Each Add method takes the collection's next free index. Each Insert method
 * first shifts every element at or after the requested index up by one, so the new element can
 * take that slot. Rendering walks the elements and moves the drawing rectangle down by each
 * element's height, and the paragraph's Height is the sum of those heights. Elements get this
 * paragraph as their owner, so their MaxSpace queries pass through the margin subtraction here.
 */
using System;
using System.Drawing;
using Taltezo.HmiLib.PdfReport.Element;
using O2S.Components.PDF4NET.Graphics;

namespace Taltezo.HmiLib.PdfReport
{
    /// <summary>
    /// A paragraph object that is used as a building block for PDF reports.
    /// </summary>
    public class Paragraph : IOwner
    {
        #region Fields

        /// <summary>
        /// Position of this paragraph within its owner; changing it through Index raises
        /// IndexChanged.
        /// </summary>
        private int _index;

        /// <summary>
        /// Container whose MaxSpace, minus this paragraph's margins, becomes the space offered to
        /// the elements.
        /// </summary>
        private IOwner _owner;

        private Margins _margins;

        private ParagraphElementCollection _paragraphs;

        #endregion

        #region Constructors

        public Paragraph(IOwner owner, int index)
        {
            _index = index;
            _owner = owner;
            // Margins start at zero on every side, so MaxSpace and Render use the owner's full
            // space until a caller changes Margin.
            _margins = new Margins { Bottom = 0, Left = 0, Right = 0, Top = 0 };
            _paragraphs = new ParagraphElementCollection();
        }

        #endregion

        #region Events

        public event EventHandler IndexChanged;

        #endregion        

        #region Properties

        public int Index
        {
            get { return _index; }
            set
            {
                // The event fires only on a real change; assigning the current value again raises
                // nothing.
                if (_index != value)
                {
                    _index = value;
                    OnIndexChanged(EventArgs.Empty);
                }
            }
        }

        public Margins Margin
        {
            get { return _margins; }
        }

        public virtual ParagraphType Type
        {
            get { return ParagraphType.Normal; }
        }

        public virtual float Height
        {
            get
            {
                // An empty paragraph reports a height of zero; otherwise the element heights add
                // up, e.g. elements of 40 and 25 give 65.
                float totalHeight = 0;

                foreach (ParagraphElement element in Elements)
                {
                    totalHeight += element.Height;
                }

                return totalHeight;
            }
        }

        #endregion

        #region IOwner Members

        public SizeF MaxSpace
        {
            get
            {
                SizeF maxSize = _owner.MaxSpace;

                // Example: owner space 500 x 700 with left 20, right 30, top 10 and bottom 0 gives
                // 450 x 690 to the elements.
                return new SizeF(
                    maxSize.Width - Margin.Left - Margin.Right,
                    maxSize.Height - Margin.Top - Margin.Bottom);
            }
        }

        #endregion

        #region Methods

        protected ParagraphElementCollection Elements
        {
            get { return _paragraphs; }
        }

        /// <summary>
        /// Adds a new TextElement to the end of the collection.
        /// </summary>
        public TextElement AddNewTextElement()
        {
            // Each Add method follows this pattern: take the next free index from the collection,
            // build the element with this paragraph as owner, then append it.
            TextElement element = CreateTextElementWithIndex(Elements.NextAvailableIndex());

            Elements.Add(element);

            return element;
        }

        /// <summary>
        /// Inserts a new TextElement to the collection.
        /// </summary>
        public TextElement InsertNewTextElement(int index)
        {
            // Shifting must happen before the new element is added, or the new element would be
            // pushed from index to index + 1 itself. Example: indexes 0, 1, 2 with index 1 become
            // 0, 2, 3, and the new element takes 1.
            PushBackElements(index);

            TextElement element = CreateTextElementWithIndex(index);

            Elements.Add(element);

            return element;
        }

        /// <summary>
        /// Adds a new ImageElement to the end of the collection.
        /// </summary>
        public ImageElement AddNewImageElement()
        {
            ImageElement element = CreateImageElementWithIndex(Elements.NextAvailableIndex());

            Elements.Add(element);

            return element;
        }

        /// <summary>
        /// Inserts a new ImageElement to the collection.
        /// </summary>
        public ImageElement InsertNewImageElement(int index)
        {
            PushBackElements(index);

            ImageElement element = CreateImageElementWithIndex(index);

            Elements.Add(element);

            return element;
        }

        /// <summary>
        /// Adds a new TableElement to the end of the collection.
        /// </summary>
        public TableElement AddNewTableElement()
        {
            TableElement element = CreateTableElementWithIndex(Elements.NextAvailableIndex());

            Elements.Add(element);

            return element;
        }

        /// <summary>
        /// Inserts a new TableElement to the collection.
        /// </summary>
        public TableElement InsertNewTableElement(int index)
        {
            PushBackElements(index);

            TableElement element = CreateTableElementWithIndex(index);

            Elements.Add(element);

            return element;
        }

        /// <summary>
        /// Adds a new BulletListElement to the end of the collection.
        /// </summary>
        public BulletListElement AddNewBulletListElement()
        {
            BulletListElement element = CreateBulletListElementWithIndex(Elements.NextAvailableIndex());

            Elements.Add(element);

            return element;
        }

        /// <summary>
        /// Inserts a new BulletListElement to the collection.
        /// </summary>
        public BulletListElement InsertNewBulletListElement(int index)
        {
            PushBackElements(index);

            BulletListElement element = CreateBulletListElementWithIndex(index);

            Elements.Add(element);

            return element;
        }

        #region Private Methods

        private TextElement CreateTextElementWithIndex(int index)
        {
            return new TextElement(this, index);
        }

        private ImageElement CreateImageElementWithIndex(int index)
        {
            return new ImageElement(this, index);
        }

        private TableElement CreateTableElementWithIndex(int index)
        {
            return new TableElement(this, index);
        }

        private BulletListElement CreateBulletListElementWithIndex(int index)
        {
            return new BulletListElement(this, index);
        }

        /// <summary>
        /// Raises the index of every element at or above fromIndex by one and leaves lower indexes
        /// unchanged, so a free slot opens at fromIndex.
        /// </summary>
        private void PushBackElements(int fromIndex)
        {
            foreach (ParagraphElement element in Elements)
            {
                if (element.Index >= fromIndex)
                {
                    element.Index += 1;
                }
            }
        }

        #endregion

        /// <summary>
        /// Renders this paragraph with all its elements on the canvas.
        /// </summary>
        public void Render(PDFCanvas canvas, RectangleF bounds)
        {
            // The drawing area is the given bounds shrunk by the margins, using the combined
            // Horizontal and Vertical totals for width and height.
            RectangleF currentBounds = new RectangleF(
                bounds.X + Margin.Left, bounds.Y + Margin.Top,
                bounds.Width - Margin.Horizontal, bounds.Height - Margin.Vertical);

            foreach (ParagraphElement element in Elements)
            {
                element.Render(canvas, currentBounds);

                // Each element starts where the previous one ended: with bounds at Y 100 and
                // height 600 and a first element of height 40, the next element gets Y 140 and
                // height 560.
                currentBounds = OffsetRectangle(currentBounds, element.Height);
            }
        }        

        #endregion

        #region Protected Methods

        /// <summary>
        /// Derived paragraphs can override this to react to index changes; the base version only
        /// raises the event.
        /// </summary>
        protected virtual void OnIndexChanged(EventArgs e)
        {
            if (IndexChanged != null)
            {
                IndexChanged(this, e);
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// RectangleF is a value type, so this changes and returns a copy and leaves the caller's
        /// rectangle as it was.
        /// </summary>
        private static RectangleF OffsetRectangle(RectangleF candidate, float offset)
        {
            candidate.Y += offset;
            candidate.Height -= offset;
            return candidate;
        }

        #endregion
    }
}
