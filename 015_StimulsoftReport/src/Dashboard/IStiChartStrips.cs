namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// A strip of a chart element.
    /// </summary>
    public interface IStiChartStrips
    {
    }
}
