/*
 * Passes report-tab requests through to the viewer control supplied at construction, which does
 * the work. It holds no tab state of its own. Only code in the same assembly can create it,
 * because the constructor is internal.
 */
using Stimulsoft.Report.Components;
using System.Collections;
using System.Collections.Generic;

namespace Stimulsoft.Report.Viewer
{
    public class StiReportTabHelper : IStiReportTabHelper
    {
        StiViewerControl viewer;

        public void SelectLastReportTab()
        {
            viewer.SelectLastReportTab();
        }
        public void AddMainReportTabIfNeed()
        {
            viewer.AddMainReportTabIfNeed();
        }
        /// <summary>
        /// The page argument is not passed on; only report, mode and the main-tab check reach the
        /// viewer.
        /// </summary>
        public void AddReportToTabs(StiPage page, StiReport report, StiDrillDownMode mode, bool checkMainReportTab = true)
        {
            viewer.AddReportToTabs(report, mode, checkMainReportTab);
        }
        public void EnableReportTabs()
        {
            viewer.EnableReportTabs();
        }
        /// <summary>
        /// Returns false without opening a tab or reading its arguments.
        /// </summary>
        public bool NewDashboardTab(string pageGuid, string value, List<DictionaryEntry> parameters)
        {
            return false;
        }

        internal StiReportTabHelper(StiViewerControl viewer)
        {
            this.viewer = viewer;
        }
    }
}
