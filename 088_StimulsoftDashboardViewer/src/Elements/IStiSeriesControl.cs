namespace Stimulsoft.Dashboard.Viewer.Elements
{
    /// <summary>
    /// A control that shows a series that scrolls; the viewer refreshes its scroll view when the
    /// layout changes.
    /// </summary>
    public interface IStiSeriesControl
    {
        void RefreshScrollView();
    }
}
