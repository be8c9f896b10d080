/*
 * Draws single-style text shrunk to fit a rectangle in WPF. The text is measured at its own font
 * size, and a shrink ratio is taken from the smaller of the width and height ratios. When the text
 * doesn't fit, the box is cut to the scaled text size and shifted by the alignment, then the text
 * is drawn with a font resized by the same ratio. The two Draw overloads share this logic and
 * differ only in where the brush comes from. MeasureFontSize returns the fitted size without
 * drawing.
 */
using System.Windows.Media;
using Size = System.Windows.Size;
using Stimulsoft.Base.Drawing;
using System.Drawing;
using System;
using System.Drawing.Text;
using NetSize = System.Drawing.Size;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Dashboard;
using Color = System.Drawing.Color;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Helpers
{
    internal static class StiWpfAutoSizeTextHelper
    {
        /// <summary>
        /// Text that fits is drawn at its own size in the full rect; otherwise it shrinks uniformly
        /// by one ratio.
        /// </summary>
        internal static void Draw(DrawingContext dc, RectangleD rect, string text, System.Drawing.Font font, Color foreColor,
            StiHorAlignment horAlign, StiVertAlignment vertAlign)
        {
            // Null or empty text draws nothing and is never measured.
            if (string.IsNullOrEmpty(text)) return;

            // The ratio divides rect by this unfitted size. For text 200×20 in a 100×40 rect,
            // ratioWidth is 0.5 and ratioHeight is 1, so ratio is 0.5.
            var textSize = Measure(dc, text, font);

            var horAlignment = ToAlignment(horAlign);
            var textOptions = StiWpfAutoSizeHtmlTextHelper.GetDefaultTextOptions();

            double ratioWidth = textSize.Width > rect.Width ? (rect.Width / textSize.Width) : 1;
            double ratioHeight = textSize.Height > rect.Height ? (rect.Height / textSize.Height) : 1;
            double ratio = Math.Min(Math.Abs(ratioWidth), Math.Abs(ratioHeight));

            double x = rect.X;
            double y = rect.Y;
            double width = rect.Width;
            double height = rect.Height;

            // When the text fits, ratio is 1 and rect is kept whole, leaving placement to
            // DrawText's own alignment.
            if (ratio < 1)
            {
                switch (horAlignment)
                {
                    // Left and Width keep x and only narrow the box.
                    case StiTextHorAlignment.Left:
                    case StiTextHorAlignment.Width:
                        width = textSize.Width * ratio;
                        break;

                    // With text 80×40 in a 100×20 rect, ratio is 0.5 and the scaled width is 40.
                    // Center moves x by (100−40)/2 = 30.
                    case StiTextHorAlignment.Center:
                        x = x + (width - textSize.Width * ratio) / 2;
                        width = textSize.Width * ratio;
                        break;

                    // In the same example, Right moves x by 100−40 = 60, so the box ends at rect's
                    // right edge.
                    case StiTextHorAlignment.Right:
                        x = x + width - textSize.Width * ratio;
                        width = textSize.Width * ratio;
                        break;
                }

                // For text 200×20 in a 100×40 rect, ratio is 0.5 and the scaled height is 10.
                // Center moves y by 15 and Bottom by 30.
                switch (vertAlign)
                {
                    case StiVertAlignment.Top:
                        height = textSize.Height * ratio;
                        break;

                    case StiVertAlignment.Center:
                        y = y + (height - textSize.Height * ratio) / 2;
                        height = textSize.Height * ratio;
                        break;

                    case StiVertAlignment.Bottom:
                        y = y + height - textSize.Height * ratio;
                        height = textSize.Height * ratio;
                        break;
                }
            }

            rect = new RectangleD(x, y, width, height);

            // This overload always paints with a solid brush of the given color.
            var foreBrush = new StiSolidBrush(foreColor);

            // The font size is scaled by the same ratio as the box, and the text is then aligned
            // vertically inside the already positioned box using the requested alignment.
            using (var resizedFont = StiFontUtils.ChangeFontSize(font, font.Size * (float)ratio))
            StiTextHelper.DrawText(dc, text, rect.ToRect(), resizedFont, foreBrush.ToWpfBrush(),
                 new StringFormat(), horAlignment, vertAlign, 0);
        }

        /// <summary>
        /// Fits and places text exactly like the color overload but takes any report brush.
        /// </summary>
        internal static void Draw(DrawingContext dc, RectangleD rect, string text, System.Drawing.Font font, StiBrush brush,
            StiHorAlignment horAlign, StiVertAlignment vertAlign)
        {
            if (string.IsNullOrEmpty(text)) return;

            var textSize = Measure(dc, text, font);

            var horAlignment = ToAlignment(horAlign);
            var textOptions = StiWpfAutoSizeHtmlTextHelper.GetDefaultTextOptions();

            double ratioWidth = textSize.Width > rect.Width ? (rect.Width / textSize.Width) : 1;
            double ratioHeight = textSize.Height > rect.Height ? (rect.Height / textSize.Height) : 1;
            double ratio = Math.Min(Math.Abs(ratioWidth), Math.Abs(ratioHeight));

            double x = rect.X;
            double y = rect.Y;
            double width = rect.Width;
            double height = rect.Height;

            if (ratio < 1)
            {
                switch (horAlignment)
                {
                    case StiTextHorAlignment.Left:
                    case StiTextHorAlignment.Width:
                        width = textSize.Width * ratio;
                        break;

                    case StiTextHorAlignment.Center:
                        x = x + (width - textSize.Width * ratio) / 2;
                        width = textSize.Width * ratio;
                        break;

                    case StiTextHorAlignment.Right:
                        x = x + width - textSize.Width * ratio;
                        width = textSize.Width * ratio;
                        break;
                }

                switch (vertAlign)
                {
                    case StiVertAlignment.Top:
                        height = textSize.Height * ratio;
                        break;

                    case StiVertAlignment.Center:
                        y = y + (height - textSize.Height * ratio) / 2;
                        height = textSize.Height * ratio;
                        break;

                    case StiVertAlignment.Bottom:
                        y = y + height - textSize.Height * ratio;
                        height = textSize.Height * ratio;
                        break;
                }
            }

            rect = new RectangleD(x, y, width, height);

            // A null brush falls back to dim gray.
            var brush2 = brush ?? new StiSolidBrush(Color.DimGray);

            // The resized font is disposed after drawing; the font passed in is left for the
            // caller to manage.
            using (var resizedFont = StiFontUtils.ChangeFontSize(font, font.Size * (float)ratio))
                StiTextHelper.DrawText(dc, text, rect.ToRect(), resizedFont, brush2.ToWpfBrush(),
                     new StringFormat(), horAlignment, vertAlign, 0);
        }

        /// <summary>
        /// Only Left, Center and Right are mapped; any other value throws, and both Draw overloads
        /// let the exception escape before drawing anything.
        /// </summary>
        internal static StiTextHorAlignment ToAlignment(StiHorAlignment alignment)
        {
            switch (alignment)
            {
                case StiHorAlignment.Left: return StiTextHorAlignment.Left;
                case StiHorAlignment.Center: return StiTextHorAlignment.Center;
                case StiHorAlignment.Right: return StiTextHorAlignment.Right;
            }

            throw new Stimulsoft.Data.Exceptions.StiTypeNotRecognizedException(alignment);
        }

        /// <summary>
        /// Gives the size at the font's full size via the WPF text helper; both Draw overloads and
        /// MeasureFontSize scale against this size.
        /// </summary>
        internal static SizeD Measure(DrawingContext dc, string text, System.Drawing.Font font)
        {
            Stimulsoft.Report.Wpf.StiTextInfo info = new Stimulsoft.Report.Wpf.StiTextInfo
            {
                Font = font,
                Text = text
            };
            var textSize = StiTextHelper.MeasureText(info);
            return new SizeD(textSize.Width, textSize.Height);
        }

        /// <summary>
        /// Returns the font size times the fit ratio; for example, a 12-pt font whose text is twice
        /// too wide gives 6.
        /// </summary>
        internal static float MeasureFontSize(DrawingContext dc, string text, RectangleD rect, System.Drawing.Font font)
        {
            var textSize = Measure(dc, text, font);
            double ratioWidth = textSize.Width > rect.Width ? (rect.Width / textSize.Width) : 1;
            double ratioHeight = textSize.Height > rect.Height ? (rect.Height / textSize.Height) : 1;
            double ratio = Math.Min(Math.Abs(ratioWidth), Math.Abs(ratioHeight));

            if (ratio < 1)
            {
                rect = new RectangleD(rect.X + (rect.Width - textSize.Width * ratio) / 2, rect.Y + (rect.Height - textSize.Height * ratio) / 2, textSize.Width * ratio, textSize.Height * ratio);
            }

            return (float)(font.Size * ratio);
        }
    }
}
