namespace Stimulsoft.Report
{
    /// <summary>
    /// The tag of a report node of the reports browser's tree ("isReport" in Reports.xml): the file
    /// of the template in the Reports folder and the report's description.
    /// </summary>
    public class StiReportItem
    {
        #region Properties
        /// <summary>
        /// Gets or sets the name of the template's file in the Reports folder.
        /// </summary>
        public string ReportFile { get; set; }

        /// <summary>
        /// Gets or sets the description of the report that the browser shows.
        /// </summary>
        public string Info { get; set; }
        #endregion

        #region Constructors
        public StiReportItem(string reportFile, string info)
        {
            this.ReportFile = reportFile;
            this.Info = info;
        }
        #endregion
    }
}
