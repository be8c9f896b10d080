namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// A formatting rule of a chart element.
    /// </summary>
    public interface IStiChartElementCondition
    {
    }
}
