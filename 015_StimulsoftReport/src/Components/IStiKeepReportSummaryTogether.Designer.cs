namespace Stimulsoft.Report.Components
{
    public interface IStiKeepReportSummaryTogether
    {
        #region Properties
        bool KeepReportSummaryTogether { get; set; }
        #endregion
    }
}
