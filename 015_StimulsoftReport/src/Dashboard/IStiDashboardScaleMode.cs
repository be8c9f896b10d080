namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Export settings of a dashboard that say how its content is scaled to the page.
    /// </summary>
    public interface IStiDashboardScaleMode
    {
        StiDashboardScaleMode ScaleMode { get; set; }
    }
}
