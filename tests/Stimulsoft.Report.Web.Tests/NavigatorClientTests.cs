using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Stimulsoft.Report.Web.Tests
{
    [Collection("Web application")]
    public class NavigatorClientTests
    {
        [Fact]
        public void TheNavigatorClientsPageStartsTheClientWithItsParameters()
        {
            var page = WebHost.Instance.Request("navigator.axd", "", null);
            Assert.True(page.Status == 200, page.Text);
            Assert.Contains("stiwebclient_css=", page.Text);
            var start = Regex.Match(page.Text, @"new StiCloudReportsWebClient\((.*)\);</script>", RegexOptions.Singleline);
            Assert.True(start.Success, page.Text);
            var parameters = JObject.Parse(start.Groups[1].Value);
            Assert.Equal("StiCloudReportsWebClient", (string)parameters["cloudReportsWebClientId"]);
            Assert.EndsWith("stiwebclient_image=", (string)parameters["imagesPath"]);
        }
    }
}
