namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// A form of a report: a page whose controls a dialogs provider shows as a dialog window.
    /// </summary>
    public interface IStiForm
    {
        bool Visible { get; set; }

        StiFormStartMode StartMode { get; set; }
    }
}
