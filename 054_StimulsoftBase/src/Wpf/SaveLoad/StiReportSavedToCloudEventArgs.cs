/*
 * Event data carrying the item key and name of a report saved to the cloud; both values are set in
 * the constructor and cannot change afterwards.
 */
using System;

namespace Stimulsoft.Base.Wpf.SaveLoad
{
    public class StiReportSavedToCloudEventArgs : EventArgs
    {
        public string ReportItemKey { get; }

        public string ReportName { get; }

        #region Constructor

        public StiReportSavedToCloudEventArgs(string reportItemKey, string reportName)
        {
            this.ReportItemKey= reportItemKey;
            this.ReportName = reportName;
        }

        #endregion
    }
}
