namespace Stimulsoft.Report.Markdown.Rendering;

/// <summary>
/// Run kinds; StiTextLineBlock picks font, color and decoration from them, and draws the checkbox
/// kinds as boxes.
/// </summary>
public enum StiInlineKind
{
    Normal,
    Bold,
    Italic,
    BoldItalic,
    Code,
    Link,
    Strikethrough,
    Highlight,
    Superscript,
    Subscript,
    CheckboxChecked,
    CheckboxUnchecked,
}
