namespace Stimulsoft.Form;

/// <summary>
/// Five thousand separator choices with the implicit values 0 to 4, so None is the default.
/// </summary>
public enum StiThousandSeparator
{
    None,
    Comma,
    Dot,
    NoneComma,
    Apostrophe
}
