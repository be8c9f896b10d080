namespace Stimulsoft.Report.Markdown.Rendering;

/// <summary>
/// The five callout kinds, each with its own color in the style.
/// </summary>
public enum StiCalloutType
{
    Note,
    Tip,
    Important,
    Warning,
    Caution,
}
