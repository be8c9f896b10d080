/*
 * Builds a text box element from a field object. Shared helpers fill appearance and layout. The
 * text comes from the appearance XObject when one is available and otherwise from the V entry, and
 * the Ff and MaxLen entries set password, multi-line, read-only, required and length limits.
 */
using Stimulsoft.Base;
using Stimulsoft.Form.Pdf.Import.Document;
using Stimulsoft.Form.Pdf.Import.Elements;
using Stimulsoft.Form.Pdf.Import.Utils;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Import.TextBox
{
    internal class StiPdfTextBoxParser
    {
        #region Methods
        internal static StiPdfImportTextBoxElement TextBoxParser(StiPdfImportDocument document, List<StiPdfImportObject> objects, StiPdfImportObject element)
        {
            StiPdfImportTextBoxElement textbox = new StiPdfImportTextBoxElement();

            StiPdfImportUtils.FontFinder(document, element, textbox);
            StiPdfImportUtils.GeometryFinder(element, textbox);
            StiPdfImportUtils.BorderWeightFinder(element, textbox);
            StiPdfImportUtils.BorderColorFinder(element, textbox);
            StiPdfImportUtils.BackgroundFinder(element, textbox);
            StiPdfImportUtils.ForegroundFinder(element, textbox);
            StiPdfImportUtils.TooltipFinder(element, textbox);
            StiPdfImportUtils.NameFinder(element, textbox);
            StiPdfImportUtils.TextAlignmentFinder(element, textbox);
            StiPdfImportUtils.VisibilityFinder(element, textbox);
            textbox.Text = StiPdfImportUtils.XObjectTextFinder(document, objects, element);

            // XObjectTextFinder returns this marker when it finds no value, and V is then decoded
            // by its shape. A NUL at index 3 sends it to TextStringDecoder, a trailing > drops two
            // leading and three trailing characters, and surrounding parentheses are stripped.
            // Anything else loses its first two characters, with NULs removed in the last three
            // cases.
            if (textbox.Text == "xObjectValueIsNull")
            {
                string t = element.Properties["V"] as string;
                string text = "";
                if (!string.IsNullOrEmpty(t))
                {
                    if (t.Length > 3 && t[3] == '\0')
                        text = StiPdfImportUtils.TextStringDecoder(t);
                    else if (t.Length > 2 && t[t.Length - 1] == '>')
                        text = t.Remove(t.Length - 3, 3).Remove(0, 2).Replace("\0", "");
                    else if (t.Length > 0 && t[0] == '(' && t[t.Length - 1] == ')')
                        text = t.Remove(t.Length - 1, 1).Remove(0, 1).Replace("\0", "");
                    else
                        text = t.Remove(0, 2).Replace("\0", "");

                    textbox.Text = text;
                }
                else
                {
                    textbox.Text = "";
                }
            }

            // This also runs when the earlier steps produced an empty string, giving V a second
            // pass through TextStringDecoder with backslashes removed.
            if (string.IsNullOrEmpty(textbox.Text) && !string.IsNullOrEmpty(element.Properties["V"] as string))
            {
                string text = StiPdfImportUtils.TextStringDecoder(element.Properties["V"] as string).Replace("\\", "");
                textbox.Text = text;
            }

            if (!string.IsNullOrEmpty(element.Properties["Ff"] as string))
            {
                // 0x2000 sets password and 0x1000 sets multi-line. Clearing them leaves the low
                // two bits unchanged, and those map 1 to read-only, 2 to required and 3 to both,
                // so Ff 4099 gives multi-line, read-only and required.
                int comb = int.Parse(element.Properties["Ff"] as string);
                if ((comb & 0x2000) != 0)
                {
                    textbox.IsPassword = true;
                    comb = comb & ~0x2000;
                }
                if ((comb & 0x1000) != 0)
                {
                    textbox.IsMultiLine = true;
                    comb = comb & ~0x1000;
                }
                switch (comb & 3)
                {
                    case 1://IsReadOnly
                        textbox.IsReadOnly = true;
                        break;
                    case 2://Required
                        textbox.Required = true;
                        break;
                    case 3://IsReadOnly + Required
                        textbox.IsReadOnly = true;
                        textbox.Required = true;
                        break;
                    default:
                        break;
                }
            }

            if (!string.IsNullOrEmpty(element.Properties["MaxLen"] as string))
            {
                // MaxLen must be an integer string, and any non-empty value turns the limit on.
                textbox.IsMaxLength = true;
                textbox.MaxLengthCount = int.Parse(element.Properties["MaxLen"] as string);
            }
            return textbox;
        }
        #endregion
    }
}
