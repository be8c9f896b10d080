/*
 * Contract for series controls whose scroll view can be refreshed on request.
 */
namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements
{
    public interface IStiWpfSeriesControl
    {
        void RefreshScrollView();
    }
}
