/*
 * Paints the backgrounds and borders of dashboard element controls onto a WPF DrawingContext, and
 * works out the rectangle left for content once the border, title and padding are taken off.
 * Background calls choose a shape first: a circle shape wins, then a null or empty corner radius
 * gives a plain rectangle, and any other radius gives a rounded path geometry. Disabled controls
 * get a fixed light gray fill. Border calls branch on shape, then on which sides are set, and the
 * double pen style adds a second outline inset by StiScale.I2. The other members hand their work
 * to the border painter, the border element helper, the title measurer and the padding helper.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Drawing.Wpf.Helpers;
using Stimulsoft.Dashboard.Drawing.Wpf.Painters;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Dashboard.Styles;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Helpers
{
    /// <summary>
    /// Has no fields, so its methods can be called in any order. Results depend only on the
    /// arguments and on the scale factors read at the time of the call.
    /// </summary>
    internal static class StiWpfElementControlPainter
    {
        #region Background

        /// <summary>
        /// A null backColor becomes a transparent brush, so the fill still runs and draws nothing
        /// visible.
        /// </summary>
        public static void PaintBackground(DrawingContext dc, System.Windows.Rect rect, StiSimpleBorder border,
            StiCornerRadius cornerRadius, System.Drawing.Color? backColor, StiButtonShapeType shapeType,
            bool isEnabled)
        {
            var brush = (backColor ?? System.Drawing.Color.Transparent).ToWpfBrush();

            PaintBackground(dc, rect, border, cornerRadius, brush, shapeType, isEnabled);
        }

        /// <summary>
        /// Circle shapes ignore both border and cornerRadius. Null is checked here, so the rounded
        /// path never gets a null radius through this overload.
        /// </summary>
        public static void PaintBackground(DrawingContext dc, System.Windows.Rect rect, StiSimpleBorder border,
            StiCornerRadius cornerRadius, Brush brush, StiButtonShapeType shapeType, bool isEnabled)
        {
            if (shapeType == StiButtonShapeType.Circle)
            {
                PaintCircledBackground(dc, rect, brush, isEnabled);
                return;
            }

            if (cornerRadius == null || cornerRadius.IsEmpty)
                PaintBackground(dc, rect, border, brush, isEnabled);
            else
                PaintRoundedBackground(dc, rect, border, cornerRadius, brush, isEnabled);
        }

        /// <summary>
        /// The circle fill does not inset for the border, unlike the two rectangle variants below.
        /// </summary>
        public static void PaintCircledBackground(DrawingContext dc, System.Windows.Rect rect, Brush brush, bool isEnabled)
        {
            // Squares the rectangle so the ellipse comes out as a circle centred in the original
            // bounds.
            rect = FitRectangleInCircle(rect);

            if (!isEnabled)
            {
                // A disabled control replaces the caller's brush with opaque light gray (230, 230,
                // 230), whatever brush was passed in.
                brush = new SolidColorBrush(Color.FromArgb(255, 230, 230, 230));
            }

            StiWpfDrawing.DrawEllipse(dc, brush, null, rect);
        }

        public static void PaintBackground(DrawingContext dc, System.Windows.Rect rect, StiSimpleBorder border, Brush brush, bool isEnabled)
        {
            // Insets the fill by half the border size on each bordered side, so the fill does not
            // spread under the outer half of the border stroke.
            rect = ShiftRectangleFromBorder(rect, border);

            if (!isEnabled)
            {
                brush = new SolidColorBrush(Color.FromArgb(255, 230, 230, 230));
            }

            StiWpfDrawing.DrawRectangle(dc, brush, null, rect);
        }

        public static void PaintRoundedBackground(DrawingContext dc, System.Windows.Rect rect, StiSimpleBorder border,
            StiCornerRadius cornerRadius, Brush brush, bool isEnabled)
        {
            rect = ShiftRectangleFromBorder(rect, border);

            if (!isEnabled)
            {
                brush = new SolidColorBrush(Color.FromArgb(255, 230, 230, 230));
            }

            // The corner radii go into the geometry unscaled, while the per-side border path
            // divides them by StiScale.Factor.
            var geometry = CreateRoundedGeometry(rect, cornerRadius);

            dc.DrawGeometry(brush, null, geometry);
        }

        #endregion

        #region Border

        /// <summary>
        /// Shape types other than Rectangle and Circle draw nothing.
        /// </summary>
        public static void PaintBorder(DrawingContext dc, System.Windows.Rect rect, StiSimpleBorder border,
            StiCornerRadius cornerRadius, StiButtonShapeType shapeType = StiButtonShapeType.Rectangle, bool isDesignTime = false)
        {
            switch (shapeType)
            {
                case StiButtonShapeType.Rectangle:
                    PaintRoundedBorder(dc, rect, border, cornerRadius, isDesignTime);
                    break;

                case StiButtonShapeType.Circle:
                    PaintCircledBorder(dc, rect, border, isDesignTime);
                    break;
            }
        }

        private static void PaintRoundedBorder(DrawingContext dc, System.Windows.Rect rect, StiSimpleBorder border,
            StiCornerRadius cornerRadius, bool isDesignTime = false)
        {
            // The rectangle border takes border.Size as is, while the circle border multiplies it
            // by StiScale.Factor.
            double borderThickness = border.Size;
            // The double style forces a 1-unit pen, because it draws two thin outlines instead of
            // one thick one.
            if (border.Style == StiPenStyle.Double)
                borderThickness = 1;

            // The checks run in this order. A design-time element with no sides gets only the gray
            // guide outline. All sides get a closed outline. Any other side set is drawn stroke by
            // stroke, and if none of the Left, Top, Right or Bottom bits are set, nothing appears.
            if (border.Side == StiBorderSides.None && isDesignTime)
            {
                PaintRoundedBorderDesign(dc, rect, cornerRadius);
            }
            else if (border.Side == StiBorderSides.All)
            {
                PaintRoundedBorderAllSides(dc, rect, border, cornerRadius, borderThickness);
            }
            else
            {
                PaintRoundedBorderDefinedSides(dc, rect, border, cornerRadius, borderThickness, isDesignTime);
            }
        }

        /// <summary>
        /// A circle border is drawn only when every side is set or at design time; a partial side
        /// set draws nothing for a circle. At design time with no sides, GetBorderPen turns the pen
        /// into a dashed light gray one.
        /// </summary>
        private static void PaintCircledBorder(DrawingContext dc, System.Windows.Rect rect, StiSimpleBorder border, bool isDesignTime)
        {
            if (border.Side == StiBorderSides.All || isDesignTime)
            {
                rect = FitRectangleInCircle(rect);

                float borderThickness = (float)(border.Size * StiScale.Factor);
                if (border.Style == StiPenStyle.Double)
                    borderThickness = 1;

                Pen pen = GetBorderPen(border, borderThickness, isDesignTime);
                // The centre and radii come from the squared rectangle. Example: (0,0,100,40)
                // becomes (30,0,40,40), giving centre (50,20) and radius 20.
                dc.DrawEllipse(null, pen, new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2), rect.Width / 2, rect.Height / 2);

                // A double style draws a second, inner ring inside the outer one.
                if (border.Style == StiPenStyle.Double)
                {
                    // A negative Inflate shrinks every edge by I2, so the inner ring's radius is
                    // I2 smaller.
                    rect.Inflate(-StiScale.I2, -StiScale.I2);
                    dc.DrawEllipse(null, pen, new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2), rect.Width / 2, rect.Height / 2);
                }
            }
        }

        /// <summary>
        /// The guide is a 1-unit solid gray pen. It lets an element with no border still show its
        /// bounds while being designed.
        /// </summary>
        private static void PaintRoundedBorderDesign(DrawingContext dc, System.Windows.Rect rect, StiCornerRadius cornerRadius)
        {
            var pen = new Pen(Brushes.Gray, 1);

            if (cornerRadius == null || cornerRadius.IsEmpty)
            {
                dc.DrawRectangle(null, pen, rect);
            }
            else
            {
                var geometry = CreateRoundedGeometry(rect, cornerRadius);
                dc.DrawGeometry(null, pen, geometry);
            }
        }

        /// <summary>
        /// Reads cornerRadius.IsEmpty directly, so callers must pass a non-null radius here.
        /// </summary>
        private static void PaintRoundedBorderAllSides(DrawingContext dc, System.Windows.Rect rect, StiSimpleBorder border,
            StiCornerRadius cornerRadius, double borderThickness)
        {
            var pen = GetBorderPen(border, borderThickness);

            if (cornerRadius.IsEmpty)
            {
                dc.DrawRectangle(null, pen, rect);

                if (border.Style == StiPenStyle.Double)
                {
                    // The inner rectangle is inset by I2 on each edge and stroked with the same
                    // pen.
                    rect.Inflate(-StiScale.I2, -StiScale.I2);
                    dc.DrawRectangle(null, pen, rect);
                }
            }
            else
            {
                var geometry = CreateRoundedGeometry(rect, cornerRadius);
                dc.DrawGeometry(null, pen, geometry);

                if (border.Style == StiPenStyle.Double)
                {
                    rect.Inflate(-StiScale.I2, -StiScale.I2);

                    // The inner rounded outline reuses the same radii on the smaller rectangle, so
                    // its curves are not reduced to match.
                    geometry = CreateRoundedGeometry(rect, cornerRadius);
                    dc.DrawGeometry(null, pen, geometry);
                }
            }
        }

        /// <summary>
        /// Each set side is stroked separately through DrawRoundedRect. For the double style, the
        /// whole per-side path is repeated on a rectangle inset by I2.
        /// </summary>
        private static void PaintRoundedBorderDefinedSides(DrawingContext dc, System.Windows.Rect rect, StiSimpleBorder border,
            StiCornerRadius cornerRadius, double borderThickness, bool isDesignTime)
        {
            var pen = GetBorderPen(border, borderThickness, isDesignTime);
            DrawRoundedRect(dc, pen, rect, cornerRadius, border.Side);

            if (border.Style == StiPenStyle.Double)
            {
                rect.Inflate(-StiScale.I2, -StiScale.I2);
                DrawRoundedRect(dc, pen, rect, cornerRadius, border.Side);
            }
        }

        #endregion

        /// <summary>
        /// Strokes only the flagged sides and draws only the corners whose two adjacent sides are
        /// both flagged, going clockwise from the top-left. A side line is shortened by any
        /// positive radius at its ends, even when the neighbouring side is off, so that corner
        /// stays open.
        /// </summary>
        public static void DrawRoundedRect(DrawingContext dc, Pen pen, System.Windows.Rect rect, StiCornerRadius radius, StiBorderSides sides)
        {
            // The pen stroke is centred on the path, so insetting by half its thickness keeps the
            // stroke inside rect. Example: a thickness of 2 turns (0,0,100,50) into (1,1,98,48).
            rect.Inflate(-pen.Thickness / 2, -pen.Thickness / 2);

            // Tests each flag bit separately, so any combination of sides is allowed.
            var leftSide = ((int)sides & (int)StiBorderSides.Left) > 0;
            var topSide = ((int)sides & (int)StiBorderSides.Top) > 0;
            var rightSide = ((int)sides & (int)StiBorderSides.Right) > 0;
            var bottomSide = ((int)sides & (int)StiBorderSides.Bottom) > 0;

            // Radii are divided by StiScale.Factor. Example: TopLeft 8 with Factor 2 gives a
            // 4-unit corner.
            var topLeft = radius.TopLeft / StiScale.Factor;
            var topRight = radius.TopRight / StiScale.Factor;
            var bottomLeft = radius.BottomLeft / StiScale.Factor;
            var bottomRight = radius.BottomRight / StiScale.Factor;

            #region TopLeftCorner

            // A quadratic Bezier runs from the left edge at y+r to the top edge at x+r. Its
            // control point sits on the square corner, so the curve bends towards that corner.
            if (topLeft > 0 && leftSide && topSide)
            {
                var cornerBounds = new System.Windows.Rect(rect.X, rect.Y, topLeft, topLeft);

                var pathGeometry = new PathGeometry();

                var pathFigure = new PathFigure
                {
                    StartPoint = new Point(cornerBounds.X, cornerBounds.Y + topLeft)
                };

                pathFigure.Segments.Add(new QuadraticBezierSegment
                (
                    new Point(cornerBounds.X, cornerBounds.Y),
                    new Point(cornerBounds.X + topLeft, cornerBounds.Y),
                    true)
                );

                pathGeometry.Figures.Add(pathFigure);
                dc.DrawGeometry(null, pen, pathGeometry);
            }

            #endregion

            #region TopSide

            // Runs from the top-left to the top-right, shortened by each positive top radius so it
            // meets the corner curves and does not cross them.
            if (topSide)
            {
                var point1 = rect.Location;
                var point2 = new Point(rect.Right, rect.Y);

                if (topLeft > 0) point1.X += topLeft;
                if (topRight > 0) point2.X -= topRight;

                dc.DrawLine(pen, point1, point2);
            }

            #endregion

            #region TopRightCorner

            // The curve runs from the end of the top line, through the control point at the
            // top-right corner, down to the start of the right side.
            if (topRight > 0 && topSide && rightSide)
            {
                var cornerBounds = new System.Windows.Rect(rect.Right - topRight, rect.Y, topRight, topRight);

                var pathGeometry = new PathGeometry();

                var pathFigure = new PathFigure
                {
                    StartPoint = new Point(cornerBounds.X, cornerBounds.Y)
                };

                pathFigure.Segments.Add(new QuadraticBezierSegment
                (
                    new Point(cornerBounds.Right, cornerBounds.Y),
                    new Point(cornerBounds.Right, cornerBounds.Bottom),
                    true)
                );

                pathGeometry.Figures.Add(pathFigure);
                dc.DrawGeometry(null, pen, pathGeometry);
            }

            #endregion

            #region RightSide

            // The right edge is shortened at the top by topRight and at the bottom by bottomRight.
            if (rightSide)
            {
                var point1 = new Point(rect.Right, rect.Y);
                var point2 = new Point(rect.Right, rect.Bottom);

                if (topRight > 0) point1.Y += topRight;
                if (bottomRight > 0) point2.Y -= bottomRight;

                dc.DrawLine(pen, point1, point2);
            }

            #endregion

            #region BottomRightCorner

            // The curve runs from the bottom of the right line, around the bottom-right corner, to
            // the start of the bottom line.
            if (bottomRight > 0 && rightSide && bottomSide)
            {
                var cornerBounds = new System.Windows.Rect(rect.Right - bottomRight, rect.Bottom - bottomRight, bottomRight, bottomRight);

                var pathGeometry = new PathGeometry();

                var pathFigure = new PathFigure
                {
                    StartPoint = new Point(cornerBounds.Right, cornerBounds.Y)
                };

                pathFigure.Segments.Add(new QuadraticBezierSegment
                (
                    new Point(cornerBounds.Right, cornerBounds.Bottom),
                    new Point(cornerBounds.X, cornerBounds.Bottom),
                    true)
                );

                pathGeometry.Figures.Add(pathFigure);
                dc.DrawGeometry(null, pen, pathGeometry);
            }

            #endregion

            #region BottomSide

            // Drawn right to left, matching the clockwise order; only the trimmed endpoints
            // matter.
            if (bottomSide)
            {
                var point1 = new Point(rect.Right, rect.Bottom);
                var point2 = new Point(rect.X, rect.Bottom);

                if (bottomRight > 0) point1.X -= bottomRight;
                if (bottomLeft > 0) point2.X += bottomLeft;

                dc.DrawLine(pen, point1, point2);
            }

            #endregion

            #region BottomLeftCorner

            // The curve runs from the left edge at bottom - r, around the bottom-left corner, to x
            // + r on the bottom edge.
            if (bottomLeft > 0 && bottomSide && leftSide)
            {
                var cornerBounds = new System.Windows.Rect(rect.Left, rect.Bottom - bottomLeft, bottomLeft, bottomLeft);

                var pathGeometry = new PathGeometry();

                var pathFigure = new PathFigure
                {
                    StartPoint = new Point(cornerBounds.X, cornerBounds.Y)
                };

                pathFigure.Segments.Add(new QuadraticBezierSegment
                (
                    new Point(cornerBounds.X, cornerBounds.Bottom),
                    new Point(cornerBounds.Right, cornerBounds.Bottom),
                    true)
                );

                pathGeometry.Figures.Add(pathFigure);
                dc.DrawGeometry(null, pen, pathGeometry);
            }

            #endregion

            #region LeftSide

            // The left edge is trimmed by topLeft at the top and by bottomLeft at the bottom.
            if (leftSide)
            {
                var point1 = new Point(rect.X, rect.Y);
                var point2 = new Point(rect.X, rect.Bottom);

                if (topLeft > 0) point1.Y += topLeft;
                if (bottomLeft > 0) point2.Y -= bottomLeft;

                dc.DrawLine(pen, point1, point2);
            }

            #endregion
        }

        /// <summary>
        /// A null border, or one of size 1 or less, leaves the rectangle unchanged. Otherwise half
        /// the size comes off each flagged side; Left and Top move the origin and shrink the size,
        /// while Right and Bottom only shrink it. Example: size 4 on all sides turns (0,0,100,50)
        /// into (2,2,96,46). The size is not scaled.
        /// </summary>
        private static System.Windows.Rect ShiftRectangleFromBorder(System.Windows.Rect rect, StiSimpleBorder border)
        {
            if (border == null || border.Size <= 1f)
            {
                return rect;
            }

            var borderThickness = (float)border.Size / 2;
            var sides = border.Side;

            if (((int)sides & (int)StiBorderSides.Left) > 0)
            {
                rect.X += borderThickness;
                rect.Width -= borderThickness;
            }
            if (((int)sides & (int)StiBorderSides.Top) > 0)
            {
                rect.Y += borderThickness;
                rect.Height -= borderThickness;
            }
            if (((int)sides & (int)StiBorderSides.Right) > 0)
            {
                rect.Width -= borderThickness;
            }
            if (((int)sides & (int)StiBorderSides.Bottom) > 0)
            {
                rect.Height -= borderThickness;
            }

            return rect;
        }

        /// <summary>
        /// Returns the largest square centred in rect. Example: (0,0,100,40) becomes (30,0,40,40).
        /// Equal sides fall through to the second branch and come back unchanged.
        /// </summary>
        public static System.Windows.Rect FitRectangleInCircle(System.Windows.Rect rect)
        {
            if (rect.Width > rect.Height)
            {
                return new System.Windows.Rect(rect.X + ((rect.Width - rect.Height) / 2), rect.Y, rect.Height, rect.Height);
            }

            return new System.Windows.Rect(rect.X, rect.Y + ((rect.Height - rect.Width) / 2), rect.Width, rect.Width);
        }

        /// <summary>
        /// Builds one closed figure, clockwise from the left edge below the top-left corner. Each
        /// non-zero corner is a quadratic Bezier whose control point is the true corner, and each
        /// zero corner stays sharp. Radii are used as given, in rect units.
        /// </summary>
        public static Geometry CreateRoundedGeometry(System.Windows.Rect rect, StiCornerRadius radius)
        {
            var geom = new PathGeometry();
            var figure = new PathFigure();

            System.Windows.Point start = (radius.TopLeft != 0) ? new Point(rect.Left, rect.Top + radius.TopLeft) : new Point(rect.Left, rect.Top);
            figure.StartPoint = start;
            if (radius.TopLeft != 0)
                figure.Segments.Add(new QuadraticBezierSegment(new Point(rect.Left, rect.Top), new Point(rect.Left + radius.TopLeft, rect.Top), true));

            start = (radius.TopRight != 0) ? new Point(rect.Right - radius.TopRight, rect.Top) : new Point(rect.Right, rect.Top);
            figure.Segments.Add(new LineSegment(start, true));
            if (radius.TopRight != 0)
                figure.Segments.Add(new QuadraticBezierSegment(new Point(rect.Right, rect.Y), new Point(rect.Right, rect.Top + radius.TopRight), true));

            start = (radius.BottomRight != 0) ? new Point(rect.Right, rect.Bottom - radius.BottomRight) : new Point(rect.Right, rect.Bottom);
            figure.Segments.Add(new LineSegment(start, true));
            if (radius.BottomRight != 0)
                figure.Segments.Add(new QuadraticBezierSegment(new Point(rect.Right, rect.Bottom), new Point(rect.Right - radius.BottomRight, rect.Bottom), true));

            start = (radius.BottomLeft != 0) ? new Point(rect.Left + radius.BottomLeft, rect.Bottom) : new Point(rect.Left, rect.Bottom);
            figure.Segments.Add(new LineSegment(start, true));
            if (radius.BottomLeft != 0)
                figure.Segments.Add(new QuadraticBezierSegment(new Point(rect.Left, rect.Bottom), new Point(rect.Left, rect.Bottom - radius.BottomLeft), true));

            // The last line returns to the start point so the straight left edge is part of the
            // figure before IsClosed seals it.
            start = (radius.TopLeft != 0) ? new Point(rect.Left, rect.Top + radius.TopLeft) : new Point(rect.Left, rect.Top);
            figure.Segments.Add(new LineSegment(start, true));

            figure.IsClosed = true;
            geom.Figures.Add(figure);

            return geom;
        }

        /// <summary>
        /// Dash style and colour come from the border. A design-time border with no sides is
        /// replaced by a light gray 3-on, 3-off dash.
        /// </summary>
        private static Pen GetBorderPen(StiSimpleBorder border, double borderThickness, bool isDesignTime = false)
        {
            var dashStyle = border.Style.ToWpfDashStyle();
            var wpfBrush = border.Color.ToWpfBrush();

            if (border.Side == StiBorderSides.None && isDesignTime)
            {
                dashStyle = new DashStyle(new List<double>() { 3, 3 }, 0);
                wpfBrush = new SolidColorBrush(Colors.LightGray);
            }

            // Square caps extend each line end by half the thickness, which fills the corner gaps
            // where separately drawn side lines meet.
            var pen = new Pen(wpfBrush, borderThickness)
            {
                DashStyle = dashStyle,
                StartLineCap = PenLineCap.Square,
                EndLineCap = PenLineCap.Square
            };

            return pen;
        }

        /// <summary>
        /// Fills the element's style back colour over the whole rectangle, without any border
        /// inset.
        /// </summary>
        internal static void PaintBackground(DrawingContext dc, RectangleD rect, IStiElement element)
        {
            var backColor = StiDashboardStyleHelper.GetBackColor(element);
            var brush = backColor.ToWpfBrush();
            var wpfRect = rect.ToRect();

            StiWpfDrawing.DrawRectangle(dc, brush, null, wpfRect);
        }

        /// <summary>
        /// A null border draws nothing; any other border goes to StiWpfBorderPainter unchanged.
        /// </summary>
        internal static void PaintBorder(DrawingContext dc, System.Drawing.Rectangle rect, StiBorder border, StiBrush brush)
        {
            if (border == null)
                return;

            StiWpfBorderPainter.PaintBorder(dc, rect, border, brush);
        }

        internal static void PaintBorder(DrawingContext dc, System.Drawing.Rectangle rect, StiSimpleBorder border, System.Drawing.Color backColor)
        {
            if (border == null)
                return;

            StiWpfBorderPainter.PaintBorder(dc, rect, border, backColor);
        }

        /// <summary>
        /// Passes the global StiScale.Factor and false to the shared helper. The Rectangle
        /// overloads below convert to RectangleD and back, so all four variants end in the same two
        /// calls.
        /// </summary>
        internal static RectangleD GetBorderContentRect(RectangleD rect, StiBorder border)
        {
            var scaleFactor = StiScale.Factor;

            return StiBorderElementHelper.GetBorderContentRect(
                rect, border, scaleFactor, false);
        }

        internal static System.Drawing.Rectangle GetBorderContentRect(System.Drawing.Rectangle rect, StiSimpleBorder border)
        {
            return GetBorderContentRect(RectangleD.CreateFromRectangle(rect), border).ToRectangle();
        }

        internal static RectangleD GetBorderContentRect(RectangleD rect, StiSimpleBorder border)
        {
            var scaleFactor = StiScale.Factor;

            return StiBorderElementHelper.GetBorderContentRect(
                rect, border, scaleFactor, false);
        }

        internal static System.Drawing.Rectangle GetBorderContentRect(System.Drawing.Rectangle rect, StiBorder border)
        {
            return GetBorderContentRect(RectangleD.CreateFromRectangle(rect), border).ToRectangle();
        }

        /// <summary>
        /// Creates a new StiElementWpfPainter for each call, and returns the rectangle that painter
        /// gives back, converted to an integer Rectangle.
        /// </summary>
        internal static System.Drawing.Rectangle PaintTitle(DrawingContext dc, StiElement element, System.Drawing.Rectangle rect, StiTitle title)
        {
            var painter = new StiElementWpfPainter();
            var indentRectD = painter.PaintTitle(dc, RectangleD.CreateFromRectangle(rect), element);

            return indentRectD.ToRectangle();
        }

        /// <summary>
        /// Parses the title text against the element and measures it. A non-empty size gives a
        /// full-width strip at the top of rect, as tall as the measured height; otherwise
        /// RectangleD.Empty is returned.
        /// </summary>
        internal static RectangleD GetTitleLocation(StiElement element, RectangleD rect, StiTitle title)
        {
            var titleText = StiReportParser.Parse(title?.Text, element, true);
            var titleSize = StiWpfTitleMeasureHelper.MeasureTitle(title, titleText);

            if (!titleSize.IsEmpty)
            {
                var titleRect = new RectangleD(rect.X, rect.Y, rect.Width, titleSize.Height);
                return titleRect;
            }

            return RectangleD.Empty;
        }

        /// <summary>
        /// Takes the insets in this order: the border first, then the title strip off the top, then
        /// the element's padding. An element that is not IStiSimpleBorder is treated as having a
        /// null border, and one that is not IStiTitleElement as having a null title.
        /// </summary>
        internal static System.Drawing.Rectangle GetContentRect(IStiElement element, System.Drawing.Rectangle rect)
        {
            var border = element is IStiSimpleBorder ? (element as IStiSimpleBorder).Border : null;
            var contentRect = GetBorderContentRect(rect, border);

            var title = element is IStiTitleElement ? (element as IStiTitleElement).Title as StiTitle : null;
            var titleText = StiReportParser.Parse(title?.Text, element as StiComponent, true);
            var titleSize = StiWpfTitleMeasureHelper.MeasureTitle(title, titleText);

            var titleElementPadding = (title as IStiTitlePadding)?.Padding;
            if (titleElementPadding != null)
            {
                // Title padding is scaled by the element's own scale factor. Example: Top 4 and
                // Bottom 4 at factor 1.5 add 12 to the title height.
                titleSize.Height += (titleElementPadding.Top + titleElementPadding.Bottom) * StiElementScale.Factor(element);
            }

            if (!titleSize.IsEmpty)
            {
                // The casts drop the fraction. Example: a 24.6 title on (0,0,200,100) leaves
                // (0,24,200,76).
                contentRect.Y += (int)titleSize.Height;
                contentRect.Height -= (int)titleSize.Height;
            }

            return StiPaddingHelper.ApplyPadding(element, RectangleD.CreateFromRectangle(contentRect)).ToRectangle();
        }
    }
}
