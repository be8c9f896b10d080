using Stimulsoft.Dashboard.Export.Settings;

namespace Stimulsoft.TaskScheduler.UI.Export
{
    /// <summary>
    /// A window that sets up the export of the dashboards of a run-report action.
    /// </summary>
    public interface IStiDbsExportWindow
    {
        StiDashboardExportSettings GetExportSettings();
    }
}
