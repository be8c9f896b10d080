/*
 * Carries the key and name of a report that was just saved to the cloud, as routed event data.
 */
using System.Windows;

namespace Stimulsoft.Controls.Wpf.Ribbon22
{
    public class ReportSavedToCloudEventArgs : RoutedEventArgs
    {
        #region Properties
        public string SavedReportItemKey { get; }
        public string SavedReportName { get; }
        #endregion

        #region Constructor
        /// <summary>
        /// Ties these arguments to StiSaveAsStimulsoftCloudUserControl.ReportSavedToCloudEvent, so
        /// they only ever describe that event.
        /// </summary>
        public ReportSavedToCloudEventArgs(string savedReportItemKey, string savedReportName) : base(StiSaveAsStimulsoftCloudUserControl.ReportSavedToCloudEvent)
        {
            this.SavedReportItemKey = savedReportItemKey;
            this.SavedReportName = savedReportName;
        }
        #endregion
    }
}
