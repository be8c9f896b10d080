namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a rich text box of a report form.
    /// </summary>
    public interface IStiRichTextBoxControl : IStiReportControl
    {
        string Text { get; set; }
    }
}
