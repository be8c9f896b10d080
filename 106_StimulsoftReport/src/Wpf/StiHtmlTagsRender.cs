/*
 * Draws a text component's text, which may carry HTML tags, into a WPF DrawingContext, clipped to
 * the given rectangle. StiTextRenderer.DrawTextForOutput does all the layout and fills two lists:
 * runs with position, colors, per-character widths and a font index, and the font states those
 * indexes point into. Draw then paints each run as a background rectangle and then its characters
 * one at a time, placing each at the x offset from the measured widths. GetTypeface maps a run's
 * font state to a WPF Typeface.
 */
using System.Collections;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Report.Wpf
{
    public static class StiHtmlTagsRender
    {
        /// <summary>
        /// Only bold and italic carry over into the Typeface, with normal stretch; underline and
        /// strikeout are applied later as text decorations.
        /// </summary>
        public static Typeface GetTypeface(StiTextRenderer.StiFontState fontState)
        {
            FontStyle style = fontState.FontBase.Italic ? FontStyles.Italic : FontStyles.Normal;
            FontWeight weight = fontState.FontBase.Bold ? FontWeights.Bold : FontWeights.Normal;
            return new Typeface(new FontFamily(fontState.FontBase.FontFamily.Name), style, weight, FontStretches.Normal);
        }

        public static void Draw(DrawingContext dc, StiText textComp, string text, Rect rect, Brush brush)
        {
            // Everything drawn below is clipped to rect, and the matching Pop at the end must stay
            // paired with this push.
            dc.PushClip(new RectangleGeometry(rect));

            System.Drawing.Color textColor = StiBrush.ToColor(textComp.TextBrush);
            System.Drawing.Color backColor = StiBrush.ToColor(textComp.Brush);

            ArrayList renderInfos = new ArrayList();
            ArrayList fonts = new ArrayList();

            // Layout uses the component's own measuring graphics, so run positions and widths come
            // from that measurement, not from WPF. The run list and the font list are filled by
            // this call and read together below.
            StiTextRenderer.DrawTextForOutput(
                textComp.GetMeasureGraphics(), text, textComp.Font,
                new RectangleD(rect.X, rect.Y, rect.Width, rect.Height), textColor, backColor,
                1, textComp.HorAlignment, textComp.VertAlignment, textComp.WordWrap,
                textComp.TextOptions.RightToLeft, 1.0, textComp.Angle, textComp.TextOptions.Trimming,
                textComp.TextOptions.LineLimit, textComp.AllowHtmlTags, renderInfos, fonts);

            foreach (StiTextRenderer.RunInfo renderInfo in renderInfos)
            {
                var backColorBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(renderInfo.BackColor));
                var textColorBrush = new SolidColorBrush(StiColorHelper.ColorToWpfColor(renderInfo.TextColor));

                //get run width
                double runWidth = 0;
                // The run's width is the sum of its characters' widths; for widths 5, 6 and 7 the
                // background is 18 units wide.
                for (int index = 0; index < renderInfo.Widths.Length; index++)
                {
                    runWidth += renderInfo.Widths[index];
                }

                //get run font and typeface
                var fontState = fonts[renderInfo.FontIndex] as StiTextRenderer.StiFontState;
                Typeface typeface = GetTypeface(fontState);

                // Run positions are relative to rect, so the rectangle's origin is added.
                double xPos = renderInfo.XPos + rect.X;
                double yPos = renderInfo.YPos + rect.Y;

                //draw background
                var rectR = new Rect(xPos, yPos, runWidth, fontState.LineHeight);
                // The background is drawn first so the characters end up on top of it; its height
                // is the font's line height.
                dc.DrawRectangle(backColorBrush, null, rectR);
                // Each character is drawn on its own and xPos moves by that character's measured
                // width, so the output follows the layout's spacing rather than WPF's shaping.
                for (int index = 0; index < renderInfo.Widths.Length; index++)
                {
                    //draw shifted symbol
                    char ch = renderInfo.Text[index];
                    string s = ch.ToString();

                    var formattedText = new FormattedText(s, System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                        typeface, fontState.FontBase.Size * 4 / 3, textColorBrush);

                    var decs = new TextDecorationCollection();
                    if (fontState.FontBase.Strikeout)
                        decs.Add(TextDecorations.Strikethrough);

                    if (fontState.FontBase.Underline)
                        decs.Add(TextDecorations.Underline);

                    formattedText.SetTextDecorations(decs);

                    dc.DrawText(formattedText, new Point(xPos, yPos));
                    xPos += renderInfo.Widths[index];
                }
            }            

            dc.Pop();
        }
    }
}
