/*
 * Converts GDI+ text settings (fonts, StringFormat flags, alignments and trimming) into WPF
 * equivalents, and draws or measures text with WPF FormattedText. Every DrawText overload gathers
 * the font, brush, rectangle, alignments and angle into a StiTextInfo and ends in DrawText(dc,
 * textInfo). That method builds the text through GetFormattedText, applies no-wrap through
 * SetWrapping, then places the text in the rectangle, rotating it about the rectangle's centre
 * when the angle is not zero. MeasureText follows the same formatting path and pads its result for
 * italics and rotation. Several methods write into the StiTextInfo they receive.
 */
#region Using

using System;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using Alg = System.Drawing;
using Wpf = System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

#endregion Using

namespace Stimulsoft.Report.Wpf
{
    public class StiTextHelper
    {
        /// <summary>
        /// The WPF family of the font name (the condition editors show their sample text in it).
        /// </summary>
        public static FontFamily GetFontFamily(string fontName)
        {
            return new FontFamily(fontName);
        }

        /// <summary>
        /// Only bold and italic go into the typeface; underline and strikeout are applied
        /// separately as text decorations, either by SetTextDecorations or inside GetFormattedText.
        /// </summary>
        public static Typeface GetTypeface(Alg.Font font)
        {
            FontStyle fontStyle = font.Italic ? FontStyles.Italic : FontStyles.Normal;
            FontWeight fontWeight = font.Bold ? FontWeights.Bold : FontWeights.Normal;
            return new Typeface(new FontFamily(font.FontFamily.Name), fontStyle, fontWeight, FontStretches.Normal);
        }

        public static Typeface GetTypeface(StiTextInfo textInfo)
        {
            var fontStyle = textInfo.FontStyleItalic ? FontStyles.Italic : FontStyles.Normal;
            var fontWeight = textInfo.FontStyleBold ? FontWeights.Bold : FontWeights.Normal;
            return new Typeface(new FontFamily(textInfo.FontName), fontStyle, fontWeight, FontStretches.Normal);
        }

        /// <summary>
        /// Fills only the flow direction, trimming, wrapping and horizontal alignment; the text,
        /// font and rectangle are left unset.
        /// </summary>
        public static StiTextInfo GetTextInfoFromStringFormat(Alg.StringFormat sf)
        {
            return new StiTextInfo()
            {
                FlowDirection = GetFlowDirection(sf),
                TextTrimming = GetTextTrimming(sf),
                TextWrapping = GetTextWrapping(sf),
                HorizontalAlignment = GetTextAlignment(sf)
            };
        }

        public static FlowDirection GetFlowDirection(Alg.StringFormat sf)
        {
            // Tests only the lowest bit of FormatFlags; no other flag affects the direction.
            if (((int)sf.FormatFlags & 0x0001) > 0)
                return FlowDirection.RightToLeft;
            else
                return FlowDirection.LeftToRight;
        }

        public static TextTrimming GetTextTrimming(Alg.StringFormat sf)
        {
            return StiTextHelper.GetTextTrimming(sf.Trimming);
        }

        /// <summary>
        /// WPF TextTrimming has only None and two ellipsis kinds, so plain Character and Word
        /// trimming also gain an ellipsis, and EllipsisPath falls back to word ellipsis. The
        /// exception is reached only for values outside the enumeration's defined members.
        /// </summary>
        public static TextTrimming GetTextTrimming(Alg.StringTrimming st)
        {
            switch (st)
            {
                case Alg.StringTrimming.Character:
                case Alg.StringTrimming.EllipsisCharacter:
                    return TextTrimming.CharacterEllipsis;
                case Alg.StringTrimming.Word:
                case Alg.StringTrimming.EllipsisWord:
                case Alg.StringTrimming.EllipsisPath:
                    return TextTrimming.WordEllipsis;
                case Alg.StringTrimming.None:
                    return TextTrimming.None;
            }
            throw new Exception("Wpf can't output text with '" + st.ToString() + "'");
        }

        /// <summary>
        /// Any format without the NoWrap flag wraps; FormattedText wraps against MaxTextWidth,
        /// which GetFormattedText sets from the rectangle.
        /// </summary>
        public static TextWrapping GetTextWrapping(Alg.StringFormat sf)
        {
            if ((sf.FormatFlags & Alg.StringFormatFlags.NoWrap) > 0)
                return TextWrapping.NoWrap;
            else
                return TextWrapping.Wrap;
        }

        public static TextWrapping GetTextWrapping(Alg.StringFormatFlags flags)
        {
            if ((flags & Alg.StringFormatFlags.NoWrap) > 0)
                return TextWrapping.NoWrap;
            else
                return TextWrapping.Wrap;
        }

        /// <summary>
        /// Near and unknown values give Left and Far gives Right; unlike
        /// GetHorAlignment(StringAlignment), the fallback here is Left.
        /// </summary>
        public static TextAlignment GetTextAlignment(Alg.StringFormat sf)
        {
            switch (sf.Alignment)
            {
                case Alg.StringAlignment.Center:
                    return TextAlignment.Center;
                case Alg.StringAlignment.Far:
                    return TextAlignment.Right;
                case Alg.StringAlignment.Near:
                default:
                    return TextAlignment.Left;
            }
        }

        /// <summary>
        /// Replaces all decorations on the whole text with the font's strikeout and/or underline; a
        /// plain font passes an empty collection, which clears them.
        /// </summary>
        public static void SetTextDecorations(FormattedText text, Alg.Font font)
        {
            TextDecorationCollection textDecorations = new TextDecorationCollection();
            if (font.Strikeout)
                textDecorations.Add(TextDecorations.Strikethrough);
            if (font.Underline)
                textDecorations.Add(TextDecorations.Underline);
            text.SetTextDecorations(textDecorations);
        }

        public static FormattedText GetFormattedText(StiTextInfo textInfo)
        {
            // A null Text is formatted as an empty string; the invariant culture is used
            // regardless of the report's culture.
            var formText = new FormattedText(
                textInfo.Text != null ? textInfo.Text : string.Empty,
                System.Globalization.CultureInfo.InvariantCulture,
                textInfo.FlowDirection,
                GetTypeface(textInfo),
                textInfo.FontSize,
                textInfo.Brush);

            TextDecorationCollection textDecorations = new TextDecorationCollection();
            if (textInfo.FontStyleStrikeout)
                textDecorations.Add(TextDecorations.Strikethrough);
            if (textInfo.FontStyleUnderline)
                textDecorations.Add(TextDecorations.Underline);
            formText.SetTextDecorations(textDecorations);

            // For angles strictly between 45 and 135 or between 225 and 315, the lines run along
            // the rectangle's height, so the height becomes the line-length limit. No limit is set
            // if the height is infinite or above half of double.MaxValue. Exactly 45, 135, 225 or
            // 315 uses the width.
            if ((textInfo.Angle > 45 && textInfo.Angle < 135) || (textInfo.Angle > 225 && textInfo.Angle < 315))
            {
                if ((!Double.IsInfinity(textInfo.Rect.Height)) &&
                    (textInfo.Rect.Height <= Double.MaxValue / 2))
                {
                    formText.MaxTextWidth = textInfo.Rect.Height;
                    // Right-aligned italic text loses a quarter of the point size from the limit
                    // to leave room for the slant: at 12 pt, a limit of 100 becomes 97, and the
                    // result never goes below 0.
                    if (textInfo.FontStyleItalic && textInfo.HorizontalAlignment == TextAlignment.Right)
                        formText.MaxTextWidth = System.Math.Max(0.0, formText.MaxTextWidth - textInfo.FontSizeInPoints / 4);
                }
            }
            else if (!Double.IsInfinity(textInfo.Rect.Width))
            {
                // For every other angle the rectangle width is the limit when finite; an infinite
                // width leaves MaxTextWidth unset, so lines are not wrapped to a width.
                formText.MaxTextWidth = textInfo.Rect.Width;
                if (textInfo.FontStyleItalic && textInfo.HorizontalAlignment == TextAlignment.Right)
                    formText.MaxTextWidth = System.Math.Max(0.0, formText.MaxTextWidth - textInfo.FontSizeInPoints / 4);
            }

            formText.Trimming = textInfo.TextTrimming;
            formText.TextAlignment = textInfo.HorizontalAlignment;

            return formText;
        }

        internal static void SetWrapping(FormattedText formText, TextWrapping wrapping)
        {
            //without this code text will be wrapped even if TextWrapping.NoWrap
            if (wrapping == TextWrapping.NoWrap)
            {
                // Reads FormattedText's non-public paragraph-properties object and invokes its
                // non-public SetTextWrapping with the value; any value other than NoWrap leaves
                // the text as it was created.
                FieldInfo _defaultParaProps = formText.GetType().GetField(
                    "_defaultParaProps", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField);
                object defaultParaProps = _defaultParaProps.GetValue(formText);
                defaultParaProps.GetType().InvokeMember(
                    "SetTextWrapping", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod,
                    null, defaultParaProps,
                    new object[] { wrapping });
            }
        }

        /// <summary>
        /// Every value other than Center or Near, which is Far, becomes Right.
        /// </summary>
        public static TextAlignment GetHorAlignment(Alg.StringAlignment horAlignment)
        {
            switch (horAlignment)
            {
                case Alg.StringAlignment.Center:
                    return TextAlignment.Center;
                case Alg.StringAlignment.Near:
                    return TextAlignment.Left;
                default:
                    return TextAlignment.Right;
            }
        }

        /// <summary>
        /// Width stretches text across the line, so it maps to Justify; Center and unlisted values
        /// give Center.
        /// </summary>
        public static TextAlignment GetHorAlignment(StiTextHorAlignment horAlignment)
        {
            switch (horAlignment)
            {
                case StiTextHorAlignment.Left:
                    return TextAlignment.Left;
                case StiTextHorAlignment.Right:
                    return TextAlignment.Right;
                case StiTextHorAlignment.Width:
                    return TextAlignment.Justify;
                case StiTextHorAlignment.Center:
                default:
                    return TextAlignment.Center;
            }
        }

        /// <summary>
        /// Far and any unlisted value give Bottom.
        /// </summary>
        public static VerticalAlignment GetVertAlignment(Alg.StringAlignment vertAlignment)
        {
            switch (vertAlignment)
            {
                case Alg.StringAlignment.Near:
                    return VerticalAlignment.Top;
                case Alg.StringAlignment.Center:
                    return VerticalAlignment.Center;
            }
            return VerticalAlignment.Bottom;
        }

        /// <summary>
        /// Only Top and Bottom are matched; every other value is centred.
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

        public static void DrawText(DrawingContext dc, string text, Rect rect, Alg.Font font, Brush brush, StiTextHorAlignment horAlignment, StiVertAlignment vertAlignment)
        {
            // Draws unrotated, with no StringFormat.
            StiTextHelper.DrawText(dc, text, rect, font, brush, horAlignment, vertAlignment, 0);
        }

        public static void DrawText(DrawingContext dc, string text, Rect rect, Alg.Font font, Brush brush, StiTextHorAlignment horAlignment, StiVertAlignment vertAlignment, double angle)
        {
            StiTextHelper.DrawText(dc, text, rect, font, brush, null, horAlignment, vertAlignment, angle);
        }

        /// <summary>
        /// Alignments always come from the Sti enums, never from sf; with sf null, the flow,
        /// trimming and wrapping keep StiTextInfo's defaults.
        /// </summary>
        public static void DrawText(DrawingContext dc, string text, Rect rect, Alg.Font font, Brush brush, Alg.StringFormat sf, StiTextHorAlignment horAlignment, StiVertAlignment vertAlignment, double angle)
        {
            var horAlign = GetHorAlignment(horAlignment);
            var vertAlign = GetVertAlignment(vertAlignment);

            StiTextInfo textInfo = new StiTextInfo();
            textInfo.Text = text;
            textInfo.Rect = rect;
            textInfo.FontName = font.FontFamily.Name;
            textInfo.FontSizeInPoints = font.SizeInPoints;
            textInfo.FontStyleBold = ((font.Style & Alg.FontStyle.Bold) > 0);
            textInfo.FontStyleItalic = ((font.Style & Alg.FontStyle.Italic) > 0);
            textInfo.FontStyleStrikeout = ((font.Style & Alg.FontStyle.Strikeout) > 0);
            textInfo.FontStyleUnderline = ((font.Style & Alg.FontStyle.Underline) > 0);
            textInfo.Angle = angle;
            textInfo.Brush = brush;
            textInfo.HorizontalAlignment = horAlign;
            textInfo.VerticalAlignment = vertAlign;
            if (sf != null)
            {
                textInfo.FlowDirection = StiTextHelper.GetFlowDirection(sf);
                textInfo.TextTrimming = StiTextHelper.GetTextTrimming(sf);
                textInfo.TextWrapping = StiTextHelper.GetTextWrapping(sf);
            }

            StiTextHelper.DrawText(dc, textInfo);
        }

        /// <summary>
        /// Alignments come only from sf. With sf null the text is top-aligned and its horizontal
        /// alignment keeps StiTextInfo's default; LineAlignment Near gives Top, Far gives Bottom
        /// and anything else gives Center.
        /// </summary>
        public static void DrawText(DrawingContext dc, string text, Rect rect, Alg.Font font, Brush brush, Alg.StringFormat sf, double angle)
        {
            VerticalAlignment vertAlign = VerticalAlignment.Top;
            if (sf != null)
            {
                switch (sf.LineAlignment)
                {
                    case Alg.StringAlignment.Near:
                        vertAlign = VerticalAlignment.Top;
                        break;
                    case Alg.StringAlignment.Far:
                        vertAlign = VerticalAlignment.Bottom;
                        break;
                    case Alg.StringAlignment.Center:
                    default:
                        vertAlign = VerticalAlignment.Center;
                        break;
                }
            }

            StiTextInfo textInfo = new StiTextInfo();
            textInfo.Text = text;
            textInfo.Rect = rect;
            textInfo.FontName = font.FontFamily.Name;
            textInfo.FontSizeInPoints = font.SizeInPoints;
            textInfo.FontStyleBold = ((font.Style & Alg.FontStyle.Bold) > 0);
            textInfo.FontStyleItalic = ((font.Style & Alg.FontStyle.Italic) > 0);
            textInfo.FontStyleStrikeout = ((font.Style & Alg.FontStyle.Strikeout) > 0);
            textInfo.FontStyleUnderline = ((font.Style & Alg.FontStyle.Underline) > 0);
            textInfo.Angle = angle;
            textInfo.Brush = brush;
            if (sf != null)
                textInfo.HorizontalAlignment = StiTextHelper.GetTextAlignment(sf);
            textInfo.VerticalAlignment = vertAlign;
            if (sf != null)
            {
                textInfo.FlowDirection = StiTextHelper.GetFlowDirection(sf);
                textInfo.TextTrimming = StiTextHelper.GetTextTrimming(sf);
                textInfo.TextWrapping = StiTextHelper.GetTextWrapping(sf);
            }

            StiTextHelper.DrawText(dc, textInfo);
        }

        public static void DrawText(DrawingContext dc, StiTextInfo textInfo)
        {
            // Angles other than 0, 90, 180 and 270 cannot use edge alignment, so both alignments
            // are forced to centre; this writes into the textInfo the caller passed in.
            if (textInfo.Angle != 0 && textInfo.Angle != 90 && textInfo.Angle != 180 && textInfo.Angle != 270)
            {
                textInfo.HorizontalAlignment = TextAlignment.Center;
                textInfo.VerticalAlignment = VerticalAlignment.Center;
            }

            // The clip is pushed first and popped last, so rotated text is also cut at the
            // rectangle. Each Push here must match one Pop at the end, or later drawing on dc
            // inherits the clip or transform.
            dc.PushClip(new RectangleGeometry(textInfo.Rect));
            FormattedText formText = StiTextHelper.GetFormattedText(textInfo);
            StiTextHelper.SetWrapping(formText, textInfo.TextWrapping);
            if (textInfo.Angle != 0)
            {
                // For rotated text, x below places the line by hand, so the formatted text's own
                // alignment is reset to Left. The origin moves to the rectangle's centre and the
                // drawing is rotated by minus the angle, so every offset after this point is
                // relative to that centre.
                formText.TextAlignment = TextAlignment.Left;
                dc.PushTransform(new TranslateTransform(textInfo.Rect.X + textInfo.Rect.Width / 2, textInfo.Rect.Y + textInfo.Rect.Height / 2));
                dc.PushTransform(new RotateTransform(-textInfo.Angle));
            }

            double x = 0;
            double y = 0;            
            // Unrotated text uses page coordinates: x is the left edge, and horizontal placement
            // is left to TextAlignment within MaxTextWidth. Example: Y=10, Height=50 and a text 20
            // high give y=10 (Top), 40 (Bottom) or 25 (Center).
            if (textInfo.Angle == 0)
            {
                if (textInfo.VerticalAlignment == VerticalAlignment.Top)
                    y = textInfo.Rect.Y;
                else if (textInfo.VerticalAlignment == VerticalAlignment.Bottom)
                    y = textInfo.Rect.Bottom - formText.Height;
                else
                    y = textInfo.Rect.Y + (textInfo.Rect.Height - formText.Height) / 2;
                x = textInfo.Rect.X;
            }
            else if (textInfo.Angle == 90)
            {
                // At 90 and 270 degrees the text's axes lie across the rectangle, so its lines
                // span Rect.Height and its stack spans Rect.Width. Example: a rectangle 100 wide
                // and 40 high with text 30 wide and 12 high gives x=-20 (Left), -10 (Right) or -15
                // (Center), and y=-50, 38 or -6.
                if (textInfo.VerticalAlignment == VerticalAlignment.Top)
                    y = -textInfo.Rect.Width / 2;
                else if (textInfo.VerticalAlignment == VerticalAlignment.Bottom)
                    y = textInfo.Rect.Width / 2 - formText.Height;
                else
                    y = -formText.Height / 2;

                if (textInfo.HorizontalAlignment == TextAlignment.Left)
                    x = -textInfo.Rect.Height / 2;
                else if (textInfo.HorizontalAlignment == TextAlignment.Right)
                    x = textInfo.Rect.Height / 2 - formText.Width;
                else
                    x = -formText.Width / 2;
            }
            else if (textInfo.Angle == 180)
            {
                // At 180 degrees the axes are only flipped, so the rectangle's own width and
                // height apply.
                if (textInfo.VerticalAlignment == VerticalAlignment.Top)
                    y = -textInfo.Rect.Height / 2;
                else if (textInfo.VerticalAlignment == VerticalAlignment.Bottom)
                    y = textInfo.Rect.Height / 2 - formText.Height;
                else
                    y = -formText.Height / 2;

                if (textInfo.HorizontalAlignment == TextAlignment.Left)
                    x = -textInfo.Rect.Width / 2;
                else if (textInfo.HorizontalAlignment == TextAlignment.Right)
                    x = textInfo.Rect.Width / 2 - formText.Width;
                else
                    x = -formText.Width / 2;
            }
            else if (textInfo.Angle == 270)
            {
                if (textInfo.VerticalAlignment == VerticalAlignment.Top)
                    y = -textInfo.Rect.Width / 2;
                else if (textInfo.VerticalAlignment == VerticalAlignment.Bottom)
                    y = textInfo.Rect.Width / 2 - formText.Height;
                else
                    y = -formText.Height / 2;

                if (textInfo.HorizontalAlignment == TextAlignment.Left)
                    x = -textInfo.Rect.Height / 2;
                else if (textInfo.HorizontalAlignment == TextAlignment.Right)
                    x = textInfo.Rect.Height / 2 - formText.Width;
                else
                    x = -formText.Width / 2;
            }
            else
            {
                // Any other angle centres the text on the rectangle's centre, which agrees with
                // the alignments forced above.
                x = -formText.Width / 2;
                y = -formText.Height / 2;
            }

            dc.DrawText(formText, new Point(x, y));

            if (textInfo.Angle != 0)
            {
                // Pops the rotation and then the translation, in reverse order of pushing; the
                // clip is popped last for every angle.
                dc.Pop();
                dc.Pop();
            }
            dc.Pop();
        }

        /// <summary>
        /// Measures the text laid out in lines no wider than maxWidth; 0 (or less) measures it
        /// without a width limit.
        /// </summary>
        public static Size MeasureText(double maxWidth, StiTextInfo textInfo)
        {
            // Replaces the caller's rectangle with one that is maxWidth wide and infinitely high;
            // otherwise textInfo.Rect is kept as it is, and GetFormattedText takes its limit from
            // that rectangle.
            if (maxWidth > 0)
                textInfo.Rect = new Rect(0, 0, maxWidth, double.PositiveInfinity);

            return MeasureText(textInfo);
        }

        public static Size MeasureText(StiTextInfo textInfo)
        {
            // Formats as Left only for the duration of the call, so that GetFormattedText's italic
            // right-alignment reduction does not narrow the limit; the caller's alignment is then
            // restored.
            TextAlignment textAlignment = textInfo.HorizontalAlignment;
            textInfo.HorizontalAlignment = TextAlignment.Left;
            var formText = StiTextHelper.GetFormattedText(textInfo);
            textInfo.HorizontalAlignment = textAlignment;

            StiTextHelper.SetWrapping(formText, textInfo.TextWrapping);
            //take in account Italic
            double italicFix = textInfo.FontSizeInPoints * 0.4;
            double zzvFix = textInfo.FontSizeInPoints * 0.1;
            // The angle is negated before the checks, so the swap ranges below match Angle values
            // from -135 to -45 and from -315 to -225.
            double angle = -textInfo.Angle;

            var measure = new Size(formText.Width + italicFix, formText.Height + zzvFix);

            // Within those ranges the text's width and height trade places before padding.
            if (((angle > 45 && angle < 135) || (angle > 225 && angle < 315)))
                measure = new Size(formText.Height + italicFix, formText.Width + zzvFix);

            // Italic adds a further quarter of the point size: a 10 pt italic text 50 wide and 14
            // high measures 56.5 by 15 unrotated.
            if (textInfo.FontStyleItalic)
                measure.Width += textInfo.FontSizeInPoints / 4;

            // At exactly these angles the first swap has already happened, so this second swap
            // restores the text's own orientation. The result is then Width plus 10% by Height
            // plus 40%, plus the italic quarter on the height.
            if (((angle == 90) || (angle == 270)))
                measure = new Size(measure.Height, measure.Width);

            return measure;
        }

        /// <summary>
        /// Returns the hyperlink of the HTML text of the component under the point (a link tag of a
        /// text with HTML tags), or null. The WPF painters draw HTML texts as plain formatted runs and
        /// keep no places of their links, so none is found here: the viewer then takes the
        /// component's own hyperlink.
        /// </summary>
        public static string CheckHyperlinkFromHtmlText(StiComponent comp, RectangleD rect, Alg.Point point)
        {
            return null;
        }
    }
}
