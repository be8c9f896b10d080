/*
 * Turns one PDF date or time form field into a date/time box element. The field's "K" entry names
 * a script object, and the JS text of that object gives the format function. Shared finders copy
 * the font, geometry, colours and other common properties. The current value is then read, either
 * from the raw string lines when the document has object streams or from the "V" property, and
 * stripped of wrapping characters and NULs. An optional "V1" script gives a min/max range,
 * "MaxLen" gives a length limit, and the format function and its pattern choose DateFormat.
 */
using Stimulsoft.Form.Pdf.Import.Document;
using Stimulsoft.Form.Pdf.Import.Elements;
using Stimulsoft.Form.Pdf.Import.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Stimulsoft.Form.Pdf.Import.DateTimeBox
{
    internal class StiPdfDateTimeBoxParser
    {
        #region inner methods (internal)
        /// <summary>
        /// "K" must be present and must reference an object that has a "JS" string. If "K" is
        /// missing, kValue is null and the Split call throws, so no partial element is returned.
        /// </summary>
        internal static StiPdfImportDateTimeBoxElement DateTimeBoxParser(StiPdfImportDocument document, List<StiPdfImportObject> objects, StiPdfImportObject element)
        {
            var datebox = new StiPdfImportDateTimeBoxElement();

            var kValue = element.Properties["K"] as string;
            // The text before the first space is the object number, so a value such as "12 0 R"
            // resolves to object 12.
            var id = int.Parse(kValue.Split(' ')[0]);
            var xObject = StiPdfImportUtils.GetObjById(objects, id);
            // Takes everything before the first backslash and drops its first character. For JS
            // text (AFDate_KeystrokeEx\("m/d/yyyy"\);) this gives AFDate_KeystrokeEx, which the
            // format check at the end compares exactly.
            var format = (xObject.Properties["JS"] as string).Split('\\')[0].Remove(0, 1);
            StiPdfImportUtils.FontFinder(document, element, datebox);
            StiPdfImportUtils.GeometryFinder(element, datebox);
            StiPdfImportUtils.BorderWeightFinder(element, datebox);
            StiPdfImportUtils.BorderColorFinder(element, datebox);
            StiPdfImportUtils.BackgroundFinder(element, datebox);
            StiPdfImportUtils.ForegroundFinder(element, datebox);
            StiPdfImportUtils.TooltipFinder(element, datebox);
            StiPdfImportUtils.NameFinder(element, datebox);
            StiPdfImportUtils.TextAlignmentFinder(element, datebox);
            StiPdfImportUtils.VisibilityFinder(element, datebox);
            StiPdfImportUtils.PropertyFinder(element, datebox);

            // With object streams the value is rebuilt from the element's raw lines; otherwise it
            // comes from the "V" property.
            if (document.isObjStreamHere)
            {
                for (int i = 0; i < element.StringLines.Count; i++)
                {
                    // Only lines after the first two that start with /V are used. Because the loop
                    // keeps going, a later match overwrites the Date set by an earlier one.
                    if (i > 1 && element.StringLines[i][0] == '/' && element.StringLines[i][1] == 'V')
                    {
                        // A value that closes on this same line is handled here; a value that
                        // continues onto later lines is joined in the else branch.
                        if (element.StringLines[i][element.StringLines[i].Length - 1] == ')')
                        {
                            // A short /V line means the value spills over the next two lines. The
                            // first four characters of this line and the closing character of line
                            // i+2 are dropped.
                            if (element.StringLines[i].Length < 7)
                                datebox.Date = element.StringLines[i].Remove(0, 4) + element.StringLines[i + 1] + element.StringLines[i + 2].Remove(element.StringLines[i + 2].Length - 1, 1);
                            else if ((element.Properties["V"] as string)[(element.Properties["V"] as string).Length - 1].ToString().Length < 7)
                                datebox.Date = (element.Properties["V"] as string).Remove((element.Properties["V"] as string).Length - 1, 1).Remove(0, 1);
                        }
                        else
                        {
                            // Joins this line with each following line, up to and including the
                            // first line that ends with ')'.
                            string result = element.StringLines[i];
                            int j = i + 1;
                            for (; element.StringLines[j][element.StringLines[j].Length - 1] != ')'; j++)
                            {
                                result += element.StringLines[j];
                            }
                            result += element.StringLines[j];
                            // Only a joined value longer than seven characters is used. It loses
                            // its closing character, its first six characters and any NULs.
                            // Shorter results leave Date unchanged.
                            if (result.Length > 7)
                            {
                                datebox.Date = result.Remove(result.Length - 1, 1).Remove(0, 6).Replace("\0", "");
                            }
                        }
                    }
                }
            }
            else
            {
                // A "V" that ends in R, as an indirect reference does, is not taken as text.
                // Otherwise the text up to the first ')' is kept.
                var result = "";
                if (!string.IsNullOrEmpty(element.Properties["V"] as string) && (element.Properties["V"] as string)[(element.Properties["V"] as string).Length - 1].ToString() != "R")
                    result = (element.Properties["V"] as string).Split(')')[0];

                // Longer values lose their NULs and then their first three characters. Values of
                // seven characters or fewer, including the empty case, are kept as they are.
                if (result.Length > 7)
                {
                    datebox.Date = result.Replace("\0", "").Remove(0, 3);
                }
                else
                    datebox.Date = result;
            }

            var sTmp = datebox.Date;

            // A second cleanup applies to the value from either source. A NUL at index 4 drops the
            // first two characters. A trailing '>' drops the last three and the first two. Every
            // path removes any remaining NULs.
            if (datebox.Date.Length > 4 && datebox.Date[4] == 0)
                sTmp = datebox.Date.Remove(0, 2).Replace("\0", "");
            else
                if (datebox.Date.Length > 2 && datebox.Date[datebox.Date.Length - 1] == '>')
                sTmp = datebox.Date.Remove(datebox.Date.Length - 3, 3).Remove(0, 2).Replace("\0", "");
            else
                sTmp = datebox.Date.Replace("\0", "");

            datebox.Date = sTmp;

            var sCode = element.Properties["V1"] as string;
            if (!string.IsNullOrEmpty(sCode))
            {
                string kValueV1 = element.Properties["V1"] as string;
                // Resolved the same way as "K": the first space-separated token is the script
                // object number.
                int idV1 = int.Parse(kValueV1.Split(' ')[0]);
                var xObjectV1 = StiPdfImportUtils.GetObjById(objects, idV1);
                datebox.IsMinMaxValues = true;
                // "V1" references a range script. Tokens 1 and 3 are taken as the minimum and
                // maximum, and the last four characters of token 3 are removed. Both are
                // parsed with the invariant culture.
                datebox.MinValue = Decimal.Parse((xObjectV1.Properties["JS"] as string).Split(' ')[1], CultureInfo.InvariantCulture);
                datebox.MaxValue = Decimal.Parse((xObjectV1.Properties["JS"] as string).Split(' ')[3].Remove((xObjectV1.Properties["JS"] as string).Split(' ')[3].Length - 4, 4), CultureInfo.InvariantCulture);
            }

            // MaxLen is parsed as a plain integer, so a non-numeric value throws.
            if (!string.IsNullOrEmpty(element.Properties["MaxLen"] as string))
            {
                datebox.IsMaxLength = true;
                datebox.MaxLengthCount = int.Parse(element.Properties["MaxLen"] as string);
            }

            // Only these two format functions set DateFormat; any other function leaves it at its
            // default.
            if (format == "AFDate_KeystrokeEx")
            {
                // With the example JS above, the second backslash piece is ("m/d/yyyy". Dropping
                // its last character and its first two leaves m/d/yyyy. Patterns other than the
                // two below leave DateFormat at its default.
                var dataTimeValue = (xObject.Properties["JS"] as string).Split('\\')[1].Remove((xObject.Properties["JS"] as string).Split('\\')[1].Length - 1, 1).Remove(0, 2);
                if (dataTimeValue == "m/d/yyyy HH:MM")
                    datebox.DateFormat = StiImportDateTimeFormat.DateTime;
                else
                    if (dataTimeValue == "m/d/yyyy")
                    datebox.DateFormat = StiImportDateTimeFormat.Date;
            }
            else
                if (format == "AFTime_Keystroke")
            {
                datebox.DateFormat = StiImportDateTimeFormat.Time;
            }

            return datebox;
        }
        #endregion inner methods (internal)
    }
}
