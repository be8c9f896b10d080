namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Whether a PDF file prints itself when it is opened: not, with the print dialog, or silently.
    /// </summary>
    public enum StiPdfAutoPrintMode
    {
        None = 1,
        Dialog = 2,
        Silent = 3
    }
}
