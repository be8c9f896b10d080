using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Draws the geoms of a StiContext (charts, gauges, sparklines, dashboard visuals) onto a
    /// System.Drawing.Graphics, and measures text with it.
    /// </summary>
    public class StiGdiContextPainter : StiContextPainter
    {
        #region Fields
        private Graphics g;
        private Stack<SmoothingMode> smoothingModes = new Stack<SmoothingMode>();
        private Stack<Region> clips = new Stack<Region>();
        #endregion

        #region Properties
        /// <summary>
        /// Gets the Graphics that the painter draws on.
        /// </summary>
        public Graphics Graphics => g;
        #endregion

        #region Methods.StiContextPainter
        public override StiStringFormatGeom GetDefaultStringFormat()
        {
            using (var sf = new StringFormat())
                return new StiStringFormatGeom(sf);
        }

        public override StiStringFormatGeom GetGenericStringFormat()
        {
            using (var sf = StringFormat.GenericDefault)
                return new StiStringFormatGeom(sf) { IsGeneric = true };
        }

        public override StiContext CreateShadowGraphics(bool isPrinting, float zoom)
        {
            return new StiContext(new StiGdiContextPainter(g), true, false, isPrinting, zoom);
        }

        public override RectangleF GetPathBounds(List<StiSegmentGeom> geoms)
        {
            using (var path = GetPath(geoms))
                return path.GetBounds();
        }

        public override SizeF MeasureString(string text, StiFontGeom font)
        {
            // A Graphics is not safe across threads (the cards measure their cells in parallel).
            lock (g)
            using (var gdiFont = GetFont(font))
                return g.MeasureString(text ?? string.Empty, gdiFont);
        }

        public override SizeF MeasureString(string text, StiFontGeom font, int width, StiStringFormatGeom sf)
        {
            lock (g)
            using (var gdiFont = GetFont(font))
            using (var gdiSf = GetStringFormat(sf))
                return g.MeasureString(text ?? string.Empty, gdiFont, width, gdiSf);
        }

        public override RectangleF MeasureRotatedString(string text, StiFontGeom font, RectangleF rect, StiStringFormatGeom sf, float angle)
        {
            return MeasureRotatedString(text, font, rect, sf, StiRotationMode.CenterCenter, angle);
        }

        public override RectangleF MeasureRotatedString(string text, StiFontGeom font, RectangleF rect, StiStringFormatGeom sf, StiRotationMode mode, float angle)
        {
            lock (g)
            using (var gdiFont = GetFont(font))
            using (var gdiSf = GetStringFormat(sf))
                return StiRotatedTextDrawing.MeasureString(g, text, gdiFont, rect, gdiSf, mode, angle);
        }

        public override RectangleF MeasureRotatedString(string text, StiFontGeom font, PointF point, StiStringFormatGeom sf, StiRotationMode mode, float angle, int maximalWidth)
        {
            lock (g)
            using (var gdiFont = GetFont(font))
            using (var gdiSf = GetStringFormat(sf))
                return StiRotatedTextDrawing.MeasureString(g, text, gdiFont, point, gdiSf, mode, angle, maximalWidth);
        }

        public override RectangleF MeasureRotatedString(string text, StiFontGeom font, PointF point, StiStringFormatGeom sf, StiRotationMode mode, float angle)
        {
            return MeasureRotatedString(text, font, point, sf, mode, angle, 0);
        }

        /// <summary>
        /// Draws the geoms in list order; a push geom holds until its pop. Geoms that carry no
        /// drawing of their own are skipped. The geoms stand where they were laid out (in the rect).
        /// </summary>
        public override void Render(RectangleF rect, List<StiGeom> geoms)
        {
            var state = g.Save();
            try
            {
                foreach (var geom in geoms)
                {
                    switch (geom.Type)
                    {
                        case StiGeomType.Border:
                            DrawBorderGeom((StiBorderGeom)geom);
                            break;

                        case StiGeomType.Path:
                            DrawPathGeom((StiPathGeom)geom);
                            break;

                        case StiGeomType.Text:
                            DrawTextGeom((StiTextGeom)geom);
                            break;

                        case StiGeomType.CachedShadow:
                            var shadow = (StiCachedShadowGeom)geom;
                            StiShadow.DrawCachedShadow(g, shadow.Rect, shadow.Sides, shadow.IsPrinting);
                            break;

                        case StiGeomType.PushSmothingModeToAntiAlias:
                            smoothingModes.Push(g.SmoothingMode);
                            g.SmoothingMode = SmoothingMode.AntiAlias;
                            break;

                        case StiGeomType.PopSmothingMode:
                            if (smoothingModes.Count > 0)
                                g.SmoothingMode = smoothingModes.Pop();
                            break;

                        case StiGeomType.Ellipse:
                            DrawEllipseGeom((StiEllipseGeom)geom);
                            break;

                        case StiGeomType.PushClip:
                            clips.Push(g.Clip);
                            g.SetClip(((StiPushClipGeom)geom).ClipRectangle, CombineMode.Intersect);
                            break;

                        case StiGeomType.PopClip:
                            if (clips.Count > 0)
                                g.Clip = clips.Pop();
                            break;

                        case StiGeomType.Image:
                            var imageGeom = (StiImageGeom)geom;
                            using (var image = StiImageConverter.TryBytesToImage(imageGeom.Image))
                            {
                                if (image != null)
                                    g.DrawImage(image, imageGeom.Rect);
                            }
                            break;
                    }
                }
            }
            finally
            {
                smoothingModes.Clear();
                clips.Clear();
                g.Restore(state);
            }
        }
        #endregion

        #region Methods.Geoms
        private void DrawBorderGeom(StiBorderGeom geom)
        {
            var rect = GetRect(geom.Rect);
            if (rect.Width <= 0 || rect.Height <= 0)
                return;

            using (var brush = GetBrush(geom.Background, rect))
            {
                if (brush != null)
                    g.FillRectangle(brush, rect);
            }

            using (var pen = GetPen(geom.BorderPen, rect))
            {
                if (pen != null)
                    g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height);
            }
        }

        private void DrawEllipseGeom(StiEllipseGeom geom)
        {
            var rect = GetRect(geom.Rect);
            if (rect.Width <= 0 || rect.Height <= 0)
                return;

            using (var brush = GetBrush(geom.Background, rect))
            {
                if (brush != null)
                    g.FillEllipse(brush, rect);
            }

            using (var pen = GetPen(geom.BorderPen, rect))
            {
                if (pen != null)
                    g.DrawEllipse(pen, rect);
            }
        }

        private void DrawPathGeom(StiPathGeom geom)
        {
            if (geom.Geoms == null || geom.Geoms.Count == 0)
                return;

            using (var path = GetPath(geom.Geoms))
            {
                var bounds = geom.Rect != null ? GetRect(geom.Rect) : path.GetBounds();

                using (var brush = GetBrush(geom.Background, bounds))
                {
                    if (brush != null)
                        g.FillPath(brush, path);
                }

                using (var pen = GetPen(geom.Pen, bounds))
                {
                    if (pen != null)
                        g.DrawPath(pen, path);
                }
            }
        }

        private void DrawTextGeom(StiTextGeom geom)
        {
            if (string.IsNullOrEmpty(geom.Text))
                return;

            using (var font = GetFont(geom.Font))
            using (var sf = GetStringFormat(geom.StringFormat))
            {
                if (geom.Location is PointF)
                {
                    var point = (PointF)geom.Location;
                    using (var brush = GetBrush(geom.Brush, new RectangleF(point, SizeF.Empty)))
                    {
                        if (brush != null)
                            StiRotatedTextDrawing.DrawString(g, geom.Text, font, brush, point, sf,
                                geom.RotationMode.GetValueOrDefault(), geom.Angle, true, geom.MaximalWidth.GetValueOrDefault());
                    }
                    return;
                }

                var rect = GetRect(geom.Location);
                using (var brush = GetBrush(geom.Brush, rect))
                {
                    if (brush == null)
                        return;

                    if (geom.RotationMode != null)
                        StiRotatedTextDrawing.DrawString(g, geom.Text, font, brush, rect, sf, geom.RotationMode.Value, geom.Angle, true);
                    else if (geom.Angle == 0)
                        g.DrawString(geom.Text, font, brush, rect, sf);
                    else
                        StiRotatedTextDrawing.DrawString(g, geom.Text, font, brush, rect, sf, geom.Angle, true);
                }
            }
        }
        #endregion

        #region Methods.Helpers
        private GraphicsPath GetPath(List<StiSegmentGeom> geoms)
        {
            var path = new GraphicsPath();
            foreach (var segment in geoms)
            {
                if (segment is StiLineSegmentGeom)
                {
                    var line = (StiLineSegmentGeom)segment;
                    path.AddLine(line.X1, line.Y1, line.X2, line.Y2);
                }
                else if (segment is StiBezierSegmentGeom)
                {
                    var bezier = (StiBezierSegmentGeom)segment;
                    path.AddBezier(bezier.Pt1, bezier.Pt2, bezier.Pt3, bezier.Pt4);
                }
            }
            return path;
        }

        private static RectangleF GetRect(object rect)
        {
            if (rect is RectangleF) return (RectangleF)rect;
            if (rect is Rectangle) return (Rectangle)rect;
            if (rect is RectangleD) return ((RectangleD)rect).ToRectangleF();
            return RectangleF.Empty;
        }

        /// <summary>
        /// Returns the GDI+ brush of a geom brush (a color, a report brush or a GDI+ brush), or null
        /// when there is nothing to fill with.
        /// </summary>
        private static Brush GetBrush(object brush, RectangleF rect)
        {
            if (brush == null) return null;

            if (brush is Color)
            {
                var color = (Color)brush;
                return color.A == 0 ? null : new SolidBrush(color);
            }

            if (brush is StiBrush)
            {
                var stiBrush = (StiBrush)brush;
                return StiBrush.IsTransparent(stiBrush) ? null : StiBrush.GetBrush(stiBrush, rect);
            }

            if (brush is Brush)
                return (Brush)((Brush)brush).Clone();

            return null;
        }

        private static Pen GetPen(StiPenGeom penGeom, RectangleF rect)
        {
            if (penGeom == null || penGeom.PenStyle == StiPenStyle.None)
                return null;

            using (var brush = GetBrush(penGeom.Brush, rect))
            {
                if (brush == null)
                    return null;

                var pen = new Pen(brush, penGeom.Thickness);
                pen.DashStyle = StiPenUtils.GetPenStyle(penGeom.PenStyle);
                return pen;
            }
        }

        private static Font GetFont(StiFontGeom font)
        {
            return new Font(font.FontName, font.FontSize, font.FontStyle, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
        }

        private static StringFormat GetStringFormat(StiStringFormatGeom sf)
        {
            var format = sf != null && sf.IsGeneric ? (StringFormat)StringFormat.GenericDefault.Clone() : new StringFormat();
            if (sf != null)
            {
                format.Alignment = sf.Alignment;
                format.FormatFlags = sf.FormatFlags;
                format.HotkeyPrefix = sf.HotkeyPrefix;
                format.LineAlignment = sf.LineAlignment;
                format.Trimming = sf.Trimming;
            }
            return format;
        }
        #endregion

        public StiGdiContextPainter(Graphics g)
        {
            this.g = g;
        }
    }
}
