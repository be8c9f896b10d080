/*
 * Builds one radio-group element from a PDF field whose Kids entry names its button widgets. The
 * child numbers are parsed from Kids and looked up in objects with StiPdfImportUtils.GetObjById,
 * so every referenced child must be present and Kids must name at least one. The loop over the
 * children tracks the smallest x and y and the largest right and top edges. After the loop it
 * subtracts X and Y from those edges to get the size. The loop also gathers visibility, selection,
 * colors and one option per child, and the font, flags, tooltip and name then come from the
 * parent.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Form.Export.Import_Pdf.Fonts;
using System.Drawing;
using Stimulsoft.Form.Export.Import_Pdf.ImportUtils;
using Stimulsoft.Form.Export.Import_Pdf.CommonElements;
using System.Globalization;

namespace Stimulsoft.Form.Export.Import_Pdf.SingleSelection
{
    internal class StiPdfSingleSelectionParser
    {
        internal static StiPdfImportSingleSelectionElement SingleSelectionParser(StiPdfImportDocument document,
            List<StiPdfImportObject> objects, StiPdfImportObject element)
        {
            var returnElement = new StiPdfImportSingleSelectionElement();

            #region Font
            // The font is set only when DA is present and non-empty. The last font in
            // document.Fonts whose name matches replaces Segoe UI.
            if (!string.IsNullOrEmpty(element.Properties["DA"] as string))
            {
                string DAFontName = (element.Properties["DA"] as string).Split(' ')[0].Remove(0, 2);
                FontFamily drawingFont = new FontFamily("Segoe UI");
                foreach (StiPdfImportFont pdfFont in document.Fonts)
                {
                    if (pdfFont.Name == DAFontName)
                    {
                        drawingFont = pdfFont.PdfFont.FontFamily;
                    }
                }
                // The size is token 1 of DA, parsed with the invariant culture, so "12" and "9.5"
                // read the same under any locale.
                returnElement.Font = new Font(drawingFont,
                    float.Parse((element.Properties["DA"] as string).Split(' ')[1], CultureInfo.InvariantCulture),
                    FontStyle.Regular, GraphicsUnit.Point);
            }
            #endregion

            #region Location
            // Радио-кнопки являются просто [общим объектом], который содержит в себе
            // [общие объекты], каждый из которых является самой радио-кнопкой AcroForm.
            // Соответственно, наш [общий объект] будет хранить указания на другие объекты,
            // следовательно, мы должны рассчитать свои координаты через составные объекты.

            string[] Kids = (element.Properties["Kids"] as string)
                .Remove((element.Properties["Kids"] as string).Length - 3, 3)
                .Remove(0, 2).Split('R');
            // KidsIndexes keeps the order of Kids, which the position fallback for the selected
            // index relies on.
            List<int> KidsIndexes = new List<int>();
            foreach (var kidIndex in Kids)
            {
                // Empty pieces from the split are skipped, so "[ 4 0 R 9 0 R ]" yields 4 and 9 in
                // Kids order.
                if (!string.IsNullOrEmpty(kidIndex))
                    KidsIndexes.Add(int.Parse(kidIndex.Remove(kidIndex.Length - 2, 2)));
            }

            // Ставим дефолты, после чего, мы проходим по объектам кнопок
            // (т.к. источник является флагом рендера и юзер скорее всего захочет узнать первый), и
            // устанавливаем в дефолты первые координаты. При следующем проходе, мы проверяем полученные
            // координаты, а так же координаты их ширины и высоты.
            returnElement.X = decimal.Parse((StiPdfImportUtils.GetObjById(objects, KidsIndexes[0]).Properties["Rect"] as string).Split(' ')[1].ToString(),
                CultureInfo.InvariantCulture);
            // X and Y start from the first child, so the minimums taken in the loop below begin at
            // real values; Width and Height hold the largest right and top edges until the loop ends.
            returnElement.Y = decimal.Parse((StiPdfImportUtils.GetObjById(objects, KidsIndexes[0]).Properties["Rect"] as string).Split(' ')[2].ToString(),
                CultureInfo.InvariantCulture);
            returnElement.Width = decimal.Parse((StiPdfImportUtils.GetObjById(objects, KidsIndexes[0]).Properties["Rect"] as string).Split(' ')[3].ToString(),
                CultureInfo.InvariantCulture);
            returnElement.Height = decimal.Parse((StiPdfImportUtils.GetObjById(objects, KidsIndexes[0]).Properties["Rect"] as string).Split(' ')[4].ToString(),
                CultureInfo.InvariantCulture);

            // Each child is fetched again by its number, and the updates below run in Kids order,
            // so later children override earlier ones for visibility, selection and colors.
            foreach (int index in KidsIndexes)
            {
                var kidObj = StiPdfImportUtils.GetObjById(objects, index);
                var location = (kidObj.Properties["Rect"] as string).Split(' ');
                decimal x = decimal.Parse(location[1].ToString(), CultureInfo.InvariantCulture);
                decimal y = decimal.Parse(location[2].ToString(), CultureInfo.InvariantCulture);
                // Width and height keep the largest right and top edges of all children.
                decimal right = decimal.Parse(location[3].ToString(), CultureInfo.InvariantCulture);
                decimal top = decimal.Parse(location[4].ToString(), CultureInfo.InvariantCulture);
                if (right > returnElement.Width) returnElement.Width = right;
                if (top > returnElement.Height) returnElement.Height = top;

                // The last child whose F is "4" or "6" decides IsVisible; other values leave it
                // unchanged.
                if ((kidObj.Properties["F"] as string) == "4")
                {
                    returnElement.IsVisible = true;
                }
                else if ((kidObj.Properties["F"] as string) == "6")
                {
                    returnElement.IsVisible = false;
                }

                // Any present appearance state other than "Off" selects this child; a numeric state
                // gives the index, otherwise the child's position is used.
                string state = kidObj.Properties["AS"] as string;
                if (state != null && state != "Off")
                {
                    int stateIndex;
                    // IndexOf returns the first position of the number, so for Kids 4 and 9 with
                    // button 9 on, the index is 1. A later child that is not "Off" replaces an
                    // earlier choice.
                    returnElement.SelectedRadiobuttonIndex = int.TryParse(state, out stateIndex) ? stateIndex : KidsIndexes.IndexOf(index);
                }

                // X and Y keep the smallest x and y of all children.
                if (x < returnElement.X) returnElement.X = x;
                if (y < returnElement.Y) returnElement.Y = y;

                #region ARGBBackGround
                if (!string.IsNullOrEmpty(kidObj.Properties["BG"] as string))
                {
                    var ARGBBGString = (kidObj.Properties["BG"] as string)
                        .Remove((kidObj.Properties["BG"] as string).Length - 3, 3)
                        .Remove(0, 2)
                        .Split(' ');
                    try
                    {
                        for (int i = 0; i < ARGBBGString.Length; i++)
                        {
                            returnElement.ARGBBackground.Add(double.Parse(ARGBBGString[i], CultureInfo.InvariantCulture));
                        }
                        // RemoveRange keeps the first two entries and the last one. With six
                        // entries it removes indices 2 to 4, and with three it removes nothing.
                        // With fewer than three, the negative count throws into the empty catch,
                        // and the appended entries stay in place.
                        returnElement.ARGBBackground.RemoveRange(2, returnElement.ARGBBackground.Count - 3);
                    }
                    catch { }
                }
                #endregion

                #region ARGBForeground
                // The foreground reads the parent's DA, so each pass appends the same numbers and
                // then trims back to three. With DA colors 0 0 1, the list holds 0, 0 and 1 after
                // every pass.
                if (!string.IsNullOrEmpty(element.Properties["DA"] as string))
                {
                    var ARGBFGString = (element.Properties["DA"] as string)
                        .Remove((element.Properties["DA"] as string).Length - 3, 3)
                        .Remove(0, 2)
                        .Split(' ');
                    try
                    {
                        for (int i = 3; i < ARGBFGString.Length - 1; i++)
                        {
                            returnElement.ARGBForeground.Add(double.Parse(ARGBFGString[i], CultureInfo.InvariantCulture));
                        }
                        returnElement.ARGBForeground.RemoveRange(2, returnElement.ARGBForeground.Count - 3);
                    }
                    catch { }
                }
                #endregion

                // One blank option is added per child, so Options.Count matches the number of Kids
                // entries.
                returnElement.Options.Add(" ");
            }
            // This turns the largest edges into a size: a right edge of 70 with X 10 gives Width
            // 60.
            returnElement.Width -= returnElement.X;
            returnElement.Height -= returnElement.Y;
            #endregion

            #region IsReadOnly\Required
            int ffIndex;
            if ((element.Properties["Ff"] as string) != null)
            {
                ffIndex = int.Parse(element.Properties["Ff"] as string);
                // An Ff of 49152 or more has 49152 subtracted once before masking, so "49154"
                // leaves 2 and sets Required. Below 49152 only the mask applies.
                if (ffIndex >= 49152)
                {
                    ffIndex -= 49152;
                }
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

            #region Tooltip
            if (element.Properties["TU"] != null)
            {
                // The tooltip cut drops three trailing characters, then the NUL characters, then
                // three leading characters.
                returnElement.Tooltip = (element.Properties["TU"] as string)
                    .Remove((element.Properties["TU"] as string).Length - 3, 3)
                    .Replace("\0", "").Remove(0, 3);
            }
            #endregion

            #region Name
            if (element.Properties["T"] != null)
            {
                // T loses its first and last characters, so "(Radio1)" gives Radio1.
                returnElement.Name = (element.Properties["T"] as string)
                    .Remove((element.Properties["T"] as string).Length - 1, 1)
                    .Remove(0, 1);
            }
            #endregion

            return returnElement;
        }
    }
}
