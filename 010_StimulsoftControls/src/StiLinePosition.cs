/*
 * NoLine is an alias of None, so both equal 5.
 */
namespace Stimulsoft.Controls
{
    public enum StiLinePosition
    {
        Top = 0,
        Bottom = 1,
        Right = 2,
        Center = 3,
        CenterVertical = 4,
        None = 5,
        NoLine = None
    }
}
