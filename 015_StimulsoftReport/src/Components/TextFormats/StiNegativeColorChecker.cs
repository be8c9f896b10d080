namespace Stimulsoft.Report.Components.TextFormats
{
    /// <summary>
    /// Whether a text format shows its negative values in the negative color (the NegativeInRed state of the number
    /// formats: number, currency, percentage).
    /// </summary>
    public static class StiNegativeColorChecker
    {
        public static bool IsNegativeInRed(StiFormatService format)
        {
            var numberFormat = format as StiNumberFormatService;
            return numberFormat != null && (numberFormat.State & StiTextFormatState.NegativeInRed) > 0;
        }
    }
}
