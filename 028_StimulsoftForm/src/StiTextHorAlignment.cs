namespace Stimulsoft.Form;

/// <summary>
/// Text horizontal alignment, where Width comes after Right with the implicit value 3.
/// </summary>
public enum StiTextHorAlignment
{
    Left,
    Center,
    Right,
    Width,
}
