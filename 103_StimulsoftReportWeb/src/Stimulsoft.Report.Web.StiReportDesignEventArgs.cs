using System;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// Carries the report to be designed. It is fixed at construction and exposed read-only, and
    /// may be null.
    /// </summary>
    public class StiReportDesignEventArgs : EventArgs
    {
        private StiReport report;
        /// <summary>
        /// Gets report for design.
        /// </summary>
        public StiReport Report
        {
            get
            {
                return report;
            }
        }

        /// <summary>
        /// Creates a new instance of the StiReportDesignEventArgs class.
        /// </summary>
        /// <param name="report">Report.</param>
        public StiReportDesignEventArgs(StiReport report)
        {
            this.report = report;
        }
    }
}
