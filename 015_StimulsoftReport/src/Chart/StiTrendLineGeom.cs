using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Context;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Draws a trend line of a series through its points, and its title at the corner its position names.
    /// </summary>
    public class StiTrendLineGeom : StiCellGeom
    {
        public StiTrendLine TrendLine { get; }

        public List<PointF> Points { get; }

        public override void Draw(StiContext context)
        {
            var path = new List<StiSegmentGeom>();
            for (var index = 0; index < Points.Count - 1; index++)
                path.Add(new StiLineSegmentGeom(Points[index], Points[index + 1]));

            context.PushSmoothingModeToAntiAlias();
            context.DrawPath(new StiPenGeom(TrendLine.LineColor, TrendLine.LineWidth) { PenStyle = TrendLine.LineStyle }, path, ClientRectangle);
            context.PopSmoothingMode();

            if (!TrendLine.TitleVisible || string.IsNullOrEmpty(TrendLine.Text)) return;

            var font = new StiFontGeom(TrendLine.Font);
            var size = context.MeasureString(TrendLine.Text, font);
            var rect = ClientRectangle;
            var left = TrendLine.Position == StiTrendLine.StiTextPosition.LeftTop || TrendLine.Position == StiTrendLine.StiTextPosition.LeftBottom;
            var top = TrendLine.Position == StiTrendLine.StiTextPosition.LeftTop || TrendLine.Position == StiTrendLine.StiTextPosition.RightTop;
            var textRect = new RectangleF(left ? rect.Left + 2 : rect.Right - size.Width - 2, top ? rect.Top + 2 : rect.Bottom - size.Height - 2, size.Width + 2, size.Height);
            context.DrawString(TrendLine.Text, font, TrendLine.LineColor, textRect, context.GetGenericStringFormat());
        }

        public StiTrendLineGeom(StiTrendLine trendLine, List<PointF> points, RectangleF clientRectangle) : base(clientRectangle)
        {
            this.TrendLine = trendLine;
            this.Points = points;
        }
    }
}
