using System;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Creates the helpers of the dashboards' elements that stand in the painters' assembly (Stimulsoft.Dashboard.Drawing);
    /// each answers null when the assembly is absent.
    /// </summary>
    public static class StiDashboardHelperCreator
    {
        #region Methods
        /// <summary>
        /// The helper that fits the width of a table element to its columns.
        /// </summary>
        public static IStiTableElementAutoSizer CreateTableElementAutoSizer(IStiTableElement tableElement)
        {
            var type = StiDashboardDrawingAssembly.Assembly?.GetType("Stimulsoft.Dashboard.Drawing.Helpers.StiTableElementAutoSizer");
            return type != null ? Activator.CreateInstance(type) as IStiTableElementAutoSizer : null;
        }
        #endregion
    }
}
