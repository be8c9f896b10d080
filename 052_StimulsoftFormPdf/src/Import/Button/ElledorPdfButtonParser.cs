/*
 * Turns a PDF push-button widget into an import button element. The A entry gives the object
 * number of the button's action, which is looked up in the object list. Shared finders copy the
 * font, geometry, colours, tooltip, name and visibility. The caption comes from the appearance
 * XObject text, and falls back to the CA string when that text is missing. Finally the Ff flags
 * and the action's S type decide read-only, reset or submit behaviour, and for a submit action the
 * Flags entry selects the format and F gives the target.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Form.Pdf.Import.Document;
using Stimulsoft.Form.Pdf.Import.Elements;
using Stimulsoft.Form.Pdf.Import.Utils;

namespace Stimulsoft.Form.Pdf.Import.Button
{
    class StiPdfButtonParser
    {
        internal static StiPdfImportButtonElement ButtonParser(StiPdfImportDocument document, List<StiPdfImportObject> objects, StiPdfImportObject element)
        {
            var result = new StiPdfImportButtonElement();

            var aElement = element.Properties["A"] as string;
            // A must be an indirect reference whose first token is the object number, e.g. "12 0
            // R" gives 12.
            int i = int.Parse(aElement.Split(' ')[0]);
            var action = StiPdfImportUtils.GetObjById(objects, i);

            StiPdfImportUtils.FontFinder(document, element, result);
            StiPdfImportUtils.GeometryFinder(element, result);
            StiPdfImportUtils.BackgroundFinder(element, result);
            StiPdfImportUtils.ForegroundFinder(element, result);
            StiPdfImportUtils.TooltipFinder(element, result);
            StiPdfImportUtils.NameFinder(element, result);
            StiPdfImportUtils.VisibilityFinder(element, result);

            result.Text = StiPdfImportUtils.XObjectTextFinder(document, objects, element);
            // The fallback runs when the finder returns its "xObjectValueIsNull" marker or no
            // text.
            if (result.Text == "xObjectValueIsNull" || string.IsNullOrEmpty(result.Text))
            {

                var ca = element.Properties["CA"] as string;
                var convertedString = "";
                if (!string.IsNullOrEmpty(ca))
                {
                    // Each branch strips a different string wrapper and then drops NUL characters.
                    // If the fourth character is NUL, the first four characters and the last one
                    // are removed. If the string ends with '>', two leading and three trailing
                    // characters are removed. Otherwise only the first two characters are removed.
                    if (ca.Length > 3 && ca[3] == 0)
                    {
                        convertedString = ca.Remove(ca.Length - 1, 1).Remove(0, 4).Replace("\0","");
                    }
                    else if (ca.Length > 2 && ca[ca.Length - 1] == '>')
                    {
                        convertedString = ca.Remove(ca.Length - 3, 3).Remove(0, 2).Replace("\0", "");
                    }
                    else
                    {
                        convertedString = ca.Remove(0, 2).Replace("\0", "");
                    }
                    result.Text = convertedString;
                }
                else
                {
                    result.Text = "";
                }

                
            }

            // Only the exact value 65537, the push-button flag plus read-only, sets IsReadOnly;
            // other flag combinations leave it false.
            if (element.Properties["Ff"] as string == "65537")
            {
                result.IsReadOnly = true;
            }

            if (action.Properties["S"] as string == "ResetForm")
            {
                result.IsClearForm = true;
            } 
            else if(action.Properties["S"] as string == "SubmitForm")
            {
                result.IsSendForm = true;
                if (!string.IsNullOrEmpty(action.Properties["Flags"] as string))
                {
                    // The 512 bit is handled first and the rest must match one case exactly; e.g.
                    // 516 sets IsDateStandardFormat and then IsSendHtml, while 260 matches no case
                    // and sets no format.
                    int flag = int.Parse(action.Properties["Flags"] as string);
                    if (flag >= 512)
                    {
                        result.IsDateStandardFormat = true;
                        flag -= 512;
                    }

                    switch(flag)
                    {
                        case 0:                  
                            result.IsSendFDF = true;
                            break;

                        case 256:
                            result.IsSendAllPdf = true;
                            break;

                        case 4:
                            result.IsSendHtml = true;
                            break;

                        case 32:
                            result.IsSendXFDF = true;
                            break;
                    }
                }
                else
                {
                    // A submit action without Flags defaults to FDF.
                    result.IsSendFDF = true;
                }

                if (!string.IsNullOrEmpty(action.Properties["F"] as string))
                {
                    // The first and last characters of F are dropped, e.g. "(abc)" gives "abc".
                    result.URL = (action.Properties["F"] as string).Remove((action.Properties["F"] as string).Length - 1, 1).Remove(0, 1);
                }
            }
            

            return result;
        }      
    }
}
