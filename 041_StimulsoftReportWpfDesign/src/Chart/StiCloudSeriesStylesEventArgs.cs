/*
 * Callback type for handlers that take a sender and a StiChartStyle.
 */
using Stimulsoft.Report.Chart;

namespace Stimulsoft.Report.WpfDesign.Chart
{
    public delegate void StiCloudSeriesStylesEventHandler(object sender, Stimulsoft.Report.Chart.StiChartStyle Id);
}
