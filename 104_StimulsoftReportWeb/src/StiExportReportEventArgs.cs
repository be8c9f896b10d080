using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// A report that is exported from the preview, with the settings of the export (the handler may change them).
    /// </summary>
    public class StiExportReportEventArgs : StiReportDataEventArgs
    {
        public StiExportSettings Settings { get; set; }

        public StiExportReportEventArgs(StiRequestParams requestParams, StiReport report, StiExportSettings settings)
            : base(requestParams, report)
        {
            this.Settings = settings;
        }
    }

    public delegate void StiExportReportEventHandler(object sender, StiExportReportEventArgs e);
}
