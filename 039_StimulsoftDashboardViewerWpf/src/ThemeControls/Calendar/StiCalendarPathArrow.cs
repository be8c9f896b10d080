/*
 * Names the four directions a calendar arrow path can point.
 */
namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls.Calendar
{
    public enum StiCalendarPathArrow
    {
        Left = 0,
        Top = 1,
        Right = 2,
        Bottom = 3
    }
}
