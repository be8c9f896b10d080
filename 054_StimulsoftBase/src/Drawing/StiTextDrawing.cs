using System;
using System.Drawing;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Draws and measures text in rectangles of double coordinates, optionally rotated.
    /// </summary>
    public static class StiTextDrawing
    {
        #region Methods.Draw
        public static void DrawString(Graphics g, string text, Font font, Color color, RectangleD rect, StringFormat sf)
        {
            if (color.A == 0)
                return;

            using (var brush = new SolidBrush(color))
                DrawString(g, text, font, brush, rect, sf);
        }

        /// <summary>
        /// Draws the text in the rectangle; a non-zero angle (degrees, counterclockwise) turns the text
        /// around the center of the rectangle, laid out in the rectangle turned the same way.
        /// </summary>
        /// <summary>
        /// Draws the text wrapped by words to the width of the rectangle, its lines lineSpacing times the font's line
        /// height apart (1: as the font sets them), each line aligned as the format says.
        /// </summary>
        public static void DrawStringWidth(Graphics g, string text, Font font, Brush brush, RectangleD rect, StringFormat sf, double lineSpacing)
        {
            if (string.IsNullOrEmpty(text))
                return;

            if (lineSpacing == 1)
            {
                DrawString(g, text, font, brush, rect, sf);
                return;
            }

            var lines = new System.Collections.Generic.List<string>();
            foreach (var paragraph in text.Replace("\r\n", "\n").Split('\n'))
            {
                var line = string.Empty;
                foreach (var word in paragraph.Split(' '))
                {
                    var next = line.Length == 0 ? word : line + " " + word;
                    if (line.Length > 0 && g.MeasureString(next, font).Width > rect.Width)
                    {
                        lines.Add(line);
                        line = word;
                    }
                    else
                        line = next;
                }
                lines.Add(line);
            }

            var lineHeight = font.GetHeight(g) * lineSpacing;
            var height = lineHeight * lines.Count;
            var top = sf.LineAlignment == StringAlignment.Center ? rect.Top + (rect.Height - height) / 2 :
                sf.LineAlignment == StringAlignment.Far ? rect.Bottom - height : rect.Top;

            using (var lineFormat = new StringFormat(sf) { LineAlignment = StringAlignment.Near })
            {
                lineFormat.FormatFlags |= StringFormatFlags.NoWrap;
                for (var index = 0; index < lines.Count; index++)
                    g.DrawString(lines[index], font, brush, new RectangleF((float)rect.Left, (float)(top + lineHeight * index), (float)rect.Width, (float)lineHeight), lineFormat);
            }
        }

        public static void DrawString(Graphics g, string text, Font font, Brush brush, RectangleD rect, StringFormat sf, float angle = 0)
        {
            if (string.IsNullOrEmpty(text))
                return;

            if (angle == 0)
            {
                g.DrawString(text, font, brush, rect.ToRectangleF(), sf);
                return;
            }

            var state = g.Save();
            try
            {
                var centerX = (float)(rect.X + rect.Width / 2);
                var centerY = (float)(rect.Y + rect.Height / 2);

                g.TranslateTransform(centerX, centerY);
                g.RotateTransform(-angle);

                // At 90 and 270 degrees the text runs along the height of the rectangle.
                var sin = Math.Abs(Math.Sin(angle * Math.PI / 180));
                var width = (float)(rect.Width * (1 - sin) + rect.Height * sin);
                var height = (float)(rect.Height * (1 - sin) + rect.Width * sin);

                g.DrawString(text, font, brush, new RectangleF(-width / 2, -height / 2, width, height), sf);
            }
            finally
            {
                g.Restore(state);
            }
        }

        /// <summary>
        /// Draws the text unturned at the scale.
        /// </summary>
        public static void DrawString(Graphics g, string text, Font font, Brush brush, RectangleD rect, StiTextOptions textOptions,
            StiTextHorAlignment horAlignment, StiVertAlignment vertAlignment, bool antialiasing, double scale)
        {
            DrawString(g, text, font, brush, rect, textOptions, horAlignment, vertAlignment, antialiasing, 0f, scale);
        }

        /// <summary>
        /// Draws the text in the rectangle with the options (word wrap, right to left, trimming, hotkey prefix), the
        /// alignments and the angle given, its font scaled by the scale, antialiased when asked.
        /// </summary>
        public static void DrawString(Graphics g, string text, Font font, Brush brush, RectangleD rect, StiTextOptions textOptions,
            StiTextHorAlignment horAlignment, StiVertAlignment vertAlignment, bool antialiasing, float angle, double scale)
        {
            using (var sf = new StringFormat())
            {
                sf.Alignment = horAlignment == StiTextHorAlignment.Center ? StringAlignment.Center
                    : horAlignment == StiTextHorAlignment.Right ? StringAlignment.Far : StringAlignment.Near;
                sf.LineAlignment = vertAlignment == StiVertAlignment.Center ? StringAlignment.Center
                    : vertAlignment == StiVertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Near;

                if (textOptions != null)
                {
                    if (!textOptions.WordWrap) sf.FormatFlags |= StringFormatFlags.NoWrap;
                    if (textOptions.RightToLeft) sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                    if (textOptions.LineLimit) sf.FormatFlags |= StringFormatFlags.LineLimit;
                    sf.Trimming = textOptions.Trimming;
                    sf.HotkeyPrefix = textOptions.HotkeyPrefix;
                }

                var hint = g.TextRenderingHint;
                if (antialiasing) g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                try
                {
                    if (scale == 1d)
                    {
                        DrawString(g, text, font, brush, rect, sf, angle);
                    }
                    else
                    {
                        using (var scaledFont = new Font(font.FontFamily, (float)(font.Size * scale), font.Style, font.Unit, font.GdiCharSet))
                            DrawString(g, text, scaledFont, brush, rect, sf, angle);
                    }
                }
                finally
                {
                    g.TextRenderingHint = hint;
                }
            }
        }
        #endregion

        #region Methods.Measure
        public static SizeF MeasureString(Graphics g, string text, Font font)
        {
            return g.MeasureString(text ?? string.Empty, font);
        }

        /// <summary>
        /// Returns the size of the text laid out in the width with the text options (word wrap,
        /// direction, trimming, line limit, angle).
        /// </summary>
        public static SizeD MeasureString(Graphics g, string text, Font font, double width, StiTextOptions textOptions, 
            StiTextHorAlignment horAlignment, StiVertAlignment vertAlignment, bool antialiasing)
        {
            using (var sf = GetStringFormat(textOptions, horAlignment, vertAlignment))
            {
                var wrapWidth = textOptions != null && textOptions.WordWrap ? (int)Math.Max(1, width) : int.MaxValue;
                var size = g.MeasureString(text ?? string.Empty, font, wrapWidth, sf);

                var angle = textOptions?.Angle ?? 0;
                if (angle == 0)
                    return new SizeD(size.Width, size.Height);

                var radians = angle * Math.PI / 180;
                var cos = Math.Abs(Math.Cos(radians));
                var sin = Math.Abs(Math.Sin(radians));

                return new SizeD(size.Width * cos + size.Height * sin, size.Width * sin + size.Height * cos);
            }
        }
        #endregion

        #region Methods.Helpers
        public static StringFormat GetStringFormat(StiTextOptions textOptions, StiTextHorAlignment horAlignment, StiVertAlignment vertAlignment)
        {
            var sf = new StringFormat();

            switch (horAlignment)
            {
                case StiTextHorAlignment.Center:
                    sf.Alignment = StringAlignment.Center;
                    break;

                case StiTextHorAlignment.Right:
                    sf.Alignment = StringAlignment.Far;
                    break;

                default:
                    sf.Alignment = StringAlignment.Near;
                    break;
            }

            switch (vertAlignment)
            {
                case StiVertAlignment.Center:
                    sf.LineAlignment = StringAlignment.Center;
                    break;

                case StiVertAlignment.Bottom:
                    sf.LineAlignment = StringAlignment.Far;
                    break;

                default:
                    sf.LineAlignment = StringAlignment.Near;
                    break;
            }

            if (textOptions != null)
            {
                if (!textOptions.WordWrap)
                    sf.FormatFlags |= StringFormatFlags.NoWrap;

                if (textOptions.LineLimit)
                    sf.FormatFlags |= StringFormatFlags.LineLimit;

                if (textOptions.RightToLeft)
                    sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;

                sf.Trimming = textOptions.Trimming;
                sf.HotkeyPrefix = textOptions.HotkeyPrefix;
            }

            return sf;
        }
        #endregion
    }
}
