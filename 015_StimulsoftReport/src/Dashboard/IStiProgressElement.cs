namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The progress element of a dashboard.
    /// </summary>
    public interface IStiProgressElement : IStiElement, IStiDashboardElementStyle
    {
    }
}
