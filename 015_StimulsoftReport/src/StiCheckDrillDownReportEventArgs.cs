#region Using directives
using System;
#endregion

namespace Stimulsoft.Report
{
    /// <summary>
    /// Carries the name of the report that a drill-down opens; a handler may replace it, and an
    /// empty name opens none.
    /// </summary>
    public class StiCheckDrillDownReportEventArgs : EventArgs
    {
        #region Properties
        /// <summary>
        /// Gets or sets the name (path) of the drill-down report.
        /// </summary>
        public string DrillDownReport { get; set; }
        #endregion

        #region this
        public StiCheckDrillDownReportEventArgs(string drillDownReport)
        {
            this.DrillDownReport = drillDownReport;
        }
        #endregion
    }
}
