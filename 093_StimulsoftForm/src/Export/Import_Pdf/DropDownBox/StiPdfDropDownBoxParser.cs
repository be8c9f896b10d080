/*
 * Builds a drop-down element from a PDF choice field's property strings. It reads the font,
 * rectangle, visibility, field flags, name, tooltip, default value, option list and colours in
 * that order. The flags are decoded bitwise, so the editable bit pair and the low read-only and
 * required bits come from one number. Strings are taken apart at fixed positions, so a missing DA,
 * Rect or Opt throws.
 */
using Stimulsoft.Form.Export.Import_Pdf.Elements;
using Stimulsoft.Form.Export.Import_Pdf.Fonts;
using System.Drawing;
using System.Globalization;


namespace Stimulsoft.Form.Export.Import_Pdf.DropDownBox
{
    internal class StiPdfDropDownBoxParser
    {
        internal static StiPdfImportDropDownBoxElement DropDownBoxParser(StiPdfImportDocument document, StiPdfImportObject element)
        {
            StiPdfImportDropDownBoxElement itemDropbox = new StiPdfImportDropDownBoxElement();
            string name = (element.Properties["DA"] as string).Split(' ')[0].Remove(0, 2);
            var family = new FontFamily("Segoe UI");
            foreach (var item in document.Fonts)
            {
                if (item.Name == name)
                {
                    family = item.PdfFont.FontFamily;
                }
            }
            itemDropbox.Font = new Font(family, float.Parse((element.Properties["DA"] as string).Split(' ')[1], CultureInfo.InvariantCulture), FontStyle.Regular, GraphicsUnit.Point);

            string[] Rect = (element.Properties["Rect"] as string).Split(' ');
            itemDropbox.X = decimal.Parse(Rect[1].ToString(), CultureInfo.InvariantCulture);
            itemDropbox.Y = decimal.Parse(Rect[2].ToString(), CultureInfo.InvariantCulture);
            itemDropbox.Width = decimal.Parse(Rect[3].ToString(), CultureInfo.InvariantCulture) - itemDropbox.X;
            itemDropbox.Height = decimal.Parse(Rect[4].ToString(), CultureInfo.InvariantCulture) - itemDropbox.Y;
            if (element.Properties["F"] as string == "4")
            {
                itemDropbox.IsVisible = true;
            }
            else if (element.Properties["F"] as string == "6")
            {
                itemDropbox.IsVisible = false;
            }
            if (element.Properties["Ff"] as string != null)
            {
                var flag = int.Parse(element.Properties["Ff"] as string);
                // 393216 is 131072 plus 262144, and the text is editable only when both bits are
                // set. For example, Ff 393218 sets IsTextEditable, and 393218 & 3 = 2 then marks
                // the field Required.
                if ((flag & 393216) == 393216)
                {
                    itemDropbox.IsTextEditable = true;
                    flag -= 262144;
                }
                // Keeping only the two low bits means higher flag bits cannot hide the read-only
                // and required settings.
                flag &= 3;
                if (flag == 1)
                {
                    itemDropbox.IsReadOnly = true;
                }
                else if (flag == 2)
                {
                    itemDropbox.Required = true;
                }
                else if (flag == 3)
                {
                    itemDropbox.IsReadOnly = true;
                    itemDropbox.Required = true;
                }
            }
            if (element.Properties["T"] != null)
            {
                // The name loses its first and last characters.
                itemDropbox.Name = (element.Properties["T"] as string).Remove((element.Properties["T"] as string).Length - 1, 1).Remove(0, 1);
            }
            if (element.Properties["TU"] != null)
            {
                itemDropbox.Tooltip = (element.Properties["TU"] as string).Remove((element.Properties["TU"] as string).Length - 1, 1).Replace("\0", "").Remove(0, 3);
            }
            if (!string.IsNullOrEmpty(element.Properties["DV"] as string))
            {
                // The default value gets the same trim as the tooltip: the last character off,
                // NULs removed, then the first three characters off.
                itemDropbox.SelectedItem = (element.Properties["DV"] as string).Remove((element.Properties["DV"] as string).Length - 1, 1).Replace("\0", "").Remove(0, 3);
            }
            // Opt loses its outer first and last characters and is split at each ')'. Empty pieces
            // are skipped, and each remaining piece loses its NULs and its first three characters.
            string[] options = (element.Properties["Opt"] as string).Remove((element.Properties["Opt"] as string).Length - 1, 1).Remove(0, 1).Split(')');
            foreach (var item in options)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    var value = item.Replace("\0", "").Remove(0, 3);
                    // Options starts as null, and null concatenated with a string yields the
                    // string, so the first option needs no special case. Every option, including
                    // the last, ends with a newline.
                    itemDropbox.Options += value + System.Environment.NewLine;
                }
            }
            if (!string.IsNullOrEmpty(element.Properties["BG"] as string))
            {
                // BG is trimmed by two leading and three trailing characters, and each remaining
                // space-separated token becomes a background component. A token that fails to
                // parse stops the loop, but the components already added stay.
                string[] colorStr = (element.Properties["BG"] as string).Remove((element.Properties["BG"] as string).Length - 3, 3).Remove(0, 2).Split(' ');

                try
                {
                    for (int i = 0; i < colorStr.Length; i++)
                    {
                        itemDropbox.ARGBBackground.Add(double.Parse(colorStr[i], CultureInfo.InvariantCulture));
                    }
                }
                catch { }
            }
            if (!string.IsNullOrEmpty(element.Properties["DA"] as string))
            {
                // After the same trim, the DA tokens from index 3 up to but not including the last
                // become foreground components. With six tokens, indices 3 and 4 are added.
                string[] colorStr = (element.Properties["DA"] as string).Remove((element.Properties["DA"] as string).Length - 3, 3).Remove(0, 2).Split(' ');

                try
                {
                    for (int i = 3; i < colorStr.Length - 1; i++)
                    {
                        itemDropbox.ARGBForeground.Add(double.Parse(colorStr[i], CultureInfo.InvariantCulture));
                    }
                }
                catch { }
            }
            return itemDropbox;
        }
    }
}
