namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The online map element of a dashboard.
    /// </summary>
    public interface IStiOnlineMapElement : IStiElement
    {
    }
}
