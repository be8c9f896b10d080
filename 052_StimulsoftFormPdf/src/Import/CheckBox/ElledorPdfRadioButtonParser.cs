/*
 * Builds a radio button import element from a PDF widget. Shared finders fill its appearance and
 * identity, and AS sets the checked state the same way as for checkboxes. The field flags Ff then
 * set read-only and required.
 */
using Stimulsoft.Form.Pdf.Import.Document;
using Stimulsoft.Form.Pdf.Import.Elements;
using Stimulsoft.Form.Pdf.Import.Utils;

namespace Stimulsoft.Form.Pdf.Import.CheckBox
{
    class StiPdfRadioButtonParser
    {
        internal static StiPdfImportRadioButtonElement RadioButtonParser(StiPdfImportDocument document, StiPdfImportObject element)
        {
            var result = new StiPdfImportRadioButtonElement();

            StiPdfImportUtils.FontFinder(document, element, result);
            StiPdfImportUtils.GeometryFinder(element, result);
            StiPdfImportUtils.BorderColorFinder(element, result);
            StiPdfImportUtils.BackgroundFinder(element, result);
            StiPdfImportUtils.ForegroundFinder(element, result);
            StiPdfImportUtils.TooltipFinder(element, result);
            StiPdfImportUtils.NameFinder(element, result);
            StiPdfImportUtils.VisibilityFinder(element, result);

            // Any AS value other than "Off" counts as checked; a missing AS leaves IsChecked at
            // its default.
            if (element.Properties["AS"] is string appearanceState && appearanceState != "Off")
            {
                result.IsChecked = true;
            }
            else
            {
                if (element.Properties["AS"] as string == "Off")
                {
                    result.IsChecked = false;
                }
            }

            if (!string.IsNullOrEmpty(element.Properties["Ff"] as string))
            {
                // Subtracting 49152, the radio and no-toggle-to-off bits, leaves the low flags. A
                // result of 1 means read-only, 2 means required and 3 means both; e.g. Ff 49155
                // gives 3. Any other result, such as for plain 32769, matches no case.
                switch (int.Parse(element.Properties["Ff"] as string) - 49152)
                {
                    case 1:
                        result.IsReadOnly = true;
                        break;

                    case 2:
                        result.Required = true;
                        break;

                    case 3:
                        result.IsReadOnly = true;
                        result.Required = true;
                        break;
                }
            }

            return result;
        }      
    }
}
