using System;
using System.IO;
using System.Text;
using System.Web;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Stimulsoft.Server.Tests
{
    /// <summary>
    /// The Navigator site's actions handler (024's ActionsHandler over 086's StiNavigatorActionsHelper), given a request
    /// as ASP.NET hands it one, against the running server of the fixture.
    /// </summary>
    public class NavigatorHandlerTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture server;

        public NavigatorHandlerTests(ServerFixture server) => this.server = server;

        private static string Post(string command, string body)
        {
            var request = new PostRequest("ActionsHandler.ashx", "command=" + command, Encoding.UTF8.GetBytes(body));
            new global::Navigator.Web.ActionsHandler().ProcessRequest(new HttpContext(request));
            return Encoding.UTF8.GetString(request.Output.ToArray());
        }

        [Fact]
        public void TheActionsHandlerSignsInAndGivesTinyKeys()
        {
            var userName = server.NewUser();

            var answer = Post("service/login", $"{{\"UserName\":\"{userName}\",\"Password\":\"{ServerFixture.Password}\"}}");
            var login = JObject.Parse(answer);
            Assert.True((bool)login["ResultSuccess"]);
            Assert.False(string.IsNullOrEmpty((string)login["ResultSessionKey"]));

            var wrong = JObject.Parse(Post("service/login", $"{{\"UserName\":\"{userName}\",\"Password\":\"Wrong-123\"}}"));
            Assert.NotEqual(true, (bool?)wrong["ResultSuccess"]);
            Assert.Null(wrong["ResultSessionKey"]);

            // One short key for a full key, however often it is asked.
            var fullKey = Guid.NewGuid().ToString("N");
            var tinyKey = Post("service/tinykey", fullKey);
            Assert.True(tinyKey.Length >= 5 && tinyKey.Length < fullKey.Length, tinyKey);
            Assert.Equal(tinyKey, Post("service/tinykey", fullKey));

            // An unknown command is answered with the server's exception command.
            Assert.Equal("SystemException", (string)JObject.Parse(Post("nothing", ""))["Ident"]);
        }

        /// <summary>
        /// A POST to the handler with its body, as the web server hands it to ASP.NET; the answer is kept.
        /// </summary>
        private class PostRequest : HttpWorkerRequest
        {
            private readonly string page;
            private readonly string query;
            private readonly byte[] body;

            public MemoryStream Output { get; } = new MemoryStream();

            public PostRequest(string page, string query, byte[] body)
            {
                this.page = page;
                this.query = query;
                this.body = body;
            }

            public override string GetUriPath() => "/" + page;
            public override string GetQueryString() => query;
            public override string GetRawUrl() => "/" + page + "?" + query;
            public override string GetHttpVerbName() => "POST";
            public override string GetHttpVersion() => "HTTP/1.1";
            public override string GetRemoteAddress() => "127.0.0.1";
            public override int GetRemotePort() => 0;
            public override string GetLocalAddress() => "127.0.0.1";
            public override int GetLocalPort() => 80;
            public override string GetKnownRequestHeader(int index)
            {
                if (index == HeaderContentLength) return body.Length.ToString();
                if (index == HeaderContentType) return "application/json; charset=utf-8";
                return null;
            }
            public override byte[] GetPreloadedEntityBody() => body;
            public override int GetPreloadedEntityBodyLength() => body.Length;
            public override int GetTotalEntityBodyLength() => body.Length;
            public override bool IsEntireEntityBodyIsPreloaded() => true;
            public override void SendStatus(int statusCode, string statusDescription) { }
            public override void SendKnownResponseHeader(int index, string value) { }
            public override void SendUnknownResponseHeader(string name, string value) { }
            public override void SendResponseFromMemory(byte[] data, int length) => Output.Write(data, 0, length);
            public override void SendResponseFromFile(string filename, long offset, long length) { }
            public override void SendResponseFromFile(IntPtr handle, long offset, long length) { }
            public override void FlushResponse(bool finalFlush) { }
            public override void EndOfRequest() { }
        }
    }
}
