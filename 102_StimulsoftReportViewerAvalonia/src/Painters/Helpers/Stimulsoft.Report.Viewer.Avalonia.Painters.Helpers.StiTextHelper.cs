/*
 * Turns report text settings held in a StiTextInfo into Avalonia text objects and measures them.
 * The painters first map the report's alignment and trimming enums to Avalonia values and store
 * them in the StiTextInfo. GetFormattedText then builds FormattedText with font, brush,
 * decorations, wrap width, trimming and alignment. MeasureText uses that object and returns the
 * bounding box of the text after it is rotated by its angle.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using Avalonia;
using Avalonia.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using StringTrimming = System.Drawing.StringTrimming;
using Avalonia.Layout;

namespace Stimulsoft.Report.Viewer.Avalonia.Painters.Helpers
{
    public static class StiTextHelper
    {
        #region Methods.static
        /// <summary>
        /// Center and any other value fall through to Center.
        /// </summary>
        public static global::Avalonia.Media.TextAlignment GetHorAlignment(StiTextHorAlignment horAlignment)
        {
            switch (horAlignment)
            {
                case StiTextHorAlignment.Left:
                    return global::Avalonia.Media.TextAlignment.Left;

                case StiTextHorAlignment.Right:
                    return global::Avalonia.Media.TextAlignment.Right;

                // Avalonia has no justified alignment in this mapping, so width-justified text is
                // laid out as left-aligned.
                case StiTextHorAlignment.Width:
                    return global::Avalonia.Media.TextAlignment.Left;
            }

            return global::Avalonia.Media.TextAlignment.Center;
        }

        /// <summary>
        /// Only Top and Bottom are mapped directly. Every other vertical alignment becomes Center.
        /// </summary>
        public static VerticalAlignment GetVertAlignment(StiVertAlignment vertAlignment)
        {
            switch (vertAlignment)
            {
                case StiVertAlignment.Top:
                    return VerticalAlignment.Top;

                case StiVertAlignment.Bottom:
                    return VerticalAlignment.Bottom;
            }

            return VerticalAlignment.Center;
        }

        /// <summary>
        /// Plain Character and Word trimming still map to ellipsis variants, and EllipsisPath is
        /// treated as word trimming.
        /// </summary>
        public static global::Avalonia.Media.TextTrimming GetTextTrimming(StringTrimming st)
        {
            switch (st)
            {
                case StringTrimming.Character:
                case StringTrimming.EllipsisCharacter:
                    return global::Avalonia.Media.TextTrimming.CharacterEllipsis;

                case StringTrimming.Word:
                case StringTrimming.EllipsisWord:
                case StringTrimming.EllipsisPath:
                    return global::Avalonia.Media.TextTrimming.WordEllipsis;

                case StringTrimming.None:
                    return global::Avalonia.Media.TextTrimming.None;
            }

            // Reached only for a StringTrimming value outside the listed cases. Callers building a
            // StiTextInfo then get an exception.
            throw new Exception("Wpf can't output text with '" + st.ToString() + "'");
        }

        /// <summary>
        /// Only bold and italic map here. Underline and strikeout are added later as decorations by
        /// GetFormattedText.
        /// </summary>
        public static Typeface GetTypeface(StiTextInfo textInfo)
        {
            var fontStyle = textInfo.FontStyleItalic ? global::Avalonia.Media.FontStyle.Italic : global::Avalonia.Media.FontStyle.Normal;
            var fontWeight = textInfo.FontStyleBold ? global::Avalonia.Media.FontWeight.Bold : global::Avalonia.Media.FontWeight.Normal;
            
            return new Typeface(new FontFamily(textInfo.FontName), fontStyle, fontWeight);
        }

        /// <summary>
        /// The result depends on the HorizontalAlignment already stored in textInfo, both for the
        /// final alignment and for the italic width correction.
        /// </summary>
        public static FormattedText GetFormattedText(StiTextInfo textInfo)
        {
            // A null Text is laid out as an empty string. InvariantCulture is used so layout does
            // not depend on the machine's culture.
            var text = new FormattedText(textInfo.Text ?? string.Empty, CultureInfo.InvariantCulture, textInfo.FlowDirection, GetTypeface(textInfo), textInfo.FontSize, textInfo.Brush);

            var decorations = new TextDecorationCollection();

            // Strikeout and underline are independent, so both can be applied together.
            if (textInfo.FontStyleStrikeout)
                decorations.AddRange(TextDecorations.Strikethrough);

            if (textInfo.FontStyleUnderline)
                decorations.AddRange(TextDecorations.Underline);

            text.SetTextDecorations(decorations);

            // Text rotated roughly upright, between 45 and 135 or between 225 and 315 degrees,
            // wraps against the rectangle height instead of its width. For example, 90 degrees
            // uses Rect.Height as the line length.
            if (((textInfo.Angle > 45) && (textInfo.Angle < 135)) || ((textInfo.Angle > 225) && (textInfo.Angle < 315))) //Vertical Text
            {
                // Measure passes double.MaxValue as the height, and this check then skips the wrap
                // limit, so vertical text is measured unwrapped.
                if (!double.IsInfinity(textInfo.Rect.Height) && !(textInfo.Rect.Height > double.MaxValue / 2))
                {
                    var maxTextWidth = textInfo.Rect.Height;

                    // Right-aligned italic text loses a quarter of its point size from the wrap
                    // width, so slanted glyphs at the right edge stay inside. For example, 12pt
                    // gives 3 units less.
                    if (textInfo.FontStyleItalic && textInfo.HorizontalAlignment == global::Avalonia.Media.TextAlignment.Right)
                        maxTextWidth -= (textInfo.FontSizeInPoints / 4.0);

                    text.MaxTextWidth = maxTextWidth;
                }
            }
            else 
            {
                if (!double.IsInfinity(textInfo.Rect.Width))
                {
                    var maxTextWidth = textInfo.Rect.Width;

                    if (textInfo.FontStyleItalic && textInfo.HorizontalAlignment == global::Avalonia.Media.TextAlignment.Right)
                        maxTextWidth -= (textInfo.FontSizeInPoints / 4.0);

                    text.MaxTextWidth = maxTextWidth; 
                }
            }

            text.Trimming = textInfo.TextTrimming;
            text.TextAlignment = textInfo.HorizontalAlignment;
            return text;
        }

        /// <summary>
        /// Returns the size of the text's rotated bounding box. Negative angles give the same
        /// result as positive ones because the absolute value is used.
        /// </summary>
        public static Size MeasureText(StiTextInfo textInfo)
        {
            var horAlignment = textInfo.HorizontalAlignment;
            // Alignment is forced to Left while the text is built, so the right-italic width
            // reduction in GetFormattedText does not shrink the measured wrap width. It is
            // restored right after, so the caller's textInfo is left unchanged.
            textInfo.HorizontalAlignment = global::Avalonia.Media.TextAlignment.Left;
            var text = GetFormattedText(textInfo);
            textInfo.HorizontalAlignment = horAlignment;
            var angle = (Math.Abs(textInfo.Angle) * Math.PI) / 180;

            #region 2016.1
            // Compatibility mode rotates the bare text box and adds a flat 2 units on each axis.
            if (StiOptions.Engine.TextDrawingMeasurement.MeasurementWpfCompatibility2016)
            {
                return new Size(
                   (Math.Abs(Math.Sin(angle) * text.Height) + Math.Abs(Math.Cos(angle) * text.Width)) + 2,
                   (Math.Abs(Math.Sin(angle) * text.Width) + Math.Abs(Math.Cos(angle) * text.Height)) + 2);
            }
            #endregion

            // Extra room scales with font size. For example, 10pt adds 4 to the width and 1 to the
            // height.
            var reserveWidth = textInfo.FontSizeInPoints * 0.4;
            var reserveHeight = textInfo.FontSizeInPoints * 0.1;

            // Rotates the padded box. At 0 degrees the result is (Width + 4, Height + 1) for 10pt,
            // and at 90 degrees the two axes swap to (Height + 1, Width + 4).
            return new Size(
                (Math.Abs(Math.Sin(angle) * (text.Height + reserveHeight)) + Math.Abs(Math.Cos(angle) * (text.Width + reserveWidth))),
                (Math.Abs(Math.Sin(angle) * (text.Width + reserveWidth)) + Math.Abs(Math.Cos(angle) * (text.Height + reserveHeight))));
        }
        #endregion
    }
}
