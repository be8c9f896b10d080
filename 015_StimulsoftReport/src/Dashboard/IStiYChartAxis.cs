namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The value (Y) axis of a chart element.
    /// </summary>
    public interface IStiYChartAxis
    {
    }
}
