/*
 * Draws a chart as a fixed 400 by 400 WPF element. The constructor keeps the chart and creates a
 * WPF chart painter. Each render pass draws the chart into a 400 by 400 rectangle with the report
 * zoom held at 1, then puts the previous zoom back.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Base.Meters;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Base;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Report.Components;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign.Chart.Editor
{
    [DesignTimeVisible(false)]
    public class StiChartSample : FrameworkElement
    {
        #region Fields
        /// <summary>
        /// The chart to be drawn
        /// </summary>
        private StiChart chart = null;

        private StiChartWpfPainter chartPainter = null;
        #endregion

        #region Methods
        protected override void OnRender(DrawingContext dc)
        {
            var brush = (chart.Labels.Brush as StiSolidBrush);
            var rect = new RectangleF(0, 0, 400, 400);
            
            // The zoom is forced to 1 only for the duration of DrawChart, so the sample has the
            // same size whatever zoom the report currently has.
            double zoomOld = chart.Report.Info.Zoom;
            chart.Report.Info.Zoom = 1;
            chartPainter.DrawChart(chart, dc, rect, false);
            chart.Report.Info.Zoom = zoomOld;
        }
        #endregion

        #region Constructor
        public StiChartSample(StiChart chart)
        {
            this.chart = chart;
            this.chartPainter = new StiChartWpfPainter();

            // Matches the 400 by 400 rectangle that OnRender draws into.
            this.Width = 400;
            this.Height = 400;

        }
        #endregion
    }
}
