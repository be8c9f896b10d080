namespace Stimulsoft.Report.Markdown.Rendering;

/// <summary>
/// Describes a font independently of any drawing backend; each render context makes its own font
/// from it. The size is in points.
/// </summary>
public sealed class StiFontSpec
{
    public string Family { get; set; }

    public float SizePt { get; set; }

    public bool Bold { get; set; }

    public bool Italic { get; set; }

    /// <summary>
    /// The font of an inline run: emphasis sets bold and italic, code uses the code family, and
    /// superscript and subscript shrink the base size by SuperSubscriptScale. Every other kind
    /// uses the plain base font.
    /// </summary>
    public static StiFontSpec Resolve(StiInlineKind kind, StiMarkdownStyle style)
    {
        var font = new StiFontSpec { Family = style.FontFamily, SizePt = style.BaseFontSize };
        switch (kind)
        {
            case StiInlineKind.Bold:
                font.Bold = true;
                break;

            case StiInlineKind.Italic:
                font.Italic = true;
                break;

            case StiInlineKind.BoldItalic:
                font.Bold = true;
                font.Italic = true;
                break;

            case StiInlineKind.Code:
                font.Family = style.CodeFontFamily;
                break;

            case StiInlineKind.Superscript:
            case StiInlineKind.Subscript:
                font.SizePt = style.BaseFontSize * style.SuperSubscriptScale;
                break;
        }
        return font;
    }
}
