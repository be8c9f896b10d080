/*
 * Internal contract for calendar views that can be asked to update.
 */
namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls.Calendar
{
    internal interface IStiCalendarView
    {
        void UpdateView();
    }
}
