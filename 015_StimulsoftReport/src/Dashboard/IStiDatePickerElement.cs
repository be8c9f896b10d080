namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The date picker element of a dashboard.
    /// </summary>
    public interface IStiDatePickerElement : IStiControlElement
    {
    }
}
