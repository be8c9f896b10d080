/*
 * Builds a number box import element from a PDF text field. Shared finders copy the font,
 * geometry, border, colours, tooltip, name, alignment, visibility and properties. The rest comes
 * from the field's own entries. V gives the current number and MaxLen the length limit. V1, K and
 * C are each indirect references whose first token is an object number, and each is resolved
 * through GetObjById. The resolved object's JS text is cut apart by space-separated token
 * position: V1's gives the range, K's the format, and C's the script. These positions are fixed,
 * so JS text with a different token layout throws or yields wrong values.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Form.Pdf.Import.Document;
using Stimulsoft.Form.Pdf.Import.Elements;
using Stimulsoft.Form.Pdf.Import.Utils;

namespace Stimulsoft.Form.Pdf.Import.DateTimeBox
{
    class StiPdfNumberBoxParser
    {
        internal static StiPdfImportNumberBoxElement NumberBoxParser(StiPdfImportDocument document, List<StiPdfImportObject> objects, StiPdfImportObject element)
        {
            var result = new StiPdfImportNumberBoxElement();

            StiPdfImportUtils.FontFinder(document, element, result);
            StiPdfImportUtils.GeometryFinder(element, result);
            StiPdfImportUtils.BorderWeightFinder(element, result);
            StiPdfImportUtils.BorderColorFinder(element, result);
            StiPdfImportUtils.BackgroundFinder(element, result);
            StiPdfImportUtils.ForegroundFinder(element, result);
            StiPdfImportUtils.TooltipFinder(element, result);
            StiPdfImportUtils.NameFinder(element, result);
            StiPdfImportUtils.TextAlignmentFinder(element, result);
            StiPdfImportUtils.VisibilityFinder(element, result);
            StiPdfImportUtils.PropertyFinder(element, result);

            // The last character of V tells a literal from an indirect reference: a value ending
            // in "R" is a reference and leaves Numbers unset, as an empty or missing V does.
            if (!string.IsNullOrEmpty(element.Properties["V"] as string) && (element.Properties["V"] as string)[(element.Properties["V"] as string).Length - 1].ToString() != "R")
            {
                // The first and last characters of V are dropped, e.g. "(42)" gives "42".
                result.Numbers = (element.Properties["V"] as string).Remove((element.Properties["V"] as string).Length - 1, 1).Remove(0, 1);
            }

            //MinMax
            if (!string.IsNullOrEmpty(element.Properties["V1"] as string))
            {
                var minMax = element.Properties["V1"] as string;
                string splitMinMax = minMax.Split(' ')[0];
                int i = int.Parse(splitMinMax);
                var jsMinMax = StiPdfImportUtils.GetObjById(objects, i);

                result.IsMinMaxValues = true;
                // The second token of the JS text is the minimum, and the fourth, with its last
                // four characters removed, is the maximum. Both are parsed with the invariant
                // culture, so "12.5" reads as twelve and a half whatever the thread culture is.
                result.MinValue = Decimal.Parse((jsMinMax.Properties["JS"] as string).Split(' ')[1], System.Globalization.CultureInfo.InvariantCulture);
                result.MaxValue = Decimal.Parse((jsMinMax.Properties["JS"] as string).Split(' ')[3].Remove((jsMinMax.Properties["JS"] as string).Split(' ')[3].Length - 4, 4), System.Globalization.CultureInfo.InvariantCulture);
            }


            //MaxLength
            if (!string.IsNullOrEmpty(element.Properties["MaxLen"] as string))
            {
                result.IsMaxLength = true;
                // int.Parse throws on a MaxLen value that is not an integer.
                result.MaxLengthCount = int.Parse(element.Properties["MaxLen"] as string);
            }

            //JSFormat
            if (!string.IsNullOrEmpty(element.Properties["K"] as string))
            {
                var kv = element.Properties["K"] as string;
                string splitKv = kv.Split(' ')[0];
                int i = int.Parse(splitKv);
                var jsObj = StiPdfImportUtils.GetObjById(objects, i);
                // DecimalDigits is read from the first token, split at '(' and taking the third
                // piece without commas; e.g. "f(g(2," gives 2. ThousandSeparator is read from the
                // second token without commas.
                result.DecimalDigits = int.Parse((jsObj.Properties["JS"] as string).Split(' ')[0].Split('(')[2].Replace(",", ""));
                result.ThousandSeparator = int.Parse((jsObj.Properties["JS"] as string).Split(' ')[1].Replace(",", ""));
                //Symbol
                try
                {
                    result.Symbol = (jsObj.Properties["JS"] as string).Split(' ')[4].Replace("\"", "").Replace(",","").Remove(0, 3);
                    int s = int.Parse(result.Symbol, System.Globalization.NumberStyles.HexNumber);
                    char c = (char)s;
                    result.Symbol = c.ToString();
                } 
                catch
                { }

                
                // A last token of four characters or fewer leaves the flag unset; otherwise the
                // token, with its last four characters removed, must read "true" or "false".
                if ((jsObj.Properties["JS"] as string).Split(' ')[(jsObj.Properties["JS"] as string).Split(' ').Length - 1].Length > 4)
                {
                    result.SymbolPlaseIsOnRightSyde = bool.Parse((jsObj.Properties["JS"] as string).Split(' ')[(jsObj.Properties["JS"] as string).Split(' ').Length - 1].Remove((jsObj.Properties["JS"] as string).Split(' ')[(jsObj.Properties["JS"] as string).Split(' ').Length - 1].Length - 4, 4));
                }
            }

            //Use JS Code
            if (!string.IsNullOrEmpty(element.Properties["C"] as string))
            {
                result.IsJSInside = true;
                var kv = element.Properties["C"] as string;
                string splitKv = kv.Split(' ')[0];
                int i = int.Parse(splitKv);
                var jsObj = StiPdfImportUtils.GetObjById(objects, i);
                var oneMOreTest = jsObj.Properties["JS"] as string;
                int checkInt;
                // A JS value that begins with an integer is a reference to a further object that
                // holds the code in a stream; any other value is the code itself.
                bool isInt = int.TryParse(oneMOreTest.Split(' ')[0], out checkInt);
                if (isInt)
                {
                    int secKv = checkInt;
                    var secJsObj = StiPdfImportUtils.GetObjById(objects, secKv);
                    bool isStream = false;
                    // The marker lines themselves are never stored, because endstream is tested
                    // before storing and stream only after. Each non-empty line between the
                    // markers overwrites the last one, so only the final non-empty line of the
                    // stream is kept.
                    foreach (var item in secJsObj.StringLines)
                    {
                        if (item == "endstream")
                        {
                            isStream = false;
                        }
                        if (isStream && !string.IsNullOrEmpty(item))
                        {
                            result.JSCodeString = item;
                        }
                        if (item == "stream")
                        {
                            isStream = true;
                        }
                    }
                }
                else
                {
                    result.JSCodeString = oneMOreTest;
                }

                
            }

            return result;
        }      
    }
}
