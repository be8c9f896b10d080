using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.Cards
{
    /// <summary>
    /// Whether a column of the cards is shown: always, never, or as its expression gives (hidden where it has none).
    /// </summary>
    public static class StiCardsColumnVisibilityHelper
    {
        public static bool GetVisible(StiCardsColumn column, IStiReport report)
        {
            if (column.Visibility == StiCardsColumnVisibility.True)
                return true;

            if (column.Visibility == StiCardsColumnVisibility.False)
                return false;

            if (string.IsNullOrWhiteSpace(column.VisibilityExpression))
                return false;

            var expressionResult = StiReportParser.Parse(column.VisibilityExpression, report as Stimulsoft.Report.StiReport, true);
            return StiValueHelper.TryToBool(expressionResult);
        }
    }
}
