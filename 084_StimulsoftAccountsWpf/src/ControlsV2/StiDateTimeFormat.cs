/*
 * Three date-time format choices: Long, Short and Time, with Long as the default value, 0.
 */
namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    public enum StiDateTimeFormat
    {
        Long,
        Short,
        Time
    }
}
