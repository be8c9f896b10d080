/*
 * Two plain enums; defaults are Top and Dot respectively.
 */
namespace Stimulsoft.Controls
{
    public enum StiLinePosition
    {
        Top,
        Bottom,
        Right,
        Center,
        None
    }

    public enum StiLineStyle
    {
        Dot,
        Line
    }
}
