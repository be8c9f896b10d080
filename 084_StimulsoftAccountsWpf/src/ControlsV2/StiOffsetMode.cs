/*
 * Three offset modes: Box, Shift and Bottom, with Box as the default value, 0.
 */
namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    public enum StiOffsetMode
    {
        Box,
        Shift,
        Bottom
    }
}
