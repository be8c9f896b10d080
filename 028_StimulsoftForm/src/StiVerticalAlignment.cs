namespace Stimulsoft.Form;

/// <summary>
/// Three vertical alignments with the implicit values 0 to 2, so Top is the default.
/// </summary>
public enum StiVerticalAlignment
{
    Top,
    Center,
    Bottom,
}
