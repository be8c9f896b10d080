using Stimulsoft.Report.WpfDesign.Wizards;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Static class for a work with 'new report' dialog on the Stimulsoft WPF designer.
    /// </summary>
    public static class StiWpfReportNewDialog
    {
        #region Methods.New Methods
        /// <summary>
        /// Creates new report.
        /// </summary>
        /// <returns>Created report.</returns>
        public static StiReport CreateNewReport(StiWpfDesignerControl designer)
        {
            // Uses the designer's current report as the master report.
            return CreateNewReport(designer, designer.Report);
        }

        /// <summary>
        /// Creates new report.
        /// </summary>
        /// <returns>Created report.</returns>
        public static StiReport CreateNewReport(StiReport masterReport)
        {
            // Without a designer, the new-report window is built from the master report alone.
            return CreateNewReport(null, masterReport);
        }

        /// <summary>
        /// Creates new report.
        /// </summary>
        /// <returns>Created report.</returns>
        public static StiReport CreateNewReport(StiWpfDesignerControl designer, StiReport masterReport)
        {
            // Returns the created report only when the window is confirmed, otherwise null.
            var window = designer != null ? new StiNewWindow(designer) : new StiNewWindow(masterReport);
            if (window.ShowDialog() == true)
                return window.CreatedReport;

            return null;
        }
        #endregion
    }
}
