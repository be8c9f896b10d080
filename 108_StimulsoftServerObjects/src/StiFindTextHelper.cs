/*
 * Searches a page's component texts for a string, optionally ignoring case and optionally
 * requiring whole words. Rich text is converted to plain text through a single RichTextBox,
 * created on first need and disposed in finally. The search returns on the first component that
 * matches.
 */
using System.Globalization;
using System.Windows.Forms;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Server.Objects
{
	public static class StiFindTextHelper
	{
		public static bool Find(string value, Stimulsoft.Report.Components.StiPage page, bool matchCase, bool matchWholeWord)
		{
            // A null search value becomes empty, and an empty value matches any component with
            // non-null text when whole words are not required.
            value = value ?? string.Empty;

            if (page != null)
            {
                RichTextBox tempRichTextBox = null;

                try
                {
                    // Case-insensitive search upper-cases both sides with the invariant culture,
                    // so "abc" finds "ABC".
                    if (!matchCase)
                        value = value.ToUpper(CultureInfo.InvariantCulture);

                    var comps = page.GetComponents();

                    foreach (StiComponent component in comps)
                    {
                        var parameter = component as IStiText;

                        // Only components implementing IStiText with a non-null text value are
                        // searched.
                        if (parameter?.Text != null && parameter.Text.Value != null)
                        {
                            string text = parameter.Text.Value;

                            //for rich texts only
                            var richText = component as StiRichText;
                            if (richText != null)
                            {
                                if (tempRichTextBox == null)
                                    tempRichTextBox = new RichTextBox();

                                // The RTF markup is replaced by the box's plain text, so
                                // formatting codes are not matched.
                                tempRichTextBox.Rtf = richText.RtfText;
                                text = tempRichTextBox.Text;
                            }

                            if (!matchCase)
                                text = text.ToUpper(CultureInfo.InvariantCulture);

                            if (matchWholeWord)
                            {
                                // Every occurrence in each component is tested. The component
                                // matches when any occurrence stands alone.
                                for (var pos = text.IndexOf(value, System.StringComparison.InvariantCulture); pos != -1;
                                    pos = pos < text.Length ? text.IndexOf(value, pos + 1, System.StringComparison.InvariantCulture) : -1)
                                {
                                    // An occurrence preceded by a letter or digit lies inside a
                                    // word, so "cat" in "concat" is skipped.
                                    if (pos > 0 && char.IsLetterOrDigit(text, pos - 1))
                                        continue;

                                    var pos2 = pos + value.Length;

                                    // The character after the match must not be a letter or digit
                                    // either, so "cat" in "cats" is skipped while "cat," matches.
                                    if (pos2 < text.Length && char.IsLetterOrDigit(text, pos2))
                                        continue;

                                    return true;
                                }
                            }
                            else
                            {
                                if (text.IndexOf(value, System.StringComparison.InvariantCulture) >= 0)
                                    return true;
                            }
                        }
                    }
                }
                finally
                {
                    if (tempRichTextBox != null)
                    {
                        tempRichTextBox.Dispose();
                        tempRichTextBox = null;
                    }
                }
            }

            return false;
		}
	}
}
