/*
 * Three placement options: Left, Right and Bottom, with default(StiErrorAlignment) equal to Left.
 */
namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    public enum StiErrorAlignment
    {
        Left,
        Right,
        Bottom
    }
}
