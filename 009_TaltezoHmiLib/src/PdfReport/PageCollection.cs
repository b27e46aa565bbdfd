/*
 * Holds a document's pages, told apart by their Index. AddNewPage numbers a new page one above the
 * highest index held, so numbering starts at 1 and gaps left by Remove are not filled again. Add
 * skips a page whose index is already taken.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Taltezo.HmiLib.PdfReport {
    public class PageCollection : ICollection<Page>, IEnumerable<Page>, IEnumerable {
        List<Page>  _pageList;
        Document   _document;

        public PageCollection(Document document) {
            _pageList = new List<Page>();
            _document = document;
        }

        public Page AddNewPage() {
            // With pages 1, 2 and 5 the new page gets index 6. The Page is built, and so added to
            // the PDF document, before Add runs.
            Page page = new Page(this._document, NextAvailableIndex());
            Add(page);
            return page;
        }

        /// <summary>
        /// Used with existing pages 
        /// </summary>
        /// <param name="item"></param>
        public void Add(Page item) {
            // A page whose index is already held is dropped without an exception, even when it is
            // a different Page object.
            if(FindPageByIndex(item.Index) == null) {
                _pageList.Add(item);
            }
        }

        public void Clear() {
            _pageList.Clear();
        }

        public bool Contains(Page item) {
            return _pageList.Contains(item);
        }


        public void CopyTo(Page[] array, int arrayIndex) {
            _pageList.CopyTo(array, arrayIndex);
        }

        public int Count {
            get { return _pageList.Count; }
        }
        #region Implement ICollection Interface
        public bool IsReadOnly {
            get { return false; }
        }

        /// <summary>
        /// The other pages keep their indices; nothing is renumbered.
        /// </summary>
        public bool Remove(Page item) {
            return _pageList.Remove(item);
        }
        #endregion

        public IEnumerator<Page> GetEnumerator() {
            return _pageList.GetEnumerator();
        }
        #region Implement IEnumerable Interface
        IEnumerator IEnumerable.GetEnumerator() {
            return _pageList.GetEnumerator();
        }
        #endregion

#region Private Helper methods
        private int NextAvailableIndex() {
            // Starting from 0 makes an empty collection return 1.
            int maxIndex = 0;
            foreach (Page page in _pageList) {
                if (page.Index > maxIndex) {
                    maxIndex = page.Index;
                }
            }
            return maxIndex + 1;
        }

        private Page FindPageByIndex(int index) {
            return _pageList.FirstOrDefault(candidate => candidate.Index == index);
        }
#endregion
    }
}
