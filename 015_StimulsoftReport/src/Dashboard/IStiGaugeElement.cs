namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The gauge element of a dashboard.
    /// </summary>
    public interface IStiGaugeElement : IStiElement, IStiDashboardElementStyle
    {
    }
}
