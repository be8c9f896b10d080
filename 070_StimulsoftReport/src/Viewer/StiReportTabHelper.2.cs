/*
 * Implements IStiReportTabHelper over a StiViewerControl by forwarding the tab methods, except
 * NewDashboardTab, to the viewer given at construction. The viewer performs all the tab work.
 */
using Stimulsoft.Report.Components;
using System.Collections;
using System.Collections.Generic;

namespace Stimulsoft.Report.Viewer
{
    public class StiReportTabHelper : IStiReportTabHelper
    {
        #region Fields
        private StiViewerControl viewer;
        #endregion

        #region IStiReportTabHelper
        public void SelectLastReportTab()
        {
            viewer.SelectLastReportTab();
        }

        public void AddMainReportTabIfNeed()
        {
            viewer.AddMainReportTabIfNeed();
        }

        /// <summary>
        /// The page argument is not passed on. Only report, mode and checkMainReportTab reach the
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
        /// Returns false in every case and calls nothing on the viewer.
        /// </summary>
        public bool NewDashboardTab(string pageGuid, string value, List<DictionaryEntry> parameters)
        {
            return false;
        }

        #endregion

        #region Methods
        /// <summary>
        /// The viewer is stored without a null check, so every forwarding call throws
        /// NullReferenceException if it is null.
        /// </summary>
        internal StiReportTabHelper(StiViewerControl viewer)
        {
            this.viewer = viewer;
        }
        #endregion
    }
}
