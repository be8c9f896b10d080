using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// A report that is sent by e-mail: the handler sets the options of the e-mail (server, sender…).
    /// </summary>
    public class StiEmailReportEventArgs : StiExportReportEventArgs
    {
        public StiEmailOptions Options { get; set; }

        public StiEmailReportEventArgs(StiRequestParams requestParams, StiReport report, StiExportSettings settings, StiEmailOptions options)
            : base(requestParams, report, settings)
        {
            this.Options = options;
        }
    }

    public delegate void StiEmailReportEventHandler(object sender, StiEmailReportEventArgs e);
}
