/*
 * Holds the From/To bounds of a range parameter. An optional display text, when it is non-empty,
 * replaces the generated "From = x, To = y" string.
 */
namespace Stimulsoft.Report.Viewer.Avalonia.Parameters;
public class StiDialogInfoRange
{
    public object? From;

    public object? To;

    public string? Value;

    public override string ToString()
    {
        if (!string.IsNullOrEmpty(Value))
            return Value;

        return $"From = {From}, To = {To}";
    }

    public StiDialogInfoRange()
    {
    }

    public StiDialogInfoRange(object? from, object? to, string? value)
    {
        From = from;
        To = to;
        Value = value;
    }
}
