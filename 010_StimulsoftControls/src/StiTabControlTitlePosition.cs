/*
 * LeftHorizontal and LeftToRight are aliases of Left, so all three equal 0.
 */
namespace Stimulsoft.Controls
{
    public enum StiTabControlTitlePosition
    {
        Left = 0,
        Top = 1,
        Right = 2,
        LeftHorizontal = Left,
        LeftToRight = Left
    }
}
