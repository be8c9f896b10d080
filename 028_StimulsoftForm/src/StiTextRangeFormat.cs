namespace Stimulsoft.Form;

/// <summary>
/// A single range format, Characters, which is also the default zero value.
/// </summary>
public enum StiTextRangeFormat
{
    Characters = 0
}
