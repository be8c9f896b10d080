using System.Collections.Generic;
using System.Drawing;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Media;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.Context
{
    /// <summary>
    /// Replays the geoms of a StiContext as Avalonia shapes on a canvas (the visual it draws into): rectangles,
    /// ellipses and paths with their fill and pen. Text is measured as the engine's GDI painter measures it.
    /// </summary>
    internal sealed class StiAvaloniaContextPainter : StiContextPainter
    {
        #region Fields
        private static readonly Graphics measureGraphics = Graphics.FromImage(new Bitmap(1, 1));
        private readonly Canvas canvas;
        private readonly StiGdiContextPainter measurePainter = new StiGdiContextPainter(measureGraphics);
        #endregion

        #region Methods.StiContextPainter
        public override StiStringFormatGeom GetDefaultStringFormat() => measurePainter.GetDefaultStringFormat();

        public override StiStringFormatGeom GetGenericStringFormat() => measurePainter.GetGenericStringFormat();

        public override StiContext CreateShadowGraphics(bool isPrinting, float zoom)
        {
            return new StiContext(new StiAvaloniaContextPainter(canvas), true, false, isPrinting, zoom);
        }

        public override RectangleF GetPathBounds(List<StiSegmentGeom> geoms)
        {
            lock (measureGraphics) return measurePainter.GetPathBounds(geoms);
        }

        public override SizeF MeasureString(string text, StiFontGeom font)
        {
            lock (measureGraphics) return measurePainter.MeasureString(text, font);
        }

        public override SizeF MeasureString(string text, StiFontGeom font, int width, StiStringFormatGeom sf)
        {
            lock (measureGraphics) return measurePainter.MeasureString(text, font, width, sf);
        }

        public override RectangleF MeasureRotatedString(string text, StiFontGeom font, RectangleF rect, StiStringFormatGeom sf, float angle)
        {
            lock (measureGraphics) return measurePainter.MeasureRotatedString(text, font, rect, sf, angle);
        }

        public override RectangleF MeasureRotatedString(string text, StiFontGeom font, RectangleF rect, StiStringFormatGeom sf, StiRotationMode mode, float angle)
        {
            lock (measureGraphics) return measurePainter.MeasureRotatedString(text, font, rect, sf, mode, angle);
        }

        public override RectangleF MeasureRotatedString(string text, StiFontGeom font, PointF point, StiStringFormatGeom sf, StiRotationMode mode, float angle, int maximalWidth)
        {
            lock (measureGraphics) return measurePainter.MeasureRotatedString(text, font, point, sf, mode, angle, maximalWidth);
        }

        public override RectangleF MeasureRotatedString(string text, StiFontGeom font, PointF point, StiStringFormatGeom sf, StiRotationMode mode, float angle)
        {
            lock (measureGraphics) return measurePainter.MeasureRotatedString(text, font, point, sf, mode, angle);
        }

        /// <summary>
        /// Adds a shape to the canvas for each border, ellipse and path geom, in list order, moved by the rect's
        /// location.
        /// </summary>
        public override void Render(RectangleF rect, List<StiGeom> geoms)
        {
            foreach (var geom in geoms)
            {
                Shape shape = null;
                switch (geom.Type)
                {
                    case StiGeomType.Border:
                        var border = (StiBorderGeom)geom;
                        shape = Place(new global::Avalonia.Controls.Shapes.Rectangle(), GetRect(border.Rect), border.Background, border.BorderPen);
                        break;

                    case StiGeomType.Ellipse:
                        var ellipse = (StiEllipseGeom)geom;
                        shape = Place(new Ellipse(), GetRect(ellipse.Rect), ellipse.Background, ellipse.BorderPen);
                        break;

                    case StiGeomType.Path:
                        var path = (StiPathGeom)geom;
                        if (path.Geoms != null && path.Geoms.Count > 0)
                            shape = Paint(new Path { Data = GetGeometry(path.Geoms) }, path.Background, path.Pen);
                        break;
                }

                if (shape == null) continue;

                if (rect.X != 0 || rect.Y != 0)
                    shape.RenderTransform = new TranslateTransform(rect.X, rect.Y);
                canvas.Children.Add(shape);
            }
        }
        #endregion

        #region Methods.Helpers
        private static Shape Place(Shape shape, RectangleF rect, object background, StiPenGeom pen)
        {
            if (rect.Width <= 0 || rect.Height <= 0) return null;

            shape.Width = rect.Width;
            shape.Height = rect.Height;
            Canvas.SetLeft(shape, rect.X);
            Canvas.SetTop(shape, rect.Y);
            return Paint(shape, background, pen);
        }

        private static Shape Paint(Shape shape, object background, StiPenGeom pen)
        {
            shape.Fill = GetBrush(background);
            if (pen != null && pen.PenStyle != StiPenStyle.None)
            {
                shape.Stroke = GetBrush(pen.Brush);
                shape.StrokeThickness = pen.Thickness;
                shape.StrokeDashArray = StiAvaloniaPenStyleHelper.Get(pen.PenStyle);
            }
            return shape.Fill == null && shape.Stroke == null ? null : shape;
        }

        /// <summary>
        /// One figure of the segments, each beginning where the one before ends (a gap starts a new figure).
        /// </summary>
        private static Geometry GetGeometry(List<StiSegmentGeom> segments)
        {
            var geometry = new StreamGeometry();
            using (var g = geometry.Open())
            {
                global::Avalonia.Point? last = null;
                void LineTo(PointF start, PointF end)
                {
                    var from = new global::Avalonia.Point(start.X, start.Y);
                    if (last == null || last.Value != from)
                    {
                        if (last != null) g.EndFigure(false);
                        g.BeginFigure(from, true);
                    }
                    last = new global::Avalonia.Point(end.X, end.Y);
                    g.LineTo(last.Value);
                }

                foreach (var segment in segments)
                {
                    if (segment is StiLineSegmentGeom line)
                        LineTo(new PointF(line.X1, line.Y1), new PointF(line.X2, line.Y2));
                    else if (segment is StiLinesSegmentGeom lines)
                    {
                        for (var index = 1; index < lines.Points.Length; index++)
                            LineTo(lines.Points[index - 1], lines.Points[index]);
                    }
                    else if (segment is StiBezierSegmentGeom bezier)
                    {
                        LineTo(bezier.Pt1, bezier.Pt1);
                        g.CubicBezierTo(new global::Avalonia.Point(bezier.Pt2.X, bezier.Pt2.Y),
                            new global::Avalonia.Point(bezier.Pt3.X, bezier.Pt3.Y), new global::Avalonia.Point(bezier.Pt4.X, bezier.Pt4.Y));
                        last = new global::Avalonia.Point(bezier.Pt4.X, bezier.Pt4.Y);
                    }
                    else if (segment is StiCloseFigureSegmentGeom && last != null)
                    {
                        g.EndFigure(true);
                        last = null;
                    }
                }
                if (last != null) g.EndFigure(false);
            }
            return geometry;
        }

        private static RectangleF GetRect(object rect)
        {
            if (rect is RectangleF) return (RectangleF)rect;
            if (rect is System.Drawing.Rectangle) return (System.Drawing.Rectangle)rect;
            if (rect is RectangleD) return ((RectangleD)rect).ToRectangleF();
            return RectangleF.Empty;
        }

        private static IBrush GetBrush(object brush)
        {
            if (brush is System.Drawing.Color color)
                return color.A == 0 ? null : color.ToBrush();

            if (brush is StiBrush stiBrush)
                return stiBrush.ToBrush(true);

            return null;
        }
        #endregion

        public StiAvaloniaContextPainter(Canvas canvas)
        {
            this.canvas = canvas;
        }
    }
}
