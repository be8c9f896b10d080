/*
 * Adapts a WPF viewer control to IStiReportTabHelper by forwarding each tab call to the viewer
 * given to the internal constructor.
 */
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer;
using System.Collections;
using System.Collections.Generic;

namespace Stimulsoft.Report.Wpf
{
    public class StiReportTabHelper : IStiReportTabHelper
    {
        private StiWpfViewerControl viewer;

        public void SelectLastReportTab()
        {
            viewer.SelectLastReportTab();
        }

        public void AddMainReportTabIfNeed()
        {
            viewer.AddMainReportTabIfNeed();
        }

        public void AddReportToTabs(StiPage page, StiReport report, StiDrillDownMode mode, bool checkMainReportTab = true)
        {
            // The page argument is not passed on; only report, mode and checkMainReportTab reach
            // the viewer.
            viewer.AddReportToTabs(report, mode, checkMainReportTab);
        }

        public void EnableReportTabs()
        {
            viewer.EnableReportTabs();
        }

        public bool NewDashboardTab(string pageGuid, string value, List<DictionaryEntry> parameters)
        {
            // Always returns false without touching the viewer or using its arguments.
            return false;
        }

        internal StiReportTabHelper(StiWpfViewerControl viewer)
        {
            this.viewer = viewer;
        }
    }
}
