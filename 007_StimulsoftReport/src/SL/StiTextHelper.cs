/*
 * Turns StiTextInfo settings into WPF FormattedText objects, measures them, and maps report
 * alignment values onto WPF alignment values. GetFormattedText builds the text with its font,
 * brush, width limit, trimming and alignment. MeasureText and DrawText then call SetWrapping on
 * that same object before reading its Width and Height. DrawText can change the alignment
 * properties of the StiTextInfo it receives, and that change stays visible to the caller
 * afterwards.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using Drawing = System.Drawing;
using Media = System.Windows.Media;
using System.Globalization;

namespace Stimulsoft.Report.SL
{
    public class StiTextHelper
    {
        public static void SetTextDecorations(System.Windows.Media.FormattedText text, Drawing.Font font)
        {
        }

        /// <summary>
        /// Builds the text from the info's text, font name, size, flow direction and brush, using
        /// the invariant culture. A null Text becomes an empty string.
        /// </summary>
        public static FormattedText GetFormattedText(StiTextInfo textInfo)
        {            
            FormattedText formText = new FormattedText(
                textInfo.Text == null ? string.Empty : textInfo.Text,                
                CultureInfo.InvariantCulture,
                textInfo.FlowDirection,
                new Typeface(textInfo.FontName),
                textInfo.FontSize, 
                textInfo.Brush);

            // The default Rect is Rect.Empty, whose width is negative infinity. An unset rectangle
            // therefore leaves MaxTextWidth at its default, so the text has no width limit.
            if (!double.IsInfinity(textInfo.Rect.Width))
            {
                formText.MaxTextWidth = textInfo.Rect.Width;
                // The width is cut by a quarter of the point size, the same allowance MeasureText
                // adds for italic text, and clamped at zero. For example, a 16 px font is 12 pt,
                // so a rectangle 100 wide gives a limit of 97.
                if (textInfo.FontStyleItalic && textInfo.HorizontalAlignment == TextAlignment.Right)
                    formText.MaxTextWidth = System.Math.Max(0.0, formText.MaxTextWidth - textInfo.FontSizeInPoints / 4);                
            }

            formText.Trimming = textInfo.TextTrimming;
            formText.TextAlignment = textInfo.HorizontalAlignment;

            return formText;
        }

        /// <summary>
        /// Only NoWrap is handled, and any other value keeps the object's default wrapping. It
        /// reads the private _defaultParaProps field through reflection and calls that object's
        /// non-public SetTextWrapping, because FormattedText offers no public wrapping setter.
        /// </summary>
        internal static void SetWrapping(FormattedText formText, TextWrapping wrapping)
        {
            if (wrapping == TextWrapping.NoWrap)
            {
                FieldInfo paraProps = formText.GetType().GetField("_defaultParaProps",
                    BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetField);
                object value = paraProps.GetValue(formText);
                value.GetType().InvokeMember("SetTextWrapping",
                    BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic,
                    null, value,
                    new object[] { wrapping });
            }
        }

        /// <summary>
        /// Left, Center and Right map one to one, and any other value falls back to Center.
        /// </summary>
        public static TextAlignment GetHorAlignment(Stimulsoft.Base.Drawing.StiTextHorAlignment horAlignment)
        {
            switch (horAlignment)
            {
                case Stimulsoft.Base.Drawing.StiTextHorAlignment.Left:
                    return TextAlignment.Left;

                case Stimulsoft.Base.Drawing.StiTextHorAlignment.Center:
                    return TextAlignment.Center;

                case Stimulsoft.Base.Drawing.StiTextHorAlignment.Right:
                    return TextAlignment.Right;
            }
            return TextAlignment.Center;
        }

        /// <summary>
        /// Top and Bottom map directly, and Center or any other value gives Center.
        /// </summary>
        public static VerticalAlignment GetVertAlignment(Stimulsoft.Base.Drawing.StiVertAlignment vertAlignment)
        {
            switch (vertAlignment)
            {
                case Stimulsoft.Base.Drawing.StiVertAlignment.Top:
                    return VerticalAlignment.Top;

                case Stimulsoft.Base.Drawing.StiVertAlignment.Bottom:
                    return VerticalAlignment.Bottom;

                case Stimulsoft.Base.Drawing.StiVertAlignment.Center:
                default:
                    return VerticalAlignment.Center;
            }     
        }

        /// <summary>
        /// Passes an angle of 0 to the full overload.
        /// </summary>
        public static void DrawText(string text, Rect rect, Drawing.Font font, Media.Brush brush, 
            Stimulsoft.Base.Drawing.StiTextHorAlignment horAlignment, Stimulsoft.Base.Drawing.StiVertAlignment vertAlignment)
        {
            DrawText(text, rect, font, brush, horAlignment, vertAlignment, 0);
        }

        public static void DrawText(string text, Rect rect, Drawing.Font font, Media.Brush brush, 
            Stimulsoft.Base.Drawing.StiTextHorAlignment horAlignment, Stimulsoft.Base.Drawing.StiVertAlignment vertAlignment, double angle)
        {
                        
        }

        /// <summary>
        /// Builds and wraps the formatted text before anything else, because its Width and Height
        /// feed the position arithmetic in every angle branch.
        /// </summary>
        public static void DrawText(StiTextInfo textInfo)
        {            
            // An angle other than 0, 90, 180 or 270 forces both alignments to Center on the
            // caller's own StiTextInfo. For example, an angle of 45 replaces a Right alignment,
            // and later uses of the same object see Center.
            if (textInfo.Angle != 0 && textInfo.Angle != 90 && textInfo.Angle != 180 && textInfo.Angle != 270)
            {
                textInfo.HorizontalAlignment = TextAlignment.Center;
                textInfo.VerticalAlignment = VerticalAlignment.Center;
            }

            FormattedText text = GetFormattedText(textInfo);            
            SetWrapping(text, textInfo.TextWrapping);

            // For any rotation the FormattedText alignment is reset to Left. Horizontal placement
            // then comes only from the branch arithmetic below, which reads HorizontalAlignment
            // from textInfo rather than from text.
            if (textInfo.Angle != 0)
                text.TextAlignment = TextAlignment.Left;           

            // For unrotated text, y follows the vertical alignment inside the rectangle. With
            // Rect.Y 10, height 50 and text height 20, Top gives 10, Bottom gives 40 and Center
            // gives 25.
            if (textInfo.Angle == 0)
            {
                double y = textInfo.VerticalAlignment == VerticalAlignment.Top ? textInfo.Rect.Y :
                    (textInfo.VerticalAlignment == VerticalAlignment.Bottom ?
                    textInfo.Rect.Bottom - text.Height :
                    textInfo.Rect.Y + (textInfo.Rect.Height - text.Height) / 2);
                double x = textInfo.Rect.X;
            }
            else if (textInfo.Angle == 90)
            {
                // For rotated text the offsets are measured from the rectangle's centre, so half
                // the rectangle size marks an edge. At 90 and 270 degrees the text's height runs
                // along x and its width along y. With width 80 and text height 20, x is -40 for
                // Top, 20 for Bottom and -10 for Center.
                double x = textInfo.VerticalAlignment == VerticalAlignment.Top ? -textInfo.Rect.Width / 2 :
                    (textInfo.VerticalAlignment == VerticalAlignment.Bottom ?
                    (textInfo.Rect.Width / 2) - text.Height :
                    - text.Height / 2);

                double y;
                if (textInfo.HorizontalAlignment == TextAlignment.Left)
                    y = -textInfo.Rect.Height / 2;
                else if (textInfo.HorizontalAlignment == TextAlignment.Right)
                    y = textInfo.Rect.Height / 2 - text.Width;
                else y = -text.Width / 2;
            }
            else if (textInfo.Angle == 180)
            {
                // At 180 degrees width and height keep their own axes. With rectangle height 60
                // and text height 20, y is -30 for Top, 10 for Bottom and -10 for Center.
                double y = textInfo.VerticalAlignment == VerticalAlignment.Top ? -textInfo.Rect.Height / 2 :
                    (textInfo.VerticalAlignment == VerticalAlignment.Bottom ?
                    (textInfo.Rect.Height / 2) - text.Height :
                    -text.Height / 2);

                double x;
                if (textInfo.HorizontalAlignment == TextAlignment.Left)
                    x = -textInfo.Rect.Width / 2;
                else if (textInfo.HorizontalAlignment == TextAlignment.Right)
                    x = textInfo.Rect.Width / 2 - text.Width;
                else x = -text.Width / 2;                
            }
            else if (textInfo.Angle == 270)
            {
                double x = textInfo.VerticalAlignment == VerticalAlignment.Top ? -textInfo.Rect.Width / 2 :
                    (textInfo.VerticalAlignment == VerticalAlignment.Bottom ?
                    (textInfo.Rect.Width / 2) - text.Height :
                    -text.Height / 2);

                double y;
                if (textInfo.HorizontalAlignment == TextAlignment.Left)
                    y = -textInfo.Rect.Height / 2;
                else if (textInfo.HorizontalAlignment == TextAlignment.Right)
                    y = textInfo.Rect.Height / 2 - text.Width;
                else y = -text.Width / 2;                
            }
            else
            {
                double x = -text.Width / 2;
                double y = -text.Height / 2;
            }
        }

        /// <summary>
        /// Uses the same build-then-wrap steps as drawing, so the width limit comes from
        /// textInfo.Rect. Italic text gets an extra quarter of the point size in width, so 12 pt
        /// adds 3.
        /// </summary>
        public static Size MeasureText(double width, StiTextInfo textInfo)
        {
            FormattedText text = GetFormattedText(textInfo);            
            SetWrapping(text, textInfo.TextWrapping);
            
            Size size = new Size(text.Width, text.Height);
            if (textInfo.FontStyleItalic) 
                size.Width += textInfo.FontSizeInPoints / 4;
            
            return size;        
        }
    }
}
