/*
 * Splits a report component's content at the point where it stops fitting in its height: BreakText
 * handles plain text and BreakRichText handles RTF. For plain text, a binary search measures
 * prefixes as WPF FormattedText to find the longest one that fits, then moves the cut back to a
 * word boundary. Rich text is laid out in a StiRichTextBox, cut at the line that reaches the box's
 * bottom edge, and stepped back line by line until the first part fits; both halves are returned
 * as RTF strings. The class derives from MarshalByRefObject, so BreakRichText can create an
 * instance in another AppDomain and call BreakRichTextCore through the proxy that
 * CreateInstanceAndUnwrap returns.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.ComponentModel;
using System.Text;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Report.Wpf
{
    public class StiWpfBreakTextHelper : MarshalByRefObject, IStiWpfBreakTextHelper
    {
        /// <summary>
        /// Returns the part of text that fits in rect's height and leaves the rest in text; when
        /// everything fits, text becomes empty. If StiTextWpfPainter gives no text info or an empty
        /// text, the result is empty and text is left unchanged.
        /// </summary>
        public string BreakText(RectangleD rect, ref string text, Report.Components.StiText textComp)
        {
            var textInfo = StiTextWpfPainter.GetTextInfoFromText(textComp, new System.Windows.Rect(
                rect.X, rect.Y,
                rect.Width, rect.Height), text);
            if (textInfo != null && textInfo.Text != null && textInfo.Text.Length > 0)
            {
                var formattedText = StiTextHelper.GetFormattedText(textInfo);
                StiTextHelper.SetWrapping(formattedText, textInfo.TextWrapping);
                if (formattedText.Height <= rect.Height)
                {
                    text = string.Empty;
                    return textInfo.Text;
                }

                // Invariant: a prefix of length left fits (zero trivially) and a prefix of length
                // right does not (the full text was just shown not to fit). When the loop ends,
                // right = left + 1 and left is the longest fitting length, as long as height only
                // grows with length. Each trial prefix overwrites textInfo.Text.
                int left = 0;
                int right = textInfo.Text.Length;
                string fullString = textInfo.Text;
                while (right - left > 1)
                {
                    int middle = (left + right) / 2;
                    textInfo.Text = fullString.Substring(0, middle);
                    var testFormattedText = StiTextHelper.GetFormattedText(textInfo);
                    StiTextHelper.SetWrapping(testFormattedText, textInfo.TextWrapping);
                    if (testFormattedText.Height > rect.Height)
                    {
                        right = middle;
                    }
                    else
                    {
                        left = middle;
                    }
                }

                // r keeps the character-level cut for the fallback below.
                int r = left;

                // Moves the cut back while it falls inside a run of letters or digits, so no word
                // is split. Example: for "Hello world" with left = 8, the checks at 8 and 7 move
                // it to 6, where a space precedes 'w', giving "Hello " and leaving "world".
                while (left > 0 && char.IsLetterOrDigit(fullString, left) && char.IsLetterOrDigit(fullString, left - 1))
                    left--;

                // A single word wider than the box would back the cut to zero and return nothing,
                // so the character-level cut r is used instead.
                if (left == 0)
                    left = r;

                text = fullString.Substring(left);
                return fullString.Substring(0, left);
            }
            return string.Empty;
        }

        /// <summary>
        /// Splits baseComponent's RTF at the last fitting line: the base keeps the first part, and
        /// dividedComponent, also a StiRichText, receives the rest. The split rectangle is the
        /// paint rectangle minus the text margins. When domain is given, the split runs in an
        /// instance created in that AppDomain. A null split returns false and leaves both
        /// components unchanged.
        /// </summary>
        public bool BreakRichText(StiComponent baseComponent, StiComponent dividedComponent,
            double devideFactor, ref double divideLine, System.AppDomain domain)
        {
            StiRichText richText = baseComponent as StiRichText;
            RectangleD rect = richText.GetPaintRectangle(true, false);
            rect = richText.ConvertTextMargins(rect, true);
            var wpfRect = new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height);

            string[] strs;
            if (domain != null)
            {
                var painter = domain.CreateInstanceAndUnwrap(GetType().Assembly.FullName, GetType().FullName) 
                    as StiWpfBreakTextHelper;

                strs = painter.BreakRichTextCore(richText.RtfText, wpfRect, richText.WordWrap);
            }
            else
                strs = BreakRichTextCore(richText.RtfText, wpfRect, richText.WordWrap);

            if (strs == null)
                return false;

            //new guid
            if (StiOptions.Engine.RtfCache.Enabled)
            {
                // With the RTF cache on, both components get new guids before their RTF is
                // replaced.
                richText.NewGuid();
                (dividedComponent as StiRichText).NewGuid();
            }

            //set new strings
            richText.RtfText = strs[0];
            (dividedComponent as StiRichText).RtfText = strs[1];

            return true;
        }

        /// <summary>
        /// Value-changed handler that sets PagePadding back to zero whenever anything sets it to
        /// another value during the split.
        /// </summary>
        private void SetZero(object sender, System.EventArgs e)
        {
            var doc = (FlowDocument) sender;
            if (doc.PagePadding != new Thickness(0))
                doc.PagePadding = new Thickness(0);
        }

        /// <summary>
        /// Returns [first part, rest] as RTF, or null when no split position is found. Without word
        /// wrap the page width becomes 1,000,000, so lines do not wrap. Measure and Arrange at
        /// rect's size give the box a layout, so the position at its bottom-left corner, snapped to
        /// the nearest character, can be read and moved to the start of its line.
        /// </summary>
        public string[] BreakRichTextCore(string rtfText, System.Windows.Rect rect, bool wordWrap)
        {
            var richTextBox = new StiRichTextBox();
            //for pagePadding validation if needed
            var dpDescr = DependencyPropertyDescriptor.FromProperty(
                FlowDocument.PagePaddingProperty, typeof(FlowDocument));

            dpDescr.AddValueChanged(richTextBox.Document, SetZero);

            if (!wordWrap)
                richTextBox.Document.PageWidth = 1000000;

            StiRtfHelper.SetRtf(richTextBox, rtfText);

            richTextBox.Width = rect.Width;
            richTextBox.Height = rect.Height;

            richTextBox.Measure(new System.Windows.Size(rect.Width, rect.Height));
            richTextBox.Arrange(new System.Windows.Rect(0, 0, rect.Width, rect.Height));

            var position = richTextBox.GetPositionFromPoint(
                new Point(0, richTextBox.ActualHeight), true);
            if (position == null)
                return null;

            if (position != null)
                position = position.GetLineStartPosition(0);

            var tr = new TextRange(position.DocumentStart, position);
            var textRange = new TextRange(position, position.DocumentEnd);
            var retStrings = new string[2];
            var ms = new MemoryStream();
            tr.Save(ms, System.Windows.DataFormats.Rtf);
            // RTF bytes are turned into a string with Encoding.Default, the same encoding used for
            // every part here.
            retStrings[0] = Encoding.Default.GetString(ms.ToArray());

            // The first part is laid out alone at the same width with ten times the height. While
            // its desired height exceeds rect's height, the cut moves up one line and the first
            // part is saved again. A null line start ends the split with null.
            while (true)
            {
                var richTextBoxTest = new StiRichTextBox()
                {
                    Width = rect.Width
                };

                StiRtfHelper.SetRtf(richTextBoxTest, retStrings[0]);
                richTextBoxTest.Measure(new System.Windows.Size(rect.Width, rect.Height * 10));
                richTextBoxTest.Arrange(new System.Windows.Rect(0, 0, rect.Width, rect.Height * 10));
                var highTest = richTextBoxTest.DesiredSize.Height;

                if (highTest > rect.Height)
                {
                    position = position.GetLineStartPosition(-1);
                    if (position == null)
                        return null;

                    tr = new TextRange(position.DocumentStart, position);
                    using (MemoryStream wpfStream = new MemoryStream())
                    {
                        tr.Save(wpfStream, System.Windows.DataFormats.Rtf);
                        retStrings[0] = Encoding.Default.GetString(wpfStream.ToArray());
                    }
                }
                else
                    break;
            }

            //second part of richtext
            ms = new MemoryStream();
            
            // The second part runs from the final cut to the end of the document, so the two parts
            // meet at the same line start.
            textRange = new TextRange(position, position.DocumentEnd);
            textRange.Save(ms, System.Windows.DataFormats.Rtf);
            retStrings[1] = Encoding.Default.GetString(ms.ToArray());

            dpDescr.RemoveValueChanged(richTextBox.Document, SetZero);

            return retStrings;
        }
    }
}
