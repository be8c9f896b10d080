/*
 * Builds a checkbox import element from a PDF widget. The shared finders fill font, geometry,
 * colours, tooltip, name, visibility and field properties. The appearance state AS then decides
 * the checked flag.
 */
using Stimulsoft.Form.Pdf.Import.Document;
using Stimulsoft.Form.Pdf.Import.Elements;
using Stimulsoft.Form.Pdf.Import.Utils;

namespace Stimulsoft.Form.Pdf.Import.CheckBox
{
    class StiPdfCheckBoxParser
    {
        internal static StiPdfImportCheckBoxElement CheckBoxParser(StiPdfImportDocument document, StiPdfImportObject element)
        {
            var result = new StiPdfImportCheckBoxElement();

            StiPdfImportUtils.FontFinder(document, element, result);
            StiPdfImportUtils.GeometryFinder(element, result);
            StiPdfImportUtils.BorderColorFinder(element, result);
            StiPdfImportUtils.BackgroundFinder(element, result);
            StiPdfImportUtils.ForegroundFinder(element, result);
            StiPdfImportUtils.TooltipFinder(element, result);
            StiPdfImportUtils.NameFinder(element, result);
            StiPdfImportUtils.VisibilityFinder(element, result);
            StiPdfImportUtils.PropertyFinder(element, result);

            // Any appearance state other than "Off" is an on state; a missing state leaves
            // isChecked at its default.
            if (element.Properties["AS"] is string appearanceState && appearanceState != "Off")
            {
                result.isChecked = true;
            }
            else 
            {
                // This branch is reached for "Off" and also when AS is missing or is not a string;
                // only an explicit "Off" writes false.
                if (element.Properties["AS"] as string == "Off")
                {
                    result.isChecked = false;
                }
            }

            return result;
        }      
    }
}
