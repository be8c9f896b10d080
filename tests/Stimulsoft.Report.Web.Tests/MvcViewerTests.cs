using System;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Stimulsoft.Report.Web.Tests
{
    // One web application serves both test classes: their requests go one after the other.
    [Collection("Web application")]
    public class MvcViewerTests
    {
        private static string Query(string action, string viewerAction, string clientGuid, string parameters = null)
        {
            var query = $"mvcaction={action}&dorlarel_component=Viewer&dorlarel_action={viewerAction}&dorlarel_id=MvcViewer1&dorlarel_clientguid={clientGuid}";
            if (parameters != null)
                query += "&dorlarel_parameters=" + Uri.EscapeDataString(Convert.ToBase64String(Encoding.UTF8.GetBytes(parameters)));
            return query;
        }

        [Fact]
        public void GetReportAnswersThePagesAndViewerEventExportsTheCachedReport()
        {
            var clientGuid = Guid.NewGuid().ToString("N");

            var viewer = WebHost.Instance.Request("mvc.axd", Query("GetReport", "GetReport", clientGuid), "");
            Assert.True(viewer.Status == 200, viewer.Text);
            Assert.True(viewer.ContentType.StartsWith("application/json"), viewer.Text);
            var data = JObject.Parse(viewer.Text);
            Assert.Equal(3, (int)data["pagesCount"]);
            Assert.Contains("Smith", (string)data["pagesArray"][0]);
            Assert.DoesNotContain("Jones", (string)data["pagesArray"][0]);

            var pdf = WebHost.Instance.Request("mvc.axd", Query("ViewerEvent", "ExportReport", clientGuid, "{\"exportFormat\":\"Pdf\"}"), "");
            Assert.True(pdf.ContentType.StartsWith("application/pdf"), pdf.Text);
            Assert.StartsWith("attachment;filename=\"Orders.pdf\"", pdf.Headers["Content-Disposition"]);
            using (var document = UglyToad.PdfPig.PdfDocument.Open(pdf.Body))
            {
                Assert.Equal(3, document.NumberOfPages);
                Assert.Contains("Jones", document.GetPage(2).Text);
            }
        }

        [Fact]
        public void InteractionWithTheParametersRendersTheCachedReportWithTheirValues()
        {
            var clientGuid = Guid.NewGuid().ToString("N");
            WebHost.Instance.Request("mvc.axd", Query("GetReport", "GetReport", clientGuid), "");

            var answer = WebHost.Instance.Request("mvc.axd", Query("ViewerEvent", "Interaction", clientGuid, "{\"variables\":{\"Customer\":\"Acme\"}}"), "");
            var data = JObject.Parse(answer.Text);
            Assert.Contains("Orders of Acme", (string)data["pagesArray"][0]);
        }

        [Fact]
        public void ExportOfAReportThatIsNotCachedAnswersNothing()
        {
            var pdf = WebHost.Instance.Request("mvc.axd", Query("ViewerEvent", "ExportReport", Guid.NewGuid().ToString("N"), "{\"exportFormat\":\"Pdf\"}"), "");
            Assert.Equal(200, pdf.Status);
            Assert.Empty(pdf.Body);
        }

        [Fact]
        public void FlashViewerGetReportAnswersTheSnapshotOfTheTemplate()
        {
            var query = "mvcaction=GetReportFx&dorlarel_component=ViewerFx&dorlarel_action=GetReport&dorlarel_id=FxViewer1&dorlarel_clientguid=" + Guid.NewGuid().ToString("N");
            var answer = WebHost.Instance.Request("mvc.axd", query, "");

            var xml = new System.Xml.XmlDocument();
            xml.LoadXml(answer.Text);
            var snapshot = xml.SelectSingleNode("/Container/ReportSnapshot");
            // The template is rendered before its snapshot, which says that it is no rendered document.
            Assert.Equal("False", snapshot.FirstChild.Attributes["isDocument"].Value);
            var pages = snapshot.SelectSingleNode("StiSerializer/RenderedPages");
            Assert.Equal("3", pages.Attributes["count"].Value);
            Assert.Contains("Jones", pages.ChildNodes[1].OuterXml);
        }
    }
}
