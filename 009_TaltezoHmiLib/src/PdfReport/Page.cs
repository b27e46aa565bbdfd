/*
 * Wraps one PDF page: building a Page adds a page to the owner's PDF document at once, and the
 * object then gathers paragraphs or layers until Render draws them on the page canvas. Without
 * layers, paragraphs are laid out top to bottom in collection order. Once a layer is added, the
 * paragraphs move into a main layer and every layer renders over the full page. Index is the page
 * number used by PageOfTotalPages, and changing it raises IndexChanged.
 */
using System;
using System.Drawing;

using O2S.Components.PDF4NET;

using Taltezo.Services.i18n;

namespace Taltezo.HmiLib.PdfReport {
    /// <summary>
    /// Wrapper class for O2S Page class
    /// </summary>
    public class Page : IOwner {
        private int            _index;
        private Document       _owner;
        private PDFPage        _page;
        private ParagraphCollection _paragraphs;
        private PageLayerCollection _layers;

        /// <summary>
        /// Every Page built adds a page to the PDF document, whether or not it is later kept in a
        /// PageCollection.
        /// </summary>
        public Page(Document owner, int index) {
            _index      = index;
            _owner      = owner;
            _page       = owner.Doc.AddPage();
            _paragraphs = new ParagraphCollection(this);
            _layers     = new PageLayerCollection(this);
        }

        public event EventHandler IndexChanged;

        public int Index {
            get {
                return _index;
            }
            set {
                // The event fires only on a real change; assigning the current value does nothing.
                if(_index != value) {
                    _index = value;
                    OnIndexChanged(EventArgs.Empty);
                }
            }
        }
        
        public SizeF PageSize {
            get { return new SizeF(Convert.ToSingle(_page.Width), Convert.ToSingle(_page.Height));}
        } 

        public O2S.Components.PDF4NET.Graphics.PDFCanvas Canvas {
            get {
                return _page.Canvas;
            }
        }

        /// <summary>
        /// The full page size; no margins are taken off.
        /// </summary>
        public SizeF MaxSpace {
            get {return PageSize;}
        }

        public Paragraph AddNewParagraph() {
            Paragraph paragraph = _paragraphs.AddNewParagraph();


            return paragraph;
        }

        public Paragraph AddHeader()
        {
            Paragraph paragraph = _paragraphs.Header;

            return paragraph;
        }

        public Paragraph AddFooter()
        {
            Paragraph paragraph =  _paragraphs.Footer;

            return paragraph;
        }

        /// <summary>
        /// Only the first call moves the existing paragraphs into "MainLayer" and empties the page
        /// list. Render then reads only the layers, so paragraphs added to the page itself
        /// afterwards are not drawn.
        /// </summary>
        public PageLayer AddNewLayer(string name) {
            // First time we add a layer, we provide a main layer. 
            // All existing paragraphs gets moved into the main layer
            if (this._layers.Count == 0) {
                PageLayer main = _layers.AddNewLayer("MainLayer");
                foreach (Paragraph p in this._paragraphs) {
                    main.AddParagraph(p);
                }
                this._paragraphs.Clear();
            }
            return _layers.AddNewLayer(name);
        }

        public void Render() {
            PointF offset = new PointF(0f, 0f);
            RectangleF availableSpace = new RectangleF(offset, this.PageSize);

            // Each layer gets the full page rectangle; layers do not push one another down.
            if (_layers.Count > 0) {
            // We have some layers
                foreach (PageLayer layer in _layers) {
                    layer.Render(availableSpace);
                }
            } else {
           // We use the single layer that is part of the page
                
                foreach (Paragraph paragraph in _paragraphs) {
                    // Paragraphs render in collection order. Header and body paragraphs push the
                    // space left for later ones down by their height and margins. For example, a
                    // 40-high header on an 842-high page leaves a body area at Y 40 that is 802 high.
                    if (paragraph.Type == ParagraphType.Header) {
                        // A header is drawn in the full page rectangle from the origin, not in the
                        // space still left.
                        RectangleF margin = new RectangleF(offset, this.PageSize);
                        paragraph.Render(_page.Canvas, margin);
                        availableSpace = OffsetRectangle(availableSpace, paragraph.Height + paragraph.Margin.Vertical);
                    } else if (paragraph.Type == ParagraphType.Footer) {
                            // A footer is pinned to the page bottom and leaves the space for later
                            // paragraphs unchanged; on an 842-high page a 30-high footer is drawn
                            // at Y 812.
                            RectangleF margin = new RectangleF(availableSpace.X, this.PageSize.Height - paragraph.Height, availableSpace.Width, paragraph.Height);
                            paragraph.Render(_page.Canvas, margin);
                    } else {
                        paragraph.Render(_page.Canvas, availableSpace);
                        availableSpace = OffsetRectangle(availableSpace, paragraph.Height + paragraph.Margin.Vertical);
                    }
                }
            }
        }

        public string PageOfTotalPages() {
            // Index serves as the page number and the owner's PageCount as the total, giving for
            // example "Page 2 of 5" in the framework culture.
            return string.Format(ENFormat.FrameworkCulture, "Page {0} of {1}", this.Index, this._owner.PageCount);
        }

        protected virtual void OnIndexChanged(EventArgs e) {
            if (IndexChanged != null) {
                IndexChanged(this, e);
            }
        }

        /// <summary>
        /// RectangleF is a struct, so only this copy changes. Moving Y down and cutting Height by
        /// the same amount keeps the bottom edge fixed: Y 40, Height 802 and offset 100 give Y 140,
        /// Height 702.
        /// </summary>
        static private RectangleF OffsetRectangle(RectangleF candidate, float offset) {
            candidate.Y += offset;
            // Avoid overflow
            candidate.Height -= offset;
            return candidate;
        }
    }
}
