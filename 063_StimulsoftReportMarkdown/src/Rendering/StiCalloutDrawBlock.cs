using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Report.Markdown.Rendering;

/// <summary>
/// A "[!TYPE]" quote drawn as a box: a light tint of the callout colour, a bar of that colour on
/// the left, and the laid-out content on top. Content blocks are in document coordinates too.
/// </summary>
public sealed class StiCalloutDrawBlock : StiDrawBlock
{
    /// <summary>
    /// Alpha of the background tint, so the text on it stays readable.
    /// </summary>
    private const int TintAlpha = 24;

    public StiCalloutType Type { get; set; }

    public List<StiDrawBlock> Content { get; } = new();

    public override void Paint(IStiRenderContext ctx, StiMarkdownStyle style, float originY)
    {
        var y = Bounds.Y - originY;
        var color = GetColor(Type, style);

        ctx.FillRect(Bounds.X, y, Bounds.Width, Bounds.Height, Color.FromArgb(TintAlpha, color));
        ctx.FillRect(Bounds.X, y, style.CalloutBorderWidth, Bounds.Height, color);

        foreach (var block in Content)
            block.Paint(ctx, style, originY);
    }

    private static Color GetColor(StiCalloutType type, StiMarkdownStyle style)
    {
        switch (type)
        {
            case StiCalloutType.Tip:
                return style.CalloutTipColor;

            case StiCalloutType.Important:
                return style.CalloutImportantColor;

            case StiCalloutType.Warning:
                return style.CalloutWarningColor;

            case StiCalloutType.Caution:
                return style.CalloutCautionColor;

            default:
                return style.CalloutNoteColor;
        }
    }
}
