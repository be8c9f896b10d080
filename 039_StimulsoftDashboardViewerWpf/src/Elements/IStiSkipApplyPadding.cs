namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements
{
    /// <summary>
    /// Marks an element control that lays out its own padding.
    /// </summary>
    public interface IStiSkipApplyPadding
    {
    }
}
