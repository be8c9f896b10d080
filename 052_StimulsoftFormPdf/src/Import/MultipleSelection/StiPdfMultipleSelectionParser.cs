/*
 * Builds a group of check boxes from a field whose Kids array lists the widget objects. The first
 * kid's Rect seeds the group's geometry. Each kid then becomes a check box option, widens the
 * group's horizontal bounds and moves its Y, and it counts towards the column total when it shares
 * the first kid's Y. Font, tooltip, name, foreground and other properties come from the parent
 * field afterwards.
 */
using Stimulsoft.Base;
using Stimulsoft.Form.Pdf.Import.Document;
using Stimulsoft.Form.Pdf.Import.Elements;
using Stimulsoft.Form.Pdf.Import.Utils;
using System.Collections.Generic;
using System.Globalization;

namespace Stimulsoft.Form.Pdf.Import.MultipleSelection
{
    internal class StiPdfMultipleSelectionParser
    {
        #region Methods
        internal static StiPdfImportMultipleSelectionElement MultipleSelectionParser(StiPdfImportDocument document, List<StiPdfImportObject> objects, StiPdfImportObject element)
        {
            StiPdfImportMultipleSelectionElement selection = new StiPdfImportMultipleSelectionElement();
            decimal fixY = 0;
            bool start = true;
            int countX = 1;

            List<int> kids = new List<int>();
            // For "[ 12 0 R 13 0 R ]", trimming gives "12 0 R 13 0 ". Splitting on R gives "12 0 "
            // and " 13 0 ", and dropping each piece's last two characters leaves 12 and 13.
            string[] objRef = (element.Properties["Kids"] as string).Remove((element.Properties["Kids"] as string).Length - 3, 3).Remove(0, 2).Split('R');
            foreach (string kid in objRef)
            {
                if (!string.IsNullOrEmpty(kid))
                    kids.Add(int.Parse(kid.Remove(kid.Length - 2, 2)));
            }

            // Rect tokens start at index 1, so the string is taken to begin with a token before
            // the four numbers. Height is the first box's height times twice the number of kids.
            selection.Geometry.X = decimal.Parse((StiPdfImportUtils.GetObjById(objects, kids[0]).Properties["Rect"] as string).Split(' ')[1].ToString(), CultureInfo.InvariantCulture);
            selection.Geometry.Y = decimal.Parse((StiPdfImportUtils.GetObjById(objects, kids[0]).Properties["Rect"] as string).Split(' ')[2].ToString(), CultureInfo.InvariantCulture);
            selection.Geometry.Width = decimal.Parse((StiPdfImportUtils.GetObjById(objects, kids[0]).Properties["Rect"] as string).Split(' ')[3].ToString(), CultureInfo.InvariantCulture) - selection.Geometry.X;
            selection.Geometry.Height = (decimal.Parse((StiPdfImportUtils.GetObjById(objects, kids[0]).Properties["Rect"] as string).Split(' ')[4].ToString(), CultureInfo.InvariantCulture) - selection.Geometry.Y) * kids.Count * 2;
            decimal right = selection.Geometry.X + selection.Geometry.Width;

            foreach (int kid in kids)
            {
                StiPdfImportCheckBoxElement check = new StiPdfImportCheckBoxElement();
                StiPdfImportObject checkObj = StiPdfImportUtils.GetObjById(objects, kid);

                string[] geom = (checkObj.Properties["Rect"] as string).Split(' ');
                decimal X = decimal.Parse(geom[1].ToString(), CultureInfo.InvariantCulture);
                decimal Y = decimal.Parse(geom[2].ToString(), CultureInfo.InvariantCulture);
                // Height here is the third Rect number minus X, the box's horizontal extent, which
                // is used below for the right edge and the Y shift.
                decimal Height = decimal.Parse(geom[3].ToString(), CultureInfo.InvariantCulture) - X;

                StiPdfImportUtils.BorderColorFinder(checkObj, selection);
                StiPdfImportUtils.BackgroundFinder(checkObj, selection);
                StiPdfImportUtils.VisibilityFinder(checkObj, selection);

                // Two kids at [ 10 100 22 112 ] and [ 40 100 52 112 ] share Y 100, so ColumnCount
                // is 2, X stays 10, right becomes 52 and Width is 42.
                if (start)
                {
                    fixY = Y;
                    start = false;
                }
                else if (Y == fixY)
                {
                    countX++;
                }

                // A missing AS is not equal to "Off", so such a kid counts as checked.
                if (checkObj.Properties["AS"] as string != "Off")
                {
                    check.isChecked = true;
                }

                selection.Geometry.X = Math.Min(selection.Geometry.X, X);
                right = Math.Max(right, X + Height);
                // Y is overwritten on each pass, so the last kid's Y minus half its size is kept,
                // for example 100 - 6 = 94.
                selection.Geometry.Y = Y - (Height * (decimal)0.5);

                selection.Options.Add(check);
            }
            selection.ColumnCount = countX;
            selection.Geometry.Width = right - selection.Geometry.X;


            StiPdfImportUtils.FontFinder(document, element, selection);
            StiPdfImportUtils.TooltipFinder(element, selection);
            StiPdfImportUtils.NameFinder(element, selection);
            StiPdfImportUtils.ForegroundFinder(element, selection);
            StiPdfImportUtils.PropertyFinder(element, selection);

            return selection;
        }
        #endregion
    }
}
