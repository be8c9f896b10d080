using System.Drawing;

namespace Stimulsoft.Report.Markdown.Rendering;

/// <summary>
/// One positioned layout unit of a Markdown document. Bounds are in document coordinates; Paint
/// subtracts the page origin from Y.
/// </summary>
public abstract class StiDrawBlock
{
    public RectangleF Bounds { get; set; }

    /// <summary>
    /// Zero-based line of the Markdown source this block came from; -1 until the layout engine
    /// stamps it.
    /// </summary>
    public int SourceLine { get; set; } = -1;

    public abstract void Paint(IStiRenderContext ctx, StiMarkdownStyle style, float originY);
}
