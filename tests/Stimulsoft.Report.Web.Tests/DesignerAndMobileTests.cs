using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Stimulsoft.Report.Web.Tests
{
    [Collection("Web application")]
    public class DesignerAndMobileTests
    {
        private static string DesignerQuery(string action, string clientGuid) =>
            $"dorlarel_component=Designer&dorlarel_action={action}&dorlarel_id=designer&dorlarel_clientguid={clientGuid}";

        private static string TemplateForm(string template) =>
            "dorlarel_report=" + Uri.EscapeDataString(Convert.ToBase64String(Encoding.UTF8.GetBytes(template)));

        [Fact]
        public void TheDesignerOpensChangesSavesAndPreviewsATemplate()
        {
            var clientGuid = Guid.NewGuid().ToString("N");
            var opened = WebHost.Instance.Request("designer.axd", DesignerQuery("GetReport", clientGuid), null);
            Assert.True(opened.Status == 200, opened.Text);
            var template = Regex.Match(opened.Text, "<ReportTemplate>(.*)</ReportTemplate>", RegexOptions.Singleline).Groups[1].Value;
            Assert.Contains("Orders of {Customer}", template);

            var changed = template.Replace("Orders of {Customer}", "Sales of {Customer}");
            var saved = WebHost.Instance.Request("designer.axd", DesignerQuery("SaveReport", clientGuid), TemplateForm(changed));
            Assert.Contains("Sales of {Customer}", saved.Text);
            Assert.Contains("<ErrorString>0</ErrorString>", saved.Text);

            // The preview renders the saved (cached) template with the data that the page registers.
            var preview = WebHost.Instance.Request("designer.axd", DesignerQuery("PreviewReport", clientGuid), "");
            Assert.True(preview.Text.StartsWith("{"), preview.Text);
            var data = JObject.Parse(preview.Text);
            Assert.Equal(3, (int)data["pagesCount"]);
            Assert.Contains("Sales of Nobody", (string)data["pagesArray"][0]);
        }

        [Fact]
        public void SaveAsRaisesSaveReportAsWhoseErrorTextIsAnswered()
        {
            var clientGuid = Guid.NewGuid().ToString("N");
            var parameters = Uri.EscapeDataString(Convert.ToBase64String(Encoding.UTF8.GetBytes("{\"isSaveAs\":true}")));
            var saved = WebHost.Instance.Request("designer.axd", DesignerQuery("SaveReport", clientGuid) + "&dorlarel_parameters=" + parameters,
                TemplateForm(ViewerPage.OrdersReport().SaveToString()));
            Assert.Contains("<ErrorString>Saved as Orders</ErrorString>", saved.Text);
        }

        [Fact]
        public void TheDesignerAnswersOnlyItsOwnId()
        {
            var other = WebHost.Instance.Request("designer.axd", "dorlarel_component=Designer&dorlarel_action=GetReport&dorlarel_id=other&dorlarel_clientguid=x", null);
            Assert.DoesNotContain("<ReportTemplate>", other.Text);
            Assert.Contains("stiDesignerInit", other.Text);
        }

        private static string[] WriteSiteData()
        {
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Customers.xml"),
                "<Data><Customers><Name>Nobody</Name><City>Paris</City></Customers></Data>");
            return new string[0];
        }

        [Fact]
        public void TheFlashDesignerRetrievesTheColumnsOfAnXmlFileOfTheSite()
        {
            WebHost.Instance.Run(WriteSiteData);
            var data = "<Data><ConnectionType>StiXmlDatabase</ConnectionType><DataPath>Customers.xml</DataPath></Data>";
            var columns = WebHost.Instance.Request("designerfx.axd",
                "dorlarel_component=DesignerFx&dorlarel_action=RetrieveColumns&dorlarel_id=designerFx&dorlarel_clientguid=" + Guid.NewGuid().ToString("N"),
                "dorlarel_data=" + Uri.EscapeDataString(Convert.ToBase64String(Encoding.UTF8.GetBytes(data))));
            Assert.Contains("<Customers><Name type=\"System.String\" /><City type=\"System.String\" /></Customers>", columns.Text);
        }

        [Fact]
        public void TheMobileViewerShowsPagesPagesThroughThemAndExports()
        {
            var page = WebHost.Instance.Request("mobile.axd", "", null);
            Assert.True(page.Status == 200, page.Text);
            Assert.Contains("mobile_ReportPanel", page.Text);
            var key = Regex.Match(page.Text, "stimulsoft_key=([0-9a-f]+)").Groups[1].Value;
            string Query(string action) => $"stimulsoft_mobileviewer=mobile&stimulsoft_key={key}&stimulsoft_action={action}";

            var first = JObject.Parse(WebHost.Instance.Request("mobile.axd", Query("GetPages"), null).Text);
            Assert.Equal(3, (int)first["pagesCount"]);
            Assert.Contains("Smith", (string)first["pagesArray"][0]);

            var next = JObject.Parse(WebHost.Instance.Request("mobile.axd", Query("NextPage"), null).Text);
            Assert.Equal(1, (int)next["pageNumber"]);
            Assert.Contains("Jones", (string)next["pagesArray"][0]);
            Assert.DoesNotContain("Smith", (string)next["pagesArray"][0]);

            // Past the last page the viewer stays on it.
            WebHost.Instance.Request("mobile.axd", Query("LastPage"), null);
            var last = JObject.Parse(WebHost.Instance.Request("mobile.axd", Query("NextPage"), null).Text);
            Assert.Equal(2, (int)last["pageNumber"]);

            var pdf = WebHost.Instance.Request("mobile.axd", Query("SavePdf"), null);
            Assert.True(pdf.ContentType.StartsWith("application/pdf"), pdf.Text);
            using (var document = UglyToad.PdfPig.PdfDocument.Open(pdf.Body))
                Assert.Equal(3, document.NumberOfPages);
        }

        [Fact]
        public void TheMobileViewerRendersTheReportAgainWithTheSubmittedParameters()
        {
            var page = WebHost.Instance.Request("mobile.axd", "", null);
            var key = Regex.Match(page.Text, "stimulsoft_key=([0-9a-f]+)").Groups[1].Value;
            string Query(string action) => $"stimulsoft_mobileviewer=mobile&stimulsoft_key={key}&stimulsoft_action={action}";

            var parameters = JArray.Parse(WebHost.Instance.Request("mobile.axd", Query("GetParameters"), null).Text);
            Assert.Equal("Customer", (string)parameters[0]["name"]);

            WebHost.Instance.Request("mobile.axd", Query("NextPage"), null);
            var submitted = JObject.Parse(WebHost.Instance.Request("mobile.axd", Query("Submit") + "&stimulsoft_variables=" + Uri.EscapeDataString("{\"Customer\":\"Ann\"}"), null).Text);
            Assert.Equal(0, (int)submitted["pageNumber"]);
            Assert.Contains("Orders of Ann", (string)submitted["pagesArray"][0]);
        }

        [Fact]
        public void TheMobileViewerAnswersAnUnknownKeyWithAnError()
        {
            var answer = WebHost.Instance.Request("mobile.axd", "stimulsoft_mobileviewer=mobile&stimulsoft_key=none&stimulsoft_action=NextPage", null);
            Assert.Contains("not in the cache", answer.Text);
        }
        [Fact]
        public void TheMobileDesignerOpensAndSavesATemplate()
        {
            var page = WebHost.Instance.Request("mobiledesigner.axd", "", null);
            var key = Regex.Match(page.Text, "stimulsoft_key=([0-9a-f]+)").Groups[1].Value;
            var query = $"stimulsoft_mobiledesigner=mobiledesigner&stimulsoft_key={key}&stimulsoft_action=";

            var opened = WebHost.Instance.Request("mobiledesigner.axd", query + "OpenReport", null);
            Assert.Contains("Orders of {Customer}", opened.Text);

            var changed = opened.Text.Replace("Orders of {Customer}", "Orders by {Customer}");
            var saved = WebHost.Instance.Request("mobiledesigner.axd", query + "SaveReport",
                "stimulsoft_report=" + Uri.EscapeDataString(Convert.ToBase64String(Encoding.UTF8.GetBytes(changed))));
            Assert.Contains("Orders by {Customer}", saved.Text);
        }

        [Fact]
        public void TheMobileDesignerAddsAComponentThatTheSavedTemplateHolds()
        {
            var page = WebHost.Instance.Request("mobiledesigner.axd", "", null);
            var key = Regex.Match(page.Text, "stimulsoft_key=([0-9a-f]+)").Groups[1].Value;
            var query = $"stimulsoft_mobiledesigner=mobiledesigner&stimulsoft_key={key}&stimulsoft_action=";
            WebHost.Instance.Request("mobiledesigner.axd", query + "OpenReport", null);

            // The report as the client reads it: its pages with their components.
            var reportObject = JObject.Parse((string)JObject.Parse(WebHost.Instance.Request("mobiledesigner.axd", query + "GetReportObject", null).Text)["reportObject"]);
            var pageName = (string)reportObject["pages"][0]["name"];
            Assert.Contains(reportObject["pages"][0]["components"], c => (string)c["name"] == "Title");

            var param = "{\"pageName\":\"" + pageName + "\",\"typeComponent\":\"StiText\",\"componentRect\":\"20!300!100!20\",\"zoom\":\"1\"}";
            var created = JObject.Parse(WebHost.Instance.Request("mobiledesigner.axd", query + "CreateComponent",
                "stimulsoft_parameters=" + Uri.EscapeDataString(Convert.ToBase64String(Encoding.UTF8.GetBytes(param)))).Text);
            Assert.Equal("StiText", (string)created["typeComponent"]);
            Assert.Equal(pageName, (string)created["parentName"]);

            var saved = WebHost.Instance.Request("mobiledesigner.axd", query + "SaveReport", null);
            Assert.StartsWith("Text", (string)created["name"]);
            Assert.Contains((string)created["name"], saved.Text);
        }

        [Fact]
        public void TheMobileDesignerChangesTheReportUnit()
        {
            var page = WebHost.Instance.Request("mobiledesigner.axd", "", null);
            var key = Regex.Match(page.Text, "stimulsoft_key=([0-9a-f]+)").Groups[1].Value;
            var query = $"stimulsoft_mobiledesigner=mobiledesigner&stimulsoft_key={key}&stimulsoft_action=";
            WebHost.Instance.Request("mobiledesigner.axd", query + "OpenReport", null);

            var param = "{\"properties\":{\"reportUnit\":\"mm\"}}";
            var answer = JObject.Parse(WebHost.Instance.Request("mobiledesigner.axd", query + "SetReportProperties",
                "stimulsoft_parameters=" + Uri.EscapeDataString(Convert.ToBase64String(Encoding.UTF8.GetBytes(param)))).Text);
            Assert.Equal("mm", (string)answer["properties"]["reportUnit"]);
        }
    }
}
