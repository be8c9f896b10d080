using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Report.Markdown.Rendering;

/// <summary>
/// One laid-out line of inline runs, painted left to right with a cursor that moves by each run's
/// measured width. Before the text it draws any blockquote bar and code background. Runs of
/// different fonts are aligned on a shared baseline, and consecutive link runs are joined into one
/// underlined, reported link span.
/// </summary>
public sealed class StiTextLineBlock : StiDrawBlock
{
    public List<StiInlineRun> Runs { get; } = new();

    public bool IsCode { get; set; }

    public int Depth { get; set; }

    public bool DrawBar { get; set; }

    public override void Paint(IStiRenderContext ctx, StiMarkdownStyle style, float originY)
    {
        var y = Bounds.Y - originY;
        var x = Bounds.X;
        var height = Bounds.Height;
        if (DrawBar && Depth > 0)
        {
            // The bar sits to the left of the text, one indent per depth level.
            var barX = Bounds.X - style.BlockquoteIndent * Depth;
            ctx.FillRect(barX, y, style.BlockquoteBarWidth, height, style.BlockquoteBarColor);
        }
        if (IsCode)
            ctx.FillRect(Bounds.X, y, Bounds.Width, height, style.CodeBackColor);

        var cursor = x;
        var refFont = new StiFontSpec { Family = style.FontFamily, SizePt = style.BaseFontSize };
        // Half of ascent minus descent for the base font. Each run shifts by the difference to its
        // own value, so mixed fonts share one baseline.
        var refBaseline = (ctx.GetFontAscent(refFont) - ctx.GetFontDescent(refFont)) * 0.5f;
        var refY = y + height * 0.5f + refBaseline + 1f;
        var openLink = false;
        float linkStart = 0;
        Color linkColor = default;
        string? linkHref = null;
        string? linkTitle = null;
        // Closes a running link span: it underlines from linkStart to cursor, reports the area,
        // and ends the span. It is called before checkboxes, before non-link runs, and at the end
        // of the line.
        void EndOpenLink()
        {
            if (!openLink)
                return;
            ctx.DrawLine(linkStart, refY, cursor, refY, linkColor, 1f);
            EmitLink(ctx, linkHref, linkTitle, linkStart, y, cursor - linkStart, height);
            EndLink(ctx);
            openLink = false;
        }

        foreach (var run in Runs)
        {
            if (run.Kind == StiInlineKind.CheckboxChecked || run.Kind == StiInlineKind.CheckboxUnchecked)
            {
                EndOpenLink();

                StiCheckbox.Draw(ctx, style.TextColor, cursor, y, height, run.Kind == StiInlineKind.CheckboxChecked);
                cursor += StiCheckbox.GetWidth(height);
                continue;
            }

            var color = ResolveColor(run.Kind, style);
            var font = ResolveFont(run.Kind, style);
            var measured = ctx.MeasureText(run.Text, font);

            // The background fill is skipped only when the context handles highlight itself and
            // reports success.
            if (run.Kind == StiInlineKind.Highlight && !EmitHighlight(ctx, style.HighlightColor))
                ctx.FillRect(cursor, y, measured.Width + 2, height, style.HighlightColor);

            if (run.Kind == StiInlineKind.Code)
            {
                var pad = height * 0.12f;
                // Fills are 2 wider than the measured text, but the cursor advances by the
                // measured width only.
                ctx.FillRect(cursor, y + pad, measured.Width + 2, height - pad * 2, style.CodeBackColor);
            }

            var fontBaseline = (ctx.GetFontAscent(font) - ctx.GetFontDescent(font)) * 0.5f;
            var textY = y + (refBaseline - fontBaseline);

            if (run.Kind == StiInlineKind.Superscript)
                textY += style.SuperscriptOffset;
            else if (run.Kind == StiInlineKind.Subscript)
                textY += style.SubscriptOffset;

            if (run.Kind == StiInlineKind.Link)
            {
                // A new span starts only when none is open, so a following link run extends it and
                // keeps the first run's href and title.
                if (!openLink)
                {
                    openLink = true;
                    linkStart = cursor;
                    linkColor = color;
                    linkHref = run.Href;
                    linkTitle = run.Title;
                    BeginLink(ctx, run.Href, run.Title);
                }
            }
            else
            {
                EndOpenLink();
            }

            ctx.DrawText(run.Text, font, color, cursor, textY, measured.Width + 2, height, false);

            if (run.Kind == StiInlineKind.Strikethrough)
            {
                // The strike line passes through the line's vertical middle, not the run's
                // baseline.
                var midY = y + height * 0.5f;
                ctx.DrawLine(cursor, midY, cursor + measured.Width, midY, color, 1f);
            }

            cursor += measured.Width;
        }

        EndOpenLink();
    }

    private static void EmitLink(IStiRenderContext ctx, string? href, string? title, float x, float y, float w, float h)
    {
        // Nothing is reported for an empty href or a span with no width.
        if (string.IsNullOrEmpty(href) || w <= 0)
            return;

        if (ctx is IStiRenderContextLinks links)
            links.DrawLink(href!, title!, x, y, w, h);
    }

    private static void BeginLink(IStiRenderContext ctx, string? href, string? title)
    {
        if (string.IsNullOrEmpty(href))
            return;

        if (ctx is IStiRenderContextRunLinks link)
            link.BeginLink(href!, title);
    }

    private static void EndLink(IStiRenderContext ctx)
    {
        if (ctx is IStiRenderContextRunLinks link)
            link.EndLink();
    }

    private static bool EmitHighlight(IStiRenderContext ctx, Color color)
    {
        return ctx is IStiRenderContextHighlight highlight && highlight.DrawHighlight(color);
    }

    public static Color ResolveColor(StiInlineKind kind, StiMarkdownStyle s)
    {
        // Code and Link runs get their own colors; all other kinds use TextColor.
        return kind switch
        {
            StiInlineKind.Code => s.CodeForeColor,
            StiInlineKind.Link => s.LinkColor,
            _ => s.TextColor,
        };
    }

    public static StiFontSpec ResolveFont(StiInlineKind kind, StiMarkdownStyle s)
    {
        return StiFontSpec.Resolve(kind, s);
    }
}
