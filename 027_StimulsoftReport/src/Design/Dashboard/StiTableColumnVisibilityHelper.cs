using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Meters;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Report.Design.Dashboard
{
    /// <summary>
    /// Decides whether a table column is shown in the dashboard: the designer's column menu lists these columns
    /// (a column shown in the dashboard alone is shown as well).
    /// </summary>
    public static class StiTableColumnVisibilityHelper
    {
        public static bool GetVisible(IStiTableColumn column, IStiReport report)
        {
            if (column.Visibility == StiTableColumnVisibility.VisibleInDashboardAndDesigner ||
                column.Visibility == StiTableColumnVisibility.VisibleInDashboard)
                return true;

            if (column.Visibility == StiTableColumnVisibility.False)
                return false;

            if (string.IsNullOrWhiteSpace(column.VisibilityExpression))
                return false;

            var parseResult = StiReportParser.Parse(column.VisibilityExpression, report as StiReport, true, null, true, false);
            return StiValueHelper.TryToBool(parseResult);
        }
    }
}
