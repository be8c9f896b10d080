namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The region map element of a dashboard.
    /// </summary>
    public interface IStiRegionMapElement : IStiElement, IStiDashboardElementStyle
    {
        /// <summary>
        /// The map the element shows: a built-in map ("USA") or a custom map resource of the report.
        /// </summary>
        string MapIdent { get; set; }
    }
}
