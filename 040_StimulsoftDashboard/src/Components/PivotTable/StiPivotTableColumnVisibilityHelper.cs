/*
 * Resolves whether a pivot item is shown. Fixed True or False settings win outright. Any other
 * setting evaluates the item's expression against the report, and a blank expression means hidden.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.PivotTable
{
    public static class StiPivotTableColumnVisibilityHelper
    {
        public static bool GetVisible(IStiPivotItem item, IStiReport report)
        {
            if (item.Visibility == StiTableColumnVisibility.True)
                return true;
            else if (item.Visibility == StiTableColumnVisibility.False)
                return false;
            else
            {
                if (string.IsNullOrWhiteSpace(item.VisibilityExpression))
                    return false;

                // The parsed result is converted to a bool through TryToBool.
                var expressionResult = StiReportParser.Parse(item.VisibilityExpression, report as Stimulsoft.Report.StiReport, true);
                return StiValueHelper.TryToBool(expressionResult);
            }
        }
    }
}
