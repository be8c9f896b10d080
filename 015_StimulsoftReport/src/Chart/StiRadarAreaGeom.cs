using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Draws a radar area: its brush, the interlacing (every second ring, every second sector), the grid at the steps
    /// of the values (rings: polygons or circles, as the radar style says) and the spokes, the names of the
    /// arguments (the X axis) and the value axis up the first spoke (the Y axis).
    /// </summary>
    public class StiRadarAreaGeom : StiAreaGeom
    {
        public StiRadarAreaCoreXF Core { get; }

        public override void Draw(StiContext context)
        {
            var area = (StiRadarArea)Area;
            context.FillRectangle(area.Brush, ClientRectangle);

            var count = Core.Arguments.Count;
            if (count == 0) return;

            var sides = area.RadarStyle == StiRadarStyle.Circle ? 72 : count;
            var steps = new List<double>();
            for (var value = Core.Info.Step; value <= Core.Info.Maximum + Core.Info.Step / 1000; value += Core.Info.Step)
                steps.Add(value);

            context.PushSmoothingModeToAntiAlias();

            // A ring is its outer line and, back through a bridge, its inner line the other way round.
            var interlacingHor = area.InterlacingHor;
            if (interlacingHor != null && interlacingHor.Visible)
            {
                for (var index = 1; index < steps.Count; index += 2)
                {
                    var path = Ring(sides, steps[index]);
                    var inner = Ring(sides, steps[index - 1]);
                    path.Add(new StiLineSegmentGeom(GetPoint(0, sides, steps[index]), GetPoint(0, sides, steps[index - 1])));
                    for (var segment = inner.Count - 1; segment >= 0; segment--)
                    {
                        var line = (StiLineSegmentGeom)inner[segment];
                        path.Add(new StiLineSegmentGeom(line.X2, line.Y2, line.X1, line.Y1));
                    }
                    path.Add(new StiLineSegmentGeom(GetPoint(0, sides, steps[index - 1]), GetPoint(0, sides, steps[index])));
                    context.FillPath(interlacingHor.InterlacedBrush, path, ClientRectangle, null);
                }
            }

            // A sector runs from the middle out to the outer ring between two spokes.
            var interlacingVert = area.InterlacingVert;
            if (interlacingVert != null && interlacingVert.Visible)
            {
                var perSpoke = sides / count;
                for (var index = 1; index < count; index += 2)
                {
                    var points = new List<PointF> { Core.Center };
                    for (var side = index * perSpoke; side <= (index + 1) * perSpoke; side++)
                        points.Add(GetPoint(side, sides, Core.Info.Maximum));
                    points.Add(Core.Center);
                    var path = new List<StiSegmentGeom>();
                    for (var point = 1; point < points.Count; point++)
                        path.Add(new StiLineSegmentGeom(points[point - 1], points[point]));
                    context.FillPath(interlacingVert.InterlacedBrush, path, ClientRectangle, null);
                }
            }

            var gridLinesHor = area.GridLinesHor;
            if (gridLinesHor != null && gridLinesHor.Visible && gridLinesHor.Style != StiPenStyle.None)
            {
                var pen = new StiPenGeom(gridLinesHor.Color) { PenStyle = gridLinesHor.Style };
                foreach (var value in steps)
                    context.DrawPath(pen, Ring(sides, value), ClientRectangle);
            }

            var gridLinesVert = area.GridLinesVert;
            if (gridLinesVert != null && gridLinesVert.Visible && gridLinesVert.Style != StiPenStyle.None)
            {
                var pen = new StiPenGeom(gridLinesVert.Color) { PenStyle = gridLinesVert.Style };
                for (var index = 0; index < count; index++)
                    context.DrawPath(pen, new List<StiSegmentGeom> { new StiLineSegmentGeom(Core.Center, Core.GetPoint(index, Core.Info.Maximum)) }, ClientRectangle);
            }

            var sf = context.GetGenericStringFormat();
            var xAxis = area.XAxis;
            if (xAxis == null || xAxis.Visible)
            {
                var labels = xAxis?.Labels;
                var font = new StiFontGeom(labels?.Font ?? new Font("Tahoma", 8));
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                for (var index = 0; index < count; index++)
                {
                    var text = $"{labels?.TextBefore}{Core.Arguments[index]}{labels?.TextAfter}";
                    var size = context.MeasureString(text, font);
                    var labelPoint = Core.GetPoint(index, Core.Info.Maximum * 1.12);
                    context.DrawString(text, font, labels?.Color ?? Color.DimGray, new RectangleF(labelPoint.X - size.Width / 2 - 1, labelPoint.Y - size.Height / 2, size.Width + 2, size.Height), sf);
                }
            }

            var yAxis = area.YAxis;
            if (yAxis != null && yAxis.Visible)
            {
                var pen = new StiPenGeom(yAxis.LineColor, yAxis.LineWidth) { PenStyle = yAxis.LineStyle };
                var top = Core.GetPoint(0, Core.Info.Maximum);
                context.DrawPath(pen, new List<StiSegmentGeom> { new StiLineSegmentGeom(Core.Center, top) }, ClientRectangle);

                var ticks = yAxis.Ticks;
                var tickLength = ticks != null && ticks.Visible ? ticks.Length : 0;
                var font = new StiFontGeom(yAxis.Labels.Font);
                sf.Alignment = StringAlignment.Far;
                sf.LineAlignment = StringAlignment.Center;
                foreach (var value in steps)
                {
                    var point = Core.GetPoint(0, value);
                    if (tickLength > 0)
                        context.DrawPath(pen, new List<StiSegmentGeom> { new StiLineSegmentGeom(point.X - tickLength, point.Y, point.X, point.Y) }, ClientRectangle);

                    var text = $"{yAxis.Labels.TextBefore}{StiSeriesLabelsCoreXF.FormatValue(value, yAxis.Labels.Format)}{yAxis.Labels.TextAfter}";
                    var size = context.MeasureString(text, font);
                    context.DrawString(text, font, yAxis.Labels.Color, new RectangleF(point.X - tickLength - 2 - size.Width - 2, point.Y - size.Height / 2, size.Width + 2, size.Height), sf);
                }
            }
            context.PopSmoothingMode();
        }

        /// <summary>
        /// The ring at a value: a polygon of the sides (the spokes, or 72 sides for a circle).
        /// </summary>
        private List<StiSegmentGeom> Ring(int sides, double value)
        {
            var path = new List<StiSegmentGeom>();
            for (var index = 0; index < sides; index++)
                path.Add(new StiLineSegmentGeom(GetPoint(index, sides, value), GetPoint(index + 1, sides, value)));
            return path;
        }

        private PointF GetPoint(int index, int sides, double value)
        {
            var angle = (-90 + 360.0 * index / sides) * System.Math.PI / 180;
            var distance = (float)(value / Core.Info.Range) * Core.Radius;
            return new PointF(Core.Center.X + (float)System.Math.Cos(angle) * distance, Core.Center.Y + (float)System.Math.Sin(angle) * distance);
        }

        public StiRadarAreaGeom(StiRadarArea area, RectangleF clientRectangle, StiRadarAreaCoreXF core) : base(area, clientRectangle)
        {
            this.Core = core;
        }
    }
}
