/*
 * Splits the text of a text component into lines for PDF export using WPF text measurement, so
 * line breaks and per-character widths follow how WPF lays out the same text. The constructor
 * attaches SplitTextIntoLines to the static split event of the PDF export service. The handler
 * reads the component, rectangle, source lines and wrap flag from the event arguments and appends
 * its results to the supplied LinesInfo list. GetTextHeight and MakeLineInfo are its helpers. All
 * measurement goes through one StiTextInfo whose Text is overwritten before each measurement.
 */
using System.Linq;
using System.Windows;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Painters;

using System;

using Stimulsoft.Report;
using Stimulsoft.Report.Styles;
using Stimulsoft.Report.Units;

namespace Stimulsoft.Report.Wpf.Helpers
{
    public class StiPdfTextHelper
    {
        public StiPdfTextHelper()
        {
            // The subscription is made on construction, so this splitting applies only after an
            // instance has been created.
            StiPdfExportService.SplitTextIntoLinesEvent += SplitTextIntoLines;
        }

        public static string SplitTextIntoLines(object sender, StiSplitTextIntoLinesEventArgs e)
        {
            var textComp = e.TextComp;
            var rectD = e.RectD;
            var TextToRender = e.Text;
            var LinesInfo = e.LinesInfo;
            var WordWrap = e.WordWrap;
            var fullJustification = textComp.HorAlignment == StiTextHorAlignment.Width;

            // A negative height is clamped to zero before the WPF rectangle is built.
            var rect = new Rect(rectD.X, rectD.Y, rectD.Width, Math.Max(rectD.Height, 0));
            var textInfo = StiTextWpfPainter.GetTextInfoFromText(textComp, rect, string.Empty);

            // Measuring a single space gives the height of one line, used as the wrap threshold,
            // and the width later assigned to every space.
            textInfo.Text = " ";
            var ft = StiTextHelper.GetFormattedText(textInfo);
            StiTextHelper.SetWrapping(ft, textInfo.TextWrapping);

            //get height of one letter
            Point origin = new Point(0, 0);
            var oneLetterSpaceSize = ft.BuildHighlightGeometry(origin, 0, 1);
            var oneLetterSpaceSize2 = oneLetterSpaceSize.Bounds;

            for (var index = 0; index < TextToRender.Count; index++)
            {
                var s = TextToRender[index];

                if (s.Length == 0)
                {
                    LinesInfo.Add(new StiTextRenderer.LineInfo { Text = string.Empty });
                }
                else if (WordWrap)
                {
                    // A substring counts as fitting on one line while its wrapped height stays at
                    // or below 1.5 line heights; wrapping onto a second line exceeds this.
                    var actualWidthRemainderLimit = oneLetterSpaceSize2.Height * 1.5;

                    const int incStep = 15;
                    var i = 0;

                    while (i < s.Length)
                    {
                        int i1 = i + 1;
                        while (true)
                        {
                            // Coarse search: the candidate end moves forward 15 characters at a
                            // time while the longer substring still fits. Near the end the step
                            // shrinks to the characters left, and a step below 2 hands over to the
                            // single-character search.
                            var fullPageIncStep = incStep;
                            if (i1 + fullPageIncStep >= s.Length)
                            {
                                fullPageIncStep = (s.Length - 1) - i1;
                            }

                            if (fullPageIncStep >= 2 &&
                                GetTextHeight(textInfo, s.Substring(i, i1 + fullPageIncStep - i)) <= actualWidthRemainderLimit)
                            {
                                i1 += fullPageIncStep;
                            }
                            else
                            {
                                break;
                            }
                        }
                        // Fine search: the end grows one character at a time. For example, with i
                        // at 0, if the first 25 characters fit but 26 do not, i1 ends at 25.
                        while ((i1 < s.Length) &&
                            GetTextHeight(textInfo, s.Substring(i, i1 + 1 - i)) <= actualWidthRemainderLimit)
                        {
                            i1++;
                        }

                        // Reaching the end means the remainder fits, and it is added after the
                        // loop without justification.
                        if (i1 == s.Length)
                        {
                            break;
                        }

                        var testText = s.Substring(i, i1 + 1 - i);
                        textInfo.Text = testText;
                        var formattedText = StiTextHelper.GetFormattedText(textInfo);
                        StiTextHelper.SetWrapping(formattedText, textInfo.TextWrapping);

                        // The test text holds one character more than fits, so WPF wraps it.
                        // Stepping back until the highlighted prefix is one line high finds where
                        // WPF itself broke the line, such as after a space.
                        while (i1 > i)
                        {
                            var geom = formattedText.BuildHighlightGeometry(origin, 0, i1 - i);
                            if (geom.Bounds.Height < actualWidthRemainderLimit)
                            {
                                break;
                            }
                            i1--;
                        }

                        // Each wrapped line before the last gets full justification when the
                        // component is width aligned.
                        LinesInfo.Add(MakeLineInfo(s, i, i1 - i, textInfo, fullJustification));
                        i = i1;
                    }

                    if (i < s.Length)
                    {
                        LinesInfo.Add(MakeLineInfo(s, i, s.Length - i, textInfo, false));
                    }
                }
                else
                {
                    LinesInfo.Add(MakeLineInfo(s, 0, s.Length, textInfo, false));
                }
            }

            foreach (var line in LinesInfo)
            {
                for (int index = 0; index < line.Text.Length; index++)
                {
                    var subStr = line.Text.Substring(index, 1);

                    // Spaces get the measured space width because FormattedText.Width leaves out
                    // trailing whitespace, so a lone space would measure as zero.
                    if (subStr == " ")
                    {
                        line.Widths[index] = oneLetterSpaceSize2.Width;
                    }
                    else
                    {
                        textInfo.Text = subStr;
                        var subFormattedText = StiTextHelper.GetFormattedText(textInfo);
                        StiTextHelper.SetWrapping(subFormattedText, textInfo.TextWrapping);

                        line.Widths[index] = subFormattedText.Width;
                    }
                }
            }

            // Results are passed back only through LinesInfo; the return value is always null.
            return null;
        }

        /// <summary>
        /// Overwrites the shared textInfo.Text, so callers must set it again before any other
        /// measurement.
        /// </summary>
        private static double GetTextHeight(StiTextInfo textInfo, string text)
        {
            textInfo.Text = text;
            var ft = StiTextHelper.GetFormattedText(textInfo);
            StiTextHelper.SetWrapping(ft, textInfo.TextWrapping);
            return ft.Height;
        }

        private static StiTextRenderer.LineInfo MakeLineInfo(string st, int begin, int length, StiTextInfo textInfo, bool needWidthAligh)
        {
            // Trailing whitespace is trimmed only from lines that end before the end of the
            // string. Widths is sized to the trimmed text and is filled in later by
            // SplitTextIntoLines.
            if (begin + length < st.Length)
            {
                while (length > 0 && char.IsWhiteSpace(st, begin + length - 1))
                {
                    length--;
                }
            }

            return new StiTextRenderer.LineInfo
            {
                Text = st.Substring(begin, length),
                NeedWidthAlign = needWidthAligh,
                Widths = new double[length]
            };
        }
    }
}
