/*
 * Declares tab management for drill-down reports and dashboards: selecting the last tab, adding
 * the main tab, enabling tabs, and opening a dashboard tab by page guid with parameters.
 */
using Stimulsoft.Report.Components;
using System.Collections;
using System.Collections.Generic;

namespace Stimulsoft.Report.Viewer;

public interface IStiReportTabHelper
{
    void SelectLastReportTab();

    void AddMainReportTabIfNeed();

    /// <summary>
    /// checkMainReportTab defaults to true when callers omit it.
    /// </summary>
    void AddReportToTabs(StiPage page, StiReport report, StiDrillDownMode mode, bool checkMainReportTab = true);

    void EnableReportTabs();

    bool NewDashboardTab(string pageGuid, string value, List<DictionaryEntry> parameters);
}
