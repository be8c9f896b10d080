using System;
using System.Collections.Generic;

namespace Stimulsoft.Report.Markdown.Rendering;

/// <summary>
/// One laid-out line of a heading, drawn in the heading font and colour. Only the first line of a
/// heading carries the anchor id.
/// </summary>
public sealed class StiHeadingDrawBlock : StiDrawBlock
{
    public List<StiInlineRun> Runs { get; } = new();

    public int Level { get; set; }

    public string AnchorId { get; set; }

    public override void Paint(IStiRenderContext ctx, StiMarkdownStyle style, float originY)
    {
        var y = Bounds.Y - originY;
        var font = CreateFont(style);
        var cursor = Bounds.X;
        foreach (var run in Runs)
        {
            var width = ctx.MeasureText(run.Text, font).Width;
            ctx.DrawText(run.Text, font, style.HeadingColor, cursor, y, width + 2, Bounds.Height, false);
            cursor += width;
        }
    }

    /// <summary>
    /// The same font the layout engine measured the heading with: the level is clamped to 1..6
    /// and a level beyond HeadingScale uses scale 1.
    /// </summary>
    private StiFontSpec CreateFont(StiMarkdownStyle style)
    {
        var level = Math.Max(1, Math.Min(6, Level));
        var scale = level <= style.HeadingScale.Length ? style.HeadingScale[level - 1] : 1f;
        return new StiFontSpec
        {
            Family = style.FontFamily,
            SizePt = style.BaseFontSize * scale,
            Bold = style.BoldHeadings
        };
    }
}
