using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Context;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Draws a constant line of the chart across the plot, and its title at the place its position names.
    /// </summary>
    public class StiConstantLinesGeom : StiCellGeom
    {
        public StiConstantLines Line { get; }

        public PointF[] Points { get; }

        public override void Draw(StiContext context)
        {
            if (Line.Antialiasing) context.PushSmoothingModeToAntiAlias();
            context.DrawPath(new StiPenGeom(Line.LineColor, Line.LineWidth) { PenStyle = Line.LineStyle },
                new List<StiSegmentGeom> { new StiLineSegmentGeom(Points[0], Points[1]) }, ClientRectangle);
            if (Line.Antialiasing) context.PopSmoothingMode();

            if (!Line.TitleVisible || string.IsNullOrEmpty(Line.Text)) return;

            var font = new StiFontGeom(Line.Font);
            var size = context.MeasureString(Line.Text, font);
            var position = Line.Position;
            var left = position == StiConstantLines.StiTextPosition.LeftTop || position == StiConstantLines.StiTextPosition.LeftBottom;
            var center = position == StiConstantLines.StiTextPosition.CenterTop || position == StiConstantLines.StiTextPosition.CenterBottom;
            var top = position == StiConstantLines.StiTextPosition.LeftTop || position == StiConstantLines.StiTextPosition.CenterTop || position == StiConstantLines.StiTextPosition.RightTop;

            float x, y;
            if (Points[0].Y == Points[1].Y)
            {
                x = left ? Points[0].X + 2 : center ? (Points[0].X + Points[1].X - size.Width) / 2 : Points[1].X - size.Width - 2;
                y = top ? Points[0].Y - size.Height : Points[0].Y;
            }
            else
            {
                x = left ? Points[0].X - size.Width - 2 : Points[0].X + 2;
                y = top ? Points[0].Y + 2 : center ? (Points[0].Y + Points[1].Y - size.Height) / 2 : Points[1].Y - size.Height - 2;
            }
            context.DrawString(Line.Text, font, Line.LineColor, new RectangleF(x, y, size.Width + 2, size.Height), context.GetGenericStringFormat());
        }

        public StiConstantLinesGeom(StiConstantLines line, PointF[] points, RectangleF clientRectangle) : base(clientRectangle)
        {
            this.Line = line;
            this.Points = points;
        }
    }
}
