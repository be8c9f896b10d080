using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Xunit;

namespace Samples.Tests
{
    /// <summary>
    /// 033 and 064: the helpers that load a template, render it and export it for a web page.
    /// </summary>
    public class WebReportHelperTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "samples-tests-" + Guid.NewGuid().ToString("N"));

        public WebReportHelperTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// The request of the page that calls the helper: its virtual paths are mapped into the application's folder.
        /// </summary>
        private class WorkerRequest : System.Web.Hosting.SimpleWorkerRequest
        {
            private readonly string appDir;

            public WorkerRequest(string appDir) : base("/", appDir, "report.aspx", "", TextWriter.Null)
            {
                this.appDir = appDir;
            }

            public override string MapPath(string path)
            {
                return Path.Combine(appDir, path.Replace('\\', '/').TrimStart('/'));
            }
        }

        private static string PdfText(string file)
        {
            using (var pdf = UglyToad.PdfPig.PdfDocument.Open(File.ReadAllBytes(file)))
                return string.Join(" ", pdf.GetPages().SelectMany(p => p.GetWords()).Select(w => w.Text));
        }

        [Fact]
        public void SsReportExportsATemplateWithTheRowsOfAnXmlFileToPdf()
        {
            var xmlFile = Path.Combine(dir, "orders.xml");
            File.WriteAllText(xmlFile, "<Orders><Order><Name>Smith</Name><Amount>10</Amount></Order><Order><Name>Jones</Name><Amount>20</Amount></Order></Orders>");
            var data = new DataSet();
            data.ReadXml(xmlFile);

            // The template: a data band over the XML file's table, saved as the helper's callers keep it.
            var template = new StiReport { ReportUnit = StiReportUnitType.HundredthsOfInch };
            template.RegData(data);
            template.Dictionary.Synchronize();
            var band = new StiDataBand(new RectangleD(0, 0, 400, 20)) { DataSourceName = "Order" };
            band.Components.Add(new StiText(new RectangleD(0, 0, 200, 20), "{Order.Name}"));
            band.Components.Add(new StiText(new RectangleD(200, 0, 200, 20), "{Order.Amount}"));
            template.Pages[0].Components.Add(band);
            var templateFile = Path.Combine(dir, "orders.mrt");
            template.Save(templateFile);

            var pdfFile = Path.Combine(dir, "orders.pdf");
            new ssStiReport.ssReport().exportXmlPdf(templateFile, xmlFile, pdfFile);

            Assert.Contains("Smith 10 Jones 20", PdfText(pdfFile));
        }

        [Fact]
        public void ObvaNoRendersTheTemplateOnTheServerThatTheRequestsConnectionFileNames()
        {
            // The web application's folder, with the connection file that the helper finds through the current request.
            var udl = Path.Combine(dir, "ss_custom", "aziende", "__server__", "azi_connessione");
            Directory.CreateDirectory(udl);
            File.WriteAllLines(Path.Combine(udl, "ss_report_connessione.udl"), new[]
            {
                "[oledb]", "; Everything after this line is an OLE DB initstring",
                "Provider=SQLOLEDB.1;Persist Security Info=False;User ID=sa;Initial Catalog=ss_report;Data Source=sqlserver.invalid"
            });
            AppDomain.CurrentDomain.SetData(".appPath", dir + Path.DirectorySeparatorChar);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            HttpContext.Current = new HttpContext(new WorkerRequest(dir));

            var template = new StiReport { ReportUnit = StiReportUnitType.HundredthsOfInch };
            foreach (var name in new[] { "sDOCID", "sCODAZI", "sIntestazione", "sPiede", "sNomeReport", "sDataReport" })
                template.Dictionary.Variables.Add(new StiVariable("", name, name, typeof(string), "", false));
            var band = new StiReportTitleBand(new RectangleD(0, 0, 400, 20));
            band.Components.Add(new StiText(new RectangleD(0, 0, 400, 20), "{sIntestazione} {sDOCID} {sNomeReport}"));
            template.Pages[0].Components.Add(band);
            template.Save(Path.Combine(dir, "doc.mrt"));

            // The template is loaded, its variables set and it is compiled; rendering connects to the SQL Server that the
            // connection file names, with the caller's login. No SQL Server runs here, so it ends there, before the export.
            var pdfFile = Path.Combine(dir, "doc.pdf");
            Assert.Throws<System.Data.SqlClient.SqlException>(() => obvaNo.ssStiReport.exportFromTab(dir + Path.DirectorySeparatorChar, "doc.mrt",
                (int)StiExportFormat.Pdf, pdfFile, "D42", "A01", "user", "secret", "Invoice", "Footer", "2024-05-01"));
            Assert.False(File.Exists(pdfFile));
        }
    }
}
