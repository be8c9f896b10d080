namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a label of a report form.
    /// </summary>
    public interface IStiLabelControl : IStiReportControl
    {
        string Text { get; set; }
    }
}
