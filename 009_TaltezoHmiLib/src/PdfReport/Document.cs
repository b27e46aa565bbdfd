/*
 * Wraps a PDF4NET PDFDocument as an A4 portrait report and keeps its pages in a PageCollection
 * that is given this Document. Callers add pages with AddNewPage. Save then calls Render on each
 * page, in collection order, and writes the PDF to the given path.
 */
using O2S.Components.PDF4NET;
using System.IO;
using System.Reflection;

namespace Taltezo.HmiLib.PdfReport
{
    public class Document
    {
        private PDFDocument _document;
        private PageCollection _pages;
        
        /// <summary>
        /// Title and subject go into the PDF's document information. Page size and orientation are
        /// set on the PDFDocument before the page collection is created.
        /// </summary>
        public Document(string title, string subject)
        {
            _document = new PDFDocument();
            
            // To strip the watermark note on all pages:
            _document.SerialNumber = "PDF4NET_SERIAL_NUMBER";

            _document.DocumentInformation = new PDFDocumentInformation();
            _document.DocumentInformation.Author = "Example Marine AS (http://www.example-marine.example)";
            _document.DocumentInformation.Title = title;
            _document.DocumentInformation.Subject = subject;
            // Creator holds only the entry assembly's file name: an executable at
            // C:\Hmi\bin\Hmi.exe gives "Hmi.exe".
            _document.DocumentInformation.Creator = Path.GetFileName(Assembly.GetEntryAssembly().Location);
            _document.PageSize = PDFPageSize.A4;
            _document.PageOrientation = PDFPageOrientation.Portrait;

            _pages = new PageCollection(this);
        }

        public int PageCount
        {
            get
            {
                return Pages.Count;
            }
        }

        public PDFDocument Doc
        {
            get
            {
                return _document;
            }
        }

        protected PageCollection Pages
        {
            get
            {
                return _pages;
            }
        }

        public Page AddNewPage()
        {
            return Pages.AddNewPage();
        }

        /// <summary>
        /// Rendering every page comes first, so the PDFDocument holds each page's output at the
        /// moment it is written to filePath.
        /// </summary>
        public void Save(string filePath)
        {
            Render();
            _document.Save(filePath);
        }

        private void Render()
        {
            foreach (Page pg in Pages)
            {
                pg.Render();
            }
        }
    }
}
