using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Draws the values of a cell as a line from the first to the last (as an area filled down to the bottom where asked),
    /// with points at the first and last values and at the highest and lowest where asked.
    /// </summary>
    public static class StiLineSparklinesCellPainter
    {
        public static void Draw(StiContext context, RectangleD rect, System.Collections.IEnumerable values, double zoom, Color color, bool isArea,
            bool showFirstLastPoints, bool showHighLowPoints)
        {
            var numbers = StiSparklinesCellPainterHelper.ToDecimals(values);
            if (numbers.Length == 0 || rect.Width <= 0 || rect.Height <= 0) return;

            var max = (double)StiColumnSparklinesCellPainter.Max(numbers);
            var min = (double)StiColumnSparklinesCellPainter.Min(numbers);
            var range = max - min;

            var points = new PointF[numbers.Length];
            var step = numbers.Length > 1 ? rect.Width / (numbers.Length - 1) : 0;
            for (var index = 0; index < numbers.Length; index++)
            {
                var y = range == 0 ? rect.Top + rect.Height / 2 : rect.Bottom - rect.Height * ((double)numbers[index] - min) / range;
                points[index] = new PointF((float)(rect.Left + index * step), (float)y);
            }

            if (isArea && points.Length > 1)
            {
                var area = new List<PointF>(points)
                {
                    new PointF(points[points.Length - 1].X, (float)rect.Bottom),
                    new PointF(points[0].X, (float)rect.Bottom)
                };
                area.Add(points[0]);
                context.FillPath(Color.FromArgb(100, color), Segments(area), rect.ToRectangleF(), null);
            }

            if (points.Length > 1)
            {
                var pen = new StiPenGeom(color) { Thickness = (float)(1.5 * zoom) };
                context.DrawPath(pen, Segments(points), rect.ToRectangleF());
            }

            var size = (float)(4 * zoom);
            void Mark(int index)
            {
                context.FillEllipse(color, new RectangleF(points[index].X - size / 2, points[index].Y - size / 2, size, size), null);
            }

            if (showFirstLastPoints)
            {
                Mark(0);
                Mark(points.Length - 1);
            }

            if (showHighLowPoints)
            {
                Mark(System.Array.IndexOf(numbers, StiColumnSparklinesCellPainter.Max(numbers)));
                Mark(System.Array.IndexOf(numbers, StiColumnSparklinesCellPainter.Min(numbers)));
            }
        }

        /// <summary>
        /// The line segments from each point to the next.
        /// </summary>
        private static List<StiSegmentGeom> Segments(IList<PointF> points)
        {
            var segments = new List<StiSegmentGeom>();
            for (var index = 1; index < points.Count; index++)
                segments.Add(new StiLineSegmentGeom(points[index - 1], points[index]));
            return segments;
        }
    }
}
