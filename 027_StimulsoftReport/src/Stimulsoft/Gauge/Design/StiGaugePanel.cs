/*
 * Previews a gauge in a white panel. On every paint it picks a drawing area from the panel size
 * and passes the gauge to StiGaugeGdiPainter; nothing is drawn until Gauge is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Report;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.BarCodes;

namespace Stimulsoft.Gauge.Design
{
	#region class StiGaugePanel
	[ToolboxItem(false)]
	internal class StiGaugePanel : Panel
    {
        #region Properties
        internal StiGauge Gauge;
        #endregion

        #region Methods
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (this.Gauge == null) return;
            Graphics g = e.Graphics;

            var position = RectangleF.Empty;
            var isRadialScale = true;
            // A linear first scale selects the upright layout; no scales, or any other first
            // scale, uses the square one.
            if (this.Gauge.Scales.Count > 0 && this.Gauge.Scales[0] is StiLinearScale)
            {
                isRadialScale = false;
            }
            if (isRadialScale)
            {
                // The square's side is the shorter panel side minus 20, so a 300 x 200 panel gives
                // 180 x 180.
                float size = Math.Min(this.Width, this.Height) - 20;
                if (size > 0)
                {
                    position = new RectangleF((this.Width - size) / 2, (this.Height - size) / 2, size, size);
                }
            }
            else
            {
                float height = this.Height - 20;
                if (height > 0)
                {
                    // Linear gauges are three quarters as wide as they are tall, so a 220-high
                    // panel gives 150 x 200.
                    var width = height * 0.75f;
                    position = new RectangleF((this.Width - width) / 2, (this.Height - height) / 2, width, height);
                }
            }
            // The origin is then fixed at (10, 10), so only the computed size carries over. A
            // panel too small for a positive size leaves the size zero, and drawing is skipped.
            position.X = 10;
            position.Y = 10;
            if (position.Width > 0 && position.Height > 0)
            {
                var painter = new StiGaugeGdiPainter();
                painter.DrawGauge(g, this.Gauge, position, 1);
            }
        }
        #endregion

        public StiGaugePanel()
        {
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.BackColor = Color.White;
        }
    }
	#endregion
}
