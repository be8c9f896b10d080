namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a date and time picker of a report form.
    /// </summary>
    public interface IStiDateTimePickerControl : IStiReportControl
    {
        System.DateTime Value { get; set; }
    }
}
