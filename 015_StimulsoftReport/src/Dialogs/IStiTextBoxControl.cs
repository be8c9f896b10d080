namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a text box of a report form.
    /// </summary>
    public interface IStiTextBoxControl : IStiReportControl
    {
        string Text { get; set; }

        string TextBinding { get; set; }
    }
}
