/*
 * One page of a laid-out Markdown document: it holds the page's blocks and its offset into the
 * document. Painting passes OriginY to each block, which subtracts it so the blocks draw in
 * page-relative coordinates.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Versioning;

using Stimulsoft.Report.Markdown.Rendering;

namespace Stimulsoft.Report.Markdown.Pagination;

/// <summary>
/// Represents a single page slice of a fully laid out Markdown document.
/// </summary>
public sealed class StiMarkdownPage
{
    public StiMarkdownPage(float originY, float height, float width,
        IReadOnlyList<StiDrawBlock> blocks)
    {
        OriginY = originY;
        Height = height;
        Width = width;
        Blocks = blocks;
    }

    public float OriginY { get; }

    public float Height { get; }

    public float Width { get; }

    public IReadOnlyList<StiDrawBlock> Blocks { get; }

    public void Paint(IStiRenderContext ctx, StiMarkdownStyle style)
    {
        foreach (var block in Blocks)
            block.Paint(ctx, style, OriginY);
    }

    [SupportedOSPlatform("windows")]
    public void Paint(Graphics g, StiMarkdownStyle style)
    {
        // Wraps the GDI+ Graphics in a render context and disposes it once all blocks are painted.
        using var ctx = new StiGdiRenderContext(g);
        Paint(ctx, style);
    }
}
