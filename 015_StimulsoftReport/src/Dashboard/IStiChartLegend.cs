namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The legend of a chart element.
    /// </summary>
    public interface IStiChartLegend
    {
    }
}
