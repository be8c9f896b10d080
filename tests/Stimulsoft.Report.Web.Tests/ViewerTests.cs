using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace Stimulsoft.Report.Web.Tests
{
    [Collection("Web application")]
    public class ViewerTests
    {
        private static string Field(string html, string name)
        {
            var match = Regex.Match(html, $"id=\"{name}\" value=\"([^\"]*)\"");
            return match.Success ? HttpUtility.HtmlDecode(match.Groups[1].Value) : string.Empty;
        }

        internal static string PostBack(string html, string target, string argument)
        {
            return $"__EVENTTARGET={HttpUtility.UrlEncode(target)}&__EVENTARGUMENT={HttpUtility.UrlEncode(argument)}" +
                   $"&__VIEWSTATE={HttpUtility.UrlEncode(Field(html, "__VIEWSTATE"))}";
        }

        internal static string Callback(string html, string target, string argument)
        {
            return $"__CALLBACKID={HttpUtility.UrlEncode(target)}&__CALLBACKPARAM={HttpUtility.UrlEncode(argument)}" +
                   $"&__VIEWSTATE={HttpUtility.UrlEncode(Field(html, "__VIEWSTATE"))}&__EVENTTARGET=&__EVENTARGUMENT=";
        }

        [Fact]
        public void PageRequestShowsTheFirstPageAndNextPageCallbackTheSecond()
        {
            var first = WebHost.Instance.Request("viewer.axd", "", null);
            Assert.Equal(200, first.Status);
            Assert.True(first.Text.Contains("viewer_ReportPanel"), "viewer_ReportPanel");
            Assert.True(first.Text.Contains("Smith"), "Smith");
            Assert.False(first.Text.Contains("Jones"), "Jones");

            var next = WebHost.Instance.Request("viewer.axd", "", Callback(first.Text, "viewer", "NextPage"));
            Assert.True(next.Text.Contains("Jones"), "Jones");
            Assert.False(next.Text.Contains("Smith"), "Smith");
        }

        [Fact]
        public void SaveMenuPostBackSendsThePdfOfTheReport()
        {
            var first = WebHost.Instance.Request("viewer.axd", "", null);
            var pdf = WebHost.Instance.Request("viewer.axd", "", PostBack(first.Text, "viewer", "SavePdf"));

            Assert.Equal("application/pdf", pdf.ContentType.Split(';')[0]);
            Assert.StartsWith("attachment", pdf.Headers["Content-Disposition"]);
            Assert.Equal(pdf.Headers["Content-Length"], pdf.Body.Length.ToString());
            using (var document = UglyToad.PdfPig.PdfDocument.Open(pdf.Body))
            {
                Assert.Equal(3, document.NumberOfPages);
                Assert.Contains("Jones", document.GetPage(2).Text);
            }
        }
    

        [Fact]
        public void PrintPostBackSendsTheWholeReportAsHtmlThatPrintsItself()
        {
            var first = WebHost.Instance.Request("viewer.axd", "", null);
            var print = WebHost.Instance.Request("viewer.axd", "", PostBack(first.Text, "viewer", "PrintWithoutPreview"));

            Assert.Equal("text/html", print.ContentType.Split(';')[0]);
            Assert.True(print.Text.Contains("window.print()"), "window.print()");
            Assert.True(print.Text.Contains("Smith"), "Smith");
            Assert.True(print.Text.Contains("Brown"), "Brown");
            Assert.False(print.Text.Contains("viewer_ReportPanel"), "viewer_ReportPanel");
        }

        [Fact]
        public void ParametersPanelShowsTheVariableAndItsCallbackRendersTheReportWithTheValue()
        {
            var first = WebHost.Instance.Request("viewer.axd", "", null);
            Assert.True(first.Text.Contains("viewerCustomer_textBoxFrom"), "viewerCustomer_textBoxFrom");
            Assert.True(first.Text.Contains("Orders of Nobody"), "Orders of Nobody");

            var values = "SubmitParams" + string.Join("~#~", "Customer", "false", "", "Alice", "false");
            var answer = WebHost.Instance.Request("viewer.axd", "", Callback(first.Text, "viewer", values));
            Assert.True(answer.Text.Contains("Orders of Alice"), "Orders of Alice");
        }

        [Fact]
        public void ParametersPanelTakesAFractionalNumberWithItsDecimalPoint()
        {
            var first = WebHost.Instance.Request("viewer.axd", "", null);
            Assert.True(first.Text.Contains("Orders of Nobody at 1"), "Orders of Nobody at 1");

            var values = "SubmitParams" + string.Join("~!~",
                string.Join("~#~", "Customer", "false", "", "Alice", "false"),
                string.Join("~#~", "Rate", "false", "", "2.5", "false"));
            var answer = WebHost.Instance.Request("viewer.axd", "", Callback(first.Text, "viewer", values));
            Assert.True(answer.Text.Contains("Orders of Alice at " + (2.5).ToString()), answer.Text);
        }
    }
}
