using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Draws the marker of one point of a line, scatter or bubble series: a circle, a square or a triangle, with
    /// the brush and border of the marker (of a bubble, its own).
    /// </summary>
    public class StiMarkerGeom : StiSeriesElementGeom
    {
        public override void Draw(StiContext context)
        {
            var rect = ClientRectangle;
            if (rect.Width <= 0 || Invisible) return;

            var series = (StiBaseLineSeries)Series;
            var bubble = series as StiBubbleSeries;
            // The first condition of the series that the value meets gives the marker its type and angle.
            var condition = bubble != null ? null : series.Conditions.Cast<StiChartCondition>().FirstOrDefault(c => series.IsTrue(c, Index));
            var type = bubble != null ? StiMarkerType.Circle : condition?.MarkerType ?? series.Marker?.Type ?? StiMarkerType.Circle;
            var angle = condition?.MarkerAngle ?? series.Marker?.Angle ?? 0f;
            var brush = bubble != null ? bubble.Brush : (object)SeriesBrush;
            var border = bubble != null ? bubble.BorderColor : series.Marker?.BorderColor ?? series.LineColor;

            var path = GetPath(type, rect);
            if (angle != 0) Rotate(path, angle, new PointF(rect.X + rect.Width / 2, rect.Y + rect.Height / 2));
            context.PushSmoothingModeToAntiAlias();
            context.FillPath(brush, path, rect, this, GetInteractionData(), Index);
            context.DrawPath(new StiPenGeom(border), path, rect);
            context.PopSmoothingMode();
        }

        /// <summary>
        /// The outline of a marker in the rectangle.
        /// </summary>
        public static List<StiSegmentGeom> GetPath(StiMarkerType type, RectangleF rect)
        {
            var path = new List<StiSegmentGeom>();
            switch (type)
            {
                case StiMarkerType.Rectangle:
                    path.Add(new StiLineSegmentGeom(rect.Left, rect.Top, rect.Right, rect.Top));
                    path.Add(new StiLineSegmentGeom(rect.Right, rect.Top, rect.Right, rect.Bottom));
                    path.Add(new StiLineSegmentGeom(rect.Right, rect.Bottom, rect.Left, rect.Bottom));
                    path.Add(new StiLineSegmentGeom(rect.Left, rect.Bottom, rect.Left, rect.Top));
                    break;

                case StiMarkerType.Triangle:
                    path.Add(new StiLineSegmentGeom(rect.Left + rect.Width / 2, rect.Top, rect.Right, rect.Bottom));
                    path.Add(new StiLineSegmentGeom(rect.Right, rect.Bottom, rect.Left, rect.Bottom));
                    path.Add(new StiLineSegmentGeom(rect.Left, rect.Bottom, rect.Left + rect.Width / 2, rect.Top));
                    break;

                default:
                    // A circle of four Bezier quarters.
                    var k = 0.5523f;
                    float cx = rect.X + rect.Width / 2, cy = rect.Y + rect.Height / 2, rx = rect.Width / 2, ry = rect.Height / 2;
                    path.Add(new StiBezierSegmentGeom(new PointF(cx + rx, cy), new PointF(cx + rx, cy + ry * k), new PointF(cx + rx * k, cy + ry), new PointF(cx, cy + ry)));
                    path.Add(new StiBezierSegmentGeom(new PointF(cx, cy + ry), new PointF(cx - rx * k, cy + ry), new PointF(cx - rx, cy + ry * k), new PointF(cx - rx, cy)));
                    path.Add(new StiBezierSegmentGeom(new PointF(cx - rx, cy), new PointF(cx - rx, cy - ry * k), new PointF(cx - rx * k, cy - ry), new PointF(cx, cy - ry)));
                    path.Add(new StiBezierSegmentGeom(new PointF(cx, cy - ry), new PointF(cx + rx * k, cy - ry), new PointF(cx + rx, cy - ry * k), new PointF(cx + rx, cy)));
                    break;
            }
            return path;
        }

        /// <summary>
        /// Turns the straight sides of a marker by the angle (degrees) about its middle; a circle stays as it is.
        /// </summary>
        private static void Rotate(List<StiSegmentGeom> path, float angle, PointF center)
        {
            var radians = angle * Math.PI / 180;
            float cos = (float)Math.Cos(radians), sin = (float)Math.Sin(radians);
            foreach (var line in path.OfType<StiLineSegmentGeom>())
            {
                float x1 = line.X1 - center.X, y1 = line.Y1 - center.Y, x2 = line.X2 - center.X, y2 = line.Y2 - center.Y;
                line.X1 = center.X + x1 * cos - y1 * sin;
                line.Y1 = center.Y + x1 * sin + y1 * cos;
                line.X2 = center.X + x2 * cos - y2 * sin;
                line.Y2 = center.Y + x2 * sin + y2 * cos;
            }
        }

        public StiMarkerGeom(StiAreaGeom areaGeom, double value, int index, IStiSeries series, RectangleF clientRectangle, StiBrush brush)
            : base(areaGeom, value, index, series, clientRectangle, brush)
        {
        }
    }
}
