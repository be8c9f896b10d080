namespace Stimulsoft.Report.Dialogs
{
    /// <summary>
    /// Describes a picture box of a report form.
    /// </summary>
    public interface IStiPictureBoxControl : IStiReportControl
    {
        System.Drawing.Image Image { get; set; }
    }
}
