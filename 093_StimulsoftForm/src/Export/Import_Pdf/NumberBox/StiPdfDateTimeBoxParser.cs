/*
 * Builds a date-time box element from a PDF text field's property strings, following object
 * references into objects for the range script in V1 and the keystroke script in K. The K script's
 * function name and format argument choose between the date-time, date and time formats. The font,
 * rectangle, value, visibility, flags, length limit, name, tooltip, alignment and colours are read
 * at fixed positions, as in the other field parsers. A malformed string, or a missing DA, Rect or
 * K, therefore throws.
 */
using Stimulsoft.Form.Export.Import_Pdf.Elements;
using Stimulsoft.Form.Export.Import_Pdf.Fonts;
using Stimulsoft.Form.Export.Import_Pdf.ImportUtils;
using Stimulsoft.Form.Export.Import_Pdf.Utils.Enums;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace Stimulsoft.Form.Export.Import_Pdf.NumberBox
{
    internal class StiPdfDateTimeBoxParser
    {
        internal static StiPdfImportDateTimeBoxElement DateTimeBoxParser(StiPdfImportDocument document, List<StiPdfImportObject> objects, StiPdfImportObject element)
        {
            StiPdfImportDateTimeBoxElement itemDate = new StiPdfImportDateTimeBoxElement();

            // The font is chosen from DA as in the other parsers: the first token without its
            // first two characters names it, the last match in document.Fonts wins, and Segoe UI
            // is kept otherwise.
            string name = (element.Properties["DA"] as string).Split(' ')[0].Remove(0, 2);
            var family = new FontFamily("Segoe UI");
            foreach (var item in document.Fonts)
            {
                if (item.Name == name)
                {
                    family = item.PdfFont.FontFamily;
                }
            }
            itemDate.Font = new Font(family, float.Parse((element.Properties["DA"] as string).Split(' ')[1], CultureInfo.InvariantCulture), FontStyle.Regular, GraphicsUnit.Point);

            string[] Rect = (element.Properties["Rect"] as string).Split(' ');
            itemDate.X = decimal.Parse(Rect[1].ToString(), CultureInfo.InvariantCulture);
            itemDate.Y = decimal.Parse(Rect[2].ToString(), CultureInfo.InvariantCulture);
            itemDate.Width = decimal.Parse(Rect[3].ToString(), CultureInfo.InvariantCulture) - itemDate.X;
            itemDate.Height = decimal.Parse(Rect[4].ToString(), CultureInfo.InvariantCulture) - itemDate.Y;

            // A value ending in R, as an indirect reference such as 5 0 R does, is not copied.
            // Otherwise the value's first and last characters are dropped.
            if (!string.IsNullOrEmpty(element.Properties["V"] as string) && (element.Properties["V"] as string)[(element.Properties["V"] as string).Length - 1].ToString() != "R")
            {
                itemDate.Date = (element.Properties["V"] as string).Remove((element.Properties["V"] as string).Length - 1, 1).Remove(0, 1);
            }

            if (!string.IsNullOrEmpty(element.Properties["V1"] as string))
            {
                var value = element.Properties["V1"] as string;
                // V1 refers to an object whose JS string holds the range. The second
                // space-separated token is parsed as the minimum, and the fourth, minus its last
                // four characters, as the maximum; both must be invariant-culture decimals.
                int valueID = int.Parse(value.Split(' ')[0]);
                var obj = StiPdfImportUtils.GetObjById(objects, valueID);
                itemDate.IsMinMaxValues = true;
                itemDate.MinValue = decimal.Parse((obj.Properties["JS"] as string).Split(' ')[1], CultureInfo.InvariantCulture);
                itemDate.MaxValue = decimal.Parse((obj.Properties["JS"] as string).Split(' ')[3].Remove((obj.Properties["JS"] as string).Split(' ')[3].Length - 4, 4), CultureInfo.InvariantCulture);
            }

            if (element.Properties["F"] as string == "4")
            {
                itemDate.IsVisible = true;
            }
            else if (element.Properties["F"] as string == "6")
            {
                itemDate.IsVisible = false;
            }

            if (element.Properties["Ff"] as string != null)
            {
                // No bit masking is done here, unlike the drop-down parser. Only the exact values
                // 1, 2 and 3 set read-only and required, so a flag with any higher bit set changes
                // neither.
                var flag = int.Parse(element.Properties["Ff"] as string);

                if (flag == 1)
                {
                    itemDate.IsReadOnly = true;
                }
                else if (flag == 2)
                {
                    itemDate.Required = true;
                }
                else if (flag == 3)
                {
                    itemDate.IsReadOnly = true;
                    itemDate.Required = true;
                }
            }

            // When MaxLen is present a limit is switched on, and its text must be an integer or
            // int.Parse throws.
            if (element.Properties["MaxLen"] != null)
            {
                itemDate.IsMaxLength = true;
                itemDate.MaxLengthCount = int.Parse(element.Properties["MaxLen"] as string);
            }

            if (element.Properties["T"] != null)
            {
                itemDate.Name = (element.Properties["T"] as string).Remove((element.Properties["T"] as string).Length - 1, 1).Remove(0, 1);
            }

            if (element.Properties["TU"] != null)
            {
                itemDate.Tooltip = (element.Properties["TU"] as string).Remove((element.Properties["TU"] as string).Length - 1, 1).Replace("\0", "").Remove(0, 3);
            }

            // A missing or empty Q means left alignment. Values other than 1 and 2 leave the
            // property at its default.
            if (string.IsNullOrEmpty(element.Properties["Q"] as string))
            {
                itemDate.TextHorizontalAlignment = StiHorizontalAlignment.Left;
            }
            else if (element.Properties["Q"] as string == "1")
            {
                itemDate.TextHorizontalAlignment = StiHorizontalAlignment.Center;
            }
            else if (element.Properties["Q"] as string == "2")
            {
                itemDate.TextHorizontalAlignment = StiHorizontalAlignment.Right;
            }

            string keystroke = element.Properties["K"] as string;
            // K is parsed without a null check, so every field handled here must have a keystroke
            // reference.
            int keystrokeID = int.Parse(keystroke.Split(' ')[0]);
            var keystr = StiPdfImportUtils.GetObjById(objects, keystrokeID);
            // The JS string is split at backslashes, and the first piece without its first
            // character is the function name. For AFDate_KeystrokeEx, the second piece minus its
            // first two characters and its last character is the format pattern.
            string keystrok = (keystr.Properties["JS"] as string).Split('\\')[0].Remove(0, 1);
            if (keystrok == "AFDate_KeystrokeEx")
            {
                string dateFormat = (keystr.Properties["JS"] as string).Split('\\')[1].Remove((keystr.Properties["JS"] as string).Split('\\')[1].Length - 1, 1).Remove(0, 2);
                // Any format other than these two leaves DateFormat at its default value.
                if (dateFormat == "m/d/yyyy HH:MM")
                {
                    itemDate.DateFormat = StiDateTimeFormate.DateTime;
                }
                else if (dateFormat == "m/d/yyyy")
                {
                    itemDate.DateFormat = StiDateTimeFormate.Date;
                }
            }
            else if (keystrok == "AFTime_Keystroke")
            {
                itemDate.DateFormat = StiDateTimeFormate.Time;
            }
            // Colours are read as in the drop-down parser. All BG tokens become background
            // components, and DA tokens 3 up to the second-last become foreground components. Each
            // loop stops at the first token that fails to parse.
            if (!string.IsNullOrEmpty(element.Properties["BG"] as string))
            {
                string[] colorStr = (element.Properties["BG"] as string).Remove((element.Properties["BG"] as string).Length - 3, 3).Remove(0, 2).Split(' ');

                try
                {
                    for (int i = 0; i < colorStr.Length; i++)
                    {
                        itemDate.ARGBBackground.Add(double.Parse(colorStr[i], CultureInfo.InvariantCulture));
                    }
                }
                catch { }
            }
            if (!string.IsNullOrEmpty(element.Properties["DA"] as string))
            {
                string[] colorStr = (element.Properties["DA"] as string).Remove((element.Properties["DA"] as string).Length - 3, 3).Remove(0, 2).Split(' ');

                try
                {
                    for (int i = 3; i < colorStr.Length - 1; i++)
                    {
                        itemDate.ARGBForeground.Add(double.Parse(colorStr[i], CultureInfo.InvariantCulture));
                    }
                }
                catch { }
            }
            return itemDate;
        }

    }
}
