/*
 * Draws and measures text rotated about an anchor point on a WPF DrawingContext. Each public
 * overload ends in one of two workers, DrawString or DrawStringForChart. Each worker pushes a
 * translation to the point and a rotation by the text's angle. It then shifts the unrotated text
 * box so the anchor chosen by GetStartPoint sits at the origin, and draws the text unrotated
 * inside that frame, computes the rotated box's axis-aligned bounds, or both. Overloads taking a
 * Rect anchor at its center, and draw calls leave the shifted box in textInfo.Rect while restoring
 * only Angle.
 */
namespace Stimulsoft.Report.Wpf
{
    #region using
    using System;
    using System.Security;
    using System.Windows;
    using System.Windows.Media;
    using Stimulsoft.Base.Drawing;
    #endregion

    public class StiWpfRotatedTextDrawing
    {
        /// <summary>
        /// Returns the spot inside textRect that will land on the caller's point. For a 100x20 box
        /// at the origin, CenterCenter gives (50,10), TopCenter (50,0) and BottomRight (100,20). A
        /// mode not listed falls back to the top-left corner.
        /// </summary>
        private static Point GetStartPoint(StiRotationMode rotationMode, Rect textRect)
        {
            Point textCenter = new Point(textRect.X + textRect.Width / 2, textRect.Y + textRect.Height / 2);
            switch (rotationMode)
            {
                case StiRotationMode.CenterCenter:
                    return textCenter;

                case StiRotationMode.TopLeft:
                    return textRect.Location;

                case StiRotationMode.TopCenter:
                    return new Point(textCenter.X, textRect.Top);

                case StiRotationMode.TopRight:
                    return new Point(textRect.Right, textRect.Top);

                case StiRotationMode.CenterLeft:
                    return new Point(textRect.X, textCenter.Y);

                case StiRotationMode.CenterRight:
                    return new Point(textRect.Right, textCenter.Y);

                case StiRotationMode.BottomLeft:
                    return new Point(textRect.X, textRect.Bottom);

                case StiRotationMode.BottomCenter:
                    return new Point(textCenter.X, textRect.Bottom);

                case StiRotationMode.BottomRight:
                    return new Point(textRect.Right, textRect.Bottom);
            }
            return textRect.Location;
        }
		
        /// <summary>
        /// Worker behind the point and Rect overloads: the draw and measure flags choose whether
        /// the text is painted, bounded, or both. When only drawing, the result stays Rect.Empty.
        /// </summary>
        private static Rect DrawString(DrawingContext dc, StiTextInfo textInfo, Point point, StiRotationMode rotationMode, bool draw, bool measure, int maximalWidth)
        {
            // Empty text, or text that measures 0x0, returns a zero-size box at the point, so
            // measuring callers still get a position.
            if (string.IsNullOrEmpty(textInfo.Text))
                return new Rect(point.X, point.Y, 0, 0);

            Size text = StiTextHelper.MeasureText(textInfo);
            if (text.Width == 0 && text.Height == 0)
                return new Rect(point.X, point.Y, 0, 0);

            double x = point.X;
            double y = point.Y;

            Rect textRect;
            // With a set box and a non-zero angle, the box's height and width are swapped to form
            // the local width and height; otherwise the measured text size is used. A 20x100 box
            // at 90 degrees gives a 100x20 local box.
            if (!textInfo.Rect.IsEmpty && textInfo.Angle != 0)
                textRect = new Rect(0, 0, textInfo.Rect.Height, textInfo.Rect.Width);
            else
                textRect = new Rect(0, 0, text.Width, text.Height);

			// Translate is pushed before rotate, so content is rotated about the local origin and
			// then moved to the point. Swapping the two would turn the text around the drawing's
			// origin instead.
			dc.PushTransform(new TranslateTransform(x, y));
			dc.PushTransform(new RotateTransform(textInfo.Angle));

            // Shifting the box by the anchor puts the anchor at the origin, which is the caller's
            // point after the transforms; CenterCenter on 100x20 gives (-50,-10,100,20).
            Point startPoint = GetStartPoint(rotationMode, textRect);
            textRect.X -= startPoint.X;
            textRect.Y -= startPoint.Y;

            Rect resultTextRect = Rect.Empty;            
            if (textRect.Width != 0 && textRect.Height != 0)
            {
                if (draw)
                {
                    double angle = textInfo.Angle;
                    // The context already carries the rotation, so the text is drawn at angle 0 in
                    // the local box. The angle is put back afterwards, but textInfo.Rect keeps the
                    // shifted box.
                    textInfo.Rect = textRect;
                    textInfo.Angle = 0;
                    StiTextHelper.DrawText(dc, textInfo);
                    textInfo.Angle = angle;
                }
                if (measure)
                {
                    resultTextRect = textRect;
                    // The corners are rotated by hand because the pushed transforms do not affect
                    // these numbers; the translation to the point is added after the pops.
                    Matrix matrix = new Matrix();
                    matrix.SetIdentity();
                    matrix.Rotate(textInfo.Angle);
                    Point[] points = new Point[4];
                    {
                        points[0] = new Point(resultTextRect.X, resultTextRect.Y);
                        points[1] = new Point(resultTextRect.Right, resultTextRect.Y);
                        points[2] = new Point(resultTextRect.X, resultTextRect.Bottom);
                        points[3] = new Point(resultTextRect.Right, resultTextRect.Bottom);
                    }
                    matrix.Transform(points);
                    // Takes the axis-aligned bounds of the rotated corners. Worked:
                    // (-50,-10,100,20) at 90 degrees maps its corners to (10,-50), (10,50),
                    // (-10,-50) and (-10,50), giving (-10,-50,20,100).
                    double minX = 0, minY = 0, maxX = 0, maxY = 0;
                    int pointIndex = 0;
                    foreach (Point point1 in points)
                    {
                        if (pointIndex == 0)
                        {
                            minX = point1.X;
                            minY = point1.Y;
                            maxX = point1.X;
                            maxY = point1.Y;
                        }
                        else
                        {
                            minX = Math.Min(minX, point1.X);
                            maxX = Math.Max(maxX, point1.X);
                            minY = Math.Min(minY, point1.Y);
                            maxY = Math.Max(maxY, point1.Y);
                        }
                        pointIndex++;
                    }

                    resultTextRect = new Rect(minX, minY, maxX - minX, maxY - minY);
                }
            }

			// The two pops undo the two pushes; they must stay matched so later drawing on dc is
			// not left translated and rotated.
			dc.Pop();
			dc.Pop();

            // A box with a side of zero is not measured: it gives an empty box at the point, as an
            // empty text does above.
            if (measure && resultTextRect.IsEmpty)
                return new Rect(point.X, point.Y, 0, 0);

            // Moves the bounds from the local frame to the caller's coordinates: at point
            // (200,100) the example becomes (190,50,20,100).
            if (measure)
                resultTextRect = new Rect(
                    resultTextRect.X + point.X,
                    resultTextRect.Y + point.Y,
                    resultTextRect.Width,
                    resultTextRect.Height
                    );

            // A non-empty result grows by one unit in width and height, so the example returns 21
            // by 101. Draw-only calls return Rect.Empty unchanged.
            if (!resultTextRect.IsEmpty)
            {
                resultTextRect.Width += 1d;
                resultTextRect.Height += 1d;
            }
            return resultTextRect;
        }
		
        /// <summary>
        /// Same flow as the private worker, for chart text: a set textInfo.Rect supplies the size,
        /// height and width swapped, at any angle including zero. Text is measured only when no box
        /// is set. The flags and the returned box work as in the worker.
        /// </summary>
        public static Rect DrawStringForChart(DrawingContext dc, StiTextInfo textInfo, Point point, StiRotationMode rotationMode, bool draw, bool measure, int maximalWidth)
        {
            if (string.IsNullOrEmpty(textInfo.Text))
                return new Rect(point.X, point.Y, 0, 0);

            Size text;
            // A 30x80 box gives an 80x30 local box before rotation.
            if (!textInfo.Rect.IsEmpty)
                text = new Size(textInfo.Rect.Height, textInfo.Rect.Width);
            else
                text = StiTextHelper.MeasureText(textInfo);
            if (text.Width == 0 && text.Height == 0)
                return new Rect(point.X, point.Y, 0, 0);

            double x = point.X;
            double y = point.Y;

            Rect textRect = new Rect(0, 0, text.Width, text.Height);

			dc.PushTransform(new TranslateTransform(x, y));
			dc.PushTransform(new RotateTransform(textInfo.Angle));

            Point startPoint = GetStartPoint(rotationMode, textRect);
            textRect.X -= startPoint.X;
            textRect.Y -= startPoint.Y;

            Rect resultTextRect = Rect.Empty;
            if (textRect.Width != 0 && textRect.Height != 0)
            {
                if (draw)
                {
                    double angle = textInfo.Angle;
                    textInfo.Rect = textRect;
                    textInfo.Angle = 0;
                    StiTextHelper.DrawText(dc, textInfo);
                    textInfo.Angle = angle;
                }

                if (measure)
                {
                    resultTextRect = textRect;
                    Matrix matrix = new Matrix();
                    matrix.SetIdentity();
                    matrix.Rotate(textInfo.Angle);
                    Point[] points = new Point[4];
                    {
                        points[0] = new Point(resultTextRect.X, resultTextRect.Y);
                        points[1] = new Point(resultTextRect.Right, resultTextRect.Y);
                        points[2] = new Point(resultTextRect.X, resultTextRect.Bottom);
                        points[3] = new Point(resultTextRect.Right, resultTextRect.Bottom);
                    }
                    matrix.Transform(points);
                    double minX = 0, minY = 0, maxX = 0, maxY = 0;
                    int pointIndex = 0;
                    foreach (Point point1 in points)
                    {
                        if (pointIndex == 0)
                        {
                            minX = point1.X;
                            minY = point1.Y;
                            maxX = point1.X;
                            maxY = point1.Y;
                        }
                        else
                        {
                            minX = Math.Min(minX, point1.X);
                            maxX = Math.Max(maxX, point1.X);
                            minY = Math.Min(minY, point1.Y);
                            maxY = Math.Max(maxY, point1.Y);
                        }
                        pointIndex++;
                    }
                    resultTextRect = new Rect(minX, minY, maxX - minX, maxY - minY);
                }
            }

			dc.Pop();
			dc.Pop();

            if (measure && resultTextRect.IsEmpty)
                return new Rect(point.X, point.Y, 0, 0);

            if (measure)
                resultTextRect = new Rect(
                    resultTextRect.X + point.X,
                    resultTextRect.Y + point.Y,
                    resultTextRect.Width,
                    resultTextRect.Height
                    );

            if (!resultTextRect.IsEmpty)
            {
                resultTextRect.Width += 1d;
                resultTextRect.Height += 1d;
            }
            return resultTextRect;
        }

        /// <summary>
        /// Draws only; nothing is returned.
        /// </summary>
        public static void DrawString(DrawingContext dc, StiTextInfo textInfo, Point point, StiRotationMode rotationMode)
        {
            DrawString(dc, textInfo, point, rotationMode, true, false, 0);
        }

        public static void DrawString(DrawingContext dc, StiTextInfo textInfo, Point point, StiRotationMode rotationMode, int maximalWidth)
        {
            DrawString(dc, textInfo, point, rotationMode, true, false, maximalWidth);
        }

        /// <summary>
        /// Measures without drawing. Returns the rotated bounds in caller coordinates plus one
        /// unit, or a zero-size box at the point for empty text.
        /// </summary>
        public static Rect MeasureString(DrawingContext dc, StiTextInfo textInfo, Point point, StiRotationMode rotationMode, int maximalWidth)
        {
            return DrawString(dc, textInfo, point, rotationMode, false, true, maximalWidth);
        }

        public static Rect MeasureString(DrawingContext dc, StiTextInfo textInfo, Point point, StiRotationMode rotationMode)
        {
            return MeasureString(dc, textInfo, point, rotationMode, 0);
        }

        /// <summary>
        /// Rect overloads use only the rect's center as the point: (0,0,200,100) anchors at
        /// (100,50), and the rect's size does not limit the text.
        /// </summary>
        public static Rect MeasureString(DrawingContext dc, StiTextInfo textInfo, Rect rect, StiRotationMode rotationMode, int maximalWidth)
        {
            Point point = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            return DrawString(dc, textInfo, point, rotationMode, false, true, maximalWidth);
        }

        public static Rect MeasureString(DrawingContext dc, StiTextInfo textInfo, Rect rect, StiRotationMode rotationMode)
        {
            return MeasureString(dc, textInfo, rect, rotationMode, 0);
        }

        public static void DrawString(DrawingContext dc, StiTextInfo textInfo, Rect rect, StiRotationMode rotationMode, int maximalWidth)
        {
            Point point = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            DrawString(dc, textInfo, point, rotationMode, maximalWidth);
        }

        public static void DrawString(DrawingContext dc, StiTextInfo textInfo, Rect rect, StiRotationMode rotationMode)
        {
            DrawString(dc, textInfo, rect, rotationMode, 0);
        }

        /// <summary>
        /// Defaults the anchor to the text's center, so the text turns about the rect's center.
        /// </summary>
        public static void DrawString(DrawingContext dc, StiTextInfo textInfo, Rect rect, int maximalWidth)
        {
            DrawString(dc, textInfo, rect, StiRotationMode.CenterCenter, maximalWidth);
        }
		
        public static void DrawString(DrawingContext dc, StiTextInfo textInfo, Rect rect)
        {
            DrawString(dc, textInfo, rect, 0);
        }
    }
}
