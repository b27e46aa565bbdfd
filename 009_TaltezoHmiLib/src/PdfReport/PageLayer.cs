/*
 * Builds a named drawing layer on a PDF page and stacks paragraphs on it from top to bottom, while
 * PageLayerCollection groups such layers for one page. A PageLayer creates its PDF4NET layer once
 * in the constructor and collects paragraphs through AddNewParagraph or AddParagraph. It draws
 * them only when Render is called, in the order they were added. Each paragraph gets the space
 * left below the ones before it.
 */
using System.Collections.Generic;
using System.Drawing;
using O2S.Components.PDF4NET.Graphics;

namespace Taltezo.HmiLib.PdfReport
{
    public class PageLayer
    {
        private PDFLayer _layer;
        private ParagraphCollection _paragraphs;

        public PageLayer(Page page, string name)
        {
            _layer = page.Canvas.Layers.Add(name);
            _paragraphs = new ParagraphCollection(page);
        }

        public Paragraph AddNewParagraph()
        {
            return _paragraphs.AddNewParagraph();
        }

        public void AddParagraph(Paragraph paragraph)
        {
            _paragraphs.Add(paragraph);
        }

        public void Render(RectangleF bounds)
        {
            // The working rectangle starts as the full bounds and shrinks from the top after each
            // paragraph; with no paragraphs nothing is drawn.
            RectangleF canditate = bounds;
            foreach (Paragraph paragraph in _paragraphs)
            {
                paragraph.Render(_layer.Canvas, canditate);
                // The offset uses the paragraph's Height only after Render has run, so these two
                // steps must stay in this order. Height leaves out the margins, so they are added.
                canditate = OffsetRectangle(canditate, paragraph.Height + paragraph.Margin.Vertical);
            }
        }

        /// <summary>
        /// Moves the top edge down by offset and shortens the height by the same amount, so the
        /// bottom edge stays put. For example, Y 100 and Height 500 with offset 50 give Y 150 and
        /// Height 450. Nothing clamps the height, so it goes negative once the paragraphs outgrow
        /// the bounds.
        /// </summary>
        private static RectangleF OffsetRectangle(RectangleF candidate, float offset)
        {
            candidate.Y += offset;
            candidate.Height -= offset;
            return candidate;
        }
    }

    public class PageLayerCollection : ICollection<PageLayer>
    {
        private List<PageLayer> _layerList;
        private Page _page;

        public PageLayerCollection(Page page)
        {
            _layerList = new List<PageLayer>();
            _page = page;
        }

        public PageLayer AddNewLayer(string name)
        {
            PageLayer paragraph = new PageLayer(_page, name);
            Add(paragraph);
            return paragraph;
        }
 
        #region ICollection<PageLayer> Members

        public void Add(PageLayer item)
        {
            _layerList.Add(item);
        }

        public void Clear()
        {
            _layerList.Clear();
        }

        public bool Contains(PageLayer item)
        {
            return _layerList.Contains(item);
        }
		
		public void CopyTo(PageLayer[] array, int arrayIndex)
        {
            _layerList.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _layerList.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(PageLayer item)
        {
            return _layerList.Remove(item);
        }

        public IEnumerator<PageLayer> GetEnumerator()
        {
            return _layerList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _layerList.GetEnumerator();
        }
        #endregion
    }
}
