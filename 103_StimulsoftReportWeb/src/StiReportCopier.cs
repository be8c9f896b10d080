namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// Copies a report for a request that changes it (a drill-down), so a report shared by the object cache
    /// stays as it is.
    /// </summary>
    public static class StiReportCopier
    {
        /// <summary>
        /// A copy of the template of the report (StiReport.Clone), compiled again when compile is set.
        /// </summary>
        public static StiReport CloneReport(StiReport report, bool compile)
        {
            var copy = (StiReport)report.Clone();
            return compile ? StiReportHelper.GetCompiledReport(copy) : copy;
        }
    }
}
