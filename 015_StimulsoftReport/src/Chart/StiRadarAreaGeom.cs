using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Context;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Draws a radar area: its brush, the spokes with the names of the arguments, and the grid at the steps of
    /// the values (polygons or circles, as the radar style says).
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

            var pen = new StiPenGeom(area.GridLines.Color) { PenStyle = area.GridLines.Style };
            context.PushSmoothingModeToAntiAlias();
            for (var value = Core.Info.Step; value <= Core.Info.Maximum + Core.Info.Step / 1000; value += Core.Info.Step)
            {
                var path = new List<StiSegmentGeom>();
                var sides = area.RadarStyle == StiRadarStyle.Circle ? 72 : count;
                for (var index = 0; index < sides; index++)
                {
                    var p1 = GetPoint(index, sides, value);
                    var p2 = GetPoint(index + 1, sides, value);
                    path.Add(new StiLineSegmentGeom(p1, p2));
                }
                context.DrawPath(pen, path, ClientRectangle);
            }

            var font = new StiFontGeom(new Font("Tahoma", 8));
            var sf = context.GetGenericStringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;
            for (var index = 0; index < count; index++)
            {
                var end = Core.GetPoint(index, Core.Info.Maximum);
                context.DrawPath(pen, new List<StiSegmentGeom> { new StiLineSegmentGeom(Core.Center, end) }, ClientRectangle);

                var text = Core.Arguments[index]?.ToString() ?? string.Empty;
                var size = context.MeasureString(text, font);
                var labelPoint = Core.GetPoint(index, Core.Info.Maximum * 1.12);
                context.DrawString(text, font, Color.DimGray, new RectangleF(labelPoint.X - size.Width / 2 - 1, labelPoint.Y - size.Height / 2, size.Width + 2, size.Height), sf);
            }
            context.PopSmoothingMode();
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
