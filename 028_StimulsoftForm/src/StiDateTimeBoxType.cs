/*
 * Chooses date and time, date only, or time only. Numbering starts at 1, so the default 0 matches
 * no member.
 */
namespace Stimulsoft.Form;

public enum StiDateTimeBoxType
{
    DateTime = 1,
    Date = 2,
    Time = 3,
}
