namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The progress element of a dashboard.
    /// </summary>
    public interface IStiProgressElement : IStiElement, IStiDashboardElementStyle
    {
        /// <summary>
        /// Returns the conditions of the progress (a new list).
        /// </summary>
        System.Collections.Generic.List<IStiProgressElementCondition> FetchProgressConditions();
    }
}
