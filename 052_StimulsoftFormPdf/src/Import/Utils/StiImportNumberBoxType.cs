namespace Stimulsoft.Form.Pdf.Import.Utils
{
    /// <summary>
    /// The kind of number an imported number field holds.
    /// </summary>
    internal enum StiImportNumberBoxType
    {
        Integer,
        Decimal,
        Currency
    }
}
