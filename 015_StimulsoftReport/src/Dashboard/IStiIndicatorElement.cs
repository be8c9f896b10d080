namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The indicator element of a dashboard.
    /// </summary>
    public interface IStiIndicatorElement : IStiElement, IStiDashboardElementStyle
    {
    }
}
