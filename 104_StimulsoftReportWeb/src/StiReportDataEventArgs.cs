using System;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The report of a request of a web designer: the handler may replace it (a template to edit, a report to render).
    /// </summary>
    public class StiReportDataEventArgs : EventArgs
    {
        public StiRequestParams RequestParams { get; }

        public StiReport Report { get; set; }

        public StiReportDataEventArgs(StiRequestParams requestParams, StiReport report)
        {
            this.RequestParams = requestParams;
            this.Report = report;
        }
    }

    public delegate void StiReportDataEventHandler(object sender, StiReportDataEventArgs e);
}
