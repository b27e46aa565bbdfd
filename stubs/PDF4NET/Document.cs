// Stand-in for O2S PDF4NET (commercial PDF library, not served): the document members that 009's
// PdfReport calls. Pages record their drawing and Save renders them with PDFsharp into a real PDF.
using System.Collections.Generic;
using O2S.Components.PDF4NET.Graphics;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace O2S.Components.PDF4NET
{
    public enum PDFPageSize { A4 }

    public enum PDFPageOrientation { Portrait, Landscape }

    public class PDFDocumentInformation
    {
        public string Author { get; set; }
        public string Title { get; set; }
        public string Subject { get; set; }
        public string Creator { get; set; }
    }

    public class PDFPage
    {
        private readonly PDFCanvas _canvas = new PDFCanvas();

        internal PDFPage(double width, double height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>Width in points.</summary>
        public double Width { get; private set; }

        /// <summary>Height in points.</summary>
        public double Height { get; private set; }

        public PDFCanvas Canvas
        {
            get { return _canvas; }
        }
    }

    public class PDFDocument
    {
        private readonly List<PDFPage> _pages = new List<PDFPage>();

        /// <summary>The maker's licence key; it takes no part in this stand-in.</summary>
        public string SerialNumber { get; set; }

        public PDFDocumentInformation DocumentInformation { get; set; }

        public PDFPageSize PageSize { get; set; }

        public PDFPageOrientation PageOrientation { get; set; }

        public PDFPage AddPage()
        {
            // A4 is 595 x 842 points.
            PDFPage page = PageOrientation == PDFPageOrientation.Portrait ? new PDFPage(595, 842) : new PDFPage(842, 595);
            _pages.Add(page);
            return page;
        }

        public void Save(string path)
        {
            FontSetup.Ensure();
            using (PdfDocument document = new PdfDocument())
            {
                if (DocumentInformation != null)
                {
                    document.Info.Author = DocumentInformation.Author ?? string.Empty;
                    document.Info.Title = DocumentInformation.Title ?? string.Empty;
                    document.Info.Subject = DocumentInformation.Subject ?? string.Empty;
                    document.Info.Creator = DocumentInformation.Creator ?? string.Empty;
                }
                foreach (PDFPage page in _pages)
                {
                    PdfPage pdfPage = document.AddPage();
                    pdfPage.Width = XUnit.FromPoint(page.Width);
                    pdfPage.Height = XUnit.FromPoint(page.Height);
                    using (XGraphics gfx = XGraphics.FromPdfPage(pdfPage))
                    {
                        page.Canvas.Render(gfx);
                    }
                }
                document.Save(path);
            }
        }
    }

    internal static class FontSetup
    {
        private static readonly object _lock = new object();

        /// <summary>PDFsharp needs a font resolver where no Windows fonts are found.</summary>
        public static void Ensure()
        {
            lock (_lock)
            {
                if (PdfSharp.Fonts.GlobalFontSettings.FontResolver == null)
                    PdfSharp.Fonts.GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
            }
        }
    }
}
