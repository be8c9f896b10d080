/*
 * Draws an RTF string into a WPF DrawingContext. Draw renders the RTF into a list of geoms, merges
 * adjacent text geoms and measures each text's width. When zoom is not 1, it also scales the geoms
 * and the target rectangle, then paints inside a clip. Rectangles are painted first as
 * backgrounds, then text, lines and images in list order. Each text is stretched horizontally so
 * that its WPF width matches the width measured beforehand.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Render.Rtf;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using Point = System.Windows.Point;

namespace Stimulsoft.Report.Wpf.Helpers
{
    public static class StiRtfWpfHelper 
    {
        #region Methods
        public static void Draw(string rtf, RectangleF rect, DrawingContext dc, float zoom, bool wordwrap)
        {
            // Blank or whitespace-only RTF, or a null context, draws nothing.
            if (string.IsNullOrWhiteSpace(rtf) || dc == null) return;

            var geoms = StiRtfHelper.Render(rtf, rect, wordwrap);
            geoms = StiRtfBreaker.MergeContiguousTextGeoms(geoms);

            // Measure each text geom BEFORE zooming, so the intended widths
            // stay in device units and get scaled correctly by the scale-X
            // transform applied at draw time.
            var textWidths = GetTextWidths(geoms, zoom);

            if (zoom != 1)
            {
                // The zoom may return new geom objects, so the measured widths are carried over to
                // the zoomed texts by their position in the list.
                var unzoomed = new List<StiRtfGeom>(geoms);
                geoms = StiRtfHelper.Zoom(geoms, zoom);
                textWidths = RemapTextWidths(unzoomed, geoms, textWidths);
                // The rectangle is scaled like the geoms: (10, 20, 100, 50) at zoom 2 becomes (20,
                // 40, 200, 100), and the clip and translation then use these zoomed values.
                rect = new RectangleF(rect.X * zoom, rect.Y * zoom, rect.Width * zoom, rect.Height * zoom);
            }

            var page = new StiRtfGeomPage { Geoms = geoms };
            Draw(page, rect, wordwrap, dc, textWidths);
        }

        /// <summary>
        /// Pairs the geoms by index. If the counts differ, the old dictionary is returned
        /// unchanged, so lookups by zoomed geoms can miss and those texts fall back to unscaled
        /// drawing.
        /// </summary>
        private static Dictionary<StiRtfGeomText, float> RemapTextWidths(List<StiRtfGeom> source, List<StiRtfGeom> target, Dictionary<StiRtfGeomText, float> textWidths)
        {
            if (source.Count != target.Count) return textWidths;

            var result = new Dictionary<StiRtfGeomText, float>();
            for (var i = 0; i < source.Count; i++)
            {
                if (source[i] is StiRtfGeomText from && target[i] is StiRtfGeomText to && textWidths.TryGetValue(from, out var w))
                    result[to] = w;
            }

            return result;
        }

        /// <summary>
        /// Stored widths already include the zoom: a text measured at 40 with zoom 1.5 is stored as
        /// 60. Texts that are empty or have no font are skipped, just as DrawText skips them.
        /// </summary>
        private static Dictionary<StiRtfGeomText, float> GetTextWidths(List<StiRtfGeom> geoms, float zoom)
        {
            var textWidths = new Dictionary<StiRtfGeomText, float>();

            using (var g = StiRtfUtils.CreateMeasureGraphics())
            {
            foreach (var geom in geoms)
            {
                if (geom is not StiRtfGeomText text) continue;
                if (string.IsNullOrEmpty(text.TextString) || text.TextFont == null) continue;

                textWidths[text] = StiRtfBreaker.MeasureStringWithTrailingSpaces(g, text.TextString, text.TextFont).Width * zoom;
            }
            }

            return textWidths;
        }

        private static void Draw(StiRtfGeomPage page, RectangleF rectangle, bool wordwrap, DrawingContext dc, Dictionary<StiRtfGeomText, float> textWidths)
        {
            if (wordwrap)
            {
                page.Width = (int)rectangle.Width;
                page.Height = (int)rectangle.Height;
            }

            var wpfRect = new Rect(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);

            // The clip is pushed before the translation, so it uses outer coordinates, while the
            // geoms are drawn relative to the rectangle's origin.
            dc.PushClip(new RectangleGeometry(wpfRect));
            dc.PushTransform(new TranslateTransform(rectangle.X, rectangle.Y));

            // Rectangles are drawn in a separate first pass, so backgrounds sit under every text,
            // line and image whatever their order in the list.
            foreach (var geom in page.Geoms)
            {
                if (geom is StiRtfGeomRectangle rect) DrawRectangle(dc, rect);
            }

            foreach (var geom in page.Geoms)
            {
                // A missing width becomes 0, which makes DrawText draw the text without scaling.
                if (geom is StiRtfGeomText text) DrawText(dc, text, textWidths.TryGetValue(text, out var w) ? w : 0f);
                else if (geom is StiRtfGeomLine line) DrawLine(dc, line);
                else if (geom is StiRtfGeomImage image) DrawImage(dc, image);
            }

            // These two pops undo the translation and then the clip, matching the two pushes
            // above.
            dc.Pop();
            dc.Pop();
        }

        private static void DrawRectangle(DrawingContext dc, StiRtfGeomRectangle rect)
        {
            var brush = StiColorHelper.ToWpfSolidColorBrush(rect.Background);
            dc.DrawRectangle(brush, null, ToWpfRect(rect.Rectangle));
        }

        private static void DrawText(DrawingContext dc, StiRtfGeomText text, float textWidth)
        {
            if (string.IsNullOrEmpty(text.TextString) || text.TextFont == null) return;

            var typeface = StiTextHelper.GetTypeface(text.TextFont);
            var brush = StiColorHelper.ToWpfSolidColorBrush(text.Color);
            // The culture passed to FormattedText is the current one only when this print option
            // is set; otherwise it is the invariant culture.
            var culture = StiOptions.Print.FixNet46WpfCulture ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture;
            // Converts points to WPF units of 1/96 inch: 12 pt becomes 16.
            var fontSize = text.TextFont.SizeInPoints * 4 / 3;

            var formatted = new FormattedText(
                text.TextString,
                culture,
                FlowDirection.LeftToRight,
                typeface,
                fontSize,
                brush,
                StiScaleUI.Factor);

            var decorations = new TextDecorationCollection();

            if (text.TextFont.Underline) decorations.Add(TextDecorations.Underline);
            if (text.TextFont.Strikeout) decorations.Add(TextDecorations.Strikethrough);

            formatted.SetTextDecorations(decorations);

            // Trailing whitespace is included so the comparison matches the measurement, which
            // also counts trailing spaces.
            var wbFtWidth = formatted.WidthIncludingTrailingWhitespace;
            if (textWidth <= 0 || wbFtWidth <= 0)
            {
                dc.DrawText(formatted, new Point(text.Point.X, text.Point.Y));

                return;
            }

            dc.PushTransform(new TranslateTransform(text.Point.X, text.Point.Y));
            // The X scale maps the WPF width onto the measured width: with 60 measured and 50 laid
            // out, the factor is 1.2. Translating first makes the scale act about the text's own
            // origin.
            dc.PushTransform(new ScaleTransform(textWidth / wbFtWidth, 1));
            dc.DrawText(formatted, new Point());

            // Pops the scale and then the text translation, so later geoms are drawn with only the
            // outer transform.
            dc.Pop();
            dc.Pop();
        }

        private static void DrawLine(DrawingContext dc, StiRtfGeomLine line)
        {
            // A line without a pen is not drawn.
            if (line.Pen == null) return;

            var pen = StiPenHelper.PenToWpfPen(line.Pen);

            StiWpfDrawing.DrawLine(
                dc,
                pen,
                new Point(line.Point1.X, line.Point1.Y),
                new Point(line.Point2.X, line.Point2.Y));
        }

        private static void DrawImage(DrawingContext dc, StiRtfGeomImage image)
        {
            if (image.Image == null) return;

            // Any exception from converting or drawing the image is caught, and only that image is
            // left out, so the rest of the content still draws.
            try
            {
                var imageSource = StiWpfControlsImageHelper.GetImageSource(image.Image);

                if (imageSource == null) return;

                dc.DrawImage(imageSource, ToWpfRect(image.Rectangle));
            }
            catch
            {
            }
        }

        private static Rect ToWpfRect(RectangleF rect2)
        {
            // The source rectangle goes through RectangleD and its Normalize call before the
            // values are copied into a WPF Rect.
            var rect = RectangleD.CreateFromRectangle(rect2).Normalize();

            return new Rect(rect.X, rect.Y, rect.Width, rect.Height);
        }
        #endregion
    }
}
