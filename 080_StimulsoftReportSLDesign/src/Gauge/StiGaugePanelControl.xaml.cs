/*
 * Redraws the assigned gauge onto the canvas through a painter context scaled by the report zoom;
 * the gauge field must be set before UpdateGaugeVisual runs.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.SLDesign.Gauge
{
    public partial class StiGaugePanelControl : UserControl
    {
        #region Fields
        internal StiGauge gauge;
        #endregion

        public void UpdateGaugeVisual()
        {
            var paintRect = gauge.GetPaintRectangle().ToRectangleF();
            // Keeps the gauge's size but fixes its position at a 10-pixel margin.
            paintRect.X = 10;
            paintRect.Y = 10;

            // Clearing first stops repeated redraws from stacking.
            canvas.Children.Clear();
            var context = new StiSLGaugeContextPainter(canvas, this.gauge, paintRect, (float)gauge.Report.Info.Zoom);
            gauge.DrawGauge(context);
            context.Render();
        }

        public StiGaugePanelControl()
        {
            InitializeComponent();
        }

        internal bool stretch = false;
    }
}
