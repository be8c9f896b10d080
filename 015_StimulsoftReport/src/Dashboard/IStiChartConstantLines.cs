namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// A constant line of a chart element.
    /// </summary>
    public interface IStiChartConstantLines
    {
    }
}
