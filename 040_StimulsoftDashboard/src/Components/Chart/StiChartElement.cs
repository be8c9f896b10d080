using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.Chart
{
    /// <summary>
    /// The chart element.
    /// </summary>
    public class StiChartElement : StiElement, IStiChartElement
    {
    }
}
