namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The title of an axis of a chart element.
    /// </summary>
    public interface IStiChartAxisTitle
    {
    }
}
