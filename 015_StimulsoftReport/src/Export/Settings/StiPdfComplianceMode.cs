namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The part of PDF/A (ISO 19005) that a PDF file follows, none for a plain PDF file.
    /// </summary>
    public enum StiPdfComplianceMode
    {
        None = 0,
        A1 = 1,
        A2 = 2,
        A3 = 3
    }
}
