using System;
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Indicator;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Visuals.Indicator
{
    /// <summary>
    /// The indicators of an indicator element, one a cell of its place: the value in the element's text
    /// format, below it the series, and where the value has a target an arrow that rises in green (the
    /// value reaches the target) or falls in red (it does not).
    /// </summary>
    public class StiIndicatorVisual : StiVisual
    {
        #region Properties
        public StiIndicatorElement Element { get; }

        public List<StiIndicatorIteration> Iterations { get; }

        public static Color PositiveColor { get; set; } = Color.FromArgb(92, 184, 92);

        public static Color NegativeColor { get; set; } = Color.FromArgb(217, 83, 79);
        #endregion

        #region Methods
        public override void Draw(StiContext context, RectangleF rect)
        {
            if (Iterations == null || Iterations.Count == 0)
                return;

            var cells = StiElementLocationHelper.GetLocationRectangles(RectangleD.CreateFromRectangle(rect), Iterations.Count, Element);
            var style = StiDashboardStyleHelper.GetControlStyle(Element);
            var foreColor = StiDashboardStyleHelper.GetForeColor(Element, style.ForeColor);
            var font = StiDashboardStyleHelper.GetFont(Element);

            for (var index = 0; index < Iterations.Count && index < cells.Count; index++)
                DrawIteration(context, cells[index].ToRectangleF(), Iterations[index], font, foreColor);
        }

        private void DrawIteration(StiContext context, RectangleF cell, StiIndicatorIteration iteration, Font font, Color foreColor)
        {
            var hasSeries = !string.IsNullOrEmpty(iteration.Series);
            var valueRect = hasSeries ? new RectangleF(cell.X, cell.Y, cell.Width, cell.Height * 0.75f) : cell;

            var valueText = Element.TextFormat != null ? Element.TextFormat.Format(iteration.Value) : iteration.Value.ToString();
            var valueSize = Math.Max(1f, Math.Min(valueRect.Height * 0.5f, valueRect.Width / Math.Max(3, valueText.Length + 2)));

            var textRect = valueRect;
            if (iteration.Target != null)
            {
                var arrowSize = valueSize;
                var arrowRect = new RectangleF(valueRect.X + valueRect.Width * 0.1f, valueRect.Y + (valueRect.Height - arrowSize) / 2, arrowSize, arrowSize);
                DrawArrow(context, arrowRect, iteration.Value >= iteration.Target.Value);
                textRect = new RectangleF(arrowRect.Right, valueRect.Y, valueRect.Right - arrowRect.Right, valueRect.Height);
            }

            using (var valueFont = new Font(font.FontFamily, valueSize, FontStyle.Bold, GraphicsUnit.Pixel))
                context.DrawString(valueText, new StiFontGeom(valueFont), foreColor, textRect, GetCenterFormat());

            if (hasSeries)
            {
                var seriesRect = new RectangleF(cell.X, valueRect.Bottom, cell.Width, cell.Height - valueRect.Height);
                using (var seriesFont = new Font(font.FontFamily, Math.Max(1f, Math.Min(seriesRect.Height * 0.6f, font.Size * 1.33f)), FontStyle.Regular, GraphicsUnit.Pixel))
                    context.DrawString(iteration.Series, new StiFontGeom(seriesFont), foreColor, seriesRect, GetCenterFormat());
            }
        }

        private static void DrawArrow(StiContext context, RectangleF rect, bool isUp)
        {
            var points = isUp
                ? new[] { new PointF(rect.Left, rect.Bottom), new PointF(rect.Right, rect.Bottom), new PointF(rect.Left + rect.Width / 2, rect.Top) }
                : new[] { new PointF(rect.Left, rect.Top), new PointF(rect.Right, rect.Top), new PointF(rect.Left + rect.Width / 2, rect.Bottom) };

            var path = new List<StiSegmentGeom>
            {
                new StiLineSegmentGeom(points[0], points[1]),
                new StiLineSegmentGeom(points[1], points[2]),
                new StiLineSegmentGeom(points[2], points[0])
            };
            context.PushSmoothingModeToAntiAlias();
            context.FillPath(isUp ? PositiveColor : NegativeColor, path, rect, null);
            context.PopSmoothingMode();
        }

        private static StiStringFormatGeom GetCenterFormat()
        {
            using (var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoWrap })
                return new StiStringFormatGeom(sf);
        }

        /// <summary>
        /// The part of the rectangle that the indicators take (the sum of their cells).
        /// </summary>
        public RectangleF GetContentRectangle(RectangleF rect)
        {
            if (Iterations == null || Iterations.Count == 0)
                return rect;

            var cells = StiElementLocationHelper.GetLocationRectangles(RectangleD.CreateFromRectangle(rect), Iterations.Count, Element);
            return StiElementLocationHelper.GetSumRectangle(cells).ToRectangleF();
        }
        #endregion

        public StiIndicatorVisual(StiIndicatorElement element, List<StiIndicatorIteration> iterations)
        {
            this.Element = element;
            this.Iterations = iterations;
        }
    }
}
