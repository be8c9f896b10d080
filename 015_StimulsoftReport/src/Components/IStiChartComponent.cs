namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The chart component of a report, as the designers' data selection names it (a chart may take the data band it
    /// stands on as its master).
    /// </summary>
    public interface IStiChartComponent
    {
    }
}
