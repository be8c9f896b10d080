/*
 * Builds a radio-button element from one PDF field object. The shared StiPdfImportUtils finders
 * fill font, geometry, border, background, foreground, tooltip, name and visibility, and then this
 * method reads the appearance state and the Ff flags itself.
 */
namespace Stimulsoft.Form.Pdf.Import
{
    internal class StiPdfRadioButtonParser
    {
        #region Methods
        internal static StiPdfImportRadioButtonElement RadioButtonParser(StiPdfImportDocument document, StiPdfImportObject element)
        {
            StiPdfImportRadioButtonElement radioButton = new StiPdfImportRadioButtonElement();

            StiPdfImportUtils.FontFinder(document, element, radioButton);
            StiPdfImportUtils.GeometryFinder(element, radioButton);
            StiPdfImportUtils.BorderColorFinder(element, radioButton);
            StiPdfImportUtils.BackgroundFinder(element, radioButton);
            StiPdfImportUtils.ForegroundFinder(element, radioButton);
            StiPdfImportUtils.TooltipFinder(element, radioButton);
            StiPdfImportUtils.NameFinder(element, radioButton);
            StiPdfImportUtils.VisibilityFinder(element, radioButton);

            // Any appearance state other than "Off" marks the button checked; a missing state leaves
            // IsChecked at its default.
            if (element.Properties["AS"] is string appearanceState && appearanceState != "Off")
            {
                radioButton.IsChecked = true;
            }
            else if (element.Properties["AS"] as string == "Off")
            {
                radioButton.IsChecked = false;
            }

            // A non-numeric Ff makes int.Parse throw. Only a value of exactly 49153, 49154 or
            // 49155 sets flags, giving read-only, required or both. Any other value, including one
            // with further bits set, leaves both flags unset.
            if (!string.IsNullOrEmpty(element.Properties["Ff"] as string))
            {
                switch (int.Parse(element.Properties["Ff"] as string) - 49152)//Убираем лишнюю цифру (49152)
                {
                    case 1:
                        radioButton.IsReadOnly = true;
                        break;
                    case 2:
                        radioButton.Required = true;
                        break;
                    case 3:
                        radioButton.IsReadOnly = true;
                        radioButton.Required = true;
                        break;
                }
            }
            
            return radioButton;
        }
        #endregion
    }
}
