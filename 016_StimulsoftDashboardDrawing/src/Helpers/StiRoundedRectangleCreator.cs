/*
 * Draws or builds the outline of a rectangle with separately rounded corners, for rectangles whose
 * border sides can each be on or off. DrawRoundedRect strokes the outline straight onto a
 * Graphics, and Create returns it as a closed GraphicsPath. Both work out the corner radii the
 * same way. A corner is rounded only when both of its adjoining sides are set in the flags. Its
 * radius is multiplied by scale and StiScale.Factor, floored at zero and capped at half the
 * smaller side. Both then go clockwise from the top-left corner, pairing each corner arc with the
 * edge that leads to the next corner.
 */
using System;
using Stimulsoft.Base;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Dashboard.Drawing.Helpers
{
    public static class StiRoundedRectangleCreator
    {
        /// <summary>
        /// Only edges whose side flag is set are stroked. An arc appears only where its radius is
        /// nonzero, which requires both adjoining sides, so a lone edge always ends in square
        /// corners.
        /// </summary>
        public static void DrawRoundedRect(Graphics g, Pen pen, RectangleF rect, Stimulsoft.Base.Drawing.StiCornerRadius radius, Stimulsoft.Base.Drawing.StiBorderSides sides, float scale)
        {
            // The stroke is centred on the geometry, so the rectangle is shrunk by half the pen
            // width to keep the drawn line inside the original bounds. For example, with a pen of
            // width 2, (0,0,100,50) becomes (1,1,98,48).
            rect.Inflate(-pen.Width / 2, -pen.Width / 2);

            // Any set bit of the flag makes the result nonzero, so > 0 works as a membership test.
            bool TopSide = (sides & Stimulsoft.Base.Drawing.StiBorderSides.Top) > 0;
            bool RightSide = (sides & Stimulsoft.Base.Drawing.StiBorderSides.Right) > 0;
            bool BottomSide = (sides & Stimulsoft.Base.Drawing.StiBorderSides.Bottom) > 0;
            bool LeftSide = (sides & Stimulsoft.Base.Drawing.StiBorderSides.Left) > 0;

            // For example, a TopLeft radius of 10 with scale 1.5 and StiScale.Factor 1 gives 15.
            // If Left is off, the radius is 0 and the top edge runs into a square corner.
            float TopLeft = TopSide && LeftSide ? (float)(radius.TopLeft * scale * StiScale.Factor) : 0;
            float TopRight = TopSide && RightSide ? (float)(radius.TopRight * scale * StiScale.Factor) : 0;
            float BottomRight = BottomSide && RightSide ? (float)(radius.BottomRight * scale * StiScale.Factor) : 0;
            float BottomLeft = BottomSide && LeftSide ? (float)(radius.BottomLeft * scale * StiScale.Factor) : 0;

            // Negative radii become 0, which gives square corners instead of inverted arcs.
            TopLeft = Math.Max(TopLeft, 0);
            TopRight = Math.Max(TopRight, 0);
            BottomLeft = Math.Max(BottomLeft, 0);
            BottomRight = Math.Max(BottomRight, 0);

            // No radius may exceed half the smaller side, so that two corners sharing an edge
            // never overlap. With the 98x48 rectangle above, the cap is 24, so a radius of 30 is
            // cut to 24. Both arcs then meet at the midpoint of the short edge.
            float maxRadius = Math.Min(rect.Width / 2, rect.Height / 2);
            TopLeft = Math.Min(TopLeft, maxRadius);
            TopRight = Math.Min(TopRight, maxRadius);
            BottomLeft = Math.Min(BottomLeft, maxRadius);
            BottomRight = Math.Min(BottomRight, maxRadius);

            PointF p1;
            PointF p2;

            // TopLeft
            if (TopLeft != 0)
            {
                // An arc's bounding box is a square of side 2r. GDI+ measures angles clockwise
                // from the positive x axis, so starting at 180 and sweeping 90 traces from the
                // left point up to the top point.
                RectangleF corner = new RectangleF(rect.X, rect.Y, 2 * TopLeft, 2 * TopLeft);
                g.DrawArc(pen, corner, 180, 90);
                // The top edge starts where the arc ends, so the edge and the arc join without a
                // gap.
                p1 = new PointF(rect.X + TopLeft, rect.Y);
            }
            else
            {
                p1 = new PointF(rect.X, rect.Y);
            }

            //Top
            if (TopRight != 0)
                p2 = new PointF(rect.Right - TopRight, rect.Y);
            else
                p2 = new PointF(rect.Right, rect.Y);

            // The end points are computed even when the side is off. The skipped edge then leaves
            // a gap between the square corners.
            if (TopSide)
                g.DrawLine(pen, p1, p2);

            // TopRight
            if (TopRight != 0)
            {
                // A start angle of 270 is the top of the box. The sweep runs to its right point,
                // where the right edge then begins.
                RectangleF corner = new RectangleF(rect.Right - 2 * TopRight, rect.Y, 2 * TopRight, 2 * TopRight);
                g.DrawArc(pen, corner, 270, 90);
                p1 = new PointF(rect.Right, rect.Y + TopRight);
            }
            else
            {
                p1 = new PointF(rect.Right, rect.Y);
            }

            //Right
            if (BottomRight != 0)
                p2 = new PointF(rect.Right, rect.Bottom - BottomRight);
            else
                p2 = new PointF(rect.Right, rect.Bottom);

            if (RightSide)
                g.DrawLine(pen, p1, p2);

            // BottomRight
            if (BottomRight != 0)
            {
                RectangleF corner = new RectangleF(rect.Right - 2 * BottomRight, rect.Bottom - 2 * BottomRight, 2 * BottomRight, 2 * BottomRight);
                // A start angle of 0 is the right point of the box. The sweep runs down to its
                // bottom point, where the bottom edge begins.
                g.DrawArc(pen, corner, 0, 90);
                p1 = new PointF(rect.Right - BottomRight, rect.Bottom);
            }
            else
            {
                p1 = new PointF(rect.Right, rect.Bottom);
            }

            //Bottom
            if (BottomLeft != 0)
                p2 = new PointF(rect.X + BottomLeft, rect.Bottom);
            else
                p2 = new PointF(rect.X, rect.Bottom);

            if (BottomSide)
                g.DrawLine(pen, p1, p2);


            // BottomLeft
            if (BottomLeft != 0)
            {
                RectangleF corner = new RectangleF(rect.X, rect.Bottom - 2 * BottomLeft, 2 * BottomLeft, 2 * BottomLeft);
                // A start angle of 90 is the bottom of the box. The sweep runs to its left point,
                // where the left edge begins going upward.
                g.DrawArc(pen, corner, 90, 90);
                p1 = new PointF(rect.X, rect.Bottom - BottomLeft);
            }
            else
            {
                p1 = new PointF(rect.X, rect.Bottom);
            }

            //Left
            if (TopLeft != 0)
                p2 = new PointF(rect.X, rect.Y + TopLeft);
            else
                p2 = new PointF(rect.X, rect.Y);

            if (LeftSide)
                g.DrawLine(pen, p1, p2);

        }

        /// <summary>
        /// This method does not inset for a pen, and it adds all four edges whatever the flags. The
        /// flags only decide which corners may be rounded. The caller owns the returned
        /// GraphicsPath and must dispose it.
        /// </summary>
        public static GraphicsPath Create(RectangleF rect, Stimulsoft.Base.Drawing.StiCornerRadius radius, Stimulsoft.Base.Drawing.StiBorderSides sides, float scale)
        {
            var gp = new GraphicsPath();
            bool TopSide = (sides & Stimulsoft.Base.Drawing.StiBorderSides.Top) > 0;
            bool RightSide = (sides & Stimulsoft.Base.Drawing.StiBorderSides.Right) > 0;
            bool BottomSide = (sides & Stimulsoft.Base.Drawing.StiBorderSides.Bottom) > 0;
            bool LeftSide = (sides & Stimulsoft.Base.Drawing.StiBorderSides.Left) > 0;

            float TopLeft = TopSide && LeftSide ? (float)(radius.TopLeft * scale * StiScale.Factor) : 0;
            float TopRight = TopSide && RightSide ? (float)(radius.TopRight * scale * StiScale.Factor) : 0;
            float BottomRight = BottomSide && RightSide ? (float)(radius.BottomRight * scale * StiScale.Factor) : 0;
            float BottomLeft = BottomSide && LeftSide ? (float)(radius.BottomLeft * scale * StiScale.Factor) : 0;

            TopLeft = Math.Max(TopLeft, 0);
            TopRight = Math.Max(TopRight, 0);
            BottomLeft = Math.Max(BottomLeft, 0);
            BottomRight = Math.Max(BottomRight, 0);

            float maxRadius = Math.Min(rect.Width / 2, rect.Height / 2);
            TopLeft = Math.Min(TopLeft, maxRadius);
            TopRight = Math.Min(TopRight, maxRadius);
            BottomLeft = Math.Min(BottomLeft, maxRadius);
            BottomRight = Math.Min(BottomRight, maxRadius);

            PointF p1;
            PointF p2;

            // TopLeft
            if (TopLeft != 0)
            {
                RectangleF corner = new RectangleF(rect.X, rect.Y, 2 * TopLeft, 2 * TopLeft);
                gp.AddArc(corner, 180, 90);
                p1 = new PointF(rect.X + TopLeft, rect.Y);
            }
            else
            {
                p1 = new PointF(rect.X, rect.Y);
            }

            //Top
            if (TopRight != 0)
                p2 = new PointF(rect.Right - TopRight, rect.Y);
            else
                p2 = new PointF(rect.Right, rect.Y);

            // Within one figure, GraphicsPath joins consecutive segments. Because each edge starts
            // exactly where the previous arc ends, no extra connecting segment appears. When both
            // corner radii reach the cap, the edge has zero length.
            gp.AddLine(p1, p2);

            // TopRight
            if (TopRight != 0)
            {
                RectangleF corner = new RectangleF(rect.Right - 2 * TopRight, rect.Y, 2 * TopRight, 2 * TopRight);
                gp.AddArc(corner, 270, 90);
                p1 = new PointF(rect.Right, rect.Y + TopRight);
            }
            else
            {
                p1 = new PointF(rect.Right, rect.Y);
            }

            //Right
            if (BottomRight != 0)
                p2 = new PointF(rect.Right, rect.Bottom - BottomRight);
            else
                p2 = new PointF(rect.Right, rect.Bottom);

            gp.AddLine(p1, p2);

            // BottomRight
            if (BottomRight != 0)
            {
                RectangleF corner = new RectangleF(rect.Right - 2 * BottomRight, rect.Bottom - 2 * BottomRight, 2 * BottomRight, 2 * BottomRight);
                gp.AddArc(corner, 0, 90);
                p1 = new PointF(rect.Right - BottomRight, rect.Bottom);
            }
            else
            {
                p1 = new PointF(rect.Right, rect.Bottom);
            }

            //Bottom
            if (BottomLeft != 0)
                p2 = new PointF(rect.X + BottomLeft, rect.Bottom);
            else
                p2 = new PointF(rect.X, rect.Bottom);

            gp.AddLine(p1, p2);


            // BottomLeft
            if (BottomLeft != 0)
            {
                RectangleF corner = new RectangleF(rect.X, rect.Bottom - 2 * BottomLeft, 2 * BottomLeft, 2 * BottomLeft);
                gp.AddArc(corner, 90, 90);
                p1 = new PointF(rect.X, rect.Bottom - BottomLeft);
            }
            else
            {
                p1 = new PointF(rect.X, rect.Bottom);
            }

            //Left
            if (TopLeft != 0)
                p2 = new PointF(rect.X, rect.Y + TopLeft);
            else
                p2 = new PointF(rect.X, rect.Y);

            gp.AddLine(p1, p2);
            // The left edge ends at the point where the top-left arc starts, or at the corner
            // itself when the radius is 0. Closing the figure therefore adds no visible segment
            // and marks the outline as one closed shape for filling or clipping.
            gp.CloseFigure();

            return gp;
        }
    }
}
