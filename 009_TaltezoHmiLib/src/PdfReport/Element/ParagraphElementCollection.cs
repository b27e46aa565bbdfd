/*
 * Keeps paragraph elements in the order they were added and keeps their Index values distinct. Add
 * skips any element whose Index is already held, found by a linear search. NextAvailableIndex
 * returns one more than the highest stored Index, so a caller can take that value before adding a
 * new paragraph. The other collection members pass straight through to the internal list.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace Taltezo.HmiLib.PdfReport.Element
{
    public class ParagraphElementCollection : ICollection<ParagraphElement>
    {
        private List<ParagraphElement> _paragraphElementList = null;
        
        #region Construction

        public ParagraphElementCollection()
        {
            _paragraphElementList = new List<ParagraphElement>();
        }

        #endregion

        #region Methods
        public void Add(ParagraphElement item)
        {
            // An element whose Index matches a stored one is ignored without error, so Count stays
            // the same. The item's Index is read first, so a null item throws here.
            if(FindParagraphElementByIndex(item.Index) == null)
                _paragraphElementList.Add(item);
        }

        public void Clear()
        {
            _paragraphElementList.Clear();
        }

        public bool Contains(ParagraphElement item)
        {
            return _paragraphElementList.Contains(item);
        }

        public void CopyTo(ParagraphElement[] array, int arrayIndex)
        {
            _paragraphElementList.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get
            {
                return _paragraphElementList.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public bool Remove(ParagraphElement item)
        {
            return _paragraphElementList.Remove(item);
        }

        public IEnumerator<ParagraphElement> GetEnumerator()
        {
            return _paragraphElementList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _paragraphElementList.GetEnumerator();
        }

        /// <summary>
        /// Finds the next unused number in the Index property that could be used when adding new Paragraph 
        /// </summary>
        /// <returns>A value for the next unused Index property</returns>
        public int NextAvailableIndex()
        {
            // Starting at zero means an empty collection yields 1, and indexes at or below zero
            // never raise the result. For example, stored indexes 3, 7 and 5 give 8. Gaps left by
            // removed elements are never reused.
            int index = 0;
            foreach(ParagraphElement paragrap in _paragraphElementList)
            {
                if (paragrap.Index > index)
                    index = paragrap.Index;
            }
            return index + 1;
        }

        private ParagraphElement FindParagraphElementByIndex(int index)
        {
            // Returns the first element with that Index, or null when there is none.
            return _paragraphElementList.FirstOrDefault(candidate => candidate.Index == index);
        }
        
        #endregion
    }
}
