namespace Stimulsoft.Report.Publish
{
    /// <summary>
    /// The publish settings of one connection of the report.
    /// </summary>
    public class StiReportConnection
    {
        #region Properties
        /// <summary>
        /// The name of the connection in the report's dictionary.
        /// </summary>
        public string Name { get; set; }

        public StiConnectionUsageType Usage { get; set; } = StiConnectionUsageType.FromReport;
        #endregion
    }
}
