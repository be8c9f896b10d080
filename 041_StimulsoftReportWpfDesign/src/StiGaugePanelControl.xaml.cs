/*
 * Draws the gauge held in the Gauge field, stretched to the control's width and centred
 * vertically. The field must be set before rendering, or nothing is drawn. IsSavingSize chooses
 * whether the height scales with the width to keep the gauge's proportions or stays at the gauge's
 * own height. In both cases the height is capped at the control's height.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Painters;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    [DesignTimeVisible(false)]
    public partial class StiGaugePanelControl : UserControl
    {
        #region Fields
        internal StiGauge Gauge;

        internal bool IsSavingSize = true;
        #endregion

        #region Methods.Override
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            if (this.Gauge != null)
            {
                var paintRect = this.Gauge.GetPaintRectangle().ToRectangleF();
                // Example: a 200x100 paint rectangle in a 400-wide control gives a scale of 0.5,
                // so the height becomes 200. With IsSavingSize false the scale is 1 and the gauge
                // keeps its original height.
                var gaugeScale = this.IsSavingSize ? paintRect.Width / this.ActualWidth : 1;
                paintRect.Width = (float)this.ActualWidth;
                paintRect.Height = (float)(paintRect.Height / gaugeScale);

                // Clamping keeps a tall gauge inside the control; after a clamp, Y below works out
                // to 0.
                if (paintRect.Height > this.ActualHeight)
                    paintRect.Height = (float)this.ActualHeight;

                paintRect.X = 0;
                // Centres the rectangle vertically, so a 100-high gauge in a 300-high control
                // starts at Y = 100.
                paintRect.Y = (float)(this.ActualHeight / 2 - paintRect.Height / 2);

                // Drawing is skipped when either side has collapsed to zero or below.
                if (paintRect.Width > 0 && paintRect.Height > 0)
                {
                    var painter = new StiWpfGaugeContextPainter(dc, Gauge, paintRect, (float)Gauge.Report.Info.Zoom);
                    Gauge.DrawGauge(painter);
                    var gaugeContentLocation = paintRect.Location;

                    var gaugeContentBrush = this.Gauge.Brush.ToWpfBrush(false);
                    var gaugeContentPen = new Pen(new SolidColorBrush(StiColorHelper.ColorToWpfColor(this.Gauge.Border.Color)), this.Gauge.Border.Size);
                    // The brush and border rectangle are drawn after DrawGauge and before
                    // painter.Render.
                    dc.DrawRectangle(gaugeContentBrush, gaugeContentPen, new Rect(gaugeContentLocation.X, gaugeContentLocation.Y, paintRect.Width, paintRect.Height));

                    painter.Render();
                }
            }
        }
        #endregion

        #region Methods
        public StiGaugePanelControl()
        {
            InitializeComponent();
        }
        #endregion
    }
}
