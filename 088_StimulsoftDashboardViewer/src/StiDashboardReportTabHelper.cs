/*
 * Adapts the report viewer's tab requests to a dashboard viewer control by forwarding them to it.
 * Requests to add a main report tab and to enable tabs do nothing here.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer;

namespace Stimulsoft.Dashboard.Viewer
{
    internal class StiDashboardReportTabHelper : IStiReportTabHelper
    {
        private StiDashboardViewerControl viewer;

        public void SelectLastReportTab()
        {
            viewer.SelectLastPage();
        }

        public void AddMainReportTabIfNeed() { }

        public void AddReportToTabs(StiPage page, StiReport report, StiDrillDownMode mode, bool checkMainReportTab = true) => viewer.AddReportToTabs(page, report);

        public void EnableReportTabs() { }

        /// <summary>
        /// Looks up the page by Guid and returns false when no page matches. A null tab caption
        /// falls back to the page alias, or to its name when the alias is empty, before the tab is
        /// opened.
        /// </summary>
        public bool NewDashboardTab(string pageGuid, string value, List<DictionaryEntry> parameters)
        {
            var page = viewer.Report.Pages.ToList().FirstOrDefault(p => p.Guid == pageGuid);
            if (page == null)
                return false;

            if (value == null)
                value = string.IsNullOrEmpty(page.Alias) ? page.Name : page.Alias;

            viewer?.NewTab(page, value, parameters);
            return true;
        }

        internal StiDashboardReportTabHelper(StiDashboardViewerControl viewer)
        {
            this.viewer = viewer;
        }
    }
}
