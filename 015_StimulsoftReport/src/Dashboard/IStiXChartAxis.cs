namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The argument (X) axis of a chart element.
    /// </summary>
    public interface IStiXChartAxis
    {
    }
}
