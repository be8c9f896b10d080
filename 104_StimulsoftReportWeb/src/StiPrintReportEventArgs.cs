using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// A report that is printed from the preview, with the settings of its export for printing.
    /// </summary>
    public class StiPrintReportEventArgs : StiExportReportEventArgs
    {
        public StiPrintReportEventArgs(StiRequestParams requestParams, StiReport report, StiExportSettings settings)
            : base(requestParams, report, settings)
        {
        }
    }

    public delegate void StiPrintReportEventHandler(object sender, StiPrintReportEventArgs e);
}
