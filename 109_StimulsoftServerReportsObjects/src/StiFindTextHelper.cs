/*
 * Reports whether any text component on a page contains a search string, with options to ignore
 * case and to require whole-word matches. Case is ignored by upper-casing both the search string
 * and each component's text with the invariant culture. Rich text components are first converted
 * from RTF to plain text through one RichTextBox, created on first need and disposed when the scan
 * ends, even after an exception. The first matching component ends the scan with true, and a null
 * page gives false.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;
using System;

namespace Stimulsoft.Server.Reports.Objects
{
    public static class StiFindTextHelper
    {
        public static bool Find(string value, StiPage page, bool matchCase, bool matchWholeWord)
        {
            // A null search string is treated as empty. Outside whole-word mode, an empty string
            // matches any component whose text is not null.
            value = value ?? string.Empty;

            if (page != null)
            {
                System.Windows.Forms.RichTextBox rtf = null;

                try
                {
                    if (!matchCase)
                        value = value.ToUpper(System.Globalization.CultureInfo.InvariantCulture);

                    foreach (StiComponent component in page.GetComponents())
                    {
                        var stiText = component as IStiText;
                        // Components that are not IStiText, or whose Text or internal text is
                        // null, are skipped.
                        if (stiText != null && stiText.Text != null && stiText.GetTextInternal() != null)
                        {
                            string textLine = stiText.GetTextInternal();
                            var richText = component as StiRichText;
                            if (richText != null)
                            {
                                if (rtf == null)
                                    rtf = new System.Windows.Forms.RichTextBox();

                                // One control is reused for every rich text component; each
                                // assignment replaces the previous content.
                                rtf.Rtf = richText.RtfText;
                                textLine = rtf.Text;
                            }

                            if (!matchCase)
                                textLine = textLine.ToUpper(System.Globalization.CultureInfo.InvariantCulture);

                            // Every occurrence is tested. The component matches when any
                            // occurrence has no letter or digit directly on either side.
                            if (matchWholeWord)
                            {
                                int index = textLine.IndexOf(value, StringComparison.InvariantCulture);
                                while (index != -1)
                                {
                                    // For "CAT" in "CATS CAT", the hit at 0 fails because 'S'
                                    // follows it. The search resumes at 1 and finds 5, where a
                                    // space comes before and the line ends after, so the component
                                    // matches.
                                    int nextIndex = index + value.Length;
                                    if ((index == 0 || !Char.IsLetterOrDigit(textLine, index - 1)) &&
                                        (nextIndex >= textLine.Length || !Char.IsLetterOrDigit(textLine, nextIndex)))
                                        return true;

                                    // Only an empty search string can leave index at the end of
                                    // the line. Breaking here keeps the next IndexOf from starting
                                    // past the end, where it throws.
                                    if (index >= textLine.Length) break;
                                    index = textLine.IndexOf(value, index + 1, StringComparison.InvariantCulture);
                                }
                                // In whole-word mode a component with no qualifying occurrence is
                                // skipped and never falls back to the plain substring test below.
                                continue;
                            }

                            if (textLine.IndexOf(value, StringComparison.InvariantCulture) >= 0) return true;
                        }
                    }

                }
                finally
                {
                    // Disposes the shared control once, whether the scan returned, finished or
                    // threw.
                    if (rtf != null)
                    {
                        rtf.Dispose();
                        rtf = null;
                    }
                }
            }

            return false;
        }
    }
}
