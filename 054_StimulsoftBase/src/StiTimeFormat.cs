/*
 * Time display formats, from hours and minutes up to days with milliseconds.
 */
namespace Stimulsoft.Base;

public enum StiTimeFormat
{
    HoursMinutes,
    HoursMinutesSeconds,
    HoursMinutesSecondsMilliseconds,
    DaysHoursMinutesSeconds,
    DaysHoursMinutesSecondsMilliseconds
}
