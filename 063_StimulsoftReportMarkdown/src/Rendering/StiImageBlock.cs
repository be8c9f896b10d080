namespace Stimulsoft.Report.Markdown.Rendering;

/// <summary>
/// A standalone image paragraph; the context loads the image from Source when drawing.
/// </summary>
public sealed class StiImageBlock : StiDrawBlock
{
    public string Source { get; set; }

    public override void Paint(IStiRenderContext ctx, StiMarkdownStyle style, float originY)
    {
        ctx.DrawImage(Source, Bounds.X, Bounds.Y - originY, Bounds.Width, Bounds.Height);
    }
}
