using System.Linq;
using Stimulsoft.Dashboard.Components.Chart;

namespace Stimulsoft.Dashboard.Drawing.Wpf
{
    /// <summary>
    /// The columns a chart point's filters name: the expressions of the chart's meters (as the other elements' filters
    /// take their meters' expressions); null where the chart has no such meter.
    /// </summary>
    internal static partial class StiWpfChartElementFilterHelper
    {
        private static string GetArgumentColumnPath(StiChartElement chartElement, int drillDownLevel)
        {
            return chartElement.Arguments.ElementAtOrDefault(drillDownLevel)?.Expression;
        }

        private static string GetSeriesColumnPath(StiChartElement chartElement)
        {
            return chartElement.Series?.Expression;
        }

        private static string GetBubbleXColumnPath(StiChartElement chartElement)
        {
            return chartElement.Arguments.FirstOrDefault()?.Expression;
        }

        private static string GetBubbleYColumnPath(StiChartElement chartElement)
        {
            return chartElement.Values.FirstOrDefault()?.Expression;
        }

        private static string GetHeatmapXColumnPath(StiChartElement chartElement)
        {
            return chartElement.XValues.FirstOrDefault()?.Expression;
        }

        private static string GetHeatmapYColumnPath(StiChartElement chartElement)
        {
            return chartElement.YValues.FirstOrDefault()?.Expression;
        }
    }
}
