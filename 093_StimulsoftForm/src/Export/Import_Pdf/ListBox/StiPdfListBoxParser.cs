/*
 * Converts one PDF list box field, whose properties are raw strings, into a
 * StiPdfImportListBoxElement. Each region reads one key, cuts it by fixed character counts and
 * splits it. DA gives the font and text color, Rect the position, F the visibility and Ff the
 * flags. T and TU give the name and tooltip, Opt and V the items and selection, and BG the
 * background. DA, Rect and Opt are used without a null test, so the field must carry them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Form.Export.Import_Pdf.Fonts;
using System.Drawing;
using Stimulsoft.Form.Export.Import_Pdf.ImportUtils;
using Stimulsoft.Form.Export.Import_Pdf.CommonElements;
using System.Globalization;

namespace Stimulsoft.Form.Export.Import_Pdf.ListBox
{
    internal class StiPdfListBoxParser
    {
        internal static StiPdfImportListBoxElement ListBoxParser(StiPdfImportDocument document,
            StiPdfImportObject element)
        {
            var returnElement = new StiPdfImportListBoxElement();

            #region Font
            // The font name is token 0 of DA minus its first two characters, and the size is token
            // 1, so a DA such as "(/Helv 12 Tf 0 g)" gives the name Helv and the size 12.
            string DAFontName = (element.Properties["DA"] as string).Split(' ')[0].Remove(0, 2);
            FontFamily drawingFont = new FontFamily("Segoe UI");
            // The loop never breaks, so when two fonts share a name the last one wins.
            foreach (StiPdfImportFont pdfFont in document.Fonts)
            {
                if (pdfFont.Name == DAFontName)
                {
                    drawingFont = pdfFont.PdfFont.FontFamily;
                }
            }
            returnElement.Font = new Font(drawingFont,
                float.Parse((element.Properties["DA"] as string).Split(' ')[1], CultureInfo.InvariantCulture),
                FontStyle.Regular, GraphicsUnit.Point);
            #endregion

            #region Location
            // Token 0 is skipped, and tokens 3 and 4 are edges, not sizes: "[ 10 20 110 40 ]"
            // gives X 10, Y 20, Width 100 and Height 20.
            string[] rectVals = (element.Properties["Rect"] as string).Split(' ');
            returnElement.X = decimal.Parse(rectVals[1].ToString(), CultureInfo.InvariantCulture);
            returnElement.Y = decimal.Parse(rectVals[2].ToString(), CultureInfo.InvariantCulture);
            returnElement.Width = decimal.Parse(rectVals[3].ToString(), CultureInfo.InvariantCulture) - returnElement.X;
            returnElement.Height = decimal.Parse(rectVals[4].ToString(), CultureInfo.InvariantCulture) - returnElement.Y;
            #endregion

            #region IsVisible
            // Only the strings "4" and "6" change IsVisible; any other value, or none, leaves it
            // unchanged.
            if ((element.Properties["F"] as string) == "4")
            {
                returnElement.IsVisible = true;
            }
            else if ((element.Properties["F"] as string) == "6")
            {
                returnElement.IsVisible = false;
            }
            #endregion

            #region IsReadOnly\Required\IsMumtipleSelection
            int ffIndex;
            if ((element.Properties["Ff"] as string) != null)
            {
                ffIndex = int.Parse(element.Properties["Ff"] as string);
                // The bit 2097152 marks multiple selection and is subtracted before the lower
                // bits are checked.
                if ((ffIndex & 2097152) != 0)
                {
                    returnElement.IsMultipleSelection = true;
                    ffIndex -= 2097152;
                }
                // Only the low two bits decide the next branch, so Ff 2097155 makes the element
                // multiple-selection, read-only and required.
                ffIndex &= 3;
                if (ffIndex == 1)
                {
                    returnElement.IsReadOnly = true;
                }
                else if (ffIndex == 2)
                {
                    returnElement.Required = true;
                }
                else if (ffIndex == 3)
                {
                    returnElement.IsReadOnly = true;
                    returnElement.Required = true;
                }
            }
            #endregion

            #region Name
            if (element.Properties["T"] != null)
            {
                // T loses its first and last characters, so "(Field1)" becomes Field1.
                returnElement.Name = (element.Properties["T"] as string)
                    .Remove((element.Properties["T"] as string).Length - 1, 1)
                    .Remove(0, 1);
            }
            #endregion

            #region Tooltip
            if (element.Properties["TU"] != null)
            {
                // The order matters: TU drops its last character, then its NUL characters, then
                // three leading characters, so the leading cut applies to the text after NUL
                // removal.
                returnElement.Tooltip = (element.Properties["TU"] as string)
                    .Remove((element.Properties["TU"] as string).Length - 1, 1)
                    .Replace("\0", "").Remove(0, 3);
            }
            #endregion

            #region Options\SelectedValues
            // Opt loses its outer characters and is split on ')', so "[ (A) (Bee) ]" gives the
            // pieces " (A", " (Bee" and " ".
            string[] options = (element.Properties["Opt"] as string)
                .Remove((element.Properties["Opt"] as string).Length - 1, 1)
                .Remove(0, 1).Split(')');

            // When V is missing or empty, SelectedItems keeps its default of null; a V of
            // "(A)(Bee)" yields A and Bee.
            if (!string.IsNullOrEmpty(element.Properties["V"] as string))
            {
                // Takes the text inside each pair of parentheses in V as one item.
                returnElement.SelectedItems = System.Text.RegularExpressions.Regex.Matches(element.Properties["V"] as string, @"\(([^)]*)\)")
                .Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value).ToArray();
            }

            foreach (string opt in options)
            {
                // Pieces of two characters or fewer are skipped and the rest lose two leading
                // characters, so " (A" becomes A while " " is dropped.
                if (!string.IsNullOrEmpty(opt) && opt.Length > 2)
                {
                    string option = opt.Remove(0, 2);
                    // Options starts as null and gains one line per item, each ending with a
                    // newline; if no piece qualifies, it stays null.
                    returnElement.Options += option + Environment.NewLine;
                }
            }
            #endregion

            #region ARGBBackGround
            if (!string.IsNullOrEmpty(element.Properties["BG"] as string))
            {
                // BG loses two leading and three trailing characters. A token that fails to parse
                // ends the loop in the empty catch, and the numbers added before it are kept.
                var ARGBBGString = (element.Properties["BG"] as string)
                    .Remove((element.Properties["BG"] as string).Length - 3, 3)
                    .Remove(0, 2)
                    .Split(' ');
                try
                {
                    for (int i = 0; i < ARGBBGString.Length; i++)
                    {
                        returnElement.ARGBBackground.Add(double.Parse(ARGBBGString[i], CultureInfo.InvariantCulture));
                    }
                }
                catch { }
            }
            #endregion

            #region ARGBForeground
            if (!string.IsNullOrEmpty(element.Properties["DA"] as string))
            {
                // DA is cut the same way as BG: "(/Helv 12 Tf 0 0 1 rg)" becomes "Helv 12 Tf 0 0 1
                // ", which splits into seven tokens, the last one empty.
                var ARGBFGString = (element.Properties["DA"] as string)
                    .Remove((element.Properties["DA"] as string).Length - 3, 3)
                    .Remove(0, 2)
                    .Split(' ');
                try
                {
                    // Skipping tokens 0 to 2 and the last token leaves 0, 0 and 1 in that example.
                    for (int i = 3; i < ARGBFGString.Length - 1; i++)
                    {
                        returnElement.ARGBForeground.Add(double.Parse(ARGBFGString[i], CultureInfo.InvariantCulture));
                    }
                }
                catch { }
            }
            #endregion

            return returnElement;
        }
    }
}
