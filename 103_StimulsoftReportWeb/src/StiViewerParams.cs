namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The state of the viewer that sent a request.
    /// </summary>
    public class StiViewerParams
    {
        public StiReportType ReportType { get; set; }

        /// <summary>
        /// The index of the page that the viewer shows (-1: all pages).
        /// </summary>
        public int PageNumber { get; set; }

        /// <summary>
        /// The zoom of the viewer, in percent.
        /// </summary>
        public int Zoom { get; set; } = 100;
    }
}
