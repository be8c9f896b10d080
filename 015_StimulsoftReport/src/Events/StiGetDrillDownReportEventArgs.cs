#region Using directives
using System;
#endregion

namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// Carries the report that a drill-down opens; a handler may replace it or cancel the
    /// drill-down.
    /// </summary>
    public class StiGetDrillDownReportEventArgs : EventArgs
    {
        #region Properties
        /// <summary>
        /// Gets or sets the report that the drill-down opens.
        /// </summary>
        public StiReport Report { get; set; }

        /// <summary>
        /// Gets or sets a value which cancels the drill-down.
        /// </summary>
        public bool Cancel { get; set; }
        #endregion
    }
}
