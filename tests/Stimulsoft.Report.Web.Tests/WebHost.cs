using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace Stimulsoft.Report.Web.Tests
{
    /// <summary>
    /// The answer of a request to the test web application.
    /// </summary>
    [Serializable]
    public class WebResponse
    {
        public int Status;
        public string ContentType;
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public byte[] Body;

        public string Text => Encoding.UTF8.GetString(Body);
    }

    /// <summary>
    /// An ASP.NET application on this machine, run in process: a folder with the test assemblies in its bin and a
    /// web.config that maps the test pages and handlers; requests go through HttpRuntime as a web server sends them.
    /// </summary>
    public class WebHost : MarshalByRefObject
    {
        private static WebHost host;

        /// <summary>
        /// The Navigator site's server storage: MariaDB on this machine (as .ci/run prepares it), or STI_TEST_MARIADB.
        /// </summary>
        private static readonly string MariaDb = Environment.GetEnvironmentVariable("STI_TEST_MARIADB")
            ?? "Server=127.0.0.1;Database=sti;User ID=sti;Password=sti";

        public static WebHost Instance
        {
            get
            {
                if (host != null) return host;

                var dir = Path.Combine(Path.GetTempPath(), "sti-web-tests-" + Guid.NewGuid().ToString("N"));
                var bin = Path.Combine(dir, "bin");
                var lib = Path.Combine(dir, "lib");
                Directory.CreateDirectory(bin);
                Directory.CreateDirectory(lib);
                foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
                {
                    var name = Path.GetFileName(file);
                    var isMvc = name.StartsWith("System.Web.", StringComparison.OrdinalIgnoreCase);
                    File.Copy(file, Path.Combine(isMvc ? lib : bin, name), true);
                }

                var assembly = typeof(WebHost).Assembly.GetName().Name;
                File.WriteAllText(Path.Combine(dir, "web.config"),
                    "<?xml version=\"1.0\"?><configuration>" +
                    "<configSections><section name=\"stimulsoft.server\" type=\"Stimulsoft.Server.StiServerConfigurationSection, Stimulsoft.Server\" /></configSections>" +
                    $"<stimulsoft.server><storage databaseType=\"MySql\" binaryStorageType=\"Database\" mySqlConnectionString=\"{MariaDb}\" /></stimulsoft.server>" +
                    "<system.web>" +
                    "<httpHandlers>" +
                    $"<add verb=\"*\" path=\"viewer.axd\" type=\"Stimulsoft.Report.Web.Tests.ViewerPage, {assembly}\" />" +
                    $"<add verb=\"*\" path=\"designer.axd\" type=\"Stimulsoft.Report.Web.Tests.DesignerPage, {assembly}\" />" +
                    $"<add verb=\"*\" path=\"designerfx.axd\" type=\"Stimulsoft.Report.Web.Tests.DesignerFxPage, {assembly}\" />" +
                    $"<add verb=\"*\" path=\"mobiledesigner.axd\" type=\"Stimulsoft.Report.Web.Tests.MobileDesignerPage, {assembly}\" />" +
                    $"<add verb=\"*\" path=\"mobile.axd\" type=\"Stimulsoft.Report.Web.Tests.MobileViewerPage, {assembly}\" />" +
                    "<add verb=\"*\" path=\"1/*\" type=\"Navigator.Web.RestV1Handler, Navigator.Web\" />" +
                    $"<add verb=\"*\" path=\"navigator.axd\" type=\"Stimulsoft.Report.Web.Tests.NavigatorPage, {assembly}\" />" +
                    $"<add verb=\"*\" path=\"navviewer.axd\" type=\"Stimulsoft.Report.Web.Tests.NavigatorViewerPage, {assembly}\" />" +
                    $"<add verb=\"*\" path=\"navshare.axd\" type=\"Stimulsoft.Report.Web.Tests.NavigatorSharePage, {assembly}\" />" +
                    $"<add verb=\"*\" path=\"mvc.axd\" type=\"Stimulsoft.Report.Web.Tests.MvcRequestHandler, {assembly}\" />" +
                    "</httpHandlers></system.web></configuration>");

                host = (WebHost)ApplicationHost.CreateApplicationHost(typeof(WebHost), "/", dir);
                return host;
            }
        }

        public override object InitializeLifetimeService() => null;

        /// <summary>
        /// Runs a static method in the application's domain (where its server and its cache are) and returns its result.
        /// </summary>
        public string[] Run(Func<string[]> method) => method();

        /// <summary>
        /// The assemblies of ASP.NET MVC stand beside bin (in lib), so that ASP.NET does not run their start methods
        /// (those of Web Pages register their module through Microsoft.Web.Infrastructure, which Mono's ASP.NET does
        /// not finish); the application loads them from there when the MVC viewer's controller needs them.
        /// </summary>
        public WebHost()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lib", new System.Reflection.AssemblyName(args.Name).Name + ".dll");
                return File.Exists(file) ? System.Reflection.Assembly.LoadFrom(file) : null;
            };
        }

        /// <summary>
        /// Sends a request (a form body for POST) and returns the answer.
        /// </summary>
        public WebResponse Request(string page, string query, string form, string[][] headers = null)
        {
            using (var done = new ManualResetEvent(false))
            {
                var request = new WorkerRequest(page, query, form, done) { Headers = headers };
                HttpRuntime.ProcessRequest(request);
                done.WaitOne(TimeSpan.FromSeconds(60));
                return request.Response;
            }
        }

        private class WorkerRequest : SimpleWorkerRequest
        {
            private readonly string path;
            public string[][] Headers;
            private readonly byte[] body;
            private readonly ManualResetEvent done;
            private readonly MemoryStream output = new MemoryStream();
            public readonly WebResponse Response = new WebResponse();

            public WorkerRequest(string page, string query, string form, ManualResetEvent done)
                : base(page, query, new StringWriter())
            {
                this.path = "/" + page;
                this.body = form != null ? Encoding.UTF8.GetBytes(form) : null;
                this.done = done;
            }

            public override string GetHttpVerbName() => body != null ? "POST" : "GET";

            // The whole path names the file (the base class takes a page in a folder, "1/login", as "1" with path info).
            public override string GetUriPath() => path;
            public override string GetFilePath() => path;
            public override string GetPathInfo() => string.Empty;
            public override string GetRawUrl() => string.IsNullOrEmpty(GetQueryString()) ? path : path + "?" + GetQueryString();

            public override string GetKnownRequestHeader(int index)
            {
                if (body != null && index == HeaderContentType) return "application/x-www-form-urlencoded; charset=utf-8";
                if (body != null && index == HeaderContentLength) return body.Length.ToString();
                return base.GetKnownRequestHeader(index);
            }

            public override string[][] GetUnknownRequestHeaders() => Headers;

            public override byte[] GetPreloadedEntityBody() => body;

            public override bool IsEntireEntityBodyIsPreloaded() => true;

            public override void SendStatus(int statusCode, string statusDescription) => Response.Status = statusCode;

            public override void SendKnownResponseHeader(int index, string value)
            {
                var name = GetKnownResponseHeaderName(index);
                Response.Headers[name] = value;
                if (index == HeaderContentType) Response.ContentType = value;
            }

            public override void SendUnknownResponseHeader(string name, string value) => Response.Headers[name] = value;

            public override void SendResponseFromMemory(byte[] data, int length) => output.Write(data, 0, length);

            public override void FlushResponse(bool finalFlush)
            {
            }

            public override void EndOfRequest()
            {
                Response.Body = output.ToArray();
                done.Set();
            }
        }
    }
}
