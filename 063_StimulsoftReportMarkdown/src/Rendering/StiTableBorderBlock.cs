namespace Stimulsoft.Report.Markdown.Rendering;

public sealed class StiTableBorderBlock : StiDrawBlock
{
    public bool IsHeader { get; set; }

    /// <summary>
    /// Header cells are filled before outlining, so the border stays visible over the fill.
    /// </summary>
    public override void Paint(IStiRenderContext ctx, StiMarkdownStyle style, float originY)
    {
        var y = Bounds.Y - originY;
        if (IsHeader)
            ctx.FillRect(Bounds.X, y, Bounds.Width, Bounds.Height, style.CodeBackColor);
        ctx.DrawRect(Bounds.X, y, Bounds.Width, Bounds.Height, style.RuleColor);
    }
}
