/*
 * Builds PDF reports in a separate application domain through ReportHost.Main and checks the
 * results from outside. pdftoppm shows that the saved report renders to one page. pdftotext -bbox
 * shows that the body lies below a header pushed down by a margin. The domain's exit code gives
 * where a paragraph on a layer is placed. Main chooses the case from its arguments: "layer", a
 * path alone, or a path followed by a second argument.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using O2S.Components.PDF4NET.Graphics;
using Taltezo.HmiLib.PdfReport;
using Taltezo.HmiLib.PdfReport.Element;
using Xunit;

namespace Taltezo.HmiLib.Tests
{
    /// <summary>
    /// A report is written by a program (Document names the program's entry assembly as its
    /// creator), so the test runs this host in an application domain of its own.
    /// </summary>
    public static class ReportHost
    {
        /// <summary>
        /// args[0] is either "layer" or the output path. Any second argument moves the header down
        /// by a top margin of 100. The layer case returns a measured coordinate and the report case
        /// returns 0 after saving.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args[0] == "layer")
            {
                // Two paragraphs on a layer, the first 20 high with margins of 10 above and 5 below:
                // the exit code is where the second starts.
                Page layered = new Document("Layers", "Test").AddNewPage();
                PageLayer layer = layered.AddNewLayer("Overlay");
                ProbeParagraph first = new ProbeParagraph(layered, 1, 20);
                first.Margin.Top = 10;
                first.Margin.Bottom = 5;
                ProbeParagraph second = new ProbeParagraph(layered, 2, 20);
                layer.AddParagraph(first);
                layer.AddParagraph(second);
                layered.Render();
                // The Y of the second paragraph's bounds is truncated to int. With a top margin of
                // 10, a height of 20 and a bottom margin of 5 the expected value is 10 + 20 + 5 =
                // 35.
                return (int)second.Drawn.Y;
            }
            Document document = new Document("Alarm report", "Test");
            Page page = document.AddNewPage();
            Paragraph header = page.AddHeader();
            if (args.Length > 1)
                header.Margin.Top = 100;                    // a header set down the page
            header.AddNewTextElement().AddLine("Header line");
            TextElement body = page.AddNewParagraph().AddNewTextElement();
            body.AddLine("First line of the report body");
            body.AddLine("A second line of the report body");
            TableElement table = page.AddNewParagraph().AddNewTableElement();
            table.NewColumn("Alarm");
            table.NewRow();
            // The table has one column and one row with no cell filled, and is saved together with
            // the header and body.
            document.Save(args[0]);
            return 0;
        }

        /// <summary>A paragraph of one element of the given height that notes where it is drawn.</summary>
        private sealed class ProbeParagraph : Paragraph
        {
            /// <summary>
            /// Set by Probe.Render to the bounds the element was drawn in. It stays empty if the
            /// paragraph is never rendered.
            /// </summary>
            public RectangleF Drawn;

            public ProbeParagraph(IOwner owner, int index, float height) : base(owner, index)
            {
                Elements.Add(new Probe(this, height));
            }

            private sealed class Probe : ParagraphElement
            {
                private readonly float _height;

                public Probe(ProbeParagraph owner, float height) : base(owner, 0)
                {
                    _height = height;
                }

                /// <summary>
                /// This fixed height, together with the paragraph margins, decides where the next
                /// paragraph on the layer starts.
                /// </summary>
                public override float Height
                {
                    get { return _height; }
                }

                /// <summary>
                /// Draws nothing. It only records the bounds on the owning paragraph.
                /// </summary>
                public override void Render(PDFCanvas canvas, RectangleF bounds)
                {
                    ((ProbeParagraph)OwnerParagraph).Drawn = bounds;
                }
            }
        }
    }

    public class PdfReportTests
    {
        [Fact]
        public void ReportIsWrittenAsPdfThatRendersToAPage()
        {
            string dir = Path.Combine(Path.GetTempPath(), "hmi-pdf-" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string pdf = Path.Combine(dir, "report.pdf");

            // The new domain reuses this domain's setup, so the test assembly and its references
            // load the same way. ExecuteAssembly runs the assembly's entry point and returns its
            // int result.
            AppDomain domain = AppDomain.CreateDomain("report", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                Assert.Equal(0, domain.ExecuteAssembly(typeof(ReportHost).Assembly.Location, new[] { pdf }));
            }
            finally
            {
                // Unloading in finally keeps a failed run from leaving the domain loaded.
                AppDomain.Unload(domain);
            }

            // Every PDF file starts with the four characters %PDF.
            Assert.Equal("%PDF", File.ReadAllText(pdf).Substring(0, 4));
            // pdftoppm renders every page at 30 dpi into PNG files whose names start with "page"
            // in the same folder. A nonzero exit code means it could not read the PDF.
            using (Process p = Process.Start(new ProcessStartInfo("pdftoppm", "-png -r 30 \"" + pdf + "\" \"" + Path.Combine(dir, "page") + "\"") { UseShellExecute = false }))
            {
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }
            string[] pages = Directory.GetFiles(dir, "page*.png");
            Assert.Single(pages);
            // Exactly one page image is expected, and more than 100 bytes rules out an empty file.
            Assert.True(new FileInfo(pages[0]).Length > 100);
        }

        [Fact]
        public void BodyStartsBelowAHeaderWithMargins()
        {
            string pdf = Path.Combine(Path.GetTempPath(), "hmi-pdf-" + Path.GetRandomFileName() + ".pdf");
            AppDomain domain = AppDomain.CreateDomain("margins", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                Assert.Equal(0, domain.ExecuteAssembly(typeof(ReportHost).Assembly.Location, new[] { pdf, "margins" }));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
            using (Process p = Process.Start(new ProcessStartInfo("pdftotext", "-bbox \"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string words = p.StandardOutput.ReadToEnd();
                // Takes the yMin of the first word element with the given text. InvariantCulture
                // keeps the decimal point valid in any locale. A larger yMin lies lower on the
                // page, so the body's first word must have the larger value.
                Func<string, double> top = word => double.Parse(System.Text.RegularExpressions.Regex.Match(words, "yMin=\"([0-9.]+)\"[^>]*>" + word + "<").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
                Assert.True(top("First") > top("Header"));
            }
        }

        [Fact]
        public void ParagraphOnALayerStartsBelowTheMarginsOfTheOneAbove()
        {
            AppDomain domain = AppDomain.CreateDomain("layer", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // 35 is the first paragraph's top margin 10, plus its height 20, plus its bottom
                // margin 5.
                Assert.Equal(35, domain.ExecuteAssembly(typeof(ReportHost).Assembly.Location, new[] { "layer" }));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }
}
