using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Gauge.Painters;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Gauge;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Gdi painter of the gauge: the gauge records its scales and elements in a gauge context painter, which draws
    /// them onto the graphics.
    /// </summary>
    public class StiGaugeGdiPainter : StiComponentGdiPainter
    {
        #region Methods
        /// <summary>
        /// Draws the gauge into the rectangle (which holds the zoom) with its brush.
        /// </summary>
        public void DrawGauge(Graphics g, StiGauge gauge, RectangleF rect, float zoom)
        {
            StiDrawing.FillRectangle(g, gauge.Brush, rect);

            var state = g.Save();
            try
            {
                g.SetClip(rect, CombineMode.Intersect);
                var context = new StiGdiGaugeContextPainter(g, gauge, rect, zoom);
                gauge.DrawGauge(context);
                context.Render();
            }
            finally
            {
                g.Restore(state);
            }
        }

        public override Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            var gauge = (StiGauge)component;
            var rect = gauge.GetPaintRectangle(true, false);

            var width = Math.Max(1, (int)Math.Round(rect.Width * zoom));
            var height = Math.Max(1, (int)Math.Round(rect.Height * zoom));

            var bmp = new Bitmap(width, height);
            using (var g = Graphics.FromImage(bmp))
            {
                if (format != StiExportFormat.ImagePng && format != StiExportFormat.None)
                    g.Clear(Color.White);

                DrawGauge(g, gauge, new RectangleF(0, 0, width, height), zoom);
            }
            return bmp;
        }

        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            var gauge = (StiGauge)component;
            if (!e.DrawBorderFormatting && e.DrawTopmostBorderSides && !gauge.Border.Topmost)
                return;

            if (!(e.Context is Graphics))
                throw new Exception("StiGdiPainter can work only with System.Drawing.Graphics context!");

            gauge.InvokePainting(gauge, e);

            if (!e.Cancel && (gauge.Enabled || gauge.IsDesigning))
            {
                var g = e.Graphics;
                var rect = gauge.GetPaintRectangle();

                if (rect.Width > 0 && rect.Height > 0 && (e.ClipRectangle.IsEmpty || rect.IntersectsWith(e.ClipRectangle)))
                {
                    DrawGauge(g, gauge, rect.ToRectangleF(), (float)gauge.Page.Zoom);

                    if (gauge.Border.Side == StiBorderSides.None && gauge.IsDesigning)
                    {
                        using (var pen = new Pen(Color.Gray))
                        {
                            pen.DashStyle = DashStyle.Dash;
                            g.DrawRectangle(pen, (float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height);
                        }
                    }
                    if (gauge.HighlightState == StiHighlightState.Hide)
                        PaintBorder(gauge, g, rect.ToRectangleF(), (float)gauge.Page.Zoom, true, true);
                }
                PaintEvents(gauge, g, rect);
            }

            e.Cancel = false;
            gauge.InvokePainted(gauge, e);
        }
        #endregion
    }
}
