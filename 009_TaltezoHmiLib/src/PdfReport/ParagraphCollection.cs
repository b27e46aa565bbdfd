using System;
using System.Collections.Generic;
using System.Linq;

namespace Taltezo.HmiLib.PdfReport
{
    /// <summary>
    /// Ordered list of paragraphs with unique Index values. Add keeps an existing footer last, and
    /// the Header getter puts the header at list position 0.
    /// </summary>
    public class ParagraphCollection : ICollection<Paragraph>
    {   
        /// <summary>
        /// Reserved index for page header
        /// </summary>
        private const int HEADER_INDEX = 0;

        /// <summary>
        /// Reserved index for page Footer
        /// </summary>
        private const int FOOTER_INDEX = Int32.MaxValue;

        private IOwner _owner;
        private List<Paragraph> _paragraphList;

        public ParagraphCollection(IOwner owner)
        {
            _owner = owner;

            _paragraphList = new List<Paragraph>();
        }

        /// <summary>
        /// Gets the header paragraph.
        /// </summary>
        public Paragraph Header
        {
            get 
            { 
                Paragraph paragraph = FindParagraphByIndex(HEADER_INDEX);

                if (paragraph == null)
                {
                    paragraph = new Header(_owner, HEADER_INDEX);
                    // HEADER_INDEX is used here as the list position as well, so the header goes
                    // in front of every paragraph already present.
                    Insert(HEADER_INDEX, paragraph);
                } 
                return paragraph;
            }
        }

        /// <summary>
        /// Gets the footer paragraph.
        /// </summary>
        public Paragraph Footer
        {
            get
            {
                Paragraph paragraph = FindParagraphByIndex(FOOTER_INDEX);
                
                if (paragraph == null)
                {
                    paragraph = new Footer(_owner, FOOTER_INDEX);
                    // With no footer present, Add appends at the end, so the new footer lands
                    // last.
                    Add(paragraph);
                } 
                return paragraph;
            }
        }

        /// <summary>
        /// Adds a new paragraph to the collection, at the first avaliable index.
        /// </summary>
        /// <returns>The new paragraph.</returns>
        public Paragraph AddNewParagraph()
        {
            Paragraph paragraph = new Paragraph(_owner, NextAvailableIndex());
            Add(paragraph);
            return paragraph;
        }

        /// <summary>
        /// Inserts a element into the Paragraph collection at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which item should be inserted.</param>
        /// <param name="item">The Paragraph object to insert.</param>
        public void Insert(int index, Paragraph item)
        {
            // An item whose Index is already in use is ignored without error. The list position
            // given by the caller is not checked against the header or footer.
            if (FindParagraphByIndex(item.Index) == null)
            {
                _paragraphList.Insert(index, item);
            }
        }

        /// <summary>
        /// Adds an item to the ICollection(Of Paragraph).
        /// </summary>
        /// <param name="item">The object to add to the ICollection(Of Paragraph).</param>
        public void Add(Paragraph item)
        {   
            // A duplicate Index is silently ignored. Otherwise the item goes just before the
            // footer, so the footer stays the last entry whatever is added later.
            if (FindParagraphByIndex(item.Index) == null)
            {
                Paragraph paragraph = FindParagraphByIndex(FOOTER_INDEX);

                if (paragraph != null)
                {
                    _paragraphList.Insert(_paragraphList.IndexOf(paragraph), item);
                }
                else
                {
                    _paragraphList.Add(item);
                }
            }
        }

        /// <summary>
        /// Removes all items from the ICollection(Of Paragraph).
        /// </summary>
        public void Clear()
        {
            _paragraphList.Clear();
        }

        /// <summary>
        /// Determines whether the ICollection(Of Paragraph) contains a specific value.
        /// </summary>
        /// <param name="item">The object to locate in the ICollection(Of Paragraph).</param>
        /// <returns>
        /// true if item is found in the ICollection(Of Paragraph); otherwise, false.
        /// </returns>
        public bool Contains(Paragraph item)
        {   
            // Matches by List equality, not by Index, unlike Add and Insert, which compare Index
            // values.
            return _paragraphList.Contains(item);
        }

        /// <summary>
        /// Copies to.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <param name="arrayIndex">Start index of the array.</param>
        public void CopyTo(Paragraph[] array, int arrayIndex)
        {
            _paragraphList.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Gets the Count of the underlying list
        /// </summary>
        public int Count
        {
            get 
            {
                return _paragraphList.Count;
            }
        }

        /// <summary>
        /// Indicates wethear this collection is read only or not
        /// </summary>
        public bool IsReadOnly
        {
            get 
            {
                return false;
            }
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the ICollection(Of Paragraph).
        /// </summary>
        /// <param name="item">
        /// The object to remove from the ICollection(Of Paragraph).
        /// </param>
        /// <returns>
        /// true if item was successfully removed from the ICollection(Of Paragraph); false if item is not found in the ICollection(Of Paragraph).
        /// </returns>
        public bool Remove(Paragraph item)
        {
            return _paragraphList.Remove(item);
        }

        #region /* IEnumerable Implementation */
        public IEnumerator<Paragraph> GetEnumerator()
        {
            return _paragraphList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _paragraphList.GetEnumerator();
        }
        #endregion

        /// <summary>
        /// This function will find the first available index in the paragraphs collection. This index is not in use,
        /// in the range between the header and the footer.
        /// </summary>
        /// <returns></returns>
        private int NextAvailableIndex()
        {
            // Returns one more than the highest index in use, skipping the footer, and never less
            // than 2. Gaps are not reused. For example, indices 0, 3, 5 and the footer give 6, and
            // an empty or header-only list gives 2.
            int index = 1;
            foreach (Paragraph item in _paragraphList)
            {
                if (item.Index > index && item.Index != FOOTER_INDEX)
                {
                    index = item.Index;
                }
            }
            return ++index;
        }

        private Paragraph FindParagraphByIndex(int index)
        {
            // Linear scan where the first match wins. Add and Insert keep indices unique, so there
            // is at most one match.
            return _paragraphList.FirstOrDefault(candidate => candidate.Index == index);
        }
        
    }
}
