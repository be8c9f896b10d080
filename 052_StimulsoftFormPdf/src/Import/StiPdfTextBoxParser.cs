/*
 * Builds a text-box element from one PDF field object. The shared StiPdfImportUtils finders fill
 * font, geometry, border weight and colour, background, foreground, tooltip, name, alignment and
 * visibility. The text comes from XObjectTextFinder first, then from the field's V value in two
 * fallback passes. Last, the Ff flags and MaxLen set password, multi-line, read-only, required and
 * the length limit.
 */
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Import
{
    internal class StiPdfTextBoxParser
    {
        #region Methods
        internal static StiPdfImportTextBoxElement TextBoxParser(StiPdfImportDocument document, List<StiPdfImportObject> objects, StiPdfImportObject element)
        {
            StiPdfImportTextBoxElement textBoxElement = new StiPdfImportTextBoxElement();

            StiPdfImportUtils.FontFinder(document, element, textBoxElement);
            StiPdfImportUtils.GeometryFinder(element, textBoxElement);
            StiPdfImportUtils.BorderWeightFinder(element, textBoxElement);
            StiPdfImportUtils.BorderColorFinder(element, textBoxElement);
            StiPdfImportUtils.BackgroundFinder(element, textBoxElement);
            StiPdfImportUtils.ForegroundFinder(element, textBoxElement);
            StiPdfImportUtils.TooltipFinder(element, textBoxElement);
            StiPdfImportUtils.NameFinder(element, textBoxElement);
            StiPdfImportUtils.TextAlignmentFinder(element, textBoxElement);
            StiPdfImportUtils.VisibilityFinder(element, textBoxElement);

            textBoxElement.Text = StiPdfImportUtils.XObjectTextFinder(document, objects, element);

            // XObjectTextFinder returns the string "xObjectValueIsNull" to send control to reading
            // V directly. A null or empty V then leaves Text empty.
            if (textBoxElement.Text == "xObjectValueIsNull")
            {
                string text = element.Properties["V"] as string;
                string convertedText = "";

                if (!string.IsNullOrEmpty(text)) 
                {
                    // V is cut by its shape. When the fourth character is NUL, the last three and
                    // first four characters go. A value wrapped in parentheses, such as "(abc)",
                    // keeps only "abc". Any other shape loses its first two characters. Every
                    // branch removes NUL characters.
                    if (text.Length > 3 && text[3] == '\0')
                        convertedText = text.Remove(text.Length - 3, 3).Remove(0, 4).Replace("\0", "");
                    else if (text.Length > 2 && text[text.Length - 1] == '>')
                        convertedText = text.Remove(text.Length - 3, 3).Remove(0, 2).Replace("\0", "");//text in Hex format without UTF-16BE encoding BOM
                    else if (text.Length > 0 && text[0] == '(' && text[text.Length - 1] == ')')
                        convertedText = text.Remove(text.Length - 1, 1).Remove(0, 1).Replace("\0", "");
                    else
                        convertedText = text.Remove(0, 2).Replace("\0", "");

                    textBoxElement.Text = convertedText;
                }
                else textBoxElement.Text = "";
            }

            // This second fallback runs when the text is still empty, for example after
            // XObjectTextFinder returned an empty string. V loses its first and last characters
            // and every backslash, so "(a\b)" gives "ab".
            if (string.IsNullOrEmpty(textBoxElement.Text) && !string.IsNullOrEmpty(element.Properties["V"] as string))
            {
                string text = (element.Properties["V"] as string).Remove((element.Properties["V"] as string).Length - 1, 1).Remove(0, 1).Replace("\\", "");
                textBoxElement.Text = text;
            }

            if (!string.IsNullOrEmpty(element.Properties["Ff"] as string))
            {
                // A non-numeric Ff makes int.Parse throw. For 4099 the multi-line bit 4096 is set
                // and then cleared, leaving 3, which makes the box both read-only and required.
                int ff = int.Parse(element.Properties["Ff"] as string);

                // Password and multi-line are read as single flag bits, and the switch looks only
                // at the read-only and required bits.
                if ((ff & 8192) != 0)
                {
                    textBoxElement.IsPassword = true;
                    ff = ff & ~8192;
                }
                if ((ff & 4096) != 0)
                {
                    textBoxElement.IsMultiLine = true;
                    ff = ff & ~4096;
                }

                switch (ff & 3)
                {
                    case 1:
                        textBoxElement.IsReadOnly = true;
                        break;
                    case 2:
                        textBoxElement.Required = true;
                        break;
                    case 3:
                        textBoxElement.IsReadOnly = true;
                        textBoxElement.Required = true;
                        break;
                }               
            }

            // Any non-empty MaxLen turns the limit on, and a non-numeric value makes int.Parse
            // throw.
            if (!string.IsNullOrEmpty(element.Properties["MaxLen"] as string))
            {
                textBoxElement.IsMaxLength = true;
                textBoxElement.MaxLengthCount = int.Parse(element.Properties["MaxLen"] as string);
            }

            return textBoxElement;
        }
        #endregion
    }
}
