/*
 * Paints a Markdown report component through GDI+ and finds the hyperlink under a point inside it.
 * Paint runs the early exits and the Painting event, then draws the background, the laid-out
 * content inside the margins and borders, and finally the border. GetImage draws the same content
 * into a white bitmap at a given zoom. Painting and hit-testing both go through CreateStyle,
 * GetLayout and SelectFractionWindow. GetLayout keeps up to three recent layouts per component in
 * a static weak table keyed on text, width, start X, scale and DPI.
 */
namespace Stimulsoft.Report.Painters;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.CompilerServices;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Markdown.Rendering;

public class StiMarkdownGdiPainter : StiComponentGdiPainter
{
    // Layout result cache keyed by Markdown text and content geometry.
    private static readonly ConditionalWeakTable<StiMarkdown, List<StiLayoutCacheEntry>> layoutCache = new ConditionalWeakTable<StiMarkdown, List<StiLayoutCacheEntry>>();

    /// <summary>
    /// Every drawing step is gated on DrawBorderFormatting, so a pass that has it false draws
    /// nothing here and only runs the checks below.
    /// </summary>
    public override void Paint(StiComponent component, StiPaintEventArgs e)
    {
        StiMarkdown md = (StiMarkdown)component;

        // In a pass that only draws topmost border sides, a component whose border is not topmost
        // has nothing to contribute.
        if (!e.DrawBorderFormatting && e.DrawTopmostBorderSides && !md.Border.Topmost)
        {
            return;
        }
        else if (!(e.Context is Graphics))
        {
            throw (new Exception("StiGdiPainter can work only with System.Drawing.Graphics context!"));
        }

        if (e.DrawBorderFormatting)
        {
            // Painting handlers may set e.Cancel, which is checked right after.
            component.InvokePainting(component, e);
        }

        if (e.Cancel)
        {
            return;
        }

        if (!md.Enabled && !md.IsDesigning)
        {
            return;
        }

        Graphics g = e.Graphics;
        RectangleD displayRectD = md.GetPaintRectangle();
        // Skips empty or NaN rectangles, and rectangles outside a non-empty clip area.
        if (displayRectD.Width <= 0 || displayRectD.Height <= 0 ||
            double.IsNaN(displayRectD.X) || double.IsNaN(displayRectD.Y) ||
            (!e.ClipRectangle.IsEmpty && !displayRectD.IntersectsWith(e.ClipRectangle)))
        {
            return;
        }

        if (e.DrawBorderFormatting)
        {
            PaintBackground(md, g, displayRectD);
            // The palette background is drawn after the brush, so an opaque palette colour covers
            // it.
            PaintPaletteBackground(md, g, displayRectD.ToRectangleF());
        }

        // Shrink by margins and borders to get the content rect.
        RectangleD contentRectD = md.ConvertTextMargins(displayRectD, true);
        contentRectD = md.ConvertTextBorders(contentRectD, true);

        if (e.DrawBorderFormatting)
        {
            // Content is drawn before the border so the border stays on top of any text that
            // touches the edge.
            PaintMarkdownContent(md, g, contentRectD, GetPageZoom(md));
        }

        if (e.DrawBorderFormatting)
        {
            PaintBorder(md, g, displayRectD);
        }
    }

    /// <summary>
    /// Size is taken in hundredths of an inch, clamped to at least 1, scaled by zoom and rounded
    /// up. For example, 150.2 at zoom 1 gives 151 pixels. No border is drawn in the image.
    /// </summary>
    public override Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
    {
        StiMarkdown md = component as StiMarkdown;
        double w = Math.Max(1, md.Report.Unit.ConvertToHInches(md.Width));
        double h = Math.Max(1, md.Report.Unit.ConvertToHInches(md.Height));
        int pw = Round(w * zoom);
        int ph = Round(h * zoom);

        Bitmap bmp = new Bitmap(pw, ph);
        using (Graphics g = Graphics.FromImage(bmp))
        {
            g.Clear(Color.White);
            ConfigureGraphics(g);
            PaintPaletteBackground(md, g, new RectangleF(0, 0, bmp.Width, bmp.Height));
            // Uses the unrounded size, so content scales exactly with zoom even when the bitmap is
            // up to one pixel larger.
            RectangleD rect = new RectangleD(0, 0, w * zoom, h * zoom);
            rect = md.ConvertTextMargins(rect, false);
            rect = md.ConvertTextBorders(rect, false);
            PaintMarkdownContent(md, g, rect, zoom);
        }
        // The bitmap is not disposed here; it passes to the caller.
        return bmp;
    }

    /// <summary>
    /// rect is where the component appears on screen. The content rectangle is mapped into it by
    /// per-axis scale factors. Any miss, empty input or exception returns null.
    /// </summary>
    public static string GetHyperlinkAt(StiMarkdown md, RectangleD rect, Point point)
    {
        if (md == null || md.Page == null || rect.Width <= 0 || rect.Height <= 0)
        {
            return null;
        }
        if (string.IsNullOrEmpty(md.GetMarkdownText()))
        {
            return null;
        }

        try
        {
            // Replicate paint layout: compute content rect in page units, then
            // scale to zoom. Hit Y includes the window offset used by PaintMarkdownContent.
            RectangleD clientRectD = md.Page.Unit.ConvertToHInches(md.ClientRectangle);
            RectangleD contentRectD = md.ConvertTextBorders(md.ConvertTextMargins(clientRectD, false), false);
            if (clientRectD.Width <= 0 || clientRectD.Height <= 0 || contentRectD.Width <= 0 || contentRectD.Height <= 0)
            {
                return null;
            }

            // A client width of 200 hundredths of an inch shown 400 pixels wide gives scaleX 2. A
            // left margin of 10 then lands 20 pixels inside rect.
            double scaleX = rect.Width / clientRectD.Width;
            double scaleY = rect.Height / clientRectD.Height;
            RectangleF rectF = new RectangleF(
                (float)(rect.X + (contentRectD.X - clientRectD.X) * scaleX),
                (float)(rect.Y + (contentRectD.Y - clientRectD.Y) * scaleY),
                (float)(contentRectD.Width * scaleX),
                (float)(contentRectD.Height * scaleY));

            if (!rectF.Contains(point.X, point.Y))
            {
                return null;
            }

            using IStiRenderContext ctx = StiRenderBackend.CreateMeasureContext();
            float unused;
            // Uses 96 DPI and zoom 1, but because Page is non-null here, CreateStyle sets k from
            // the ratio of rectF width to content width.
            StiMarkdownStyle style = CreateStyle(md, rectF, 96f, 1f, out unused);
            float k = unused;

            var layout = GetLayout(md, ctx, style, k, 96f, rectF.Width, rectF.X);
            // Keeps only the part of the layout between the component's start and end fractions.
            // yOffset is the layout Y where that window begins.
            layout = Stimulsoft.Report.Markdown.Pagination.StiMarkdownBreaker.SelectFractionWindow(
                layout, md.ContentStartFraction, md.ContentEndFraction, out float yOffset);

            // Converts the point into layout coordinates. docBottom is the lowest layout Y visible
            // in the window.
            float docY = point.Y - rectF.Y + yOffset;
            float docBottom = rectF.Bottom - rectF.Y + yOffset;
            return FindLinkInBlocks(layout, ctx, style, point.X, docY, docBottom);
        }
        catch
        {
            return null;
        }
    }

    // Memoizes the layout across paints, keyed on text plus the geometry the layout depends on.
    private sealed class StiLayoutCacheEntry
    {
        public string Text;
        public float Width;
        public float StartX;
        public float K;
        public float Dpi;
        public List<StiDrawBlock> Blocks;
    }

    /// <summary>
    /// The lookup and the insert each take the lock, but the layout is computed outside it, so two
    /// threads may compute the same layout at once. Keys are matched with exact float equality.
    /// </summary>
    private static List<StiDrawBlock> GetLayout(StiMarkdown md, IStiRenderContext ctx, StiMarkdownStyle style, float k, float dpi, float width, float startX)
    {
        string text = md.GetMarkdownText();
        List<StiLayoutCacheEntry> entries = layoutCache.GetOrCreateValue(md);

        // The cache is static and may be reached from several threads, so the per-component list
        // is locked.
        lock (entries)
        {
            for (int i = 0; i < entries.Count; i++)
            {
                StiLayoutCacheEntry entry = entries[i];
                if (entry.Width == width &&
                    entry.StartX == startX &&
                    entry.K == k &&
                    entry.Dpi == dpi &&
                    string.Equals(entry.Text, text, StringComparison.Ordinal))
                {
                    return entry.Blocks;
                }
            }
        }

        var engine = new StiMarkdownLayoutEngine(style);
        var blocks = engine.Layout(ctx, text, width, startX);

        var newEntry = new StiLayoutCacheEntry
        {
            Text = text,
            Width = width,
            StartX = startX,
            K = k,
            Dpi = dpi,
            Blocks = blocks
        };

        lock (entries)
        {
            // Newest entry goes first and the oldest beyond three is dropped.
            entries.Insert(0, newEntry);
            while (entries.Count > 3)
            {
                entries.RemoveAt(entries.Count - 1);
            }
        }

        return blocks;
    }

    private static void PaintMarkdownContent(StiMarkdown md, Graphics g, RectangleD rect, float zoom)
    {
        RectangleF rectF = rect.ToRectangleF();
        if (rectF.Width <= 0 || rectF.Height <= 0)
        {
            return;
        }
        if (string.IsNullOrEmpty(md.GetMarkdownText()))
        {
            return;
        }

        // Falls back to 96 DPI when the device reports none.
        float dpiY = g.DpiY > 0 ? g.DpiY : 96f;
        StiMarkdownStyle style = CreateStyle(md, rectF, dpiY, zoom, out float k);

        ConfigureGraphics(g);

        using var ctx = new StiGdiRenderContext(g);
        var blocks = GetLayout(md, ctx, style, k, dpiY, rectF.Width, rectF.X);
        blocks = Stimulsoft.Report.Markdown.Pagination.StiMarkdownBreaker.SelectFractionWindow(
            blocks, md.ContentStartFraction, md.ContentEndFraction, out float selectedOffset);
        if (blocks.Count == 0)
        {
            return;
        }

        // Shift layout coords into [0..fragmentHeight] by subtracting the window start origin,
        // then draw at rectF.Y against the clipped fragment.
        float yOfs = selectedOffset - rectF.Y;

        // The clip extends horizontally so that items overflowing to the left or right
        // of the content are not cut off.
        float clipExtraX = Math.Min(10f, 2f * Math.Max(1f, k));
        // Saves the caller's clip so the finally block can restore it even if a block throws.
        Region priorClip = g.Clip;
        // Width is widened on both sides. For example, k 3 gives 6 units each side, and k 8 hits
        // the cap of 10.
        g.SetClip(new RectangleF(
            rectF.X - clipExtraX,
            rectF.Y,
            rectF.Width + clipExtraX * 2f,
            rectF.Height));
        try
        {
            foreach (StiDrawBlock block in blocks)
            {
                // Assumes blocks are ordered by Y; the first block starting at or below the
                // fragment bottom ends the loop.
                float paintY = rectF.Y + (block.Bounds.Y - selectedOffset);
                if (paintY >= rectF.Bottom)
                {
                    break;
                }
                // yOfs moves layout coordinates so the window start lands at rectF.Y.
                block.Paint(ctx, style, yOfs);
            }
        }
        finally
        {
            g.Clip = priorClip;
        }
    }

    /// <summary>
    /// k starts as zoom times dpi/96. When the component has a page, k is replaced by drawn content
    /// width divided by content width in hundredths of an inch. For example, 300 drawn across 600
    /// pixels gives k 2. Font size then divides out the DPI, so k 2 at 192 DPI scales fonts by 1.
    /// Both factors are floored at 0.01.
    /// </summary>
    private static StiMarkdownStyle CreateStyle(StiMarkdown md, RectangleF rectF, float dpiY, float zoom, out float k)
    {
        if (dpiY <= 0)
        {
            dpiY = 96f;
        }

        k = Math.Max(0.01f, zoom) * (dpiY / 96f);
        if (md.Page != null)
        {
            RectangleD clientRectD = md.Page.Unit.ConvertToHInches(md.ClientRectangle);
            clientRectD = md.ConvertTextMargins(clientRectD, false);
            clientRectD = md.ConvertTextBorders(clientRectD, false);
            if (clientRectD.Width > 0)
            {
                k = (float)(rectF.Width / clientRectD.Width);
            }
        }
        // Guards against a zero or negative ratio from a zero-width rectF.
        if (k <= 0)
        {
            k = 1f;
        }

        float parentWidthPx = k;
        float fontSizePx = k * 96f / dpiY;

        StiMarkdownStyle baseStyle = StiMarkdownStyle.Default;
        var style = baseStyle.Scale(Math.Max(0.01f, fontSizePx), Math.Max(0.01f, parentWidthPx));

        // Apply palette colours last so they override the default style.
        md.Colors?.ApplyTo(style);

        return style;
    }

    /// <summary>
    /// Walks blocks in order and stops once one starts below docBottom. It recurses into callouts
    /// and tests only text lines whose vertical span contains docY. Along a line, each run's
    /// measured width advances xPos, and checkboxes advance by their fixed width. The first run
    /// under x with a non-empty Href is returned.
    /// </summary>
    private static string FindLinkInBlocks(IEnumerable<StiDrawBlock> blocks, IStiRenderContext ctx, StiMarkdownStyle style, float x, float docY, float docBottom)
    {
        foreach (StiDrawBlock block in blocks)
        {
            if (block.Bounds.Y >= docBottom)
            {
                break;
            }
            if (block is StiCalloutDrawBlock callout)
            {
                string calloutLink = FindLinkInBlocks(callout.Content, ctx, style, x, docY, docBottom);
                if (calloutLink != null)
                {
                    return calloutLink;
                }
                continue;
            }
            if (!(block is StiTextLineBlock line))
            {
                continue;
            }
            // Both vertical edges count as inside the line.
            if (docY < line.Bounds.Y || docY > line.Bounds.Bottom)
            {
                continue;
            }
            if (x < line.Bounds.X)
            {
                continue;
            }
            float xPos = line.Bounds.X;
            foreach (var run in line.Runs)
            {
                if (run.Kind == StiInlineKind.CheckboxChecked || run.Kind == StiInlineKind.CheckboxUnchecked)
                {
                    xPos += StiCheckbox.GetWidth(line.Bounds.Height);
                    continue;
                }
                float w = ctx.MeasureText(run.Text, StiFontSpec.Resolve(run.Kind, style)).Width;
                // The half-open range keeps a point on a boundary between two runs from matching
                // both.
                if (x >= xPos && x < xPos + w && !string.IsNullOrEmpty(run.Href))
                {
                    return run.Href;
                }
                xPos += w;
            }
        }
        return null;
    }

    private static float GetPageZoom(StiMarkdown md)
    {
        StiPage page = md.Page;
        float zoom = page == null ? 1f : (float)page.Zoom;
        // A missing page or a non-positive zoom falls back to 1.
        return zoom > 0 ? zoom : 1f;
    }

    private static void PaintPaletteBackground(StiMarkdown md, Graphics g, RectangleF rect)
    {
        Color bg = md.Colors?.Background ?? Color.Transparent;
        // Null Colors yields Transparent, whose zero alpha skips the fill.
        if (bg.A > 0)
        {
            StiDrawing.FillRectangle(g, bg, rect);
        }
    }

    private static void PaintBackground(StiMarkdown md, Graphics g, RectangleD rect)
    {
        // In the designer, a fully transparent solid brush with FillComponent set gets a
        // translucent white fill so the component stays visible.
        if (md.Brush is StiSolidBrush solidBrush &&
            solidBrush.Color.A == 0 && md.Report.Info.FillComponent && md.IsDesigning)
        {
            StiDrawing.FillRectangle(g, Color.FromArgb(150, Color.White), rect.Left, rect.Top, rect.Width, rect.Height);
        }
        else
        {
            StiDrawing.FillRectangle(g, md.Brush, rect);
        }
    }

    private static void ConfigureGraphics(Graphics g)
    {
        g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
        g.SmoothingMode = SmoothingMode.AntiAlias;
    }

    /// <summary>
    /// Returns the ceiling. For example, 150.2 gives 151, and 150 stays 150.
    /// </summary>
    private static int Round(double v)
    {
        int i = (int)v;
        return i < v ? i + 1 : i;
    }
}
