/*
 * Draws a string inside a rectangle according to a text size mode, and measures text and fitted
 * font sizes. Draw measures the text at its natural size, then sets the wrap and ellipsis options
 * from the mode. In the Scale and ActualSizeWarp modes it works out a shrink factor and fits the
 * rectangle to the scaled text before drawing with a resized font. MeasureFontSize uses the same
 * shrink rule but only returns the resulting font size.
 */
using System;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Base;
using Stimulsoft.Data.Exceptions;
using System.Drawing;
using System.Drawing.Text;
using Color = System.Drawing.Color;
using StringTrimming = System.Drawing.StringTrimming;

namespace Stimulsoft.Dashboard.Helpers
{
    public static class StiAutoSizeTextHelper
    {
        #region Methods
        /// <summary>
        /// Wraps the color in a solid brush and defers to the brush overload.
        /// </summary>
        public static void Draw(Graphics g, RectangleD rect, string text, Font font, Color color, StiHorAlignment horAlign, StiVertAlignment vertAlign, StiTextSizeMode mode)
        {
            Draw(g, rect, text, font, new StiSolidBrush(color), horAlign, vertAlign, mode);
        }

        public static void Draw(Graphics g, RectangleD rect, string text, Font font, StiBrush brush, StiHorAlignment horAlign, StiVertAlignment vertAlign, StiTextSizeMode mode)
        {
            // Null or empty text draws nothing and never reaches the measuring step.
            if (string.IsNullOrEmpty(text)) return;

            // Unconstrained size of the text, used below to decide how much to shrink it.
            var size = Measure(g, text, font);

            var alignment = ToAlignment(horAlign);
            var defaultTextOptions = StiAutoSizeHtmlTextHelper.GetDefaultTextOptions(null);

            // Stays 1 in every mode except Scale and ActualSizeWarp, so the font size and draw
            // scale are unchanged there.
            double scale = 1;

            defaultTextOptions.WordWrap = mode == StiTextSizeMode.Wrap || mode == StiTextSizeMode.ActualSizeWarp;
            defaultTextOptions.Trimming = mode == StiTextSizeMode.EllipsisText ? StringTrimming.EllipsisCharacter : StringTrimming.None;

            if (mode == StiTextSizeMode.Scale || mode == StiTextSizeMode.ActualSizeWarp)
            {
                // Each ratio is capped at 1, so text is only ever shrunk and never enlarged. For
                // example, text 200x20 in a 100x40 rectangle gives 0.5 and 1, so scale is 0.5.
                double scalex = size.Width > rect.Width ? rect.Width / size.Width : 1;
                double scaley = size.Height > rect.Height ? rect.Height / size.Height : 1;

                scale = Math.Min(Math.Abs(scalex), Math.Abs(scaley));

                double x = rect.X;
                double y = rect.Y;

                double width = rect.Width;
                double height = rect.Height;

                // The rectangle is narrowed to the scaled text size and shifted to keep the chosen
                // alignment. In the example above, Center gives x + 0 and width 100, and vertical
                // Center gives y + (40 - 10) / 2 = 15 and height 10.
                if (scale < 1)
                {
                    switch (alignment)
                    {
                        case StiTextHorAlignment.Left:
                        case StiTextHorAlignment.Width:
                            width = size.Width * scale;
                            break;

                        case StiTextHorAlignment.Center:
                            x += ((width - size.Width * scale) / 2);
                            width = size.Width * scale;
                            break;

                        case StiTextHorAlignment.Right:
                            // Right alignment pushes the text against the right edge by the space
                            // left over.
                            x += (width - size.Width * scale);
                            width = size.Width * scale;
                            break;
                    }

                    // A vertical alignment not listed here leaves y and height at the full
                    // rectangle.
                    switch (vertAlign)
                    {
                        case StiVertAlignment.Top:
                            height = size.Height * scale;
                            break;

                        case StiVertAlignment.Center:
                            y += ((height - size.Height * scale) / 2);
                            height = size.Height * scale;
                            break;

                        case StiVertAlignment.Bottom:
                            y += (height - size.Height * scale);
                            height = size.Height * scale;
                            break;
                    }
                }

                rect = new RectangleD(x, y, width, height);
            }

            // A null brush falls back to dim gray.
            var brushQ = brush ?? new StiSolidBrush(Color.DimGray);

            using (var textBrush = StiBrush.GetBrush(brushQ, rect))
            {
                using (Font scaledFont = StiFontUtils.ChangeFontSize(font, (float)(font.Size * scale)))
                {
                    // The caller's text rendering hint is saved so it can be put back once
                    // anti-aliased drawing is finished.
                    var savedHint = g.TextRenderingHint;
                    g.TextRenderingHint = TextRenderingHint.AntiAlias;

                    StiTextDrawing.DrawString(g, text, scaledFont, textBrush, rect, defaultTextOptions,
                        alignment, vertAlign, true, (float)scale);

                    g.TextRenderingHint = savedHint;
                }
            }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Converts a dashboard horizontal alignment to a text alignment. Only Left, Center and
        /// Right are mapped; any other value throws StiTypeNotRecognizedException.
        /// </summary>
        internal static StiTextHorAlignment ToAlignment(StiHorAlignment alignment)
        {
            switch (alignment)
            {
                case StiHorAlignment.Left:
                    return StiTextHorAlignment.Left;

                case StiHorAlignment.Center:
                    return StiTextHorAlignment.Center;

                case StiHorAlignment.Right:
                    return StiTextHorAlignment.Right;

                default:
                    throw new StiTypeNotRecognizedException(alignment);
            }
        }

        internal static SizeD Measure(Graphics g, string text, Font font)
        {
            var size = StiTextDrawing.MeasureString(g, text, font);
            return new SizeD(size.Width, size.Height);
        }

        /// <summary>
        /// Measures the text wrapped to the given width, with no rotation and centered alignment.
        /// </summary>
        internal static SizeD Measure(Graphics g, string text, Font font, double width)
        {
            var options = new StiTextOptions() { Angle = 0, WordWrap = true };

            var size = StiTextDrawing.MeasureString(g, text, font, width, options,
                StiTextHorAlignment.Center, StiVertAlignment.Center, false);

            return size;
        }

        /// <summary>
        /// Uses the same capped, smaller-of-two ratio as Draw. For example, a 12-point font with
        /// scale 0.5 returns 6; text that already fits returns the original size.
        /// </summary>
        internal static float MeasureFontSize(Graphics g, string text, RectangleD rect, Font font)
        {
            var size = Measure(g, text, font);

            double scalex = size.Width > rect.Width ? rect.Width / size.Width : 1;
            double scaley = size.Height > rect.Height ? rect.Height / size.Height : 1;

            double scale = Math.Min(Math.Abs(scalex), Math.Abs(scaley));

            return (float)(font.Size * scale);
        }
        #endregion
    }
}
