using System.Text;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The answer of a Flash component's request: the data, its content type and the file name with which it is sent.
    /// </summary>
    public class DorlaRelActionResult
    {
        public byte[] Data { get; set; }

        public string ContentType { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// The text as UTF-8 plain text.
        /// </summary>
        public static DorlaRelActionResult StringResult(StiRequestParams requestParams, string data)
        {
            return new DorlaRelActionResult(Encoding.UTF8.GetBytes(data ?? string.Empty), "text/plain");
        }

        public DorlaRelActionResult() : this(new byte[0], "text/plain")
        {
        }

        public DorlaRelActionResult(byte[] data, string contentType, string fileName = null)
        {
            this.Data = data;
            this.ContentType = contentType;
            this.FileName = fileName;
        }
    }
}
