using Stimulsoft.Report.Web;
using System;
using System.ComponentModel;
using System.Threading;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace Stimulsoft.Report.Mvc
{
	/// <summary>
	/// An action result that returns Stimulsoft Mvc services result to the caller.
	/// </summary>
    public class StiMvcActionResult : ActionResult
    {
        #region Properties
        public byte[] Data { get; }

        public string ContentType { get; }

        public bool EnableBrowserCache { get; }

        public string FileName { get; }

        public bool ShowSaveFileDialog { get; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Obsolete("This property is obsolete, pleasu use the ShowSaveFileDialog property instead.")]
        public bool SaveFileDialog => ShowSaveFileDialog;
        #endregion

		/// <summary>
		/// Empty constructor
		/// </summary>
        public StiMvcActionResult() : this(string.Empty)
        {
        }

		/// <summary>
		/// Creates a new StiMvcActionResult object with specified parameters.
		/// </summary>
		/// <param name="data">Action result data as a string.</param>
		/// <param name="contentType">A content type of action result.</param>
		/// <param name="fileName">A file name of action result.</param>
		/// <param name="showSaveFileDialog">Shows dialog to save file.</param>
		/// <param name="enableBrowserCache">Enables browser cache.</param>
        public StiMvcActionResult(string data, string contentType = "text/plain", string fileName = null, bool showSaveFileDialog = true, bool enableBrowserCache = false) : this(Encoding.UTF8.GetBytes(data), contentType, fileName, showSaveFileDialog, enableBrowserCache)
        {
        }

		/// <summary>
		/// Creates a new StiMvcActionResult object with specified parameters.
		/// </summary>
		/// <param name="data">Action result data as a stream.</param>
		/// <param name="contentType">A content type of action result.</param>
		/// <param name="fileName">A file name of action result.</param>
		/// <param name="showSaveFileDialog">Shows dialog to save file.</param>
		/// <param name="enableBrowserCache">Enables browser cache.</param>
		public StiMvcActionResult(Stream data, string contentType = "text/plain", string fileName = null, bool showSaveFileDialog = true, bool enableBrowserCache = false) : this((data as MemoryStream)?.ToArray() ?? Stimulsoft.Base.StreamExt.ReadAllBytes(data), contentType, fileName, showSaveFileDialog, enableBrowserCache)
        {
        }

		/// <summary>
		/// Creates a new StiMvcActionResult object with specified parameters.
		/// </summary>
		/// <param name="data">Action result data as a byte array.</param>
		/// <param name="contentType">A content type of action result.</param>
		/// <param name="fileName">A file name of action result.</param>
		/// <param name="showSaveFileDialog">Shows dialog to save file.</param>
		/// <param name="enableBrowserCache">Enables browser cache.</param>
		public StiMvcActionResult(byte[] data, string contentType = "text/plain", string fileName = null, bool showSaveFileDialog = true, bool enableBrowserCache = false)
        {
            Data = data;
            ContentType = contentType;
            FileName = fileName;
            // The save dialog is only requested when a file name is given; without one the flag is
            // always false.
            ShowSaveFileDialog = !string.IsNullOrEmpty(fileName) && showSaveFileDialog;
            EnableBrowserCache = enableBrowserCache;
        }

        public override void ExecuteResult(ControllerContext context)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            // A null or zero-length payload writes nothing at all, so no headers, content type or
            // cache settings are set on the response.
            if (Data == null || Data.Length == 0)
                return;

            var response = context.HttpContext.Response;
            if (!string.IsNullOrEmpty(FileName))
            {
                string showDialog = ShowSaveFileDialog ? "attachment" : "inline";
                // Sends both a quoted plain name and a UTF-8 percent-encoded name; UrlEncode turns
                // spaces into "+", which is replaced with "%20" so "my report.pdf" becomes
                // "my%20report.pdf".
                string headerValue = $"{showDialog};filename=\"{FileName}\";filename*=UTF-8''{HttpUtility.UrlEncode(FileName).Replace("+", "%20")}";
                response.AppendHeader("Content-Disposition", headerValue);
            }

            if (EnableBrowserCache)
            {
                // Cached copies stay valid for one year from the server's local time.
                response.Cache.SetExpires(DateTime.Now.AddYears(1));
                response.Cache.SetCacheability(HttpCacheability.Public);
            }
            else
            {
                // An expiry in the past keeps the browser from reusing an earlier copy.
                response.Cache.SetExpires(DateTime.MinValue);
                response.Cache.SetCacheability(HttpCacheability.NoCache);
            }

            response.ContentType = ContentType;
            response.ContentEncoding = Encoding.UTF8;
            // Content-Length is the byte count of Data, not the character count of any source
            // string.
            response.AddHeader("Content-Length", this.Data.Length.ToString());
            response.BinaryWrite(this.Data);

            if (StiOptions.Web.AllowGCCollect)
                CollectGarbageOnRequestCompleted(context);
        }

        // In a method of its own: Mono's HttpContextBase has no AddOnRequestCompleted, and its runtime resolves
        // the call only when this method runs (when the garbage collection is asked for).
        private static void CollectGarbageOnRequestCompleted(ControllerContext context)
        {
            // Collection is deferred until the request completes and then queued to the thread
            // pool, so it does not delay writing the response.
            context.HttpContext.AddOnRequestCompleted((httpContext) =>
            {
                ThreadPool.QueueUserWorkItem(state => StiReportResponse.CollectGarbage());
            });
        }

        /// <summary>
        /// Unlike ExecuteResult, empty or null Data still produces a response here;
        /// ByteArrayContent requires a non-null array.
        /// </summary>
        public HttpResponseMessage ToHttpResponseMessage()
        {
            var response = new HttpResponseMessage();
            response.Content = new ByteArrayContent(Data);

            if (!string.IsNullOrEmpty(FileName))
            {
                string showDialog = ShowSaveFileDialog ? "attachment" : "inline";
                string headerValue = $"{showDialog};filename=\"{FileName}\";filename*=UTF-8''{HttpUtility.UrlEncode(FileName).Replace("+", "%20")}";
                response.Content.Headers.Add("Content-Disposition", headerValue);
            }

            // 31536000 seconds is 365 days, matching the one-year expiry used in ExecuteResult.
            response.Headers.Add("Cache-Control", EnableBrowserCache ? "public, max-age=31536000" : "no-cache, no-store, max-age=0, must-revalidate");
            // The charset is appended to every content type, including binary ones.
            response.Content.Headers.Add("Content-Type", ContentType + "; charset=utf-8");
            response.Content.Headers.Add("Content-Length", Data.Length.ToString());

            return response;
        }

        public static StiMvcActionResult EmptyResult()
        {
            return new StiMvcActionResult();
        }

        public static StiMvcActionResult FromWebActionResult(DorlaRelActionResult result)
        {
            if (result == null)
                return EmptyResult();

            // Browser caching is not carried over from the web result, so it falls back to the
            // disabled default.
            return new StiMvcActionResult(result.Data, result.ContentType, result.FileName, result.ShowSaveFileDialog);
        }

        public static HttpResponseMessage ToHttpResponseMessage(ActionResult result)
        {
            if (result is StiMvcActionResult sti)
                return sti.ToHttpResponseMessage();

            // Any other action result type maps to an empty 204 response.
            return new HttpResponseMessage(HttpStatusCode.NoContent);
        }
    }
}
