/*
 * Abstract base for dashboard visuals: subclasses draw into an StiContext, and the Graphics
 * overload wraps a GDI Graphics in a context painter so the same drawing code can target it.
 * DrawArrowMore adds a small grey triangle at the bottom-right of a rectangle.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Painters;
using Graphics = System.Drawing.Graphics;

namespace Stimulsoft.Dashboard.Visuals
{
    public abstract class StiVisual
    {
        #region Draw
        public abstract void Draw(StiContext context, RectangleF rect);

        /// <summary>
        /// Runs the subclass drawing first, then renders the context with antialiased shapes and
        /// text, and restores the caller's smoothing mode and text hint afterwards so the Graphics
        /// is left as it was.
        /// </summary>
        public void Draw(Graphics g, RectangleF rect)
        {
            var painter = new StiGdiContextPainter(g);
            var context = new StiContext(painter, true, false, false, (float)StiScale.Factor);

            Draw(context, rect);

            var smoothingMode = g.SmoothingMode;
            var textRenderingHint = g.TextRenderingHint;

            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;

            context.Render(rect);

            g.SmoothingMode = smoothingMode;
            g.TextRenderingHint = textRenderingHint;
        }

        /// <summary>
        /// At factor 1 the triangle has two 10-unit legs, with corners at (right-5, bottom-5),
        /// (right-5, bottom-15) and (right-15, bottom-5). With a bottom-right corner radius, the
        /// rectangle first shrinks by a quarter of that radius, passed through StiScale.I, which
        /// moves the mark inward.
        /// </summary>
        internal void DrawArrowMore(StiContext context, IStiElement element, RectangleF rect, float factor)
        {
            var cornerRadius = (element as IStiCornerRadius)?.CornerRadius;

            if (cornerRadius != null && cornerRadius.BottomRight > 0)
            {
                rect.Width -= StiScale.I(cornerRadius.BottomRight / 4);
                rect.Height -= StiScale.I(cornerRadius.BottomRight / 4);
            }

            var points = new PointF[3];
            points[0] = new PointF(rect.Right - 5 * factor, rect.Bottom - 5 * factor);
            points[1] = new PointF(rect.Right - 5 * factor, rect.Bottom - 15 * factor);
            points[2] = new PointF(rect.Right - 15 * factor, rect.Bottom - 5 * factor);

            var segments = new List<StiSegmentGeom>
            {
                new StiLinesSegmentGeom(points),
            };

            context.FillPath(new StiSolidBrush(Color.FromArgb(140, 140, 140)), segments, rect, this);
        }
        #endregion
    }
}
