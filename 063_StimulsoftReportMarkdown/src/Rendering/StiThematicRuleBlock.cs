namespace Stimulsoft.Report.Markdown.Rendering;

public sealed class StiThematicRuleBlock : StiDrawBlock
{
    /// <summary>
    /// Draws a line across the block's full width at its vertical middle, with the style's rule
    /// thickness.
    /// </summary>
    public override void Paint(IStiRenderContext ctx, StiMarkdownStyle style, float originY)
    {
        var y = Bounds.Y - originY + Bounds.Height / 2f;
        ctx.DrawLine(Bounds.X, y, Bounds.Right, y, style.RuleColor, style.ThematicRuleHeight);
    }
}
