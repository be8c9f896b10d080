using System;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The buttons and menus that the dashboard viewer shows for a report (StiReport.DashboardViewerSettings);
    /// the default value of the report sets them all. The viewers' files give two of them other names: those
    /// names stand here as aliases.
    /// </summary>
    [Flags]
    public enum StiDashboardViewerSettings
    {
        None = 0,
        ShowToolBar = 1,
        ShowRefreshButton = 2,
        ShowOpenButton = 4,
        ShowFullScreenButton = 8,
        ShowMenuButton = 16,
        ShowEditButton = 32,
        ShowDashboardExports = 64,
        ShowReportSnapshotButton = 128,
        ShowResetAllFilters = 256,
        ShowParametersButton = 512,
        Default = 1023,

        ShowExportsToolbar = ShowDashboardExports,
        ShowSaveToReportSnapshotButton = ShowReportSnapshotButton
    }
}
