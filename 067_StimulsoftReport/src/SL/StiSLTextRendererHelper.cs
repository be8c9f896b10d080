/*
 * Splits text into display lines and measures each one with an off-screen TextBlock set to the
 * font's family, style and weight. Without word wrap, the whole text is one line sized by the
 * block. With wrap, the block's width is fixed to the bounds and the height of a one-character
 * line is measured. BreakText is then asked repeatedly for the longest prefix of the remaining
 * text that still fits that height, and that prefix is cut off. Each LineInfo records offsets into
 * the original text, the shared line height, and a width measured at the font's own size.
 */
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Controls;

using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.SL
{
    /// <summary>
    /// Performs operations connected with text display
    /// </summary>
    public sealed class StiSLTextRendererHelper
    {
        #region Methods
        /// <summary>
        /// Breaks the text to separate strings and calculates the width of the strings.
        /// </summary>
        public static void GetTextLinesAndWidths(ref string text, Font font, RectangleD bounds,
               StiTextHorAlignment horAlignment, bool wordWrap, ref ArrayList textLines, ref ArrayList linesInfo)
        {
            var testTextBlock = new TextBlock();
            testTextBlock.Margin = new System.Windows.Thickness(3, 3, 0, 0);
            testTextBlock.FontFamily = new System.Windows.Media.FontFamily(font.Name);
            if (font.Italic) testTextBlock.FontStyle = System.Windows.FontStyles.Italic;
            if (font.Bold) testTextBlock.FontWeight = System.Windows.FontWeights.Bold;

            if (!wordWrap)
            {
                textLines.Add(text);

                testTextBlock.Text = text;
                testTextBlock.FontSize = font.Size;

                var linfo = new StiTextRenderer.LineInfo();
                linfo.Begin = 0; 
                linfo.End = text.Length;
                linfo.IndexOfMaxFont = 0;
                linfo.JustifyOffset = 0;
                linfo.LineHeight = testTextBlock.ActualHeight;
                linfo.NeedWidthAlign = false;
                linfo.Text = text;
                linfo.TextAlignment = horAlignment;
                linfo.Width = (int)testTextBlock.ActualWidth;

                linesInfo.Add(linfo);
                return;
            }
            else
            {
                testTextBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
                testTextBlock.Width = bounds.Width;

                // Fitting is tested at 1.3 times the font size, while widths are measured at the
                // plain size, so the block is switched back and forth for each line.
                testTextBlock.FontSize = font.Size * 1.3;
            }

            testTextBlock.Text = "1";

            // This is the height of a single line at the test size; any text that renders taller
            // than this has wrapped onto a second line.
            double defaultLineHeight = testTextBlock.ActualHeight;

            var stringBuilder = new StringBuilder(text);
            int begin = 0;

            while (stringBuilder.Length > 0)
            {
                string sss = BreakText(stringBuilder.ToString(), defaultLineHeight, testTextBlock);

                textLines.Add(sss);
                stringBuilder.Remove(0, sss.Length);

                var linfo = new StiTextRenderer.LineInfo();
                // Offsets accumulate across lines: breaking "Hello world" into "Hello " and
                // "world" gives Begin 0 to End 6, then Begin 6 to End 11.
                linfo.Begin = begin;
                begin += sss.Length;
                linfo.End = begin;
                linfo.IndexOfMaxFont = 0;
                linfo.JustifyOffset = 0;
                linfo.LineHeight = defaultLineHeight;
                linfo.NeedWidthAlign = false;
                linfo.Text = sss;
                linfo.TextAlignment = horAlignment;

                testTextBlock.Text = sss;
                testTextBlock.FontSize = font.Size;
                linfo.Width = (int)testTextBlock.ActualWidth;

                testTextBlock.FontSize = font.Size * 1.3;


                linesInfo.Add(linfo);
            }
        }

        /// <summary>
        /// Performs text wrap.
        /// </summary>
        private static string BreakText(string text, double defaultLineHeight, TextBlock testTextBlock)
        {
            testTextBlock.Text = text.ToString();

            if (testTextBlock != null && text != null && text.Length > 0)
            {
                // The whole remaining text fits on one line, so it is returned unchanged as the
                // last line.
                if (testTextBlock.ActualHeight <= defaultLineHeight)
                {
                    return testTextBlock.Text;
                }

                int minBreakIndex = 0;
                int maxBreakIndex = testTextBlock.Text.Length;
                string tempText = testTextBlock.Text;

                // Binary search on prefix length. A prefix of minBreakIndex characters fits one
                // line and a prefix of maxBreakIndex does not, so the loop stops with
                // minBreakIndex as the longest prefix that fits.
                while (maxBreakIndex - minBreakIndex > 1)
                {
                    int inter = (minBreakIndex + maxBreakIndex) / 2;
                    testTextBlock.Text = tempText.Substring(0, inter);

                    if (testTextBlock.ActualHeight > defaultLineHeight)
                        maxBreakIndex = inter;
                    else
                        minBreakIndex = inter;
                }

                maxBreakIndex = minBreakIndex;

                while (minBreakIndex > 0 && char.IsLetterOrDigit(tempText, minBreakIndex) && char.IsLetterOrDigit(tempText, minBreakIndex - 1)) minBreakIndex--;

                // A single word wider than the line leaves no earlier break, so the
                // character-level break found by the search is used instead.
                if (minBreakIndex == 0) minBreakIndex = maxBreakIndex;

                return tempText.Substring(0, minBreakIndex);
            }
            else
                return string.Empty;
        }
        #endregion
    }
}
