using Stimulsoft.Report.Chart;

namespace ObtaFen.Chart
{
    /// <summary>
    /// The chart styles list's selection: the chosen chart style.
    /// </summary>
    public delegate void StiCloudSeriesStylesEventHandler(object sender, StiChartStyle style);
}
