namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// The image element of a dashboard.
    /// </summary>
    public interface IStiImageElement : IStiElement
    {
    }
}
