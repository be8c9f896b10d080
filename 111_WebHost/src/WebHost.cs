using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace Stimulsoft.WebHost
{
    /// <summary>
    /// A small web server for an ASP.NET site on this machine: an HttpListener on 127.0.0.1 hands each request to
    /// ASP.NET (an ApplicationHost over the site's folder, the request through HttpRuntime.ProcessRequest); files that
    /// ASP.NET does not handle are served as they are. Usage: Stimulsoft.WebHost.exe SITE_FOLDER [PORT] (8080 by default);
    /// the site's bin holds its assemblies; this assembly is copied there, as ASP.NET loads the host from it.
    /// </summary>
    public class WebHost : MarshalByRefObject
    {
        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("Usage: Stimulsoft.WebHost.exe SITE_FOLDER [PORT]");
                return;
            }

            var site = Path.GetFullPath(args[0]);
            var port = args.Length > 1 ? int.Parse(args[1]) : 8080;
            var bin = Path.Combine(site, "bin");
            Directory.CreateDirectory(bin);
            File.Copy(typeof(WebHost).Assembly.Location, Path.Combine(bin, Path.GetFileName(typeof(WebHost).Assembly.Location)), true);

            var host = (WebHost)ApplicationHost.CreateApplicationHost(typeof(WebHost), "/", site);
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Console.WriteLine($"Serving {site} at http://127.0.0.1:{port}/");

            while (listener.IsListening)
            {
                var context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Answer(host, context));
            }
        }

        private static void Answer(WebHost host, HttpListenerContext context)
        {
            try
            {
                var request = context.Request;
                byte[] body = null;
                if (request.HasEntityBody)
                {
                    using (var memory = new MemoryStream())
                    {
                        request.InputStream.CopyTo(memory);
                        body = memory.ToArray();
                    }
                }

                var headers = new Dictionary<string, string>();
                foreach (string name in request.Headers.Keys) headers[name] = request.Headers[name];

                var answer = host.Process(request.HttpMethod, request.Url.AbsolutePath.TrimStart('/'), request.Url.Query.TrimStart('?'), headers, body);

                var response = context.Response;
                response.StatusCode = answer.Status;
                foreach (var header in answer.Headers)
                {
                    if (string.Equals(header.Key, "Content-Length", StringComparison.OrdinalIgnoreCase)) continue;
                    if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) response.ContentType = header.Value;
                    else response.Headers[header.Key] = header.Value;
                }
                response.ContentLength64 = answer.Body.Length;
                response.OutputStream.Write(answer.Body, 0, answer.Body.Length);
                response.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                try { context.Response.Abort(); } catch { }
            }
        }

        public override object InitializeLifetimeService() => null;

        /// <summary>
        /// Runs one request in the application's domain: a static file of the site (not an ASP.NET page or handler)
        /// is answered as it is, everything else by ASP.NET.
        /// </summary>
        public Answer Process(string method, string page, string query, Dictionary<string, string> headers, byte[] body)
        {
            var file = Path.Combine(HttpRuntime.AppDomainAppPath, page);
            var extension = Path.GetExtension(page).ToLowerInvariant();
            if (extension != ".aspx" && extension != ".axd" && extension != ".ashx" && File.Exists(file))
                return new Answer { Status = 200, Body = File.ReadAllBytes(file), Headers = { ["Content-Type"] = MimeMapping.GetMimeMapping(file) } };

            using (var done = new ManualResetEvent(false))
            {
                var request = new WorkerRequest(method, page, query, headers, body, done);
                HttpRuntime.ProcessRequest(request);
                done.WaitOne(TimeSpan.FromMinutes(2));
                return request.Answer;
            }
        }

        private class WorkerRequest : SimpleWorkerRequest
        {
            private readonly string method, path;
            private readonly Dictionary<string, string> headers;
            private readonly byte[] body;
            private readonly ManualResetEvent done;
            private readonly MemoryStream output = new MemoryStream();
            public readonly Answer Answer = new Answer { Status = 200 };

            public WorkerRequest(string method, string page, string query, Dictionary<string, string> headers, byte[] body, ManualResetEvent done)
                : base(page, query, new StringWriter())
            {
                this.method = method;
                path = "/" + page;
                this.headers = headers;
                this.body = body;
                this.done = done;
            }

            public override string GetHttpVerbName() => method;

            // The whole path names the file (the base class takes a page in a folder, "1/login", as "1" with path info "/login").
            public override string GetUriPath() => path;
            public override string GetFilePath() => path;
            public override string GetPathInfo() => string.Empty;
            public override string GetRawUrl() => string.IsNullOrEmpty(GetQueryString()) ? path : path + "?" + GetQueryString();
            public override string GetFilePathTranslated() => Path.Combine(HttpRuntime.AppDomainAppPath, path.TrimStart('/'));

            public override string GetKnownRequestHeader(int index)
            {
                headers.TryGetValue(GetKnownRequestHeaderName(index), out var value);
                return value;
            }

            public override string GetUnknownRequestHeader(string name)
            {
                headers.TryGetValue(name, out var value);
                return value;
            }

            public override string[][] GetUnknownRequestHeaders()
            {
                var unknown = new List<string[]>();
                foreach (var header in headers)
                    if (GetKnownRequestHeaderIndex(header.Key) < 0) unknown.Add(new[] { header.Key, header.Value });
                return unknown.ToArray();
            }

            public override byte[] GetPreloadedEntityBody() => body;

            public override bool IsEntireEntityBodyIsPreloaded() => true;

            public override void SendStatus(int statusCode, string statusDescription) => Answer.Status = statusCode;

            public override void SendKnownResponseHeader(int index, string value) => Answer.Headers[GetKnownResponseHeaderName(index)] = value;

            public override void SendUnknownResponseHeader(string name, string value) => Answer.Headers[name] = value;

            public override void SendResponseFromMemory(byte[] data, int length) => output.Write(data, 0, length);

            public override void FlushResponse(bool finalFlush)
            {
            }

            public override void EndOfRequest()
            {
                Answer.Body = output.ToArray();
                done.Set();
            }
        }
    }

    /// <summary>
    /// The answer of a request: status, headers and body.
    /// </summary>
    [Serializable]
    public class Answer
    {
        public int Status;
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public byte[] Body = new byte[0];
    }
}
