/*
 * A two-value enum that separates plain messages from errors; Message is the default value, 0.
 */
namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    public enum MessageControlType
    {
        Message,
        Error
    }
}
