using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.Components.TextFormats.Design
{
    /// <summary>
    /// Gives the format editor form the panel that edits the settings of a format; the general
    /// format has none.
    /// </summary>
    public static class StiFormatEditorHelper
    {
        public static StiFormatEditor GetControlEditor(this StiFormatService service, StiDesignerControl designer)
        {
            // The currency and percentage formats are number formats too, so they are tested first.
            if (service is StiCurrencyFormatService currency) return new StiCurrencyEditor(currency, designer);
            if (service is StiPercentageFormatService percentage) return new StiPercentageEditor(percentage, designer);
            if (service is StiNumberFormatService number) return new StiNumberEditor(number, designer);
            if (service is StiDateFormatService date) return new StiDateEditor(date, designer);
            if (service is StiTimeFormatService time) return new StiTimeEditor(time);
            if (service is StiBooleanFormatService boolean) return new StiBooleanEditor(boolean, designer);
            if (service is StiCustomFormatService custom) return new StiCustomEditor(custom, designer);

            return null;
        }
    }
}
