namespace Stimulsoft.Report.Events
{
    public delegate void StiReportControlUpdateEventHandler(object sender, StiReportControlUpdateEventArgs e);
}
