/*
 * Renders an ordered list of device-neutral geoms onto one WPF DrawingContext and measures text
 * for them. Render walks the list and dispatches each geom by type to a drawing method. GetRect,
 * GetBrush, GetPen and GetTextInfo turn the System.Drawing-style values in the geoms into WPF
 * rectangles, brushes, pens and text settings. GetPath builds path geoms into one PathFigure,
 * splitting arcs and pies into cubic Bézier pieces. Transform geoms push onto and pop from the
 * context's own stack, and smoothing geoms toggle a flag that picks the drawing route, so geom
 * order matters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Gauge;
using System.Windows.Documents;
using Point = System.Windows.Point;
using Size = System.Windows.Size;
using Brush = System.Windows.Media.Brush;
using Pen = System.Windows.Media.Pen;
using Color = System.Windows.Media.Color;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;

namespace Stimulsoft.Report.Painters
{
    public partial class StiWpfContextPainter : StiContextPainter
    {
        #region Fields
        /// <summary>
        /// This is the target of every draw and of the rotated-text measurements; shadow contexts
        /// made by CreateShadowGraphics draw into this same context.
        /// </summary>
        private DrawingContext dc;
        /// <summary>
        /// The smoothing push geom sets this flag and its pop clears it. While it is set, borders
        /// and lines go straight to the DrawingContext instead of through StiWpfDrawing. It is a
        /// single flag rather than a stack, so any pop clears it, even inside a nested push.
        /// </summary>
        private bool isAntialised = false;
        #endregion

        #region Methods
        public override StiStringFormatGeom GetDefaultStringFormat()
        {
            // The StringFormat is disposed when the using block ends, right after the geom has
            // been built from it.
            using (StringFormat sf = new StringFormat())
            {
                return new StiStringFormatGeom(sf);
            }
        }

        public override StiStringFormatGeom GetGenericStringFormat()
        {
            using (StringFormat sf = StringFormat.GenericDefault)
            {
                // This is built the same way as the default format, but from GenericDefault, and
                // the result is flagged IsGeneric.
                return new StiStringFormatGeom(sf) {IsGeneric = true};
            }
        }
        
        public override StiContext CreateShadowGraphics(bool isPrinting, float zoom)
        {
            // The new painter wraps the same DrawingContext, so anything drawn through the shadow
            // context lands in this painter's output.
            return new StiContext(new StiWpfContextPainter(this.dc), false, true, isPrinting, zoom);
        }
        
        public override System.Drawing.RectangleF GetPathBounds(List<StiSegmentGeom> geoms)
        {
            // The bounds come from a throwaway PathGeometry holding the figure that GetPath
            // builds. They therefore follow the same arc and pie splitting that drawing uses.
            PathFigure path = GetPath(geoms);
            PathGeometry pg = new PathGeometry();
            pg.Figures.Add(path);
            Rect rect = pg.Bounds;
            return new System.Drawing.RectangleF((float)rect.Left, (float)pg.Bounds.Top, (float)pg.Bounds.Width, (float)pg.Bounds.Height);
        }

     
        public override SizeF MeasureString(string text, StiFontGeom font)
        {
            // The text is measured at angle 0 with no format, so alignment, trimming and wrapping
            // keep StiTextInfo's defaults.
            StiTextInfo textInfo = GetTextInfo(text, 0, font, null);
            Size size = StiTextHelper.MeasureText(textInfo);
            
            return new SizeF((float)size.Width, (float)size.Height);
        }
        
        public override SizeF MeasureString(string text, StiFontGeom font, int width, StiStringFormatGeom sf)
        {
            // The text is measured unrotated, and the given width is carried in the rect.
            StiTextInfo textInfo = GetTextInfo(text, 0, font, sf);
            // A height of double.MaxValue leaves the vertical extent unbounded, so only the width
            // constrains the layout, and the returned height is what the text needs.
            textInfo.Rect = new Rect(0, 0, width, double.MaxValue);
            Size size = StiTextHelper.MeasureText(textInfo);

            return new SizeF((float)size.Width, (float)size.Height);
        }

        public override System.Drawing.RectangleF MeasureRotatedString(string text, StiFontGeom font, System.Drawing.RectangleF rect, StiStringFormatGeom sf, float angle)
        {
            StiTextInfo textInfo = GetTextInfo(text, angle, font, sf);            
            
            // This overload always rotates about the rectangle's centre, while the next one takes
            // the mode from the caller. The WPF rectangle result is converted back to a
            // RectangleF.
            return Convert(StiWpfRotatedTextDrawing.MeasureString(dc, textInfo, Convert(rect), StiRotationMode.CenterCenter));
        }        
        
        public override System.Drawing.RectangleF MeasureRotatedString(string text, StiFontGeom font, System.Drawing.RectangleF rect, StiStringFormatGeom sf, StiRotationMode mode, float angle)
        {
            StiTextInfo textInfo = GetTextInfo(text, angle, font, sf);

            return Convert(StiWpfRotatedTextDrawing.MeasureString(dc, textInfo, Convert(rect), mode));            
        }

        public override System.Drawing.RectangleF MeasureRotatedString(string text, StiFontGeom font, System.Drawing.PointF point, StiStringFormatGeom sf, StiRotationMode mode, float angle, int maximalWidth)
        {
            StiTextInfo textInfo = GetTextInfo(text, angle, font, sf);

            // This overload anchors at a point rather than a rectangle. It passes maximalWidth
            // through to the measurer, which the overload below omits.
            return Convert(StiWpfRotatedTextDrawing.MeasureString(dc, textInfo, Convert(point), mode, maximalWidth));
        }

        public override System.Drawing.RectangleF MeasureRotatedString(string text, StiFontGeom font, System.Drawing.PointF point, StiStringFormatGeom sf, StiRotationMode mode, float angle)
        {
            StiTextInfo textInfo = GetTextInfo(text, angle, font, sf);

            return Convert(StiWpfRotatedTextDrawing.MeasureString(dc, textInfo, Convert(point), mode));
        }
        
        public override void Render(System.Drawing.RectangleF rect, List<StiGeom> geoms)
        {
            // Geoms are processed strictly in list order, because transform and smoothing geoms
            // change how every later geom is drawn. A geom whose type has no case is ignored.
            foreach (StiGeom geom in geoms)
            {
                switch (geom.Type)
                {
                    case StiGeomType.Border:
                        DrawBorderGeom(geom as StiBorderGeom);
                        break;
                    case StiGeomType.Line:
                        DrawLineGeom(geom as StiLineGeom);
                        break;
                    case StiGeomType.Lines:
                        DrawLinesGeom(geom as StiLinesGeom);
                        break;
                    case StiGeomType.Curve:
                        DrawCurveGeom(geom as StiCurveGeom);
                        break;
                    case StiGeomType.Ellipse:
                        DrawEllipseGeom(geom as StiEllipseGeom);
                        break;
                    case StiGeomType.CachedShadow:
                        DrawCachedShadowGeom(geom as StiCachedShadowGeom);
                        break;
                    case StiGeomType.Shadow:
                        DrawShadowGeom(geom as StiShadowGeom);
                        break;
                    case StiGeomType.Path:
                        DrawPathGeom(geom as StiPathGeom);
                        break;
                    case StiGeomType.Text:
                        DrawTextGeom(geom as StiTextGeom);
                        break;
                        
                    case StiGeomType.PushTranslateTransform:
                        PushTranslateTransformGeom(geom as StiPushTranslateTransformGeom);
                        break;
                    case StiGeomType.PushRotateTransform:
                        PushRotateTransformGeom(geom as StiPushRotateTransformGeom);
                        break;
                    case StiGeomType.PushSmothingModeToAntiAlias:
                        PushSmothingModeToAntiAliasGeom(geom as StiPushSmothingModeToAntiAliasGeom);
                        break;
                    case StiGeomType.PushTextRenderingHintToAntiAlias:
                        PushTextRenderingHintToAntiAliasGeom(geom as StiPushTextRenderingHintToAntiAliasGeom);
                        break;
                    case StiGeomType.PopSmothingMode:
                        PopSmothingModeGeom(geom as StiPopSmothingModeGeom);
                        break;
                    case StiGeomType.PopTextRenderingHint:
                        PopTextRenderingHintGeom(geom as StiPopTextRenderingHintGeom);
                        break;
                    case StiGeomType.PopTransform:
                        PopTransformGeom(geom as StiPopTransformGeom);
                        break;
                    case StiGeomType.Image:
                        // Images are drawn inline; when the helper returns no image source, the
                        // geom is skipped instead of failing.
                        var imageGeom = (StiImageGeom)geom;
                        var imageSource = StiWpfImageHelper.GetImageSource(imageGeom.Image);
                        if (imageSource != null)
                            dc.DrawImage(imageSource, GetRect(imageGeom.Rect));
                        break;
                }
            }
        }
        #endregion       
        
        #region Geoms

        private void DrawBorderGeom(StiBorderGeom borderGeom)
        {
            // GetBrush and GetPen return null for values they cannot convert, which WPF treats as
            // no fill or no outline respectively.
            Rect rect = GetRect(borderGeom.Rect);
            Brush background = GetBrush(borderGeom.Background);
            Pen borderPen = GetPen(borderGeom.BorderPen);

            // When the antialiasing flag is set, the rectangle is drawn directly through WPF;
            // otherwise the StiWpfDrawing helper draws the same rectangle.
            if (isAntialised)
            {
                dc.DrawRectangle(background, borderPen, rect);
            }
            else
            {
                StiWpfDrawing.DrawRectangle(dc, background, borderPen, rect);
            }
        }

        private void DrawLineGeom(StiLineGeom lineGeom)
        {
            Pen pen = GetPen(lineGeom.Pen);
            // A line has no fill, so without a convertible pen nothing would be visible.
            if (pen == null) return;

            if (isAntialised)
            {
                dc.DrawLine(pen, new System.Windows.Point(lineGeom.X1, lineGeom.Y1), new System.Windows.Point(lineGeom.X2, lineGeom.Y2));
            }
            else
            {
                StiWpfDrawing.DrawLine(dc, pen, new System.Windows.Point(lineGeom.X1, lineGeom.Y1), new System.Windows.Point(lineGeom.X2, lineGeom.Y2));
            }
        }

        /// <summary>
        /// Draws the open polyline through the points of the geom; fewer than two points draw
        /// nothing.
        /// </summary>
        private void DrawLinesGeom(StiLinesGeom linesGeom)
        {
            Pen pen = GetPen(linesGeom.Pen);
            if (pen == null || linesGeom.Points == null || linesGeom.Points.Length < 2) return;

            StreamGeometry streamGeometry = new StreamGeometry();
            using (var streamContext = streamGeometry.Open())
            {
                // The figure is neither filled nor closed, so the last point is not joined back to
                // the first, and each LineTo is stroked with no smooth join.
                streamContext.BeginFigure(new System.Windows.Point(linesGeom.Points[0].X, linesGeom.Points[0].Y), false, false);
                for (int index = 1; index < linesGeom.Points.Length; index++)
                {
                    streamContext.LineTo(new System.Windows.Point(linesGeom.Points[index].X, linesGeom.Points[index].Y), true, false);
                }
            }
            streamGeometry.Freeze();

            dc.DrawGeometry(null, pen, streamGeometry);
        }

        private void DrawCurveGeom(StiCurveGeom curveGeom)
        {
            Pen pen = GetPen(curveGeom.Pen);
            if (pen == null) return;

            StreamGeometry streamGeometry = new StreamGeometry();
            using (var streamContext = streamGeometry.Open())
            {
                // The spline comes back as a start point followed by groups of three Bézier
                // points. The loop reads index, index + 1 and index + 2, so it relies on the count
                // being 1 + 3n; for example, 4 points give one BezierTo.
                PointCollection points = StiWpfCurveHelper.CardinalSpline(curveGeom.Points, false);
                // The figure is marked fillable but is drawn with a null brush below, so only the
                // stroke appears.
                streamContext.BeginFigure(points[0], true, false);
                
                for (int index = 1; index < points.Count; index += 3)
                {
                    streamContext.BezierTo(points[index], points[index + 1], points[index + 2], true, false);
                }
            }
            streamGeometry.Freeze();
            
            dc.DrawGeometry(null, pen, streamGeometry);
        }

        private void DrawEllipseGeom(StiEllipseGeom ellipseGeom)
        {
            Rect rect = GetRect(ellipseGeom.Rect);
            Brush background = GetBrush(ellipseGeom.Background);
            Pen borderPen = GetPen(ellipseGeom.BorderPen);

            // WPF draws ellipses from a centre and two radii: a rect at (10, 20) sized 40 by 30
            // gives centre (30, 35) and radii 20 and 15.
            System.Windows.Point center = new System.Windows.Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);

            dc.DrawEllipse(background, borderPen, center, rect.Width / 2, rect.Height / 2);
        }

        private void DrawCachedShadowGeom(StiCachedShadowGeom cachedShadowGeom)
        {
            Rect rect = GetRect(cachedShadowGeom.Rect);

            // The sides and the printing flag are passed unchanged to the cached shadow drawer.
            StiWpfShadow.DrawCachedShadow(dc, rect, cachedShadowGeom.Sides, cachedShadowGeom.IsPrinting);
        }
        
        private void DrawShadowGeom(StiShadowGeom shadowGeom)
        {
        }

        private void DrawPathGeom(StiPathGeom pathGeom)
        {
            // The whole segment list becomes one figure, so the background fills it and the pen
            // strokes it as a single shape.
            PathFigure path = GetPath(pathGeom.Geoms);
            Brush background = GetBrush(pathGeom.Background);
            Pen pen = GetPen(pathGeom.Pen);

            dc.DrawGeometry(background, pen, new PathGeometry(new List<PathFigure> {path}));
        }

        private void DrawTextGeom(StiTextGeom textGeom)
        {
            // There are three cases. A rectangle location with no angle lays the text out inside
            // the rectangle. A rectangle with an angle rotates the text about the rectangle's
            // centre. A PointF location anchors the text at that point using the geom's rotation
            // mode.
            if (textGeom.Angle == 0 && !(textGeom.Location is System.Drawing.PointF))
            {
                #region 0 angle

                Rect rect = GetRect(textGeom.Location);
                Brush brush = GetBrush(textGeom.Brush);
                StiTextInfo textInfo = GetTextInfo(textGeom.Text, textGeom.Angle, textGeom.Font, textGeom.StringFormat);
                
                textInfo.Brush = brush;
                textInfo.Rect = rect;

                StiTextHelper.DrawText(dc, textInfo);

                #endregion
            }
            else if (!(textGeom.Location is System.Drawing.PointF))
            {
                #region angle != 0

                Rect rect = GetRect(textGeom.Location);
                Brush brush = GetBrush(textGeom.Brush);
                StiTextInfo textInfo = GetTextInfo(textGeom.Text, textGeom.Angle, textGeom.Font, textGeom.StringFormat);

                textInfo.Brush = brush;

                // The rectangle only supplies the centre; for example, (0, 0, 100, 40) gives (50,
                // 20), and its size is not passed on.
                System.Windows.Point location = new System.Windows.Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);

                StiWpfRotatedTextDrawing.DrawStringForChart(dc, textInfo, location, StiRotationMode.CenterCenter, true, false, 0);

                #endregion
            }
            else if (textGeom.Location is System.Drawing.PointF)
            {
                #region point

                System.Drawing.PointF point = (System.Drawing.PointF)textGeom.Location;
                Brush brush = GetBrush(textGeom.Brush);
                StiTextInfo textInfo = GetTextInfo(textGeom.Text, textGeom.Angle, textGeom.Font, textGeom.StringFormat);

                textInfo.Brush = brush;

                // A null rotation mode falls back to the enum's default value, and a missing
                // maximal width is passed as 0, the same value the rectangle case uses.
                if (textGeom.MaximalWidth != null)
                {
                    StiWpfRotatedTextDrawing.DrawStringForChart(dc, textInfo, Convert(point),
                        textGeom.RotationMode.GetValueOrDefault(), true, false, textGeom.MaximalWidth.GetValueOrDefault());

                }
                else
                {
                    StiWpfRotatedTextDrawing.DrawStringForChart(dc, textInfo, Convert(point),
                        textGeom.RotationMode.GetValueOrDefault(), true, false, 0);
                }

                #endregion
            }
        }
        #endregion

        #region Transform geoms
        private void PushTranslateTransformGeom(StiPushTranslateTransformGeom translate)
        {
            // PushState and PopState bracket every transform push and pop. The DrawingContext's
            // own stack holds the transform, and the dc.Pop in PopTransform removes whichever push
            // came last, so pushes and pops must be strictly nested in geom order.
            PushState();
            dc.PushTransform(new TranslateTransform(translate.X, translate.Y));
        }

        private void PushRotateTransformGeom(StiPushRotateTransformGeom rotate)
        {
            PushState();
            // The angle is in degrees, the unit RotateTransform expects, and the rotation is about
            // the current origin, so a preceding translate geom sets the pivot.
            dc.PushTransform(new RotateTransform(rotate.Angle));
        }

        private void PopTransformGeom(StiPopTransformGeom translate)
        {
            // This undoes the most recent push of either kind; a pop with nothing pushed makes WPF
            // throw.
            dc.Pop();
            PopState();
        }
        #endregion

        #region Другие геомы
        private void PushSmothingModeToAntiAliasGeom(StiPushSmothingModeToAntiAliasGeom smothing)
        {
            // Only borders and lines consult this flag; ellipses, paths, polylines, curves and
            // text draw the same way either way.
            this.isAntialised = true;
        }

        private void PopSmothingModeGeom(StiPopSmothingModeGeom smothing)
        {
            this.isAntialised = false;
        }

        private void PushTextRenderingHintToAntiAliasGeom(StiPushTextRenderingHintToAntiAliasGeom text)
        {
        }

        private void PopTextRenderingHintGeom(StiPopTextRenderingHintGeom text)
        {
        }
        #endregion
        
        #region State
        void PushState()
        {
        }

        void PopState()
        {
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// The four Convert overloads move rectangles and points between the System.Drawing float
        /// types and the WPF double types; converting to float narrows the values.
        /// </summary>
        private Rect Convert(System.Drawing.RectangleF rect)
        {
            return StiRectangleHelper.RectangleFToRect(rect);
        }

        private System.Drawing.RectangleF Convert(Rect rect)
        {
            return new System.Drawing.RectangleF((float)rect.X, (float)rect.Y, (float)rect.Width, (float)rect.Height);
        }

        private System.Drawing.PointF Convert(System.Windows.Point point)
        {
            return new System.Drawing.PointF((float)point.X, (float)point.Y);
        }

        private System.Windows.Point Convert(System.Drawing.PointF point)
        {
            return new System.Windows.Point(point.X, point.Y);
        }

        private Rect GetRect(object rect)
        {
            // The rectangle arrives boxed as an object and may be an integer, float or double
            // rectangle type. Anything else, including a PointF or null, yields Rect.Empty.
            if (rect is System.Drawing.Rectangle)
            {
                System.Drawing.Rectangle rect2 = (System.Drawing.Rectangle)rect;
                return new Rect(rect2.X, rect2.Y, rect2.Width, rect2.Height);
            }
            else if (rect is System.Drawing.RectangleF)
            {
                System.Drawing.RectangleF rect2 = (System.Drawing.RectangleF)rect;
                return new Rect(rect2.X, rect2.Y, rect2.Width, rect2.Height);
            }
            else if (rect is RectangleD)
            {
                RectangleD rect2 = (RectangleD)rect;
                return new Rect(rect2.X, rect2.Y, rect2.Width, rect2.Height);
            }
            return Rect.Empty;
        }

        /// <summary>
        /// This approximates one circular arc, with angles in degrees, by a single cubic Bézier and
        /// returns the start, two control points and the end. The radius is the smaller half-side.
        /// Each control point lies on the tangent at distance k = 4/3 · r · tan(sweep / 4) from its
        /// end point. It is found by turning atan(k / r) from that end and stepping out r / cos of
        /// that angle. For r = 10 at centre (0, 0), start 0 and sweep 90, k ≈ 5.52, giving (10, 0),
        /// (10, 5.52), (5.52, 10), (0, 10).
        /// </summary>
        public List<Point> convertArcToCubicBezier(System.Drawing.RectangleF rect, double startAngle1, double sweepAngle1)
        {
            double cx = rect.X + rect.Width / 2f;
            double cy = rect.Y + rect.Height / 2f;
            double radius = Math.Min(rect.Width / 2f, rect.Height / 2f);
            double startAngle = startAngle1 * Math.PI / 180;
            double sweepAngle = sweepAngle1 * Math.PI / 180;
            double endAngle = (startAngle1 + sweepAngle1) * Math.PI / 180;

            double x1 = cx + radius * Math.Cos(startAngle);
            double y1 = cy + radius * Math.Sin(startAngle);
            double x4 = cx + radius * Math.Cos(endAngle);
            double y4 = cy + radius * Math.Sin(endAngle);

            double k = radius * 4 / 3 * Math.Tan(0.25 * sweepAngle);
            
            double angle = Math.Atan(k / radius);
            double r = radius / Math.Cos(angle);
            angle += startAngle;

            double x2 = cx + r * Math.Cos(angle);
            double y2 = cy + r * Math.Sin(angle);
            
            // The second control point turns the opposite way, measured back from the end angle,
            // so it sits on the end point's tangent.
            angle = Math.Atan(-k / radius);
            angle += endAngle;
            
            double x3 = cx + r * Math.Cos(angle);
            double y3 = cy + r * Math.Sin(angle);

            return new List<Point>(){ new Point(x1, y1), new Point(x2, y2), new Point(x3, y3), new Point(x4, y4) };
        }

        /// <summary>
        /// Appends the arc as cubic Bézier pieces of at most 90 degrees each; its starting point is
        /// computed with half the rectangle's width as the radius.
        /// </summary>
        private void addArcPath(StiArcSegmentGeom arcSegment, PathFigure path, bool isStroked)
        {
            double cx = arcSegment.Rect.X + arcSegment.Rect.Width / 2f;
            double cy = arcSegment.Rect.Y + arcSegment.Rect.Height / 2f;
            double radius = arcSegment.Rect.Width / 2f;
            double startAngle = arcSegment.StartAngle * Math.PI / 180;

            double x = cx + radius * Math.Cos(startAngle);
            double y = cy + radius * Math.Sin(startAngle);

            // The start point is set only on an empty figure; otherwise the first Bézier continues
            // from wherever the figure currently ends.
            if (path.Segments.Count == 0) path.StartPoint = new System.Windows.Point(x, y);

            // steps is the piece count rounded up. A 200 degree sweep gives 2.22, so 3 pieces of
            // 66.67 degrees; a zero sweep gives 0 pieces, and the loop adds nothing.
            double steps = Round(Math.Abs(arcSegment.SweepAngle / 90));
            double step = arcSegment.SweepAngle / steps;

            double start = arcSegment.StartAngle;
            for (int index = 0; index < steps; index++)
            {
                List<Point> pointList = convertArcToCubicBezier(arcSegment.Rect, start, step);

                // Each four-point list yields exactly one BezierSegment, built from points 1 to 3;
                // point 0 is the current end of the figure and is skipped.
                for (int index2 = 1; index2 < pointList.Count - 1; index2 += 3)
                {
                    path.Segments.Add(new BezierSegment(pointList[index2], pointList[index2 + 1], pointList[index2 + 2], isStroked));
                }

                start += step;
            }
        }

        /// <summary>
        /// Rounds any positive fraction up to the next whole number, so 2.22 becomes 3 and 2.0
        /// stays 2; callers pass only non-negative values from Math.Abs.
        /// </summary>
        double Round(double value)
        {
            int form_value = (int)value;
            double difference = value - form_value;

            if (difference > 0)
            {
                return form_value + 1;
            }
            else
            {
                return form_value;
            }
        }

        /// <summary>
        /// Builds a pie slice: a line from the centre out to the arc's start, the arc as Bézier
        /// pieces as in addArcPath, then an unstroked line back to the centre. The isStroked
        /// argument is overwritten with true, so the first edge and the arc are always stroked.
        /// </summary>
        private void addPiePath(StiPieSegmentGeom pieSegment, PathFigure path, bool isStroked)
        {
            isStroked = true;

            double cx = pieSegment.Rect.X + pieSegment.Rect.Width / 2f;
            double cy = pieSegment.Rect.Y + pieSegment.Rect.Height / 2f;
            double radius = pieSegment.Rect.Width / 2f;
            double startAngle = pieSegment.StartAngle * Math.PI / 180;

            double x = cx + radius * Math.Cos(startAngle);
            double y = cy + radius * Math.Sin(startAngle);

            // StartPoint is set to the centre unconditionally, and a figure has one start point,
            // so any segments already in the figure are drawn from the centre as well.
            path.StartPoint = new System.Windows.Point(cx, cy);

            Point[] points = { new Point(x, y) };
            path.Segments.Add(new PolyLineSegment(points, isStroked));
            
            double steps = Round(Math.Abs(pieSegment.SweepAngle / 90));
            double step = pieSegment.SweepAngle / steps;

            double start = pieSegment.StartAngle;
            for (int index = 0; index < steps; index++)
            {
                List<Point> pointList = convertArcToCubicBezier(pieSegment.Rect, start, step);

                for (int index2 = 1; index2 < pointList.Count - 1; index2 += 3)
                {
                    path.Segments.Add(new BezierSegment(pointList[index2], pointList[index2 + 1], pointList[index2 + 2], isStroked));
                }

                start += step;
            }

            points = new Point[] { new Point(cx, cy) };
            // The return to the centre is added unstroked, so the second radius is part of the
            // fill outline but is not drawn by the pen.
            path.Segments.Add(new PolyLineSegment(points, false));
        }

        /// <summary>
        /// Builds one PathFigure from the segment geoms in order, each segment continuing from the
        /// figure's current end. A segment is marked stroked when the very next geom is a
        /// close-figure marker; the last segment never is. Arcs, pies and follow-on lines are
        /// stroked regardless. Close-figure markers add no segment themselves, and the figure's
        /// IsClosed is left unset.
        /// </summary>
        private PathFigure GetPath(List<StiSegmentGeom> geoms)
        {
            PathFigure path = new PathFigure();

            int index = 0;
            foreach (StiSegmentGeom geom in geoms)
            {
                bool isStroked = false;
                if (index != geoms.Count - 1)
                {
                    isStroked = geoms[index + 1] is StiCloseFigureSegmentGeom;
                }

                if (geom is StiArcSegmentGeom)
                {
                    StiArcSegmentGeom arcSegment = geom as StiArcSegmentGeom;
                    addArcPath(arcSegment, path, true);
                }
                else if (geom is StiCloseFigureSegmentGeom)
                {
                }
                else if (geom is StiCurveSegmentGeom)
                {
                    StiCurveSegmentGeom curveSegment = geom as StiCurveSegmentGeom;
                    // The spline's first point is skipped and the rest are taken three at a time
                    // as Bézier control and end points, so the curve continues from the figure's
                    // current end.
                    PointCollection points = StiWpfCurveHelper.CardinalSpline(curveSegment.Points, false);

                    for (int line = 1; line < points.Count; line += 3)
                    {
                        path.Segments.Add(new BezierSegment(points[line], points[line + 1], points[line + 2], isStroked));
                    }
                }
                else if (geom is StiLineSegmentGeom)
                {
                    StiLineSegmentGeom lineSegment = geom as StiLineSegmentGeom;

                    // Only the first line of a figure sets the start at (X1, Y1); later lines use
                    // just (X2, Y2) and join from the previous segment's end.
                    if (path.Segments.Count == 0)
                    {
                        path.StartPoint = new System.Windows.Point(lineSegment.X1, lineSegment.Y1);
                        Point[] points = { new Point(lineSegment.X2, lineSegment.Y2) };
                        path.Segments.Add(new PolyLineSegment(points, isStroked));
                    }
                    else
                    {
                        path.Segments.Add(new LineSegment(new System.Windows.Point(lineSegment.X2, lineSegment.Y2), true));
                    }
                    
                }
                else if (geom is StiLinesSegmentGeom)
                {
                    StiLinesSegmentGeom linesSegment = geom as StiLinesSegmentGeom;
                    List<Point> points = new List<Point>();
                    
                    int index2 = 0;
                    foreach (System.Drawing.PointF point in linesSegment.Points)
                    {
                        // On an empty figure, the first point becomes the start; otherwise the
                        // first point is dropped and the rest continue from the current end.
                        // Points A, B and C on an empty figure give start A and a polyline through
                        // B and C.
                        if (path.Segments.Count == 0 && index2 == 0)
                        {
                            path.StartPoint = new System.Windows.Point(point.X, point.Y);
                        }
                        else if (index2 != 0)
                        {
                            points.Add(new Point(point.X, point.Y));
                        }
                        index2++;
                    }
                    path.Segments.Add(new PolyLineSegment(points, isStroked));
                }
                else if (geom is StiPieSegmentGeom)
                {
                    StiPieSegmentGeom pieSegment = geom as StiPieSegmentGeom;
                    addPiePath(pieSegment, path, isStroked);
                     
                }
                index++;
            }

            return path;
        }

        /// <summary>
        /// Accepts a System.Drawing or WPF colour, a StiBrush or a ready-made WPF brush. Any other
        /// value, including null, gives null, which draws no fill.
        /// </summary>
        Brush GetBrush(object brush)
        {
            if (brush == null) return null;
            
            if (brush is System.Drawing.Color)
                return new SolidColorBrush(StiColorHelper.ColorToWpfColor((System.Drawing.Color)brush));

            if (brush is System.Windows.Media.Color)
                return new SolidColorBrush((System.Windows.Media.Color)brush);
            
            if (brush is StiBrush)
                return StiBrushHelper.BrushToWpfBrush((StiBrush)brush);
            
            if (brush is Brush)
                return brush as Brush;

            return null;
        }

        /// <summary>
        /// Only solid colours from either library become pens, using the geom's thickness and dash
        /// style. Any other brush type, or a missing pen or brush, returns null, and the outline is
        /// skipped.
        /// </summary>
        Pen GetPen(StiPenGeom penGeom)
        {
            if (penGeom == null) return null;
            if (penGeom.Brush == null) return null;

            if (penGeom.Brush is System.Windows.Media.Color)
            {
                return new Pen(new SolidColorBrush((Color)penGeom.Brush) { Opacity = 1 }, penGeom.Thickness)
                           {
                               DashStyle = StiPenHelper.GetPenStyle(penGeom.PenStyle),
                           };
            }
            else if (penGeom.Brush is System.Drawing.Color)
            {
                return new Pen(new SolidColorBrush(StiColorHelper.ColorToWpfColor((System.Drawing.Color)
                    penGeom.Brush)), penGeom.Thickness)
                           {
                               DashStyle = StiPenHelper.GetPenStyle(penGeom.PenStyle),
                           };
            }
            return null;
        }

        /// <summary>
        /// Copies the font and text into a fresh StiTextInfo. Alignment, trimming and wrapping come
        /// from the format only when one is given; otherwise StiTextInfo's own defaults stay. The
        /// font is dereferenced directly, so it must not be null.
        /// </summary>
        StiTextInfo GetTextInfo(string text, float angle, StiFontGeom font, StiStringFormatGeom sf)
        {
            StiTextInfo textInfo = new StiTextInfo();
            textInfo.FontName = font.FontName;
            textInfo.FontSizeInPoints = font.FontSize;
            textInfo.FontStyle = font.FontStyle;
            textInfo.Angle = angle;
            textInfo.Text = text;

            if (sf != null)
            {
                textInfo.HorizontalAlignment = StiTextHelper.GetHorAlignment(sf.Alignment);
                textInfo.TextTrimming = StiTextHelper.GetTextTrimming(sf.Trimming);
                textInfo.TextWrapping = StiTextHelper.GetTextWrapping(sf.FormatFlags);
                textInfo.VerticalAlignment = StiTextHelper.GetVertAlignment(sf.LineAlignment);
            }
            return textInfo;
        }
        #endregion

        #region Constructors
        public StiWpfContextPainter(DrawingContext dc)
        {
            this.dc = dc;
        }
        #endregion
    }
}
