namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The chart element of a dashboard.
    /// </summary>
    public interface IStiChartElement : IStiElement, IStiDashboardElementStyle
    {
        /// <summary>
        /// Returns the conditions of the chart (a new list).
        /// </summary>
        System.Collections.Generic.List<IStiChartElementCondition> FetchChartConditions();
    }
}
