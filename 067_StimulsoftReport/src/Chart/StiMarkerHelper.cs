/*
 * Draws chart point markers (stars, hexagon, square, circle and triangle) with a given fill,
 * outline, size, zoom and rotation. Draw places one marker at a point and can first paint a
 * fill-only shadow offset by two zoomed units. DrawLine and DrawLines walk a polyline and stamp
 * markers at even distances along it. All of these go through DrawPoint, which picks the shape
 * and, for polygonal kinds, passes a vertex count and start angle to DrawPolygon to build a closed
 * path. Every fill, outline and path is tagged with ChartKey.Marker.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Report.Chart
{
    public sealed class StiMarkerHelper
    {
        #region Methods
        /// <summary>
        /// Only the rectangle's center is used, because DrawPoint recomputes the marker size
        /// itself. The box's center lies 2 * zoom right of and below position, and the shadow goes
        /// there. For example, position (100, 50) at zoom 1.5 gives a shadow center of (103, 53).
        /// </summary>
        public static void Draw(
            StiContext context,
            StiMarkerType markerType, 
            PointF position, 
            float markerSize,
            float zoom,
            bool showShadow, 
            StiPenGeom pen,
            StiBrush brush,
            StiBrush shadowBrush,
            float angle)
        {
            // Half the marker side in output units; for example, markerSize 8 at zoom 2 gives 8.
            float size = (float)markerSize * zoom / 2;
            RectangleF rect = new RectangleF(
                position.X - size + 2 * zoom, 
                position.Y - size + 2 * zoom, 
                size * 2, 
                size * 2);

            // The shadow is drawn first, with a null pen so it is only filled, and the marker
            // painted afterwards covers it.
            if (showShadow)
                DrawPoint(
                    context,
                    rect.X + rect.Width / 2, 
                    rect.Y + rect.Height / 2, 
                    zoom,
                    shadowBrush, 
                    null,
                    markerType, 
                    markerSize, 
                    angle);

            // Shifting back by the same offset puts the rectangle's center exactly on position for
            // the marker itself.
            rect.X -= 2 * zoom;
            rect.Y -= 2 * zoom;

            DrawPoint(
                context, 
                rect.X + rect.Width / 2,
                rect.Y + rect.Height / 2, 
                zoom, 
                brush, 
                pen,
                markerType, 
                markerSize, 
                angle);
        }

        /// <summary>
        /// Passes a two-point array to DrawLines, so a single segment follows the same spacing and
        /// scaling rules as a polyline.
        /// </summary>
        public static void DrawLine(
            StiContext context,
            float x1, 
            float y1, 
            float x2, 
            float y2, 
            float scale,
            StiBrush brushMarker, 
            StiPenGeom penMarker,
            StiMarkerType markerType, 
            float markerStep, 
            float markerSize, 
            float angle)
        {
            DrawLines(
                context,
                new PointF[] { new PointF(x1, y1), new PointF(x2, y2) }, 
                scale,
                brushMarker, 
                penMarker, 
                markerType,
                markerStep, 
                markerSize, 
                angle);
        }

        /// <summary>
        /// Stamps a marker every markerStep * scale units of path length, starting at the first
        /// point. Distance is measured along the whole path rather than per segment, so spacing
        /// stays even across corners.
        /// </summary>
        public static void DrawLines(
            StiContext context,
            PointF[] points, 
            float scale,
            object brushMarker, 
            StiPenGeom penMarker,
            StiMarkerType markerType, 
            float markerStep, 
            float markerSize,
            float angle)
        {
            // Anti-aliasing is pushed for the marker key and must be popped on every way out; both
            // the early return and the normal end pop it.
            context.PushSmoothingModeToAntiAlias(ChartKey.Marker);


            // An empty or one-point array forms no segment, so nothing is drawn.
            if (points.Length < 2)
            {
                context.PopSmoothingMode(ChartKey.Marker);
                return;
            }

            // Distance from the start of the current segment to the next marker; the value carries
            // over between segments.
            float step = 0;
            for (int i = 0; i < points.Length - 1; i++)
            {
                float x1 = points[i].X;
                float y1 = points[i].Y;
                float x2 = points[i + 1].X;
                float y2 = points[i + 1].Y;

                float dx = x2 - x1;
                float dy = y2 - y1;

                // At loop entry step is never negative, since the loop below only exits once step
                // >= dlen. A zero-length segment therefore skips the loop and is never divided by.
                float dlen = (float)Math.Sqrt(dx * dx + dy * dy);
                float st = markerStep;

                while (step < dlen)
                {
                    float px = x1 + dx * step / dlen;
                    float py = y1 + dy * step / dlen;

                    DrawPoint(context, px, py, scale, brushMarker, penMarker, markerType, markerSize, angle);

                    // The advance is scaled like the marker size, so zooming keeps the spacing in
                    // proportion.
                    step += st * scale;
                }

                // Carries the overshoot into the next segment. With spacing 10 and segments of
                // length 25 and 20, markers fall at 0, 10 and 20 on the first segment. step then
                // becomes 30 - 25 = 5, so the second segment gets markers at 5 and 15.
                step -= dlen;
            }

            context.PopSmoothingMode(ChartKey.Marker);
        }

        /// <summary>
        /// Draws one marker centered on (x, y) with extent markerSize * scale. A null brush skips
        /// the fill and a null pen skips the outline. A marker type without a case below draws
        /// nothing.
        /// </summary>
        public static void DrawPoint(
            StiContext context,
            float x, 
            float y, 
            float scale, 
            object brush, 
            StiPenGeom pen,
            StiMarkerType markerType, 
            float markerSize, 
            float angle)
        {
            // Half-extent: it is the circle's radius and the circumradius handed to DrawPolygon,
            // so x1..x2 and y1..y2 bound the circle.
            float size = markerSize * scale / 2;
            float x1 = x - size;
            float x2 = x + size;
            float y1 = y - size;
            float y2 = y + size;

            switch (markerType)
            {
                // Star counts are twice the number of tips, because DrawPolygon alternates outer
                // tips with inner notches; for example, five tips need 10 vertices.
                case StiMarkerType.Star5:
                    DrawPolygon(context, brush, pen, x, y, size, 10, angle, true);
                    break;

                case StiMarkerType.Star6:
                    DrawPolygon(context, brush, pen, x, y, size, 12, angle, true);
                    break;

                case StiMarkerType.Star7:
                    DrawPolygon(context, brush, pen, x, y, size, 14, angle, true);
                    break;

                case StiMarkerType.Star8:
                    DrawPolygon(context, brush, pen, x, y, size, 16, angle, true);
                    break;

                // The extra 30 degrees moves the first vertex to -120 degrees, so vertices land at
                // 0 and 180 degrees and the top and bottom edges are horizontal.
                case StiMarkerType.Hexagon:
                    DrawPolygon(context, brush, pen, x, y, size, 6, 30 + angle, false);
                    break;

                // Four vertices starting at -135 degrees put the corners on the diagonals. The
                // result is an axis-aligned square with side size times the square root of 2,
                // inscribed in the circle of radius size.
                case StiMarkerType.Rectangle:
                    DrawPolygon(context, brush, pen, x, y, size, 4, 45 + angle, false);
                    break;

                // The fill and the outline use the same bounding box, and the fill comes first so
                // the outline stays on top.
                case StiMarkerType.Circle:
                {
                    if (brush != null)
                    {
                        context.FillEllipse(ChartKey.Marker, brush, x1, y1, x2 - x1, y2 - y1);
                    }

                    if (pen != null)
                    {
                        context.DrawEllipse(ChartKey.Marker, pen, x1, y1, x2 - x1, y2 - y1);
                    }

                    break;
                }
                // Three vertices, the first at -90 degrees, which is offset (0, -size) from the
                // center.
                case StiMarkerType.Triangle:
                    DrawPolygon(context, brush, pen, x, y, size, 3, angle, false);
                    break;
            }
        }

        /// <summary>
        /// Builds a closed polygon of count vertices on a circle of the given radius around the
        /// center. The first vertex sits at -90 degrees plus the negated startAngle, and each next
        /// one is 360 / count degrees further on. For stars, odd-indexed vertices sit at half the
        /// radius, and count must be even because each pass writes two entries. The path is filled
        /// and then outlined, each only when its brush or pen is not null.
        /// </summary>
        private static void DrawPolygon(StiContext context, object fillBrush, StiPenGeom borderPen,
            float centerX, float centerY, float radius, int count, float startAngle, bool isStar)
        {
            // The requested rotation is applied with its sign reversed.
            startAngle = -startAngle;

            List<StiSegmentGeom> segments = new List<StiSegmentGeom>();
            float angle = -90 + startAngle;

            PointF[] points = new PointF[count];

            if (isStar)
            {
                // For a five-tip star with zero rotation, count 10 gives 36-degree steps. The tips
                // fall at -90, -18, 54, 126 and 198 degrees, with notches halfway between at
                // radius / 2.
                for (int index = 0; index < count; index += 2)
                {
                    points[index].X = centerX + radius * (float)Math.Cos(angle * Math.PI / 180);
                    points[index].Y = centerY + radius * (float)Math.Sin(angle * Math.PI / 180);
                    angle += 360f / count;

                    points[index + 1].X = centerX + radius / 2 * (float)Math.Cos(angle * Math.PI / 180);
                    points[index + 1].Y = centerY + radius / 2 * (float)Math.Sin(angle * Math.PI / 180);
                    angle += 360f / count;
                }
            }
            else
            {
                for (int index = 0; index < count; index++)
                {
                    points[index].X = centerX + radius * (float)Math.Cos(angle * Math.PI / 180);
                    points[index].Y = centerY + radius * (float)Math.Sin(angle * Math.PI / 180);
                    angle += 360f / count;
                }
            }

            // The close segment joins the last vertex back to the first, and the same segment list
            // serves both the fill and the outline.
            segments.Add(new StiLinesSegmentGeom(ChartKey.Marker, points));
            segments.Add(new StiCloseFigureSegmentGeom(ChartKey.Marker));

            if (fillBrush != null)
            {
                context.FillPath(ChartKey.Marker, fillBrush, segments, 
                    StiPathGeom.GetBoundsState);
            }

            if (borderPen != null)
            {
                context.DrawPath(ChartKey.Marker, borderPen, segments, null);
            }
        }
        #endregion
    }
}
