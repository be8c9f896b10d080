using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.RecentFiles;

namespace Stimulsoft.Controls.Wpf.Ribbon22
{
    /// <summary>
    /// The Stimulsoft Cloud page of the Save As menu. Its tab is on only for a signed-in account and
    /// the cloud is reached through the accounts assembly's connector (StiRecent.Connector); neither
    /// is at hand here, so the page holds only what the Save As menu sets and calls on it.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiSaveAsStimulsoftCloudUserControl : UserControl
    {
        #region Fields
        private readonly StiRibbonSaveAsUserControl rootControl;
        #endregion

        #region Properties
        /// <summary>
        /// When true, the page reads the cloud folder again before it is shown.
        /// </summary>
        internal bool NeedToUpdate { get; set; } = true;

        /// <summary>
        /// The cloud folder to show when the page is shown next.
        /// </summary>
        internal StiRecentFolder GotoRecentFolder { get; set; }
        #endregion

        #region Events
        /// <summary>
        /// Raised when a report is saved to the cloud from this page.
        /// </summary>
        public static readonly RoutedEvent ReportSavedToCloudEvent = EventManager.RegisterRoutedEvent(
            "ReportSavedToCloud", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StiSaveAsStimulsoftCloudUserControl));
        #endregion

        #region Methods
        internal void Localize()
        {
        }

        internal void DoScaling()
        {
        }
        #endregion

        public StiSaveAsStimulsoftCloudUserControl(StiRibbonSaveAsUserControl rootControl)
        {
            this.rootControl = rootControl;
        }
    }
}
