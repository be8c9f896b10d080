namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a control of a report form.
    /// </summary>
    public interface IStiReportControl
    {
    }
}
