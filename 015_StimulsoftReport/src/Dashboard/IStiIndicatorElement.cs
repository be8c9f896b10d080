namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The indicator element of a dashboard.
    /// </summary>
    public interface IStiIndicatorElement : IStiElement, IStiDashboardElementStyle
    {
        /// <summary>
        /// Returns the conditions of the indicator (a new list).
        /// </summary>
        System.Collections.Generic.List<IStiIndicatorElementCondition> FetchIndicatorConditions();
    }
}
