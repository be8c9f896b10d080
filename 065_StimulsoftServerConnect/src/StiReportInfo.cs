namespace Stimulsoft.Server.Connect
{
    /// <summary>
    /// Class to work with internal report information.
    /// </summary>
    public class StiReportInfo
    {
        /// <summary>
        /// Gets or sets the report contains report pages.
        /// </summary>
        /// <value>
        /// true if the report contains report pages; otherwise, false.
        /// </value>
        public bool ContainsReportPages { get; set; }

        /// <summary>
        /// Gets or sets the report contains dashboards.
        /// </summary>
        /// <value>
        /// true if the report contains dashboards; otherwise, false.
        /// </value>
        public bool ContainsDashboards { get; set; }
    }
}
