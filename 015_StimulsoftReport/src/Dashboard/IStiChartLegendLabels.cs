namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The labels of the legend of a chart element.
    /// </summary>
    public interface IStiChartLegendLabels
    {
    }
}
