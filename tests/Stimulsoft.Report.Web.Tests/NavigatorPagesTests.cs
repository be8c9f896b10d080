using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Stimulsoft.Base;
using Stimulsoft.Server;
using Stimulsoft.Server.Objects;
using Xunit;

namespace Stimulsoft.Report.Web.Tests
{
    [Collection("Web application")]
    public class NavigatorPagesTests
    {
        private const string Data = "{\"Orders\":[{\"Name\":\"Smith\"},{\"Name\":\"Jones\"},{\"Name\":\"Brown\"}]}";

        /// <summary>
        /// In the application's domain: a user of the Navigator site's server, signed in; a report template of theirs and
        /// a JSON file that they share with registered users. Answers the session and the two keys.
        /// </summary>
        private static string[] UserWithItems()
        {
            StiServerConfigFromWebLoader.Load();
            var name = $"user{Guid.NewGuid():N}@example.com";
            StiUserCommandExecutors.SignUp.UserSignUp(null, "Test", "User", name, "Secret-123", null, null, out _, false, "tests", null, false, "tests");
            var session = ((StiUserCommands.Login)StiCommandToServer.RunCommand(new StiUserCommands.Login { UserName = name, Password = "Secret-123" })).ResultSessionKey;

            string Save(StiItem item, byte[] content)
            {
                var key = ((StiItemCommands.Save)StiCommandToServer.RunCommand(new StiItemCommands.Save { SessionKey = session, Items = new List<StiItem> { item } })).ResultItems[0].Key;
                StiCommandToServer.RunCommand(new StiItemResourceCommands.Save { SessionKey = session, ItemKey = key, Resource = content });
                return key;
            }

            var template = Save(new StiReportTemplateItem { Name = "Orders" }, ViewerPage.OrdersReport().SaveToByteArray());
            var file = Save(new StiFileItem { Name = "Orders", FileType = StiFileType.Json }, Encoding.UTF8.GetBytes(Data));
            StiCommandToServer.RunCommand(new StiItemCommands.SetShareInfo { SessionKey = session, ItemKeys = new List<string> { file }, ShareLevel = StiShareLevel.Registered });
            return new[] { session, template, file };
        }

        [Fact]
        public void TheViewerPageExportsTheTemplateInTheClientsThemeAndTheSharePageServesRegisteredSharesToItsSession()
        {
            var user = WebHost.Instance.Run(UserWithItems);

            // Viewer.aspx as the client posts it: the theme and title of its window; with a template and the session, its export.
            var page = WebHost.Instance.Request("navviewer.axd", null, "themeName=Office2013WhiteBlue&windowTitle=Orders");
            Assert.True(page.Status == 200, page.Text);
            Assert.Matches(new Regex(@"<title>\s*Orders\s*</title>"), page.Text);
            Assert.Contains("stimulsoft_image=Office2013.", page.Text);

            var pdf = WebHost.Instance.Request("navviewer.axd", null, $"themeName=Office2013WhiteBlue&exportType=pdf&reportTemplateItemKey={user[1]}&sessionKey={user[0]}");
            Assert.True(pdf.ContentType.StartsWith("application/pdf"), pdf.Text);
            using (var document = UglyToad.PdfPig.PdfDocument.Open(pdf.Body))
                Assert.Contains("Orders of Nobody", document.GetPage(1).Text);

            // Share.aspx: the file shared with registered users goes to the session that the client posts, as it is.
            var parameters = Convert.ToBase64String(Encoding.UTF8.GetBytes($"{{\"sessionkey\":\"{user[0]}\"}}"));
            var share = WebHost.Instance.Request("navshare.axd", "shareKey=" + user[2], "dorlarel_parameters=" + Uri.EscapeDataString(parameters));
            Assert.True(share.ContentType.StartsWith("application/json"), share.Text);
            Assert.Equal(Data, share.Text);

            // The share viewer's callback, with the session and the item that the client posts: its GetReport handler gives the report.
            var viewState = Regex.Match(WebHost.Instance.Request("navshare.axd", null, null).Text, "id=\"__VIEWSTATE\" value=\"([^\"]*)\"").Groups[1].Value;
            parameters = Convert.ToBase64String(Encoding.UTF8.GetBytes($"{{\"sessionkey\":\"{user[0]}\",\"itemkey\":\"{user[1]}\"}}"));
            var callback = WebHost.Instance.Request("navshare.axd", null, "__CALLBACKID=StiCloudReportsShareViewer&__CALLBACKPARAM=FirstPage&__EVENTTARGET=&__EVENTARGUMENT=" +
                $"&__VIEWSTATE={Uri.EscapeDataString(viewState)}&dorlarel_parameters={Uri.EscapeDataString(parameters)}");
            Assert.True(callback.Text.Contains("Orders of Nobody"), callback.Text);
        }

        [Fact]
        public void TheViewerPageShowsAndPagesTheTemplateOfItsSession()
        {
            var user = WebHost.Instance.Run(UserWithItems);
            var form = $"themeName=Office2013WhiteBlue&windowTitle=Orders&reportTemplateItemKey={user[1]}&attachedItems=%5B%22{user[2]}%22%5D&sessionKey=";

            // Viewer.aspx as the client posts it: page 1 of the template over the attached JSON; the viewer's callback pages it, its postback saves the PDF.
            var page = WebHost.Instance.Request("navviewer.axd", null, form + user[0]);
            Assert.True(page.Text.Contains("Smith") && !page.Text.Contains("Jones"), page.Text);
            var next = WebHost.Instance.Request("navviewer.axd", null, ViewerTests.Callback(page.Text, "StiCloudReportsWebViewer", "NextPage"));
            Assert.True(next.Text.Contains("Jones") && !next.Text.Contains("Smith"), next.Text);
            var pdf = WebHost.Instance.Request("navviewer.axd", null, ViewerTests.PostBack(page.Text, "StiCloudReportsWebViewer", "SavePdf"));
            using (var document = UglyToad.PdfPig.PdfDocument.Open(pdf.Body))
                Assert.Equal(3, document.NumberOfPages);

            // Another session gets the empty viewer.
            var other = WebHost.Instance.Request("navviewer.axd", null, form + StiKeyHelper.GenerateKey());
            Assert.True(other.Status == 200 && other.Text.Contains("StiCloudReportsWebViewer") && !other.Text.Contains("Smith"), other.Text);
        }
    }
}
