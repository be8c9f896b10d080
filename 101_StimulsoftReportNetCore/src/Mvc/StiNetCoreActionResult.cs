using System;
using System.Net;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;

namespace Stimulsoft.Report.Mvc
{
    /// <summary>
    /// The answer of a Flash component's action on ASP.NET Core: the data with its content type, as a file (attachment
    /// or inline) when a file name is given, cached by the browser or not.
    /// </summary>
    public class StiNetCoreActionResult : ActionResult
    {
        public byte[] Data { get; }

        public string ContentType { get; }

        public string FileName { get; }

        public bool ShowSaveFileDialog { get; }

        public bool EnableBrowserCache { get; }

        public StiNetCoreActionResult(byte[] data, string contentType = "text/plain", string fileName = null, bool showSaveFileDialog = true, bool enableBrowserCache = false)
        {
            Data = data;
            ContentType = contentType;
            FileName = fileName;
            ShowSaveFileDialog = !string.IsNullOrEmpty(fileName) && showSaveFileDialog;
            EnableBrowserCache = enableBrowserCache;
        }

        public override async Task ExecuteResultAsync(ActionContext context)
        {
            if (context == null) throw new ArgumentNullException(nameof(context));
            if (Data == null || Data.Length == 0) return;

            var response = context.HttpContext.Response;
            if (!string.IsNullOrEmpty(FileName))
            {
                var disposition = ShowSaveFileDialog ? "attachment" : "inline";
                response.Headers["Content-Disposition"] = $"{disposition};filename=\"{FileName}\";filename*=UTF-8''{WebUtility.UrlEncode(FileName).Replace("+", "%20")}";
            }

            response.Headers["Cache-Control"] = EnableBrowserCache ? "public, max-age=31536000" : "no-cache, no-store, max-age=0, must-revalidate";
            response.ContentType = ContentType;
            response.ContentLength = Data.Length;
            await response.Body.WriteAsync(Data, 0, Data.Length);
        }
    }
}
