using System;
using System.Diagnostics;
using System.IO;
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
        public static int Main(string[] args)
        {
            Document document = new Document("Alarm report", "Test");
            Page page = document.AddNewPage();
            page.AddHeader().AddNewTextElement().AddLine("Header line");
            TextElement body = page.AddNewParagraph().AddNewTextElement();
            body.AddLine("First line of the report body");
            body.AddLine("A second line of the report body");
            TableElement table = page.AddNewParagraph().AddNewTableElement();
            table.NewColumn("Alarm");
            table.NewRow();
            document.Save(args[0]);
            return 0;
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

            AppDomain domain = AppDomain.CreateDomain("report", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                Assert.Equal(0, domain.ExecuteAssembly(typeof(ReportHost).Assembly.Location, new[] { pdf }));
            }
            finally
            {
                AppDomain.Unload(domain);
            }

            Assert.Equal("%PDF", File.ReadAllText(pdf).Substring(0, 4));
            using (Process p = Process.Start(new ProcessStartInfo("pdftoppm", "-png -r 30 \"" + pdf + "\" \"" + Path.Combine(dir, "page") + "\"") { UseShellExecute = false }))
            {
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }
            string[] pages = Directory.GetFiles(dir, "page*.png");
            Assert.Single(pages);
            Assert.True(new FileInfo(pages[0]).Length > 100);
        }
    }
}
