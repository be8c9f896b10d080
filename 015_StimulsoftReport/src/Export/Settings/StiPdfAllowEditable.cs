namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Whether the editable texts of a report become the fields of a PDF form.
    /// </summary>
    public enum StiPdfAllowEditable
    {
        No = 1,
        Yes = 2
    }
}
