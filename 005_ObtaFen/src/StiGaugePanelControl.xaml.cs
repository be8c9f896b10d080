/*
 * Draws a gauge across the panel's full width, centred vertically. The gauge's own paint rectangle
 * supplies the height, which is scaled with the width when IsSavingSize is set and clamped to the
 * panel's height. Gauge is set from outside, and nothing is drawn while it is null.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Painters;
using Brush = System.Windows.Media.Brush;
using Extensions = Stimulsoft.Controls.Wpf.Extensions;
using Pen = System.Windows.Media.Pen;
using Point = System.Windows.Point;
using Rectangle = System.Drawing.Rectangle;
using Size = System.Windows.Size;
using StiBrushHelper = Stimulsoft.Controls.Wpf.Helpers.StiBrushHelper;

namespace ObtaFen
{
    [DesignTimeVisible(false)]
    public partial class StiGaugePanelControl : UserControl
    {
        #region Fields
        internal StiGauge Gauge;
        /// <summary>
        /// When true, the height is scaled by the same factor as the width so the gauge keeps its
        /// proportions; when false, the paint rectangle's original height is kept.
        /// </summary>
        internal bool IsSavingSize = true;
        #endregion

        #region Methods.Override
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            if (Gauge != null)
            {
                RectangleF gaugeRect = Gauge.GetPaintRectangle().ToRectangleF();

                // Example: a 200 by 100 paint rectangle in a panel 400 wide and 150 high gives a
                // ratio of 0.5, width 400 and height 200, clamped to 150 with Y at 0; with
                // IsSavingSize false the height stays 100 and Y is 25.
                double prevValue = IsSavingSize ? gaugeRect.Width / ActualWidth : 1;
                gaugeRect.Width = (float)ActualWidth;
                gaugeRect.Height = (float)(gaugeRect.Height / prevValue);
                if( gaugeRect.Height > ActualHeight )
                    gaugeRect.Height = (float)ActualHeight;
                gaugeRect.X = 0;
                gaugeRect.Y = (float)(ActualHeight / 2 - gaugeRect.Height / 2);

                // Skips painting when either side is zero, as before layout has given the control
                // a size.
                if ((gaugeRect.Width > 0) && (gaugeRect.Height > 0))
                {
                    StiWpfGaugeContextPainter gaugePainter = new StiWpfGaugeContextPainter(dc, Gauge, gaugeRect, (float) Gauge.Report.Info.Zoom);
                    Gauge.DrawGauge(gaugePainter);

                    Brush brush = StiBrushHelper.ToWpfBrush(Gauge.Brush, false);
                    Pen pen = new Pen(Gauge.Border.Color.ToWpfBrush(), Gauge.Border.Size);
                    dc.DrawRectangle(brush, pen, new Rect(gaugeRect.X, gaugeRect.Y, gaugeRect.Width, gaugeRect.Height));

                    // The background and border rectangle goes onto the drawing context before
                    // Render is called, so this order decides which of the two ends up on top.
                    gaugePainter.Render();
                }
            }
        }
        #endregion

        public StiGaugePanelControl()
        {
            InitializeComponent();
        }
    }
}
