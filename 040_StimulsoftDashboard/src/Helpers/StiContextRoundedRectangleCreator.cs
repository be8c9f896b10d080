using System;
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Dashboard.Helpers
{
    /// <summary>
    /// The outline of a rectangle with rounded corners as the segments of a context path: a line for each side and a
    /// quarter circle (a Bezier curve) for each rounded corner, its radius zoomed and at most half the shorter side.
    /// </summary>
    public static class StiContextRoundedRectangleCreator
    {
        #region Consts
        private const float Kappa = 0.5523f;
        #endregion

        #region Methods
        public static List<StiSegmentGeom> Create(RectangleF rect, StiCornerRadius radius, float zoom)
        {
            var max = Math.Min(rect.Width, rect.Height) / 2;
            float Get(float value) => Math.Max(0, Math.Min(max, value * zoom));

            var topLeft = Get(radius?.TopLeft ?? 0);
            var topRight = Get(radius?.TopRight ?? 0);
            var bottomRight = Get(radius?.BottomRight ?? 0);
            var bottomLeft = Get(radius?.BottomLeft ?? 0);

            var segments = new List<StiSegmentGeom>
            {
                new StiLineSegmentGeom(rect.X + topLeft, rect.Y, rect.Right - topRight, rect.Y)
            };
            AddCorner(segments, new PointF(rect.Right - topRight, rect.Y), new PointF(rect.Right, rect.Y + topRight), topRight, 1, 0, 0, 1);

            segments.Add(new StiLineSegmentGeom(rect.Right, rect.Y + topRight, rect.Right, rect.Bottom - bottomRight));
            AddCorner(segments, new PointF(rect.Right, rect.Bottom - bottomRight), new PointF(rect.Right - bottomRight, rect.Bottom), bottomRight, 0, 1, -1, 0);

            segments.Add(new StiLineSegmentGeom(rect.Right - bottomRight, rect.Bottom, rect.X + bottomLeft, rect.Bottom));
            AddCorner(segments, new PointF(rect.X + bottomLeft, rect.Bottom), new PointF(rect.X, rect.Bottom - bottomLeft), bottomLeft, -1, 0, 0, -1);

            segments.Add(new StiLineSegmentGeom(rect.X, rect.Bottom - bottomLeft, rect.X, rect.Y + topLeft));
            AddCorner(segments, new PointF(rect.X, rect.Y + topLeft), new PointF(rect.X + topLeft, rect.Y), topLeft, 0, -1, 1, 0);

            return segments;
        }

        /// <summary>
        /// A quarter circle from start to end; the directions say where the curve leaves start and enters end.
        /// </summary>
        private static void AddCorner(List<StiSegmentGeom> segments, PointF start, PointF end, float radius,
            float startDirX, float startDirY, float endDirX, float endDirY)
        {
            if (radius <= 0) return;

            var k = radius * Kappa;
            segments.Add(new StiBezierSegmentGeom(start,
                new PointF(start.X + startDirX * k, start.Y + startDirY * k),
                new PointF(end.X - endDirX * k, end.Y - endDirY * k),
                end));
        }
        #endregion
    }
}
