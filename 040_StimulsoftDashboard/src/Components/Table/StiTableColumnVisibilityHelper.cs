/*
 * Decides whether a table column is visible: the fixed modes answer at once, and any other mode
 * falls back to evaluating the column's expression against the report.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Newtonsoft.Json;
using Stimulsoft.Base.Meters;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.Table
{
    public static class StiTableColumnVisibilityHelper
    {
        public static bool GetVisible(IStiTableColumn column, IStiReport report)
        {
            // VisibleInDashboard (set in the designer's column menu) is shown in the dashboard too.
            if (column.Visibility == StiTableColumnVisibility.True || column.Visibility == StiTableColumnVisibility.VisibleInDashboard)
                return true;

            if (column.Visibility == StiTableColumnVisibility.False)
                return false;

            // A mode other than the fixed ones, combined with a blank expression, leaves the
            // column hidden.
            if (string.IsNullOrWhiteSpace(column.VisibilityExpression))
                return false;

            // The expression is parsed against the report, and TryToBool turns the resulting text
            // into the visibility flag.
            string parseResult = StiReportParser.Parse(column.VisibilityExpression, report as Stimulsoft.Report.StiReport, true, null, true, false);
            return StiValueHelper.TryToBool(parseResult);
        }
    }
}
