using System.IO;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The exported report before it is sent: the handler may rewrite the stream, the file name or the content type.
    /// </summary>
    public class StiExportReportResponseEventArgs : StiExportReportEventArgs
    {
        public Stream Stream { get; set; }

        public string FileName { get; set; }

        public string ContentType { get; set; }

        public StiExportReportResponseEventArgs(StiRequestParams requestParams, StiReport report, StiExportSettings settings,
            Stream stream, string fileName, string contentType)
            : base(requestParams, report, settings)
        {
            this.Stream = stream;
            this.FileName = fileName;
            this.ContentType = contentType;
        }
    }

    public delegate void StiExportReportResponseEventHandler(object sender, StiExportReportResponseEventArgs e);
}
