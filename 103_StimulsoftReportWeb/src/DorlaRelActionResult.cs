using System;
using System.IO;
using System.Text;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The answer of a web component's request: the data, its content type and the file name with which it is
    /// sent (attachment or inline). The MVC and the web controls send it as their response.
    /// </summary>
    public class DorlaRelActionResult
    {
        #region Properties
        public byte[] Data { get; set; }

        public string ContentType { get; set; }

        public string FileName { get; set; }

        public bool ShowSaveFileDialog { get; set; }
        #endregion

        #region Methods.Static
        /// <summary>
        /// The text as UTF-8 plain text.
        /// </summary>
        public static DorlaRelActionResult StringResult(StiRequestParams requestParams, string data)
        {
            return new DorlaRelActionResult(data);
        }

        /// <summary>
        /// The answer to a request whose report is not there (not cached or not sent): no data.
        /// </summary>
        public static DorlaRelActionResult EmptyReportResult()
        {
            return new DorlaRelActionResult();
        }

        /// <summary>
        /// An error as the text "ServerError:" and its message, which the client shows.
        /// </summary>
        public static DorlaRelActionResult ErrorResult(StiRequestParams requestParams, string message)
        {
            return StringResult(requestParams, "ServerError:" + message);
        }

        /// <summary>
        /// The answer to a request for a dashboard when the dashboards' assemblies are not loaded.
        /// </summary>
        public static DorlaRelActionResult DashboardNotSupportedResult(StiRequestParams requestParams)
        {
            return ErrorResult(requestParams, "Dashboards are not supported: the dashboards' assemblies are not loaded.");
        }

        /// <summary>
        /// The message of the exception with the messages of its inner exceptions, one a line.
        /// </summary>
        public static string GetErrorMessageText(Exception exception)
        {
            var text = new StringBuilder(exception.Message);
            for (var inner = exception.InnerException; inner != null; inner = inner.InnerException)
                text.Append("\r\n").Append(inner.Message);

            return text.ToString();
        }
        #endregion

        public DorlaRelActionResult() : this(new byte[0], "text/plain")
        {
        }

        public DorlaRelActionResult(string data) : this(Encoding.UTF8.GetBytes(data ?? string.Empty), "text/plain")
        {
        }

        public DorlaRelActionResult(Stream data, string contentType, string fileName = null, bool showSaveFileDialog = false)
            : this((data as MemoryStream)?.ToArray() ?? Stimulsoft.Base.StreamExt.ReadAllBytes(data), contentType, fileName, showSaveFileDialog)
        {
        }

        public DorlaRelActionResult(byte[] data, string contentType, string fileName = null, bool showSaveFileDialog = false)
        {
            this.Data = data;
            this.ContentType = contentType;
            this.FileName = fileName;
            this.ShowSaveFileDialog = showSaveFileDialog;
        }
    }
}
