using System;
using System.Drawing;

namespace Stimulsoft.Report.Markdown.Rendering;

/// <summary>
/// Draws the task checkbox. The box side is 55% of the row height and the box is centred
/// vertically in the row; the advance adds a quarter of the box as a gap after it.
/// </summary>
public static class StiCheckbox
{
    private const float BoxFactor = 0.55f;

    private const float GapFactor = 0.25f;

    /// <summary>
    /// The horizontal space a checkbox takes in a row of the given height, e.g. 16 gives 8.8 for
    /// the box plus 2.2 of gap, 11 in all.
    /// </summary>
    public static float GetWidth(float lineHeight)
    {
        var box = lineHeight * BoxFactor;
        return box + box * GapFactor;
    }

    public static void Draw(IStiRenderContext ctx, Color color, float x, float y, float height, bool isChecked)
    {
        var box = height * BoxFactor;
        var top = y + (height - box) / 2f;
        ctx.DrawRect(x, top, box, box, color);

        if (!isChecked)
            return;

        // The tick runs from the left middle down to the lower third and up to the upper right.
        var thickness = Math.Max(1f, box * 0.12f);
        var x1 = x + box * 0.2f;
        var y1 = top + box * 0.5f;
        var x2 = x + box * 0.42f;
        var y2 = top + box * 0.75f;
        var x3 = x + box * 0.8f;
        var y3 = top + box * 0.25f;
        ctx.DrawLine(x1, y1, x2, y2, color, thickness);
        ctx.DrawLine(x2, y2, x3, y3, color, thickness);
    }
}
