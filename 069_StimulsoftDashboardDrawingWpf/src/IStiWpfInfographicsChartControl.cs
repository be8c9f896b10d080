namespace Stimulsoft.Dashboard.Drawing.Wpf
{
    /// <summary>
    /// The WPF control that shows a chart element's chart: the chart atom knows it (as its InfographicsViewerControl)
    /// while it paints.
    /// </summary>
    public interface IStiWpfInfographicsChartControl
    {
    }
}
