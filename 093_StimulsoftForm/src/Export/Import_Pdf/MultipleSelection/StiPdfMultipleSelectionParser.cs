/*
 * Builds one checkbox-group element from a PDF field that refers to its child widgets through
 * Kids. The child object numbers are parsed from Kids, and each child is looked up in objects with
 * StiPdfImportUtils.GetObjById. So objects must contain every referenced child, and Kids must name
 * at least one. A single loop over the children grows the bounding box and collects visibility,
 * selection, colors and one option per child. Afterwards the font, flags, tooltip and name come
 * from the parent field itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Form.Export.Import_Pdf.Fonts;
using Stimulsoft.Form.Export.Import_Pdf.ImportUtils;
using Stimulsoft.Form.Export.Import_Pdf.CommonElements;
using System.Globalization;

namespace Stimulsoft.Form.Export.Import_Pdf.MultipleSelection
{
    internal class StiPdfMultipleSelectionParser
    {
        internal static StiPdfImportMultipleSelectionElement MultipleSelectionParser(
            StiPdfImportDocument document, List<StiPdfImportObject> objects,
            StiPdfImportObject element)
        {
            var returnElement = new StiPdfImportMultipleSelectionElement();

            #region Location
            // Группа чекбоксов является просто [общим объектом], который содержит в себе
            // [общие объекты], каждый из которых является самим чекбоксом AcroForm.
            // Соответственно, наш [общий объект] будет хранить указания на другие объекты,
            // следовательно, мы должны рассчитать свои координаты через составные объекты.

            string[] Kids = (element.Properties["Kids"] as string)
                .Remove((element.Properties["Kids"] as string).Length - 3, 3)
                .Remove(0, 2).Split('R');
            List<int> KidsIndexes = new List<int>();
            // A Kids value like "[ 5 0 R 7 0 R ]" is cut to "5 0 R 7 0 " and split on R into "5 0
            // " and " 7 0 ". Dropping the last two characters of each piece leaves 5 and 7, which
            // int.Parse accepts despite the surrounding spaces.
            foreach (var kidIndex in Kids)
            {
                if (!string.IsNullOrEmpty(kidIndex))
                KidsIndexes.Add(int.Parse(kidIndex.Remove(kidIndex.Length - 2, 2)));
            }

            // Ставим дефолты, после чего, мы проходим по объектам чекбоксов
            // (т.к. источник является флагом рендера и юзер скорее всего захочет узнать первый), и
            // устанавливаем в дефолты первые координаты. При следующем проходе, мы проверяем полученные
            // координаты, а так же координаты их ширины и высоты.
            returnElement.X = 0;
            // Y starts from the first child's bottom edge so that the loop's minimum test begins
            // at a real value. X is 0 here and is replaced by minX on every pass. The Width and
            // Height set below are also replaced on the loop's first pass.
            returnElement.Y = decimal.Parse((StiPdfImportUtils.GetObjById(objects, KidsIndexes[0]).Properties["Rect"] as string).Split(' ')[2].ToString(),
                CultureInfo.InvariantCulture);
            returnElement.Width = decimal.Parse((StiPdfImportUtils.GetObjById(objects, KidsIndexes[0]).Properties["Rect"] as string).Split(' ')[3].ToString(),
                CultureInfo.InvariantCulture);
            returnElement.Height = decimal.Parse((StiPdfImportUtils.GetObjById(objects, KidsIndexes[0]).Properties["Rect"] as string).Split(' ')[4].ToString(),
                CultureInfo.InvariantCulture);

            // The minimums and maximums start at the decimal extremes, so the first child always
            // replaces them.
            decimal minX = decimal.MaxValue, minY = decimal.MaxValue, maxX = decimal.MinValue, maxY = decimal.MinValue;
            foreach (int index in KidsIndexes)
            {
                var kidObj = StiPdfImportUtils.GetObjById(objects, index);
                var location = (kidObj.Properties["Rect"] as string).Split(' ');
                decimal x = decimal.Parse(location[1].ToString(), CultureInfo.InvariantCulture);
                decimal y = decimal.Parse(location[2].ToString(), CultureInfo.InvariantCulture);
                minX = Math.Min(minX, x);
                minY = Math.Min(minY, y);
                maxX = Math.Max(maxX, decimal.Parse(location[3].ToString(), CultureInfo.InvariantCulture));
                maxY = Math.Max(maxY, decimal.Parse(location[4].ToString(), CultureInfo.InvariantCulture));
                // Width and Height are recomputed after each child, so after the loop they span
                // all boxes. For example, children "[ 10 20 30 40 ]" and "[ 50 20 70 40 ]" give X
                // 10, Y 20, Width 60 and Height 20.
                returnElement.Width = maxX - minX;
                returnElement.Height = maxY - minY;

                // Each child whose F is "4" or "6" overwrites IsVisible, so the last such child
                // decides it.
                if ((kidObj.Properties["F"] as string) == "4")
                {
                    returnElement.IsVisible = true;
                }
                else if ((kidObj.Properties["F"] as string) == "6")
                {
                    returnElement.IsVisible = false;
                }

                // A missing AS also passes this test, but int.TryParse of null returns false, so
                // nothing changes.
                if ((kidObj.Properties["AS"] as string) != "Off")
                {
                    // Only the last child that is not "Off" decides the index; a state name that is
                    // not numeric is ignored.
                    if (int.TryParse(kidObj.Properties["AS"] as string, out int selectedIndex))
                        returnElement.SelectedCheckBoxIndex = selectedIndex;
                }

                returnElement.X = minX;
                if (y < returnElement.Y) returnElement.Y = y;

                #region ARGBBackGround
                // Background numbers from every child are appended to the same list, so two
                // children with three values each leave six entries.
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
                    }
                    catch { }
                } 
                #endregion

                #region ARGBForeground
                // The foreground comes from the parent's DA, not the child's, and is appended once
                // per child, which repeats the same numbers.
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
                    }
                    catch { }
                } 
                #endregion

                // One blank option is added per child, so Options.Count equals the number of
                // entries in KidsIndexes.
                returnElement.Options.Add(" ");
            }
            #endregion

            #region Font
            // DA is read here without a null test. The last font in document.Fonts whose name
            // matches wins; otherwise Segoe UI is kept.
            string DAFontName = (element.Properties["DA"] as string).Split(' ')[0].Remove(0, 2);
            FontFamily drawingFont = new FontFamily("Segoe UI");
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

            #region IsReadOnly\Required
            // Ff is compared as an exact string, so any value other than "1", "2" or "3",
            // including one with higher bits set, changes neither flag.
            if ((element.Properties["Ff"] as string) == "1")
            {
                returnElement.IsReadOnly = true;
            }
            else if ((element.Properties["Ff"] as string) == "2")
            {
                returnElement.Required = true;
            }
            else if ((element.Properties["Ff"] as string) == "3")
            {
                returnElement.IsReadOnly = true;
                returnElement.Required = true;
            }
            #endregion

            #region Tooltip
            if (element.Properties["TU"] != null)
            {
                // This tooltip cut drops three trailing characters, then the NUL characters, then
                // three leading characters.
                returnElement.Tooltip = (element.Properties["TU"] as string)
                    .Remove((element.Properties["TU"] as string).Length - 3, 3)
                    .Replace("\0", "").Remove(0, 3);
            } 
            #endregion

            #region Name
            // T loses its first and last characters, so "(Group1)" gives Group1.
            if (element.Properties["T"] != null)
            {
                returnElement.Name = (element.Properties["T"] as string)
                    .Remove((element.Properties["T"] as string).Length - 1, 1)
                    .Remove(0, 1);
            } 
            #endregion

            return returnElement;
        }
    }
}
