/*
 * Builds a single-selection group from a PDF parent field and the kid widgets listed in its Kids
 * value. The kid object numbers are cut out of the Kids string, and each one is looked up in
 * objects with GetObjById. The first kid's Rect sizes the group, and every kid becomes a
 * radio-button element with its own geometry, name, border, visibility, state and background.
 * Foreground comes from the parent's DA, and font, tooltip, group name and the Ff flags are read
 * from the parent.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Stimulsoft.Form.Pdf.Import
{
    internal class StiPdfSingleSelectionParser
    {
        #region Methods
        internal static StiPdfImportSingleSelectionElement SingleSelectionParser(StiPdfImportDocument document, List<StiPdfImportObject> objects, StiPdfImportObject element)
        {
            StiPdfImportSingleSelectionElement singleSelection = new StiPdfImportSingleSelectionElement();
            List<int> radioButtonsID = new List<int>();
            // Kids must be present and must list at least one reference. For a value shaped as "[
            // 5 0 R 6 0 R ]", cutting the last three and first two characters and splitting on 'R'
            // gives "5 0 " and " 6 0 ". The loop below then drops each piece's last two characters
            // and parses 5 and 6.
            string[] radioButtonIDCollection = (element.Properties["Kids"] as string).Remove((element.Properties["Kids"] as string).Length - 3, 3).Remove(0, 2).Split('R');

            StiPdfImportUtils.FontFinder(document, element, singleSelection);
            StiPdfImportUtils.TooltipFinder(element, singleSelection);

            if (element.Properties["T"] != null)
            {
                // The last character and the first three characters are dropped, and NUL
                // characters are removed from what is left.
                singleSelection.GroupName = (element.Properties["T"] as string).
                    Remove((element.Properties["T"] as string).Length - 1, 1).
                    Remove(0, 3).
                    Replace("\0", "");//for input as char
            }

            foreach (string id in radioButtonIDCollection)
            {
                // Empty pieces, such as one left after a trailing 'R', are skipped.
                if (!string.IsNullOrEmpty(id))
                    radioButtonsID.Add(int.Parse(id.Remove(id.Length - 2, 2)));
            }

            // The group starts at X 0 and takes Y and Width from tokens 2 and 3 of the first kid's
            // Rect. For "[ 10 20 30 40 ]" and three kids, Y is 20, Width is 30 and Height is (40 -
            // 20) * 3 * 2 = 120. An empty kid list makes radioButtonsID[0] throw.
            singleSelection.Geometry.X = 0;
            singleSelection.Geometry.Y = decimal.Parse((StiPdfImportUtils.GetObjById(objects, radioButtonsID[0]).Properties["Rect"] as string).Split(' ')[2].ToString(), CultureInfo.InvariantCulture);
            singleSelection.Geometry.Width = decimal.Parse((StiPdfImportUtils.GetObjById(objects, radioButtonsID[0]).Properties["Rect"] as string).Split(' ')[3].ToString(), CultureInfo.InvariantCulture) - singleSelection.Geometry.X;
            singleSelection.Geometry.Height = ((decimal.Parse((StiPdfImportUtils.GetObjById(objects, radioButtonsID[0]).Properties["Rect"] as string).Split(' ')[4].ToString(), CultureInfo.InvariantCulture) - singleSelection.Geometry.Y) * radioButtonsID.Count) * 2;//умножить на количество radioButton * 2

            for (int i = 0; i < radioButtonsID.Count; i++)
            {
                int id = radioButtonsID[i];
                StiPdfImportRadioButtonElement radioButton = new StiPdfImportRadioButtonElement();
                StiPdfImportObject currentPdfRadioButton = StiPdfImportUtils.GetObjById(objects, id);
                string[] rectCollection = (currentPdfRadioButton.Properties["Rect"] as string).Split(' ');

                // Each kid takes X, Y and its right edge from Rect tokens 1 to 3 and is made
                // square, so "[ 10 20 30 40 ]" gives X 10, Y 20, and a Width and Height of 20.
                radioButton.Geometry.X = decimal.Parse(rectCollection[1].ToString(), CultureInfo.InvariantCulture);
                radioButton.Geometry.Y = decimal.Parse(rectCollection[2].ToString(), CultureInfo.InvariantCulture);
                radioButton.Geometry.Width = decimal.Parse(rectCollection[3].ToString(), CultureInfo.InvariantCulture) - radioButton.Geometry.X;
                radioButton.Geometry.Height = radioButton.Geometry.Width;

                StiPdfImportUtils.NameFinder(currentPdfRadioButton, radioButton);
                StiPdfImportUtils.BorderColorFinder(currentPdfRadioButton, radioButton);
                StiPdfImportUtils.VisibilityFinder(currentPdfRadioButton, radioButton);

                // A lone kid with no name of its own takes the parent's name instead.
                if (radioButtonsID.Count == 1 && string.IsNullOrEmpty(radioButton.Name))
                {
                    StiPdfImportUtils.NameFinder(element, radioButton);//finding group radiobutton name
                }

                // A missing AS also differs from "Off", so it counts as checked. When several kids
                // are checked, SelectedRadiobuttonIndex keeps the last one.
                if (currentPdfRadioButton.Properties["AS"] as string != "Off")
                {
                    radioButton.IsChecked = true;
                    singleSelection.SelectedRadiobuttonIndex = i;
                }
                if (!string.IsNullOrEmpty(currentPdfRadioButton.Properties["BG"] as string))
                {
                    // BG loses its first two and last two characters before it is split on spaces.
                    // A token that fails to parse ends the list and keeps the values already
                    // added.
                    string[] bgColorCollection = (currentPdfRadioButton.Properties["BG"] as string).Remove((currentPdfRadioButton.Properties["BG"] as string).Length - 2, 2).Remove(0, 2).Split(' ');
                    try
                    {
                        for (int j = 0; j < bgColorCollection.Length; j++)
                        {
                            radioButton.ARGBBackground.Add(double.Parse(bgColorCollection[j], CultureInfo.InvariantCulture));
                        }
                    }
                    catch { }
                }
                if (!string.IsNullOrEmpty(element.Properties["DA"] as string))//берём foreground с родительского объекта
                {
                    string[] fgColorCollection = (element.Properties["DA"] as string).Split(' ');
                    try
                    {
                        // Tokens from index 3 up to the second-to-last are read as colour, so
                        // "/Helv 12 Tf 0 0 1 rg" gives 0, 0 and 1. The same parent colour is given
                        // to every kid.
                        for (int j = 3; j < fgColorCollection.Length - 1; j++)
                        {
                            radioButton.ARGBForeground.Add(double.Parse(fgColorCollection[j], CultureInfo.InvariantCulture));
                        }
                    }
                    catch { }
                }
                singleSelection.RadioButtonsCollection.Add(radioButton);
            }

            if (!string.IsNullOrEmpty(element.Properties["Ff"] as string))
            {                
                int ff = int.Parse(element.Properties["Ff"] as string);
                // Values of 49152 and above lose 49152, and then only the two low bits count. For
                // example, 49154 leaves 2 and marks the group required; any higher bits are
                // ignored.
                if (ff >= 49152) ff = ff - 49152;//Убираем лишнюю цифру
                switch (ff & 3)
                {
                    case 1:
                        singleSelection.IsReadOnly = true;
                        break;
                    case 2:
                        singleSelection.Required = true;
                        break;
                    case 3:
                        singleSelection.IsReadOnly = true;
                        singleSelection.Required = true;
                        break;
                }
            }

            return singleSelection;
        }
        #endregion
    }
}
