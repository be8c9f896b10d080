namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// What the viewer shows: a report or a dashboard.
    /// </summary>
    public enum StiReportType
    {
        Report,
        Dashboard
    }
}
