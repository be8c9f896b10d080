/*
 * Measures a range in digits (0, the default) or in values (1).
 */
namespace Stimulsoft.Form;

public enum StiNumberRangeFormat
{
    Digits = 0,
    Values = 1,
}
