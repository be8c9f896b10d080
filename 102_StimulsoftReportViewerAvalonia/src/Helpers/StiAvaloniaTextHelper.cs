/*
 * Turns report text settings into Avalonia text objects and measures text. StiTextInfo and the
 * System.Drawing alignment, trimming and wrap enums are mapped to their Avalonia equivalents.
 * DrawText builds a TextBlock that ignores hit testing. MeasureText gets a FormattedText from
 * GetFormattedText, which takes its font from GetTypeface and limits line width by the target
 * rectangle. It then computes the bounding box of that text rotated by the info's angle.
 * MeasureText briefly changes HorizontalAlignment on the StiTextInfo it is given and sets it back
 * before returning.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Layout;
using Avalonia.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Engine;
using System;
using System.Drawing;
using System.Globalization;
using Size = Avalonia.Size;
using FontFamily = Avalonia.Media.FontFamily;
using FontStyle = Avalonia.Media.FontStyle;

namespace Stimulsoft.Report.Viewer.Avalonia.Helpers
{
    static class StiAvaloniaTextHelper
    {
        #region Methods
        /// <summary>
        /// The block takes its size from textInfo.Rect but no position, so the caller places it.
        /// Italic and bold are applied only when set; otherwise the TextBlock defaults stay.
        /// </summary>
        public static TextBlock DrawText(StiTextInfo textInfo)
        {
            var textBlock = new TextBlock
            {
                IsHitTestVisible = false,
                Text = textInfo.Text,
                FontFamily = new FontFamily(textInfo.FontName),
                FontSize = textInfo.FontSize,
                Width = textInfo.Rect.Width,
                Height = textInfo.Rect.Height,
                Foreground = textInfo.Brush,
                TextAlignment = textInfo.HorizontalAlignment
            };

            if (textInfo.FontStyleUnderline)
                textBlock.AddTextDecorations(TextDecorations.Underline);

            if (textInfo.FontStyleStrikeout)
                textBlock.AddTextDecorations(TextDecorations.Strikethrough);

            if (textInfo.FontStyleItalic)
                textBlock.FontStyle = FontStyle.Italic;

            if (textInfo.FontStyleBold)
                textBlock.FontWeight = FontWeight.Bold;

            return textBlock;
        }

        /// <summary>
        /// Near maps to Left and Center to Center; any other value, such as Far, falls to Right.
        /// </summary>
        public static TextAlignment GetHorAlignment(StringAlignment horAlignment)
        {
            switch (horAlignment)
            {
                case StringAlignment.Near:
                    return TextAlignment.Left;

                case StringAlignment.Center:
                    return TextAlignment.Center;

                default:
                    return TextAlignment.Right;
            }
        }

        public static TextTrimming GetTextTrimming(global::System.Drawing.StringFormat sf)
        {
            return GetTextTrimming(sf.Trimming);
        }

        /// <summary>
        /// All six System.Drawing trimming values are mapped, so the exception is reached only for
        /// a value outside the enum. Character trimming still shows an ellipsis, and path ellipsis
        /// becomes word ellipsis.
        /// </summary>
        public static TextTrimming GetTextTrimming(StringTrimming st)
        {
            switch (st)
            {
                case StringTrimming.Character:
                case StringTrimming.EllipsisCharacter:
                    return TextTrimming.CharacterEllipsis;

                case StringTrimming.Word:
                case StringTrimming.EllipsisWord:
                case StringTrimming.EllipsisPath:
                    return TextTrimming.WordEllipsis;

                case StringTrimming.None:
                    return TextTrimming.None;

                default:
                    throw new Exception("Wpf can't output text with '" + st + "'");
            }
        }

        /// <summary>
        /// Only the NoWrap flag matters here; every other flag combination wraps.
        /// </summary>
        public static TextWrapping GetTextWrapping(StringFormatFlags flags)
        {
            return (flags & StringFormatFlags.NoWrap) > 0 ? TextWrapping.NoWrap : TextWrapping.Wrap;
        }

        public static TextWrapping GetTextWrapping(global::System.Drawing.StringFormat sf)
        {
            return (sf.FormatFlags & StringFormatFlags.NoWrap) > 0 ? TextWrapping.NoWrap : TextWrapping.Wrap;
        }

        /// <summary>
        /// Near maps to Top and Center to Center; any other value falls to Bottom.
        /// </summary>
        public static VerticalAlignment GetVertAlignment(StringAlignment vertAlignment)
        {
            switch (vertAlignment)
            {
                case StringAlignment.Near:
                    return VerticalAlignment.Top;

                case StringAlignment.Center:
                    return VerticalAlignment.Center;

                default:
                    return VerticalAlignment.Bottom;
            }
        }

        /// <summary>
        /// Top and Bottom map directly; any other value falls to Center.
        /// </summary>
        public static VerticalAlignment GetVertAlignment(StiVertAlignment vertAlignment)
        {
            switch (vertAlignment)
            {
                case StiVertAlignment.Top:
                    return VerticalAlignment.Top;

                case StiVertAlignment.Bottom:
                    return VerticalAlignment.Bottom;

                default:
                    return VerticalAlignment.Center;
            }
        }

        public static FontFamily GetFontFamily(string fontName)
        {
            return new FontFamily(fontName);
        }

        /// <summary>
        /// Returns the size of the text's axis-aligned bounding box after rotation by
        /// textInfo.Angle. A positive maxWidth replaces the width limit taken from the rectangle.
        /// </summary>
        public static Size MeasureText(StiTextInfo textInfo, double? maxWidth = null)
        {
            // Left alignment is forced only while the FormattedText is built, so the measurement
            // is done on left-aligned text. The caller's value is put back right after.
            var oldAlignment = textInfo.HorizontalAlignment;
            textInfo.HorizontalAlignment = TextAlignment.Left;

            var formattedText = GetFormattedText(textInfo);
            if (maxWidth != null && maxWidth > 0) 
                formattedText.MaxTextWidth = maxWidth.GetValueOrDefault();

            textInfo.HorizontalAlignment = oldAlignment;

            Size retVal;
            // Only the magnitude of the angle is used, so -30 and 30 measure the same.
            double angle = Math.Abs(textInfo.Angle) * Math.PI / 180;

            // Rotated bounding box: width = |sin|·h + |cos|·w, plus 2 on each side. For example,
            // text 100x20 at 90° gives 22 x 102.
            if (StiOptions.Engine.TextDrawingMeasurement.MeasurementWpfCompatibility2016)
            {
                retVal = new Size(
                    (Math.Abs(Math.Sin(angle) * formattedText.Height) + Math.Abs(Math.Cos(angle) * formattedText.Width) + 2),
                    (Math.Abs(Math.Sin(angle) * formattedText.Width) + Math.Abs(Math.Cos(angle) * formattedText.Height) + 2));
            }
            else
            {
                // In this mode the padding grows with the font instead: 0.4 of the point size is
                // added to the width and 0.1 to the height before rotation. For example, 100x20 at
                // 10 pt and 0° gives 104 x 21.
                var decreaser1 = textInfo.FontSizeInPoints * 0.4;
                var decreaser2 = textInfo.FontSizeInPoints * 0.1;
                retVal = new Size(
                    (Math.Abs(Math.Sin(angle) * (formattedText.Height + decreaser2)) + Math.Abs(Math.Cos(angle) * (formattedText.Width + decreaser1))),
                    (Math.Abs(Math.Sin(angle) * (formattedText.Width + decreaser1)) + Math.Abs(Math.Cos(angle) * (formattedText.Height + decreaser2))));
            }

            return retVal;
        }

        public static FormattedText GetFormattedText(StiTextInfo textInfo)
        {
            // Null text is measured as an empty string instead of being passed on as null.
            var formattedText = new FormattedText(textInfo.Text ?? string.Empty, CultureInfo.CurrentCulture, textInfo.FlowDirection,
                GetTypeface(textInfo), textInfo.FontSize, textInfo.Brush);

            var textDecorations = new TextDecorationCollection();

            if (textInfo.FontStyleStrikeout)
                textDecorations.AddRange(TextDecorations.Strikethrough);

            if (textInfo.FontStyleUnderline)
                textDecorations.AddRange(TextDecorations.Underline);

            formattedText.SetTextDecorations(textDecorations);

            // Angles strictly inside 45..135 or 225..315 count as near-vertical, and then lines
            // run along the rectangle's height. Exactly 45 or 135, and any negative angle, take
            // the else branch.
            if ((textInfo.Angle > 45 && textInfo.Angle < 135) || (textInfo.Angle > 225 && textInfo.Angle < 315))
            {
                // An infinite or near-maximum height leaves MaxTextWidth unset, so the lines are
                // not limited.
                if (!double.IsInfinity(textInfo.Rect.Height) && !(textInfo.Rect.Height > double.MaxValue / 2))
                {
                    formattedText.MaxTextWidth = textInfo.Rect.Height;
                    // Italic text that is aligned right loses a quarter of its point size from the
                    // limit, never going below 0. For example, 12 pt takes off 3.
                    if (textInfo.FontStyleItalic && textInfo.HorizontalAlignment == TextAlignment.Right)
                        formattedText.MaxTextWidth = System.Math.Max(0.0, formattedText.MaxTextWidth - textInfo.FontSizeInPoints / 4); //Italic Corrector. For right aligned text
                }
            }
            else
            {
                // A width of zero means no limit here, the same as an infinite width.
                if (!double.IsInfinity(textInfo.Rect.Width) && textInfo.Rect.Width != 0)
                {
                    formattedText.MaxTextWidth = textInfo.Rect.Width;
                    if (textInfo.FontStyleItalic && textInfo.HorizontalAlignment == TextAlignment.Right)
                        formattedText.MaxTextWidth = System.Math.Max(0.0, formattedText.MaxTextWidth - textInfo.FontSizeInPoints / 4); //Italic Corrector. For right aligned text
                }
            }

            formattedText.Trimming = textInfo.TextTrimming;
            formattedText.TextAlignment = textInfo.HorizontalAlignment;

            return formattedText;
        }

        /// <summary>
        /// Only italic and bold are carried over; stretch is always normal.
        /// </summary>
        public static Typeface GetTypeface(StiTextInfo textInfo)
        {
            var fontStyle = textInfo.FontStyleItalic ? FontStyle.Italic : FontStyle.Normal;
            var fontWeight = textInfo.FontStyleBold ? FontWeight.Bold : FontWeight.Normal;
            return new Typeface(new FontFamily(textInfo.FontName), fontStyle, fontWeight, FontStretch.Normal);
        }
        #endregion
    }
}
