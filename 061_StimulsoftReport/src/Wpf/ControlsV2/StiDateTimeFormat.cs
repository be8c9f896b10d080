/*
 * Enumerates four date and time display formats: long, short, time and short time.
 */
namespace Stimulsoft.Report.Wpf.ControlsV2
{
    public enum StiDateTimeFormat
    {
        Long,
        Short,
        Time,
        ShortTime
    }
}
