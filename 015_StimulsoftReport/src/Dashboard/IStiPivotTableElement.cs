namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The pivot table element of a dashboard.
    /// </summary>
    public interface IStiPivotTableElement : IStiElement, IStiDashboardElementStyle
    {
    }
}
