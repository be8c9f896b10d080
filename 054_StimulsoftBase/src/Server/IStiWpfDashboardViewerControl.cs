namespace Stimulsoft.Base.Server
{
    /// <summary>
    /// A WPF dashboard viewer control asked of the accounts assembly (its creator makes none).
    /// </summary>
    public interface IStiWpfDashboardViewerControl
    {
    }
}
