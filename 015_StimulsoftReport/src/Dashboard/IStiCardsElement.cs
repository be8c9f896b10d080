namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The cards element of a dashboard.
    /// </summary>
    public interface IStiCardsElement : IStiElement, IStiDashboardElementStyle
    {
    }
}
