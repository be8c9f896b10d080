namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The table element of a dashboard.
    /// </summary>
    public interface IStiTableElement : IStiElement, IStiDashboardElementStyle
    {
    }
}
