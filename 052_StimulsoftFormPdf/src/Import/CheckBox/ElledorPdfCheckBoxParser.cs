using Stimulsoft.Form.Pdf.Import.Document;
using Stimulsoft.Form.Pdf.Import.Elements;
using Stimulsoft.Form.Pdf.Import.Utils;

namespace Stimulsoft.Form.Pdf.Import.CheckBox
{
    class StiPdfCheckBoxParser
    {
        /// <summary>
        /// Builds a check box element from a parsed field; AS decides the checked state.
        /// </summary>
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

            // "0" is treated as the on state. Any other value besides "Off" leaves isChecked at
            // its default.
            if (element.Properties["AS"] as string == "0")
            {
                result.isChecked = true;
            }
            else 
            {
                if (element.Properties["AS"] as string == "Off")
                {
                    result.isChecked = false;
                }
            }

            return result;
        }      
    }
}
