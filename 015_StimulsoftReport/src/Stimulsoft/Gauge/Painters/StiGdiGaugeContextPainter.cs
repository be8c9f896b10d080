using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Gauge.GaugeGeoms;

namespace Stimulsoft.Gauge.Painters
{
    /// <summary>
    /// Renders the geoms of a gauge onto a GDI+ surface.
    /// </summary>
    public class StiGdiGaugeContextPainter : StiGaugeContextPainter
    {
        #region Fields
        private readonly Graphics g;
        #endregion

        #region Methods
        public override SizeF MeasureString(string text, Font font)
        {
            return g.MeasureString(text, font);
        }

        public override void Render()
        {
            var states = new System.Collections.Generic.Stack<GraphicsState>();
            var smoothing = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            try
            {
                foreach (var geom in Geoms)
                {
                    switch (geom.Type)
                    {
                        case StiGaugeGeomType.Rectangle:
                            var rectangle = (StiRectangleGaugeGeom)geom;
                            Draw(rectangle.Rect, rectangle.Background, rectangle.BorderBrush, rectangle.BorderWidth, path => path.AddRectangle(rectangle.Rect));
                            break;

                        case StiGaugeGeomType.RoundedRectangle:
                            var rounded = (StiRoundedRectangleGaugeGeom)geom;
                            Draw(rounded.Rect, rounded.Background, rounded.BorderBrush, rounded.BorderWidth, path => AddRoundedRectangle(path, rounded));
                            break;

                        case StiGaugeGeomType.Ellipse:
                            var ellipse = (StiEllipseGaugeGeom)geom;
                            Draw(ellipse.Rect, ellipse.Background, ellipse.BorderBrush, ellipse.BorderWidth, path => path.AddEllipse(ellipse.Rect));
                            break;

                        case StiGaugeGeomType.Pie:
                            var pie = (StiPieGaugeGeom)geom;
                            if (pie.Rect.Width > 0 && pie.Rect.Height > 0 && pie.SweepAngle != 0)
                                Draw(pie.Rect, pie.Background, pie.BorderBrush, pie.BorderWidth, path => path.AddPie(pie.Rect.X, pie.Rect.Y, pie.Rect.Width, pie.Rect.Height, pie.StartAngle, pie.SweepAngle));
                            break;

                        case StiGaugeGeomType.GraphicsArc:
                            var arc = (StiGraphicsArcGeometryGaugeGeom)geom;
                            Draw(arc.Rect, arc.Background, arc.BorderBrush, arc.BorderWidth, path => AddArcBand(path, arc));
                            break;

                        case StiGaugeGeomType.RadialRange:
                            var range = (StiRadialRangeGaugeGeom)geom;
                            Draw(range.Rect, range.Background, range.BorderBrush, range.BorderWidth, path => AddRadialRange(path, range));
                            break;

                        case StiGaugeGeomType.GraphicsPath:
                            var graphicsPath = (StiGraphicsPathGaugeGeom)geom;
                            Draw(graphicsPath.Rect, graphicsPath.Background, graphicsPath.BorderBrush, graphicsPath.BorderWidth, path => AddPath(path, graphicsPath));
                            break;

                        case StiGaugeGeomType.Text:
                            var text = (StiTextGaugeGeom)geom;
                            using (var brush = StiBrush.GetBrush(text.Foreground, text.Rect))
                                g.DrawString(text.Text, text.Font, brush, text.Rect, text.StringFormat ?? StringFormat.GenericDefault);
                            break;

                        case StiGaugeGeomType.PushMatrix:
                            var push = (StiPushMatrixGaugeGeom)geom;
                            states.Push(g.Save());
                            g.TranslateTransform(push.CenterPoint.X, push.CenterPoint.Y);
                            g.RotateTransform(push.Angle);
                            g.TranslateTransform(-push.CenterPoint.X, -push.CenterPoint.Y);
                            break;

                        case StiGaugeGeomType.PopTransform:
                            if (states.Count > 0) g.Restore(states.Pop());
                            break;
                    }
                }
            }
            finally
            {
                while (states.Count > 0) g.Restore(states.Pop());
                g.SmoothingMode = smoothing;
            }
        }

        private void Draw(RectangleF rect, StiBrush background, StiBrush borderBrush, float borderWidth, Action<GraphicsPath> fill)
        {
            using (var path = new GraphicsPath())
            {
                fill(path);
                if (background != null && !(background is StiEmptyBrush) && !StiBrush.IsTransparent(background))
                {
                    using (var brush = StiBrush.GetBrush(background, rect))
                        g.FillPath(brush, path);
                }
                if (borderBrush != null && !(borderBrush is StiEmptyBrush) && borderWidth > 0 && !StiBrush.IsTransparent(borderBrush))
                {
                    using (var brush = StiBrush.GetBrush(borderBrush, rect))
                    using (var pen = new Pen(brush, borderWidth * Zoom))
                        g.DrawPath(pen, path);
                }
            }
        }

        private static void AddRoundedRectangle(GraphicsPath path, StiRoundedRectangleGaugeGeom geom)
        {
            var rect = geom.Rect;
            void Corner(int radius, float x, float y, float angle)
            {
                if (radius <= 0) path.AddLine(x, y, x, y);
                else path.AddArc(x, y, radius * 2, radius * 2, angle, 90);
            }
            Corner(geom.LeftTop, rect.Left, rect.Top, 180);
            Corner(geom.RightTop, rect.Right - geom.RightTop * 2, rect.Top, 270);
            Corner(geom.RightBottom, rect.Right - geom.RightBottom * 2, rect.Bottom - geom.RightBottom * 2, 0);
            Corner(geom.LeftBottom, rect.Left, rect.Bottom - geom.LeftBottom * 2, 90);
            path.CloseFigure();
        }

        /// <summary>
        /// The band along the arc: its outer edge on the circle, its inner edge in by the start width (a share of
        /// the radius) at its start and by the end width at its end.
        /// </summary>
        private static void AddArcBand(GraphicsPath path, StiGraphicsArcGeometryGaugeGeom geom)
        {
            var center = new PointF(geom.Rect.X + geom.Rect.Width / 2, geom.Rect.Y + geom.Rect.Height / 2);
            var radius = Math.Min(geom.Rect.Width, geom.Rect.Height) / 2;
            AddBand(path, center, geom.StartAngle, geom.SweepAngle, radius * (1 - geom.StartWidth), radius, radius * (1 - geom.EndWidth), radius);
        }

        private static void AddRadialRange(GraphicsPath path, StiRadialRangeGaugeGeom geom)
        {
            AddBand(path, geom.CenterPoint, geom.StartAngle, geom.SweepAngle, geom.Radius1, geom.Radius2, geom.Radius3, geom.Radius4);
        }

        private static void AddBand(GraphicsPath path, PointF center, float startAngle, float sweepAngle, float startInner, float startOuter, float endInner, float endOuter)
        {
            var steps = Math.Max(2, (int)(Math.Abs(sweepAngle) / 2));
            var outer = new PointF[steps + 1];
            var inner = new PointF[steps + 1];
            for (var step = 0; step <= steps; step++)
            {
                var share = (float)step / steps;
                var angle = (startAngle + sweepAngle * share) * Math.PI / 180;
                var outerRadius = startOuter + (endOuter - startOuter) * share;
                var innerRadius = startInner + (endInner - startInner) * share;
                outer[step] = new PointF(center.X + (float)Math.Cos(angle) * outerRadius, center.Y + (float)Math.Sin(angle) * outerRadius);
                inner[steps - step] = new PointF(center.X + (float)Math.Cos(angle) * innerRadius, center.Y + (float)Math.Sin(angle) * innerRadius);
            }
            path.AddLines(outer);
            path.AddLines(inner);
            path.CloseFigure();
        }

        private static void AddPath(GraphicsPath path, StiGraphicsPathGaugeGeom geom)
        {
            foreach (var item in geom.Geoms)
            {
                switch (item.Type)
                {
                    case StiGaugeGeomType.GraphicsPathArc:
                        var arc = (StiGraphicsPathArcGaugeGeom)item;
                        path.AddArc(arc.X, arc.Y, arc.Width, arc.Height, arc.StartAngle, arc.SweepAngle);
                        break;

                    case StiGaugeGeomType.GraphicsPathLines:
                        var lines = (StiGraphicsPathLinesGaugeGeom)item;
                        path.AddLines(lines.Points);
                        break;

                    case StiGaugeGeomType.GraphicsPathLine:
                        var line = (StiGraphicsPathLineGaugeGeom)item;
                        path.AddLine(line.P1, line.P2);
                        break;

                    case StiGaugeGeomType.GraphicsPathClose:
                        path.CloseFigure();
                        break;
                }
            }
        }
        #endregion

        public StiGdiGaugeContextPainter(Graphics g, StiGauge gauge, RectangleF rect, float zoom)
            : base(gauge, rect, zoom)
        {
            this.g = g;
        }
    }
}
