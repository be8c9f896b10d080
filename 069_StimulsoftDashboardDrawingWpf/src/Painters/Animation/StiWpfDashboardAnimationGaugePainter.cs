/*
 * Turns a list of gauge geometry items into WPF elements on a caller-supplied Canvas, so that a
 * gauge can be shown and animated in WPF. Render walks Geoms in order and hands each shape item to
 * a Draw method, which builds a Path, Border, Rectangle, TextBlock or Ellipse and appends it to
 * the canvas. PushMatrix and PopTransform items only change the rotation stack in transformHelper,
 * and SetTransform reads that stack when each element is drawn. The order of push and pop items
 * relative to shape items therefore decides which rotations an element gets. Circular arcs become
 * cubic Bezier pieces of at most 90 degrees, except for a few axis-aligned quarter and half arcs,
 * and graphics paths may start a translation, rotation or scale animation as soon as they are
 * built.
 */
#region Using
using Stimulsoft.Report.Gauge.GaugeGeoms;
using Stimulsoft.Report.Gauge;
using System.Drawing;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Media;
using System;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Painters;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.Helpers;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Context.Animation;
using Stimulsoft.Controls.Wpf;
using System.Windows.Media.Animation;
using Point = System.Windows.Point;
#endregion

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters.Animation
{
    /// <summary>
    /// Gauge context painter whose output is WPF elements on a Canvas, with coordinates taken
    /// directly from the gauge geometry items.
    /// </summary>
    public class StiWpfDashboardAnimationGaugePainter : StiGaugeContextPainter
    {
        #region Fields
        /// <summary>
        /// Target panel that every Draw method appends to; nothing here removes children, so
        /// repeated Render calls keep adding elements.
        /// </summary>
        Canvas canvas;
        /// <summary>
        /// Stack of pushed rotation items, filled by PushMatrix and emptied by PopTransformGeom,
        /// and read by SetTransform for every element drawn while entries are on it.
        /// </summary>
        StiTransformGaugeHelper transformHelper = new StiTransformGaugeHelper();
        #endregion

        #region Methods
        /// <summary>
        /// The gauge, bounds and zoom go to the base painter; only the canvas is kept here.
        /// </summary>
        public StiWpfDashboardAnimationGaugePainter(Canvas canvas, StiGauge gauge, RectangleF rect, float zoom)
            : base(gauge, rect, zoom)
        {
            this.canvas = canvas;
        }

        /// <summary>
        /// Builds WPF text info from the font with no string format (null), measures it with
        /// StiTextHelper and narrows the double size to float.
        /// </summary>
        public override SizeF MeasureString(string text, Font font)
        {
            var info = StiWpfAnimationPainterHelper.GetTextInfo(text, 0, new StiFontGeom(font), null);
            var size = StiTextHelper.MeasureText(info);
            return new SizeF((float)size.Width, (float)size.Height);
        }

        /// <summary>
        /// Builds the element's render transform as an optional translation followed by one
        /// rotation per pushed matrix. An existing TransformGroup, such as the animated one from
        /// DrawGraphicsPath, is reused, so its animated transform stays first and these are
        /// appended after it. Example: offset (10,20) with one pushed 45 degree rotation about
        /// (50,50) gives [Translate(10,20), Rotate(45,50,50)]: the element moves first, then turns
        /// about (50,50) in canvas coordinates.
        /// </summary>
        private void SetTransform(FrameworkElement element, double ttX, double ttY, double rtAngle)
        {
            var transformGroup = new TransformGroup();
            if (element.RenderTransform is TransformGroup)
            {
                transformGroup = element.RenderTransform as TransformGroup;
            }
            // A zero offset adds no translation; path-based items pass 0,0 because their geometry
            // is already in canvas coordinates.
            if (ttX != 0 || ttY != 0)
            {
                transformGroup.Children.AddTranslateTransform(ttX, ttY);
            }

            // Walks Transforms from its last entry to its first; entries that are not
            // StiPushMatrixGaugeGeom add nothing.
            for (int index = 0; index < this.transformHelper.Transforms.Count; index++)
            {
                var geom = this.transformHelper.Transforms[this.transformHelper.Transforms.Count - 1 - index] as StiPushMatrixGaugeGeom;
                if (geom != null)
                {
                    // Measures the element against an effectively unbounded available size, once
                    // for each pushed rotation.
                    element.Measure(new System.Windows.Size(999999, 999999));

                    // The rotation centre comes from the pushed item in canvas coordinates, not
                    // relative to the element's own bounds.
                    var rtX = (float)geom.CenterPoint.X;
                    var rtY = (float)geom.CenterPoint.Y;

                    transformGroup.Children.AddRotateTransform(geom.Angle, rtX, rtY);
                }
            }

            // Assigned only when something was added, so an element with no offset, no stack
            // entries and no animation keeps its default transform.
            if (transformGroup.Children.Count > 0) element.RenderTransform = transformGroup;
        }

        /// <summary>
        /// Builds a wedge figure: it starts at the rectangle centre, runs a line to the arc start,
        /// follows the arc in Bezier pieces and returns to the centre. All of its segments are
        /// created with isStroked false, so the wedge is filled but its segments are not stroked.
        /// The start point uses Width/2 as radius, while the Bezier pieces use the smaller half
        /// side.
        /// </summary>
        private PathFigure GetPiePath(StiPieGaugeGeom geom)
        {
            var path = new PathFigure();

            var cX = geom.Rect.X + geom.Rect.Width / 2f;
            var cY = geom.Rect.Y + geom.Rect.Height / 2f;
            var rad = geom.Rect.Width / 2f;

            //get begin point
            var ang = geom.StartAngle * Math.PI / 180; //convert to radians
            var x = cX + rad * Math.Cos(ang);
            var y = cY + rad * Math.Sin(ang);
            path.StartPoint = new Point(cX, cY);
            var points = new Point[1] { new Point(x, y) };
            path.Segments.Add(new PolyLineSegment(points, false));

            //draw arc in parts of at most 90 degrees
            var parts = Round(Math.Abs(geom.SweepAngle / 90));
            var dAng = geom.SweepAngle / parts;
            ang = geom.StartAngle;
            int i = -1;
            while (++i < parts)
            {
                // Point 0 of each piece equals the previous end point, so only the two control
                // points and the end point are added.
                var bPoints = ConvertArcToCubicBezier(geom.Rect, ang, dAng);
                path.Segments.Add(new BezierSegment(bPoints[1], bPoints[2], bPoints[3], false));
                ang += dAng;
            }
            // Returning to the centre ends the figure where it began, so the fill covers the whole
            // wedge.
            points = new Point[1] { new Point(cX, cY) };
            path.Segments.Add(new PolyLineSegment(points, false));
            return path;
        }

        /// <summary>
        /// Returns start, control, control and end points of a cubic Bezier that approximates the
        /// arc on a circle whose radius is the smaller half side of rect. Each handle has length z
        /// = r*4/3*tan(sweep/4) along the tangent; it is placed by polar coordinates at angle
        /// atan(z/r) off the end point and distance h = r/cos(that angle). Example: r = 100 and a
        /// sweep of 90 degrees give z = 55.23, an offset of 28.9 degrees and h = 114.24.
        /// </summary>
        private Point[] ConvertArcToCubicBezier(RectangleF rect, double startAngle1, double sweepAngle1)
        {
            double cX = rect.X + rect.Width / 2f;
            double cY = rect.Y + rect.Height / 2f;
            double radius = Math.Min(rect.Width / 2f, rect.Height / 2f);

            double startAngle = startAngle1 * Math.PI / 180d; //convert to radians
            double sweepAngle = sweepAngle1 * Math.PI / 180d; //convert to radians
            double endAngle = (startAngle1 + sweepAngle1) * Math.PI / 180d; //convert to radians

            double x1 = cX + radius * Math.Cos(startAngle);
            double y1 = cY + radius * Math.Sin(startAngle);

            double x4 = cX + radius * Math.Cos(endAngle);
            double y4 = cY + radius * Math.Sin(endAngle);

            var z = radius * 4 / 3 * Math.Tan(.25 * sweepAngle);
            var a = Math.Atan(z / radius);
            var h = radius / Math.Cos(a);

            a += startAngle;
            var x2 = cX + h * Math.Cos(a);
            var y2 = cY + h * Math.Sin(a);

            // The second handle mirrors the first, rotated back from the end angle by the same
            // offset.
            a = Math.Atan(-z / radius); a += endAngle;
            var x3 = cX + h * Math.Cos(a);
            var y3 = cY + h * Math.Sin(a);

            return new Point[] { 
                            new Point(x1, y1), 
                            new Point(x2, y2), 
                            new Point(x3, y3), 
                            new Point(x4, y4) 
            };
        }

        /// <summary>
        /// Degrees-to-radians factor (pi/180) and the 4/3 factor of the Bezier handle formula, used
        /// by the static Bezier helper and by GetArcPath.
        /// </summary>
        private readonly static double PiDiv180 = 0.017453292519943295;
        private readonly static double FourDivThree = 1.3333333333333333;

        /// <summary>
        /// Appends an arc to the figure passed by ref. In WPF y grows downward, so angle 0 is
        /// right, 90 is bottom and a positive sweep turns clockwise on screen. Starts of exactly 0,
        /// 90, 180 or 270 with sweeps of exactly 90 or 180 take a shortcut; any other pair goes
        /// through cubic Bezier pieces. isSetStartPoint only matters for the shortcuts.
        /// </summary>
        private void GetArcPath(RectangleF rect, ref PathFigure path, double startAngle, double sweepAngle, bool isSetStartPoint)
        {
            bool isNotCubicBezier = false;
            var center = new System.Windows.Point(rect.Left + rect.Width / 2f, rect.Top + rect.Height / 2f);
            var pointLeftTop = new System.Windows.Point(center.X - rect.Width / 2f, center.Y - rect.Height / 2f);
            var pointTop = new System.Windows.Point(center.X, center.Y - rect.Height / 2f);
            var pointRightTop = new System.Windows.Point(center.X + rect.Width / 2f, center.Y - rect.Height / 2f);
            var pointRight = new System.Windows.Point(center.X + rect.Width / 2f, center.Y);
            var pointRightBottom = new System.Windows.Point(center.X + rect.Width / 2f, center.Y + rect.Height / 2f);
            var pointBottom = new System.Windows.Point(center.X, center.Y + rect.Height / 2f);
            var pointLeftBottom = new System.Windows.Point(center.X - rect.Width / 2f, center.Y + rect.Height / 2f);
            var pointLeft = new System.Windows.Point(center.X - rect.Width / 2f, center.Y);

            // Double values are compared exactly, so 89.999 falls through to the Bezier branch.
            if (startAngle == 0 && sweepAngle == 90)
            {
                if (isSetStartPoint) path.StartPoint = pointRight;
                // Quarter shortcuts use a quadratic Bezier whose control point is the rectangle
                // corner between the two axis points, which gives a curve close to the quarter
                // ellipse but not exactly on it.
                path.Segments.Add(new QuadraticBezierSegment(pointRightBottom, pointBottom, true));
                isNotCubicBezier = true;
            }
            else if (startAngle == 0 && sweepAngle == 180)
            {
                if (isSetStartPoint) path.StartPoint = pointRight;
                // Half shortcuts use an ArcSegment with the radii given as (height/2, width/2) and
                // rotated 90 degrees, which again gives a horizontal radius of width/2 and a
                // vertical radius of height/2.
                var arcSegmentRightRight = new ArcSegment(pointLeft, new System.Windows.Size(rect.Height / 2f, rect.Width / 2f), 90, true, SweepDirection.Clockwise, true);
                path.Segments.Add(arcSegmentRightRight);
                isNotCubicBezier = true;
            }
            else if (startAngle == 90 && sweepAngle == 90)
            {
                if (isSetStartPoint) path.StartPoint = pointBottom;
                path.Segments.Add(new QuadraticBezierSegment(pointLeftBottom, pointLeft, true));
                isNotCubicBezier = true;
            }
            else if (startAngle == 90 && sweepAngle == 180)
            {
                if (isSetStartPoint) path.StartPoint = pointBottom;
                var arcSegmentBottomBottom = new ArcSegment(pointTop, new System.Windows.Size(rect.Height / 2f, rect.Width / 2f), 90, true, SweepDirection.Clockwise, true);
                path.Segments.Add(arcSegmentBottomBottom);
                isNotCubicBezier = true;
            }
            else if (startAngle == 180 && sweepAngle == 90)
            {
                if (isSetStartPoint) path.StartPoint = pointLeft;
                path.Segments.Add(new QuadraticBezierSegment(pointLeftTop, pointTop, true));
                isNotCubicBezier = true;
            }
            else if (startAngle == 180 && sweepAngle == 180)
            {
                if (isSetStartPoint) path.StartPoint = pointLeft;
                var arcSegmentLeftLeft = new ArcSegment(pointRight, new System.Windows.Size(rect.Height / 2f, rect.Width / 2f), 90, true, SweepDirection.Clockwise, true);
                path.Segments.Add(arcSegmentLeftLeft);
                isNotCubicBezier = true;
            }
            else if (startAngle == 270 && sweepAngle == 90)
            {
                if (isSetStartPoint) path.StartPoint = pointTop;
                path.Segments.Add(new QuadraticBezierSegment(pointRightTop, pointRight, true));
                isNotCubicBezier = true;
            }
            else if (startAngle == 270 && sweepAngle == 180)
            {
                if (isSetStartPoint) path.StartPoint = pointTop;
                var arcSegmentTopTop = new ArcSegment(pointBottom, new System.Windows.Size(rect.Height / 2f, rect.Width / 2f), 90, true, SweepDirection.Clockwise, true);
                path.Segments.Add(arcSegmentTopTop);
                isNotCubicBezier = true;
            }

            // The general case uses the smaller half side as radius, so in a non-square rect it
            // draws a circular arc rather than an elliptical one.
            if (!isNotCubicBezier)
            {
                var radius = Math.Min(rect.Width / 2f, rect.Height / 2f);
                var ang = startAngle * PiDiv180;
                var x = center.X + radius * Math.Cos(ang);
                var y = center.Y + radius * Math.Sin(ang);
                var pt = new Point(x, y);

                var incPath = false;
                // If the figure has no segments yet, its StartPoint moves to the arc start and
                // replaces whatever start point the caller set. Otherwise a connecting line is
                // queued.
                if (path.Segments.Count == 0)
                {
                    path.StartPoint = pt;
                }
                else
                {
                    incPath = true;
                }
                //draw arc in parts of at most 90 degrees
                var parts = Round(Math.Abs(sweepAngle / 90));
                var dAng = sweepAngle / parts;
                ang = startAngle;
                int i = -1;
                while (++i < parts)
                {
                    var bPoints = ConvertArcToCubicBezier(center, radius, ang, dAng);
                    // Only the first piece gets the stroked line from the figure's current end to
                    // the arc start; later pieces continue from the previous Bezier end.
                    if (incPath)
                    {
                        var points = new Point[1] { bPoints[0] };
                        path.Segments.Add(new PolyLineSegment(points, true));
                        incPath = false;
                    }
                    path.Segments.Add(new BezierSegment(bPoints[1], bPoints[2], bPoints[3], true));
                    pt = bPoints[3];
                    ang += dAng;
                }
            }
        }

        /// <summary>
        /// Rounds a non-negative value up to the next whole number: 2.0 stays 2 and 2.01 becomes 3.
        /// A negative value is truncated toward zero instead, but both callers pass Math.Abs
        /// results.
        /// </summary>
        private double Round(double value)
        {
            int valueInt = (int)value;
            double fraction = value - valueInt;
            return (fraction > 0) ? valueInt + 1 : valueInt;
        }

        /// <summary>
        /// Same Bezier math as the rect overload, but it takes the centre and radius directly and
        /// converts degrees with the shared constants.
        /// </summary>
        private static Point[] ConvertArcToCubicBezier(Point centerPoint, double radius, double startAngle, double sweepAngle)
        {
            double startAngle1 = startAngle * PiDiv180;
            double sweepAngle1 = sweepAngle * PiDiv180;
            double endAngle = (startAngle + sweepAngle) * PiDiv180;

            double x1 = centerPoint.X + radius * Math.Cos(startAngle1);
            double y1 = centerPoint.Y + radius * Math.Sin(startAngle1);

            double x4 = centerPoint.X + radius * Math.Cos(endAngle);
            double y4 = centerPoint.Y + radius * Math.Sin(endAngle);

            var z = radius * FourDivThree * Math.Tan(.25 * sweepAngle1);
            var a = Math.Atan(z / radius);
            var h = radius / Math.Cos(a);

            a += startAngle1;
            var x2 = centerPoint.X + h * Math.Cos(a);
            var y2 = centerPoint.Y + h * Math.Sin(a);

            a = Math.Atan(-z / radius); a += endAngle;
            var x3 = centerPoint.X + h * Math.Cos(a);
            var y3 = centerPoint.Y + h * Math.Sin(a);

            return new Point[] { 
                new Point(x1, y1), 
                new Point(x2, y2), 
                new Point(x3, y3), 
                new Point(x4, y4) 
            };
        }

        /// <summary>
        /// Widens a System.Drawing float point to a WPF double point.
        /// </summary>
        private System.Windows.Point ConvertPointFToPoint(PointF p)
        {
            return new System.Windows.Point(p.X, p.Y);
        }

        /// <summary>
        /// Handles geoms strictly in list order. Canvas children added later paint over earlier
        /// ones, and pushes and pops affect only shapes that come after them. Types with no case
        /// here are skipped; path pieces such as lines and arcs are handled inside
        /// DrawGraphicsPath.
        /// </summary>
        public override void Render()
        {
            foreach (var geom in Geoms)
            {
                switch (geom.Type)
                {
                    case StiGaugeGeomType.RoundedRectangle:
                        DrawRoundedRectangle(geom as StiRoundedRectangleGaugeGeom);
                        break;

                    case StiGaugeGeomType.Rectangle:
                        DrawRectangle(geom as StiRectangleGaugeGeom);
                        break;

                    case StiGaugeGeomType.GraphicsPath:
                        DrawGraphicsPath(geom as StiGraphicsPathGaugeGeom);
                        break;

                    case StiGaugeGeomType.Pie:
                        DrawPie(geom as StiPieGaugeGeom);
                        break;

                    case StiGaugeGeomType.Ellipse:
                        DrawEllipse(geom as StiEllipseGaugeGeom);
                        break;

                    case StiGaugeGeomType.GraphicsArc:
                        DrawGraphicsPathArcGeometry(geom as StiGraphicsArcGeometryGaugeGeom);
                        break;

                    case StiGaugeGeomType.PushMatrix:
                        PushMatrix(geom as StiPushMatrixGaugeGeom);
                        break;

                    case StiGaugeGeomType.PopTransform:
                        PopTransformGeom();
                        break;

                    case StiGaugeGeomType.Text:
                        DrawString(geom as StiTextGaugeGeom);
                        break;

                    case StiGaugeGeomType.RadialRange:
                        DrawRadialRange(geom as StiRadialRangeGaugeGeom);
                        break;
                }
            }
        }

        /// <summary>
        /// Rotations pushed here apply to every element drawn until the matching pop.
        /// </summary>
        private void PushMatrix(StiPushMatrixGaugeGeom geom)
        {
            this.transformHelper.PushTransform(geom);
        }

        private void PopTransformGeom()
        {
            this.transformHelper.PopTransform();
        }

        /// <summary>
        /// Builds a ring-sector geometry from the centre, angles and four radii. A null result from
        /// the helper draws nothing. The geometry is in canvas coordinates, so only stack rotations
        /// are applied.
        /// </summary>
        private void DrawRadialRange(StiRadialRangeGaugeGeom geom)
        {
            var rangeGeom = StiWpfGaugeDrawingHelper.GetRadialRangeGeometry(ConvertPointFToPoint(geom.CenterPoint), geom.StartAngle, geom.SweepAngle, geom.Radius1, geom.Radius2, geom.Radius3, geom.Radius4);

            if (rangeGeom != null)
            {
                var path = new Path
                {
                    VerticalAlignment = VerticalAlignment.Top,
                    HorizontalAlignment = HorizontalAlignment.Left,
                    IsHitTestVisible = false
                };

                path.Data = rangeGeom;
                path.Fill = geom.Background.ToWpfBrush(false);
                path.Stroke = geom.BorderBrush.ToWpfBrush(false);
                path.StrokeThickness = geom.BorderWidth;

                SetTransform(path, 0, 0, 0);
                canvas.Children.Add(path);
            }
        }

        /// <summary>
        /// Joins the pieces of a graphics path into one PathFigure that starts at geom.StartPoint;
        /// an arc piece on an empty figure may move that start. isFirst is true only for the first
        /// piece, so only a leading shortcut arc sets the start point itself.
        /// </summary>
        private void DrawGraphicsPath(StiGraphicsPathGaugeGeom geom)
        {
            PathFigure myPathFigure = new PathFigure();
            myPathFigure.StartPoint = new System.Windows.Point(geom.StartPoint.X, geom.StartPoint.Y);
            bool isFirst = true;

            foreach (var smallGeom in geom.Geoms)
            {
                if (smallGeom.Type == StiGaugeGeomType.GraphicsPathArc)
                {
                    var arcGeom = smallGeom as StiGraphicsPathArcGaugeGeom;
                    var smallRect = new RectangleF(arcGeom.X, arcGeom.Y, arcGeom.Width, arcGeom.Height);
                    GetArcPath(smallRect, ref myPathFigure, arcGeom.StartAngle, arcGeom.SweepAngle, isFirst);
                }
                else if (smallGeom.Type == StiGaugeGeomType.GraphicsPathLines)
                {
                    var geomLines = smallGeom as StiGraphicsPathLinesGaugeGeom;
                    // The first point of a lines piece is skipped because it is taken to be the
                    // current point. Four points give a polyline to points 1 to 3; one point gives
                    // an empty polyline, and an empty array gives a size of -1, which throws.
                    var points = new Point[geomLines.Points.Length - 1];
                    int index = 0;
                    while (++index < geomLines.Points.Length)
                    {
                        var p = geomLines.Points[index];
                        points[index - 1] = new Point(p.X, p.Y);
                    }
                    myPathFigure.Segments.Add(new PolyLineSegment(points, true));
                }
                else if (smallGeom.Type == StiGaugeGeomType.GraphicsPathLine)
                {
                    var geomLine = smallGeom as StiGraphicsPathLineGaugeGeom;
                    // Only P2 is used; the line runs from wherever the figure currently ends.
                    myPathFigure.Segments.Add(new LineSegment(new Point(geomLine.P2.X, geomLine.P2.Y), true));
                }
                else if (smallGeom.Type == StiGaugeGeomType.GraphicsPathClose)
                {
                    // Closing makes WPF join the last point back to StartPoint with a straight
                    // edge.
                    myPathFigure.IsClosed = true;
                }

                isFirst = false;
            }

            PathGeometry myPathGeometry = new PathGeometry();
            myPathGeometry.Figures.Add(myPathFigure);

            var path = new Path
            {
                VerticalAlignment = VerticalAlignment.Top,
                HorizontalAlignment = HorizontalAlignment.Left,
                IsHitTestVisible = false
            };

            path.Data = myPathGeometry;
            path.Fill = geom.Background.ToWpfBrush(false);
            path.Stroke = geom.BorderBrush.ToWpfBrush(false);
            path.StrokeThickness = geom.BorderWidth;

            #region Animation
            // Each animation type gets a fresh TransformGroup. SetTransform later finds this group
            // and appends any stack rotations after the animated transform.
            if (geom.Animation != null)
            {
                if (geom.Animation is StiTranslationAnimation)
                {
                    var anim = geom.Animation as StiTranslationAnimation;
                    var transformGroup = new TransformGroup();
                    path.RenderTransform = transformGroup;
                    // The geometry is already drawn at the end position, so the offset starts at
                    // Start minus End and animates to zero. For example, start (0,0) and end
                    // (30,10) begin at (-30,-10) and slide into place.
                    var translateTransform = new TranslateTransform(anim.StartPoint.X - anim.EndPoint.X, anim.StartPoint.Y - anim.EndPoint.Y);
                    transformGroup.Children.Add(translateTransform);
                    var animationX = new DoubleAnimation(0, anim.Duration) { BeginTime = anim.BeginTime };
                    var animationY = new DoubleAnimation(0, anim.Duration) { BeginTime = anim.BeginTime };
                    // One easing instance drives both axes, so X and Y progress in step.
                    var easing = new QuinticEase() { EasingMode = EasingMode.EaseInOut };
                    animationX.EasingFunction = easing;
                    animationY.EasingFunction = easing;
                    translateTransform.BeginAnimation(TranslateTransform.XProperty, animationX);
                    translateTransform.BeginAnimation(TranslateTransform.YProperty, animationY);
                }
                else if (geom.Animation is StiRotationAnimation)
                {
                    var anim = geom.Animation as StiRotationAnimation;
                    var transformGroup = new TransformGroup();
                    path.RenderTransform = transformGroup;
                    // Starts turned by StartAngle minus EndAngle about the animation centre and
                    // eases to 0; start 0 and end 120 begin at -120. No BeginTime is set here, so
                    // this animation starts at once.
                    var rotateTransform = new RotateTransform(anim.StartAngle - anim.EndAngle, anim.CenterPoint.X, anim.CenterPoint.Y);
                    transformGroup.Children.Add(rotateTransform);
                    var animation = new DoubleAnimation(0, anim.Duration);
                    var easing = new QuinticEase() { EasingMode = EasingMode.EaseInOut };
                    animation.EasingFunction = easing;
                    rotateTransform.BeginAnimation(RotateTransform.AngleProperty, animation);
                }
                else if (geom.Animation is StiScaleAnimation)
                {
                    var anim = geom.Animation as StiScaleAnimation;
                    var transformGroup = new TransformGroup();
                    path.RenderTransform = transformGroup;
                    // Unlike translation and rotation, scale uses absolute values: it starts at
                    // StartScale and animates to EndScale rather than to zero.
                    var transform = new ScaleTransform()
                    {
                        ScaleX = anim.StartScaleX,
                        ScaleY = anim.StartScaleY,
                        CenterX = anim.CenterX,
                        CenterY = anim.CenterY
                    };
                    transformGroup.Children.Add(transform);
                    var animationX = new DoubleAnimation(anim.EndScaleX, anim.Duration)
                    {
                        EasingFunction = new QuinticEase()
                        {
                            EasingMode = EasingMode.EaseInOut
                        }
                    };
                    var animationY = new DoubleAnimation(anim.EndScaleY, anim.Duration)
                    {
                        EasingFunction = new QuinticEase()
                        {
                            EasingMode = EasingMode.EaseInOut
                        }
                    };
                    transform.BeginAnimation(ScaleTransform.ScaleXProperty, animationX);
                    transform.BeginAnimation(ScaleTransform.ScaleYProperty, animationY);
                }
            }
            #endregion

            // A zero offset is passed because the path geometry is already in canvas coordinates.
            SetTransform(path, 0, 0, 0);
            canvas.Children.Add(path);
        }

        /// <summary>
        /// Draws the wedge from GetPiePath as a filled path; only stack rotations are applied.
        /// </summary>
        private void DrawPie(StiPieGaugeGeom geom)
        {
            var myPathFigure = GetPiePath(geom);
            PathGeometry myPathGeometry = new PathGeometry();
            myPathGeometry.Figures.Add(myPathFigure);

            var path = new Path
            {
                VerticalAlignment = VerticalAlignment.Top,
                HorizontalAlignment = HorizontalAlignment.Left,
                IsHitTestVisible = false
            };

            path.Data = myPathGeometry;
            path.Fill = geom.Background.ToWpfBrush(false);
            path.Stroke = geom.BorderBrush.ToWpfBrush(false);
            path.StrokeThickness = geom.BorderWidth;

            SetTransform(path, 0, 0, 0);
            canvas.Children.Add(path);
        }

        /// <summary>
        /// Draws a rounded box as a Border, placed by a translate transform rather than Canvas
        /// attached properties, so the translation comes before any stack rotation.
        /// </summary>
        private void DrawRoundedRectangle(StiRoundedRectangleGaugeGeom geom)
        {
            var backBrush = StiWpfAnimationPainterHelper.GetBrush(geom.Background, false);
            var borderWidth = new Thickness(geom.BorderWidth);
            var borderBrush = StiWpfAnimationPainterHelper.GetBrush(geom.BorderBrush, false);
            var paintRect = StiRoundHelper.GetPaintRectangle(StiWpfAnimationPainterHelper.GetRect(geom.Rect), true);

            // The CornerRadius arguments go in top-left, top-right, bottom-right, bottom-left
            // order.
            var rounded = new Border
                {
                    CornerRadius = new CornerRadius(geom.LeftTop, geom.RightTop, geom.RightBottom, geom.LeftBottom),
                    BorderBrush = borderBrush,
                    Background = backBrush,
                    BorderThickness = borderWidth,
                    VerticalAlignment = VerticalAlignment.Top,
                    HorizontalAlignment = HorizontalAlignment.Left,
                    Width = paintRect.Width + 1,
                    Height = paintRect.Height + 1
                };

            SetTransform(rounded, paintRect.Left, paintRect.Top, 0);
            this.canvas.Children.Add(rounded);
        }

        /// <summary>
        /// Uses geom.Rect directly without GetRect, and the shape is one unit larger than the
        /// rectangle in each direction.
        /// </summary>
        private void DrawRectangle(StiRectangleGaugeGeom geom)
        {
            var backBrush = StiWpfAnimationPainterHelper.GetBrush(geom.Background, false);
            var borderBrush = StiWpfAnimationPainterHelper.GetBrush(geom.BorderBrush, false);

            var rect = new System.Windows.Shapes.Rectangle
            {
                Stroke = borderBrush,
                Fill = backBrush,
                StrokeThickness = geom.BorderWidth,
                VerticalAlignment = VerticalAlignment.Top,
                HorizontalAlignment = HorizontalAlignment.Left,
                Width = geom.Rect.Width + 1,
                Height = geom.Rect.Height + 1
            };

            // Moved into place by translation, so stack rotations pivot about canvas points rather
            // than the shape's own origin.
            SetTransform(rect, geom.Rect.Left, geom.Rect.Top, 0);

            this.canvas.Children.Add(rect);
        }

        /// <summary>
        /// Draws text as a fixed-size TextBlock filling geom.Rect. Font name, size, brush and
        /// horizontal alignment come from the text info built from the geom's font and string
        /// format.
        /// </summary>
        private void DrawString(StiTextGaugeGeom geom)
        {
            var textInfo = StiWpfAnimationPainterHelper.GetTextInfo(geom.Text, 0, new StiFontGeom(geom.Font), new StiStringFormatGeom(geom.StringFormat));
            textInfo.Brush = StiWpfAnimationPainterHelper.GetBrush(geom.Foreground, false);
            textInfo.Rect = new Rect(geom.Rect.X, geom.Rect.Y, geom.Rect.Width, geom.Rect.Height);

            // The block is sized to the geom rectangle, so any text that does not fit within that
            // width and height is laid out inside the same box.
            var textBlock = new TextBlock
                {
                    IsHitTestVisible = false,
                    Text = textInfo.Text,
                    FontFamily = new System.Windows.Media.FontFamily(textInfo.FontName),
                    FontSize = textInfo.FontSize,
                    Width = textInfo.Rect.Width,
                    Height = textInfo.Rect.Height,
                    Foreground = textInfo.Brush,
                    TextAlignment = textInfo.HorizontalAlignment,
                    VerticalAlignment = VerticalAlignment.Top,
                    HorizontalAlignment = HorizontalAlignment.Left
                };

            SetTransform(textBlock, geom.Rect.Left, geom.Rect.Top, 0);

            this.canvas.Children.Add(textBlock);
        }

        /// <summary>
        /// Draws an ellipse sized exactly to the converted rectangle, with no extra unit added, and
        /// moves it into place by translation.
        /// </summary>
        private void DrawEllipse(StiEllipseGaugeGeom ellipseGeom)
        {
            var rect = StiWpfAnimationPainterHelper.GetRect(ellipseGeom.Rect);
            var penWidth = ellipseGeom.BorderWidth;
            var backBrush = StiWpfAnimationPainterHelper.GetBrush(ellipseGeom.Background, false);
            var borderBrush = StiWpfAnimationPainterHelper.GetBrush(ellipseGeom.BorderBrush, false);

            var ellipse = new Ellipse
            {
                VerticalAlignment = VerticalAlignment.Top,
                HorizontalAlignment = HorizontalAlignment.Left,
                IsHitTestVisible = false,
                Width = rect.Width,
                Height = rect.Height,
                Fill = backBrush,
                Stroke = borderBrush,
                StrokeThickness = penWidth,
            };

            SetTransform(ellipse, rect.Left, rect.Top, 0);

            this.canvas.Children.Add(ellipse);
        }

        /// <summary>
        /// Builds an arc band whose thickness runs from StartWidth to EndWidth. A null geometry
        /// from the helper draws nothing, and only stack rotations are applied.
        /// </summary>
        private void DrawGraphicsPathArcGeometry(StiGraphicsArcGeometryGaugeGeom geom)
        {
            var arcGeometry = StiWpfGaugeDrawingHelper.GetArcGeometry(StiWpfAnimationPainterHelper.GetRect(geom.Rect), geom.StartAngle, geom.SweepAngle, geom.StartWidth, geom.EndWidth);

            if (arcGeometry != null)
            {
                var path = new Path
                {
                    VerticalAlignment = VerticalAlignment.Top,
                    HorizontalAlignment = HorizontalAlignment.Left,
                    IsHitTestVisible = false
                };

                path.Data = arcGeometry;
                path.Fill = geom.Background.ToWpfBrush(false);
                path.Stroke = geom.BorderBrush.ToWpfBrush(false);
                path.StrokeThickness = geom.BorderWidth;

                SetTransform(path, 0, 0, 0);
                canvas.Children.Add(path);
            }
        }
        #endregion
    }
}
