using Stimulsoft.Form.Pdf.Import.Document;
using Stimulsoft.Form.Pdf.Import.Elements;
using Stimulsoft.Form.Pdf.Import.Utils;

namespace Stimulsoft.Form.Pdf.Import.CheckBox
{
    class ElledorPdfCheckBoxParser
    {
        /// <summary>
        /// Builds a check box element from a parsed field; AS decides the checked state.
        /// </summary>
        internal static ElledorPdfImportCheckBoxElement CheckBoxParser(ElledorPdfImportDocument document, ElledorPdfImportObject element)
        {
            var result = new ElledorPdfImportCheckBoxElement();

            ElledorPdfImportUtils.FontFinder(document, element, result);
            ElledorPdfImportUtils.GeometryFinder(element, result);
            ElledorPdfImportUtils.BorderColorFinder(element, result);
            ElledorPdfImportUtils.BackgroundFinder(element, result);
            ElledorPdfImportUtils.ForegroundFinder(element, result);
            ElledorPdfImportUtils.TooltipFinder(element, result);
            ElledorPdfImportUtils.NameFinder(element, result);
            ElledorPdfImportUtils.VisibilityFinder(element, result);
            ElledorPdfImportUtils.PropertyFinder(element, result);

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
