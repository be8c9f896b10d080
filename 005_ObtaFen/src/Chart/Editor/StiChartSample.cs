/*
 * Shows a chart preview as a fixed 400 by 400 WPF element, drawing the given chart with a WPF
 * chart painter each time WPF renders the element.
 */
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report;
using System.Windows.Media;
using RectangleD = System.Drawing.RectangleF;

namespace ObtaFen.Chart.Editor
{
    public class StiChartSample : System.Windows.FrameworkElement
    {
        private StiChart chart;
        StiChartWpfPainter chartPainter;

        public StiChartSample(StiChart chart)
        {
            this.chart = chart;
            this.chartPainter = new StiChartWpfPainter();
            this.Width = 400;
            this.Height = 400;
        }

        protected override void OnRender(DrawingContext dc)
        {
            var rect = new RectangleD(0f, 0f, 400f, 400f);

            // The report's zoom is set to 1 so the chart fills the 400 by 400 rectangle at natural
            // scale, then restored so the report keeps its own zoom.
            double report_zoom = this.chart.Report.Info.Zoom;
            this.chart.Report.Info.Zoom = 1;

            this.chartPainter.DrawChart(this.chart, dc, rect, false);

            this.chart.Report.Info.Zoom = report_zoom;
        }
    }
}
