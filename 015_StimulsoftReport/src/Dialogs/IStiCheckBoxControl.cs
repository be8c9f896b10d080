namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a check box of a report form.
    /// </summary>
    public interface IStiCheckBoxControl : IStiReportControl
    {
        bool Checked { get; set; }
    }
}
