#region Using directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Writes the content stream of a page of a PDF file: rectangles, lines, texts laid out in
    /// their rectangles and images. Coordinates are hundredths of an inch from the top left corner
    /// of the area inside the margins of the page.
    /// </summary>
    internal sealed class StiPdfPageWriter : IStiExportPageWriter
    {
        #region Fields
        private readonly StringBuilder sb = new StringBuilder();
        private readonly StiPdfResources resources;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the operators of the content stream.
        /// </summary>
        public string Content => sb + "Q\n";
        #endregion

        #region Methods
        private static string F(double value)
        {
            return StiPdfWriter.F(value);
        }

        private static string Rgb(Color color)
        {
            return $"{F(color.R / 255d)} {F(color.G / 255d)} {F(color.B / 255d)}";
        }

        private void SetAlpha(Color color)
        {
            var state = resources.GetAlphaState(color);
            if (state != null) sb.Append($"/{state} gs\n");
        }

        /// <summary>
        /// Fills the rectangle with the color (nothing for a transparent color).
        /// </summary>
        public void FillRect(RectangleF rect, Color color)
        {
            if (color.A == 0 || rect.Width <= 0 || rect.Height <= 0) return;

            sb.Append("q\n");
            SetAlpha(color);
            sb.Append($"{Rgb(color)} rg {F(rect.X)} {F(rect.Y)} {F(rect.Width)} {F(rect.Height)} re f\nQ\n");
        }

        /// <summary>
        /// Draws a line of the color, width (hundredths of an inch) and style; a double line is
        /// two thin lines.
        /// </summary>
        public void StrokeLine(double x1, double y1, double x2, double y2, Color color, double width, StiPenStyle style)
        {
            if (style == StiPenStyle.None || color.A == 0) return;

            if (style == StiPenStyle.Double)
            {
                var dx = y1 == y2 ? 0 : width;
                var dy = y1 == y2 ? width : 0;
                StrokeLine(x1 - dx, y1 - dy, x2 - dx, y2 - dy, color, width, StiPenStyle.Solid);
                StrokeLine(x1 + dx, y1 + dy, x2 + dx, y2 + dy, color, width, StiPenStyle.Solid);
                return;
            }

            sb.Append("q\n");
            SetAlpha(color);
            sb.Append($"{Rgb(color)} RG {F(Math.Max(0.1, width))} w {GetDash(style, width)} d {F(x1)} {F(y1)} m {F(x2)} {F(y2)} l S\nQ\n");
        }

        private static string GetDash(StiPenStyle style, double width)
        {
            var size = Math.Max(1, width);
            switch (style)
            {
                case StiPenStyle.Dash: return $"[{F(size * 3)} {F(size)}] 0";
                case StiPenStyle.Dot: return $"[{F(size)} {F(size)}] 0";
                case StiPenStyle.DashDot: return $"[{F(size * 3)} {F(size)} {F(size)} {F(size)}] 0";
                case StiPenStyle.DashDotDot: return $"[{F(size * 3)} {F(size)} {F(size)} {F(size)} {F(size)} {F(size)}] 0";
                default: return "[] 0";
            }
        }

        /// <summary>
        /// Draws the sides of the border around the rectangle.
        /// </summary>
        public void DrawBorder(StiBorder border, RectangleF rect)
        {
            DrawBorder(border, rect, StiBorderSides.All);
        }

        public void DrawBorder(StiBorder border, RectangleF rect, StiBorderSides shown)
        {
            if (border == null) return;

            if (border is StiAdvancedBorder advanced)
            {
                if ((shown & StiBorderSides.Top) > 0) StrokeLine(rect.Left, rect.Top, rect.Right, rect.Top, advanced.TopSide.Color, advanced.TopSide.Size, advanced.TopSide.Style);
                if ((shown & StiBorderSides.Bottom) > 0) StrokeLine(rect.Left, rect.Bottom, rect.Right, rect.Bottom, advanced.BottomSide.Color, advanced.BottomSide.Size, advanced.BottomSide.Style);
                if ((shown & StiBorderSides.Left) > 0) StrokeLine(rect.Left, rect.Top, rect.Left, rect.Bottom, advanced.LeftSide.Color, advanced.LeftSide.Size, advanced.LeftSide.Style);
                if ((shown & StiBorderSides.Right) > 0) StrokeLine(rect.Right, rect.Top, rect.Right, rect.Bottom, advanced.RightSide.Color, advanced.RightSide.Size, advanced.RightSide.Style);
                return;
            }

            var sides = border.Side & shown;
            if ((sides & StiBorderSides.Top) > 0) StrokeLine(rect.Left, rect.Top, rect.Right, rect.Top, border.Color, border.Size, border.Style);
            if ((sides & StiBorderSides.Bottom) > 0) StrokeLine(rect.Left, rect.Bottom, rect.Right, rect.Bottom, border.Color, border.Size, border.Style);
            if ((sides & StiBorderSides.Left) > 0) StrokeLine(rect.Left, rect.Top, rect.Left, rect.Bottom, border.Color, border.Size, border.Style);
            if ((sides & StiBorderSides.Right) > 0) StrokeLine(rect.Right, rect.Top, rect.Right, rect.Bottom, border.Color, border.Size, border.Style);
        }

        /// <summary>
        /// Draws the image stretched over the rectangle.
        /// </summary>
        public void DrawImage(Image image, RectangleF rect)
        {
            if (image == null || rect.Width <= 0 || rect.Height <= 0) return;

            var bitmap = image as Bitmap ?? new Bitmap(image);
            try
            {
                var name = resources.AddImage(bitmap);
                sb.Append($"q {F(rect.Width)} 0 0 {F(-rect.Height)} {F(rect.X)} {F(rect.Bottom)} cm /{name} Do Q\n");
            }
            finally
            {
                if (bitmap != image) bitmap.Dispose();
            }
        }

        /// <summary>
        /// Draws the text in the rectangle: broken into the lines that the width holds (at word
        /// boundaries with word wrap), aligned and turned by the angle (degrees, counterclockwise)
        /// around the middle of the rectangle, clipped to it.
        /// </summary>
        public void DrawText(string text, Font font, Color color, RectangleF rect, StringAlignment horAlignment, StringAlignment vertAlignment,
            bool wordWrap, float angle)
        {
            if (string.IsNullOrEmpty(text) || font == null || color.A == 0) return;

            var pdfFont = resources.GetFont(font);
            var size = font.SizeInPoints * 100 / 72;
            var family = font.FontFamily;
            var lineHeight = size * family.GetLineSpacing(font.Style) / family.GetEmHeight(font.Style);
            var ascent = size * family.GetCellAscent(font.Style) / family.GetEmHeight(font.Style);

            sb.Append("q\n");
            sb.Append($"{F(rect.X)} {F(rect.Y)} {F(rect.Width)} {F(rect.Height)} re W n\n");
            SetAlpha(color);

            var box = rect;
            angle %= 360;
            if (angle != 0)
            {
                var radians = angle * Math.PI / 180;
                var cos = Math.Cos(radians);
                var sin = Math.Sin(radians);
                sb.Append($"1 0 0 1 {F(rect.X + rect.Width / 2)} {F(rect.Y + rect.Height / 2)} cm {F(cos)} {F(-sin)} {F(sin)} {F(cos)} 0 0 cm\n");
                box = Math.Abs(sin) > Math.Abs(cos)
                    ? new RectangleF(-rect.Height / 2, -rect.Width / 2, rect.Height, rect.Width)
                    : new RectangleF(-rect.Width / 2, -rect.Height / 2, rect.Width, rect.Height);
            }

            var lines = GetLines(text, pdfFont, size, box.Width, wordWrap);
            var top = box.Top;
            if (vertAlignment == StringAlignment.Center) top += (box.Height - lines.Count * lineHeight) / 2;
            else if (vertAlignment == StringAlignment.Far) top += box.Height - lines.Count * lineHeight;

            var skew = pdfFont.EmulateItalic ? 0.2 : 0;
            var render = pdfFont.EmulateBold ? $"2 Tr {F(size * 0.03)} w {Rgb(color)} RG " : string.Empty;
            for (var index = 0; index < lines.Count; index++)
            {
                var line = lines[index];
                var width = resources.GetWidth(pdfFont, line) * size / 1000;
                var x = box.Left;
                if (horAlignment == StringAlignment.Center) x += (box.Width - width) / 2;
                else if (horAlignment == StringAlignment.Far) x += box.Width - width;

                var baseline = top + index * lineHeight + ascent;
                if (line.Length > 0)
                {
                    sb.Append($"BT /{pdfFont.Name} {F(size)} Tf {render}{Rgb(color)} rg 1 0 {F(skew)} -1 {F(x)} {F(baseline)} Tm ");
                    sb.Append(resources.Encode(pdfFont, line)).Append(" Tj ET\n");
                }

                var thickness = Math.Max(0.5, size * 0.05);
                if (font.Underline) sb.Append($"{Rgb(color)} RG {F(thickness)} w [] 0 d {F(x)} {F(baseline + size * 0.12)} m {F(x + width)} {F(baseline + size * 0.12)} l S\n");
                if (font.Strikeout) sb.Append($"{Rgb(color)} RG {F(thickness)} w [] 0 d {F(x)} {F(baseline - size * 0.28)} m {F(x + width)} {F(baseline - size * 0.28)} l S\n");
            }
            sb.Append("Q\n");
        }

        private List<string> GetLines(string text, StiPdfResources.FontResource font, float size, float width, bool wordWrap)
        {
            return StiExportHelper.GetLines(text, line => resources.GetWidth(font, line) * size / 1000, width, wordWrap);
        }
        #endregion

        #region IStiExportGeomWriter
        public void FillRectangle(RectangleF rect, Color color, object tag)
        {
            FillRect(rect, color);
        }

        public void DrawRectangle(RectangleF rect, Pen pen, object tag)
        {
            StrokeLine(rect.Left, rect.Top, rect.Right, rect.Top, pen.Color, pen.Width, StiPenStyle.Solid);
            StrokeLine(rect.Right, rect.Top, rect.Right, rect.Bottom, pen.Color, pen.Width, StiPenStyle.Solid);
            StrokeLine(rect.Right, rect.Bottom, rect.Left, rect.Bottom, pen.Color, pen.Width, StiPenStyle.Solid);
            StrokeLine(rect.Left, rect.Bottom, rect.Left, rect.Top, pen.Color, pen.Width, StiPenStyle.Solid);
        }

        public void DrawLine(PointF pt1, PointF pt2, Pen pen)
        {
            StrokeLine(pt1.X, pt1.Y, pt2.X, pt2.Y, pen.Color, pen.Width, StiPenStyle.Solid);
        }

        public void DrawString(string text, Font font, StiBrush brush, RectangleF rect, StringFormat sf, bool allowHtmlTags)
        {
            if (allowHtmlTags) text = StiTextRenderer.GetPlainTextFromHtmlTags(text);
            DrawText(text, font, StiBrush.ToColor(brush), rect, sf.Alignment, sf.LineAlignment, (sf.FormatFlags & StringFormatFlags.NoWrap) == 0, 0);
        }
        #endregion

        /// <summary>
        /// Begins a page of the size (hundredths of an inch) whose area inside the margins starts at
        /// the left and top margins; the content is drawn in hundredths of an inch from the top
        /// left corner of that area.
        /// </summary>
        public StiPdfPageWriter(StiPdfResources resources, double pageHeight, double marginLeft, double marginTop)
        {
            this.resources = resources;
            sb.Append($"q 0.72 0 0 -0.72 {F(marginLeft * 0.72)} {F((pageHeight - marginTop) * 0.72)} cm\n");
        }
    }
}
