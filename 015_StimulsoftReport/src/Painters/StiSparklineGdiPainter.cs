using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Gdi painter of the sparkline: its brush, its values scaled between their least and greatest (with zero for
    /// columns and win and loss marks), the marked points, and its border.
    /// </summary>
    public class StiSparklineGdiPainter : StiComponentGdiPainter
    {
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is Graphics))
                throw new Exception("StiGdiPainter can work only with System.Drawing.Graphics context!");

            var sparkline = (StiSparkline)component;
            if (!e.DrawBorderFormatting && e.DrawTopmostBorderSides && (sparkline.Border == null || !sparkline.Border.Topmost))
                return;

            if (e.DrawBorderFormatting)
                sparkline.InvokePainting(sparkline, e);

            var rect = sparkline.GetPaintRectangle();
            if (!e.Cancel && rect.Width > 0 && rect.Height > 0 && (e.ClipRectangle.IsEmpty || rect.IntersectsWith(e.ClipRectangle)))
            {
                var g = e.Graphics;
                float zoom = sparkline.Page != null ? (float)sparkline.Page.Zoom : 1f;
                if (e.DrawBorderFormatting)
                {
                    StiDrawing.FillRectangle(g, sparkline.Brush, rect);
                    var values = sparkline.Values ?? (sparkline.IsDesigning ? new double[] { 3, 5, 2, 6, -1, 4, 7 } : new double[0]);
                    if (values.Length > 0)
                    {
                        var state = g.Save();
                        g.SetClip(rect.ToRectangleF(), CombineMode.Intersect);
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        PaintValues(g, sparkline, values, rect.ToRectangleF(), zoom);
                        g.Restore(state);
                    }
                }
                PaintBorder(sparkline, g, rect.ToRectangleF(), zoom, e.DrawBorderFormatting, e.DrawTopmostBorderSides);
            }

            e.Cancel = false;
            if (e.DrawBorderFormatting)
                sparkline.InvokePainted(sparkline, e);
        }

        private static void PaintValues(Graphics g, StiSparkline sparkline, double[] values, RectangleF rect, float zoom)
        {
            var bars = sparkline.Type == StiSparklineType.Column || sparkline.Type == StiSparklineType.WinLoss;
            var winLoss = sparkline.Type == StiSparklineType.WinLoss;
            var min = winLoss ? -1 : bars ? Math.Min(0, values.Min()) : values.Min();
            var max = winLoss ? 1 : bars ? Math.Max(0, values.Max()) : values.Max();
            if (max == min) { max += 1; min -= 1; }

            float Y(double value) => rect.Bottom - (float)((value - min) / (max - min)) * rect.Height;
            float X(int index) => bars ? rect.Left + rect.Width * index / values.Length : rect.Left + (values.Length == 1 ? rect.Width / 2 : rect.Width * index / (values.Length - 1));

            if (bars)
            {
                var width = rect.Width / values.Length;
                for (var index = 0; index < values.Length; index++)
                {
                    var value = winLoss ? Math.Sign(values[index]) : values[index];
                    var top = Math.Min(Y(value), Y(0));
                    using (var brush = new SolidBrush(values[index] < 0 ? sparkline.NegativeColor : sparkline.PositiveColor))
                        g.FillRectangle(brush, X(index) + width * 0.1f, top, width * 0.8f, Math.Abs(Y(value) - Y(0)));
                }
                return;
            }

            var points = values.Select((v, i) => new PointF(X(i), Y(v))).ToArray();
            if (sparkline.Type == StiSparklineType.Area && points.Length > 1)
            {
                var area = points.Concat(new[] { new PointF(points.Last().X, rect.Bottom), new PointF(points[0].X, rect.Bottom) }).ToArray();
                using (var brush = new SolidBrush(Color.FromArgb(100, sparkline.PositiveColor)))
                    g.FillPolygon(brush, area);
            }
            if (points.Length > 1)
            {
                using (var pen = new Pen(sparkline.PositiveColor, Math.Max(1f, zoom)))
                    g.DrawLines(pen, points);
            }

            var size = 3 * Math.Max(1f, zoom);
            void Mark(int index, Color color)
            {
                using (var brush = new SolidBrush(color))
                    g.FillEllipse(brush, points[index].X - size / 2, points[index].Y - size / 2, size, size);
            }
            if (sparkline.ShowHighLowPoints)
            {
                Mark(Array.IndexOf(values, values.Max()), sparkline.PositiveColor);
                Mark(Array.IndexOf(values, values.Min()), sparkline.NegativeColor);
            }
            if (sparkline.ShowFirstLastPoints)
            {
                Mark(0, sparkline.PositiveColor);
                Mark(points.Length - 1, sparkline.PositiveColor);
            }
        }
    }
}
