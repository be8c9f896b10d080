/*
 * Turns one PDF choice field into a drop-down element. Shared finders copy the common properties,
 * and OptionsCollector supplies the item list. The selected text comes from the first line of the
 * result of XObjectTextFinder. Only when that result is the "xObjectValueIsNull" marker or empty
 * is the "V" property decoded instead. "I" then gives the selected index, and "Ff" gives the
 * editable, read-only and required flags.
 */
using Stimulsoft.Form.Pdf.Import.Document;
using Stimulsoft.Form.Pdf.Import.Elements;
using Stimulsoft.Form.Pdf.Import.Fonts;
using Stimulsoft.Form.Pdf.Import.Utils;
using System;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Import.DropDownBox
{
    internal class StiPdfDropDownBoxParser
    {
        #region inner methods (internal)
        internal static StiPdfImportDropDownBoxElement DropDownBoxParser(StiPdfImportDocument document, List<StiPdfImportObject> objects, StiPdfImportObject element)
        {
            var DropDownBox = new StiPdfImportDropDownBoxElement();

            StiPdfImportUtils.FontFinder(document, element, DropDownBox);
            StiPdfImportUtils.GeometryFinder(element, DropDownBox);
            StiPdfImportUtils.BorderWeightFinder(element, DropDownBox);
            StiPdfImportUtils.BorderColorFinder(element, DropDownBox);
            StiPdfImportUtils.BackgroundFinder(element, DropDownBox);
            StiPdfImportUtils.ForegroundFinder(element, DropDownBox);
            StiPdfImportUtils.TooltipFinder(element, DropDownBox);
            StiPdfImportUtils.NameFinder(element, DropDownBox);
            StiPdfImportUtils.VisibilityFinder(element, DropDownBox);
            StiPdfImportUtils.OptionsCollector(document, element, DropDownBox);

            // Splitting on the first character of Environment.NewLine keeps only the first line of
            // the text.
            DropDownBox.SelectedItem = StiPdfImportUtils.XObjectTextFinder(document, objects, element).Split(Environment.NewLine.ToCharArray()[0])[0];

            if (DropDownBox.SelectedItem == "xObjectValueIsNull" || string.IsNullOrEmpty(DropDownBox.SelectedItem))
            {
                var str = element.Properties["V"] as string;
                var result = "";
                if (!string.IsNullOrEmpty(str))
                {
                    // A NUL at index 3 drops the first four characters and the last one. A
                    // trailing '>' drops the last three and the first two. Any other value just
                    // loses its first two characters. NULs are removed in every case.
                    if (str.Length > 3 && str[3] == 0)
                        result = str.Remove(str.Length - 1, 1).Remove(0, 4).Replace("\0", "");
                    else
                        if (str.Length > 2 && str[str.Length - 1] == '>')
                        result = str.Remove(str.Length - 3, 3).Remove(0, 2).Replace("\0", "");
                    else
                        result = str.Remove(0, 2).Replace("\0", "");

                    DropDownBox.SelectedItem = result;
                }
                else DropDownBox.SelectedItem = "";
            }

            // Without "I", SelectedItemIndex keeps its default of -1.
            if (!string.IsNullOrEmpty((element.Properties["I"] as string)))
            {
                // The index is the second space-separated token of "I".
                DropDownBox.SelectedItemIndex = int.Parse((element.Properties["I"] as string).Split(' ')[1]);
            }

            if (!string.IsNullOrEmpty((element.Properties["Ff"] as string)))
            {
                // Example: 393219 has the combo and edit bits, giving editable text, and its low
                // bits are 3, which is read-only and required. Only the two lowest bits set these
                // flags.
                int flag = int.Parse((element.Properties["Ff"] as string));
                // 393216 is 131072 plus 262144, so both bits must be set; either bit alone does
                // not make the text editable.
                if ((flag & 393216) == 393216)
                {
                    DropDownBox.IsTextEditable = true;
                    flag -= 262144;
                }
                flag &= 3;
                // A value of 0 leaves both IsReadOnly and Required false.
                switch (flag)
                {
                    case 1:
                        DropDownBox.IsReadOnly = true;
                        break;
                    case 2:
                        {
                            DropDownBox.Required = true;
                        }
                        break;
                    case 3:
                        DropDownBox.IsReadOnly = true;
                        DropDownBox.Required = true;
                        break;
                }
            }
            return DropDownBox;
        }
        #endregion inner methods (internal)
    }
}
