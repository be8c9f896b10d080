/*
 * Builds a radio-button group element from a PDF field object whose Kids entry lists the object
 * numbers of its buttons. Each kid is looked up in the shared object list and becomes one radio
 * button with its own rectangle, name, border colour, visibility, background and checked state.
 * The first kid's Rect alone sets the group's position and size. The parent's DA string gives
 * every button the same foreground colour, and its Ff flags set the group's read-only and required
 * state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Stimulsoft.Form.Pdf.Import.Document;
using Stimulsoft.Form.Pdf.Import.Elements;
using Stimulsoft.Form.Pdf.Import.Utils;

namespace Stimulsoft.Form.Pdf.Import.SingleSelection
{
    internal class StiPdfSingleSelectionParser
    {
        internal static StiPdfImportSingleSelectionElement SingleSelectionParser(StiPdfImportDocument document, List<StiPdfImportObject> objects, StiPdfImportObject element)
        {
            var ss = new StiPdfImportSingleSelectionElement();
            var kidsIds = new List<int>();
            // Trims the array brackets and splits on the R of each indirect reference, so "[ 5 0 R
            // 6 0 R ]" becomes "5 0 " and " 6 0 ". The loop below skips empty pieces.
            string[] kidsPart = (element.Properties["Kids"] as string).Remove((element.Properties["Kids"] as string).Length - 3, 3).Remove(0,2).Split('R');    
            StiPdfImportUtils.FontFinder(document, element, ss);
            StiPdfImportUtils.TooltipFinder(element, ss);
            if (element.Properties["T"] != null)
            {
                // Strips the first three characters and the last one from the T string, then
                // removes any NUL characters.
                ss.GroupName = ((element.Properties["T"] as string).Remove((element.Properties["T"] as string).Length - 1, 1).Remove(0, 3)).Replace("\0", "");
            }
            foreach(string kid in kidsPart)
            {
                if (!string.IsNullOrEmpty(kid))
                {
                    // Dropping the last two characters removes a one-digit generation number and
                    // its trailing space. int.Parse accepts the surrounding spaces that remain, so
                    // " 6 0 " yields 6.
                    kidsIds.Add(int.Parse(kid.Remove(kid.Length - 2, 2)));
                }
            }
            // Rect tokens 1 to 4 are the two corners, and token 0 is the bracket. With a first-kid
            // Rect of "[ 100 700 112 712 ]" and three kids: X is 0, Y is 700, Width is 112 because
            // X is 0, and Height is (712 − 700) × 3 × 2 = 72. An empty Kids list throws here on
            // kidsIds[0].
            ss.Geometry.X = 0;
            ss.Geometry.Y = decimal.Parse((StiPdfImportUtils.GetObjById(objects, kidsIds[0]).Properties["Rect"] as string).Split(' ')[2].ToString(), CultureInfo.InvariantCulture);
            ss.Geometry.Width = decimal.Parse((StiPdfImportUtils.GetObjById(objects, kidsIds[0]).Properties["Rect"] as string).Split(' ')[3].ToString(), CultureInfo.InvariantCulture) - ss.Geometry.X;
            ss.Geometry.Height = ((decimal.Parse((StiPdfImportUtils.GetObjById(objects, kidsIds[0]).Properties["Rect"] as string).Split(' ')[4].ToString(), CultureInfo.InvariantCulture) - ss.Geometry.Y) * kidsIds.Count)*2;
            for(int i = 0; i < kidsIds.Count; i++)
            {
                int kidId = kidsIds[i];
                var radioButton = new StiPdfImportRadioButtonElement();
                var objRadioButton = StiPdfImportUtils.GetObjById(objects, kidId);
                string[] radioButtonRects = (objRadioButton.Properties["Rect"] as string).Split(' ');
                radioButton.Geometry.X = decimal.Parse(radioButtonRects[1].ToString(), CultureInfo.InvariantCulture);
                radioButton.Geometry.Y = decimal.Parse(radioButtonRects[2].ToString(), CultureInfo.InvariantCulture);
                radioButton.Geometry.Width = decimal.Parse(radioButtonRects[3].ToString(), CultureInfo.InvariantCulture) - radioButton.Geometry.X;
                // Buttons are square: the height copies the width, and the Rect's top edge is not
                // read.
                radioButton.Geometry.Height = radioButton.Geometry.Width;
                StiPdfImportUtils.NameFinder(objRadioButton, radioButton);
                StiPdfImportUtils.BorderColorFinder(objRadioButton, radioButton);
                StiPdfImportUtils.VisibilityFinder(objRadioButton, radioButton);
                // A lone button with no name of its own takes the parent field's name.
                if(kidsIds.Count == 1 && string.IsNullOrEmpty(radioButton.Name))
                {
                    StiPdfImportUtils.NameFinder(element, radioButton);
                }
                // Any appearance state other than Off, including a null value, marks the button as
                // checked. If several kids qualify, the selected index ends on the last of them.
                if ((objRadioButton.Properties["AS"] as string) != "Off")
                {
                    radioButton.IsChecked = true;
                    ss.SelectedRadiobuttonIndex = i;
                }
                if (!string.IsNullOrEmpty(objRadioButton.Properties["BG"] as string))
                {
                    // BG is trimmed by two characters at each end and split into numbers. A token
                    // that fails to parse stops the loop, but the values already added are kept.
                    string[] colors = (objRadioButton.Properties["BG"] as string).Remove((objRadioButton.Properties["BG"] as string).Length - 2, 2).Remove(0,2).Split(' ');
                    try
                    {
                        for (int j = 0; j < colors.Length; j++)
                            radioButton.ARGBBackground.Add(double.Parse(colors[j], CultureInfo.InvariantCulture));
                    }
                    catch { }
                }
                // Every button gets its foreground from the parent's DA, using tokens from index 3
                // up to the one before the last. For example, "/Helv 0 Tf 0 0 1 rg" gives 0, 0, 1.
                if (!string.IsNullOrEmpty(element.Properties["DA"] as string))
                {
                    string[] colors = (element.Properties["DA"] as string).Split(' ');
                    try
                    {
                        for (int j = 3; j < colors.Length - 1; j++)
                            radioButton.ARGBForeground.Add(double.Parse(colors[j], CultureInfo.InvariantCulture));
                    }
                    catch { }
                }
                ss.RadioButtonsCollection.Add(radioButton);
            }
            if (!string.IsNullOrEmpty(element.Properties["Ff"] as string))
            {
                // Ff is parsed outside any try, so a non-numeric value throws.
                int properties = int.Parse(element.Properties["Ff"] as string);
                // Removes the radio and no-toggle-to-off bits together, 49152 = 16384 + 32768, so
                // that only the read-only bit (1) and the required bit (2) remain. Any other
                // higher bit is masked off before the switch.
                if (properties >= 49152)
                {
                    properties -= 49152;
                }
                switch (properties & 3)
                {
                    case 1:
                        ss.IsReadOnly = true;
                        break;
                    case 2:
                        ss.Required = true;
                        break;
                    case 3:
                        ss.IsReadOnly = true;
                        ss.Required = true;
                        break;
                    default:
                        break;
                }
            }
            return ss;
        }
    }
}
