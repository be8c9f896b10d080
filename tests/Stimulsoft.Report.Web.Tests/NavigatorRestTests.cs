using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Xunit;

namespace Stimulsoft.Report.Web.Tests
{
    [Collection("Web application")]
    public class NavigatorRestTests
    {
        [Fact]
        public void TheRestRouteAnswersALoginWithTheServersNotice()
        {
            // The Navigator site's REST handler (/1/...), its server settings from the application's web.config.
            var answer = WebHost.Instance.Request("1/login", null, null,
                new[] { new[] { "x-sti-UserName", "nobody@example.com" }, new[] { "x-sti-Password", "Wrong-123" } });
            Assert.True(answer.Status == 200, answer.Text);
            var login = JObject.Parse(answer.Text);
            Assert.True((string)login["Ident"] == "UserLogin", answer.Text);
            Assert.Equal((int)StiNoticeIdent.AuthUserNameOrPasswordIsNotCorrect, (int)login["ResultNotice"]["Ident"]);
        }

        [Fact]
        public void TheClientsPageGetsItsScript()
        {
            // The script that the client's page asks for: the client's scripts with the server's collections filled in.
            var answer = WebHost.Instance.Request("navigator.axd", "stiwebclient_script=WebClientScripts", null);
            Assert.True(answer.Status == 200, answer.Text);
            Assert.StartsWith("text/javascript", answer.ContentType);
            Assert.Contains("function StiCloudReportsWebClient(options)", answer.Text);
            Assert.Contains("\"localTimeZoneId\"", answer.Text);
        }
    }
}
