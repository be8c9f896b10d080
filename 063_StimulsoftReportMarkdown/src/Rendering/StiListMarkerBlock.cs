/*
 * Paints a list item's marker within its layout bounds: task items get a checkbox at the right
 * edge of the box, and other items get their marker text in the base font and text color.
 */
using System.Drawing;
using Markdig.Extensions.AutoLinks;
using Markdig.Extensions.EmphasisExtras;
using Markdig.Extensions.Footnotes;
using Markdig.Extensions.Mathematics;
using Markdig.Extensions.TaskLists;
using Markdig.Extensions.Yaml;
using Markdig.Syntax;
using Markdig.Syntax.Inlines;

namespace Stimulsoft.Report.Markdown.Rendering
{
    public sealed class StiListMarkerBlock : StiDrawBlock
    {
        public string Marker { get; set; }        // "•" or "1." etc.
        public bool IsTask { get; set; }
        public bool IsChecked { get; set; }

        public override void Paint(IStiRenderContext ctx, StiMarkdownStyle style, float originY)
        {
            // Shifts from layout coordinates by the origin, e.g. Bounds.Y 300 with originY 250
            // paints at 50.
            var absY = Bounds.Y - originY;
            if (IsTask)
            {
                var checkSize = Bounds.Height * 0.55f;
                // Right-aligns the checkbox: a box 20 high and 30 wide at X 10 gives checkSize 11
                // and checkX 29.
                var checkX    = Bounds.X + Bounds.Width - checkSize;
                StiCheckbox.Draw(ctx, style.TextColor, checkX, absY, Bounds.Height, IsChecked);
            }
            else
            {
                var font = new StiFontSpec { Family = style.FontFamily, SizePt = style.BaseFontSize };
                ctx.DrawText(Marker, font, style.TextColor, Bounds.X, absY, Bounds.Width, Bounds.Height, true);
            }
        }
    }
}
