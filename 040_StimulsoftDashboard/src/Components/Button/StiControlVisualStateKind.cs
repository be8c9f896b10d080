/*
 * Names four control visual states; Default is zero, so an unassigned value means Default.
 */
namespace Stimulsoft.Dashboard.Components.Button
{
    public enum StiControlVisualStateKind
    {
        Default = 0,
        Disabled = 1,
        Pressed = 2,
        Hovered = 3
    }
}
