namespace Stimulsoft.Report.Components
{
    public enum StiFilterEngine
    {
        ReportEngine = 0,
        SQLQuery = 1
    }
}
