/*
 * Lists the sides an icon can be placed on, plus None.
 */
namespace Stimulsoft.Dashboard
{
    public enum StiIconAlignment
    {
        None,

        Left,

        Right,

        Top,

        Bottom
    }
}
