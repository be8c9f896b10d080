namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The series labels of a chart element.
    /// </summary>
    public interface IStiChartLabels
    {
    }
}
