/*
 * Draws a markdown report component onto a WPF DrawingContext. Paint checks visibility and the
 * clip area, then paints in layers: background, palette fill, markers, the rendered markdown,
 * border, highlight and designer overlays. The markdown is laid out into draw blocks by a layout
 * engine. GetLayout keeps up to three recent layouts per component in a weak table keyed by the
 * component, and reuses one when text, width and left edge all match. Only blocks inside the
 * window chosen from ContentStartFraction and ContentEndFraction are painted, shifted so that the
 * window's top sits at the text area's top. Image export is handed to the GDI painter.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Markdown.Pagination;
using Stimulsoft.Report.Markdown.Rendering;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

#nullable enable
namespace Stimulsoft.Report.Painters
{
    public class StiMarkdownWpfPainter : StiComponentWpfPainter
    {
        #region Consts
        /// <summary>
        /// Widens the content clip on each side only: a text area at X 10 with width 100 is clipped
        /// from X 8 with width 104, while top and bottom are not padded.
        /// </summary>
        private const float ClipSidePadding = 2f;
        #endregion

        #region Methods.override

        /// <summary>
        /// Bitmap output is produced by the GDI painter registered for StiMarkdown, with zoom
        /// passed through by reference.
        /// </summary>
        public override System.Drawing.Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {
            var painter = StiPainter.GetPainter(typeof(StiMarkdown), StiGuiMode.Gdi) as StiGdiPainter;

            return painter!.GetImage(component, ref zoom, format);
        }

        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            var md = component as StiMarkdown;
            // In the pass that paints only topmost border sides, a component whose border is not
            // topmost has nothing to draw, so it returns before any Painting or Painted event
            // fires.
            if (!e.DrawBorderFormatting && e.DrawTopmostBorderSides && !md!.Border.Topmost) return;

            if (e.Context is not DrawingContext)
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            if (e.DrawBorderFormatting)
                component.InvokePainting(component, e);

            // Disabled components are painted only while designing.
            if (!e.Cancel && (component.Enabled || component.IsDesigning))
            {
                var dc = e.Context as DrawingContext;

                var rect = component.GetPaintRectangle(true, false);
                // A NaN position or an empty size skips all drawing; an empty clip rectangle means
                // no limit, otherwise the component must overlap it.
                if (rect.Width > 0 && rect.Height > 0 && !double.IsNaN(rect.X) && !double.IsNaN(rect.Y)
                    && (e.ClipRectangle.IsEmpty || rect.IntersectsWith(e.ClipRectangle)))
                {
                    var wpfRect = rect.ToRect();

                    if (e.DrawBorderFormatting)
                    {
                        PaintBackground(md!, dc!, wpfRect);
                        PaintPaletteBackground(md!, dc!, wpfRect);

                        // Markers appear only when no highlight is active and the border does not
                        // already cover all four sides.
                        if (md!.HighlightState == StiHighlightState.None && md.Border.Side != StiBorderSides.All)
                            PaintMarkers(md, dc, wpfRect);
                    }

                    // Content is placed inside the margins first and then inside the border
                    // widths.
                    var textRect = md!.ConvertTextMargins(rect, false);
                    textRect = md.ConvertTextBorders(textRect, false);

                    if (e.DrawBorderFormatting)
                        PaintMarkdownContent(md, dc!, textRect);

                    if (md.HighlightState == StiHighlightState.None)
                        PaintBorder(component, dc, wpfRect, e.DrawBorderFormatting, e.DrawTopmostBorderSides || !md.Border.Topmost);

                    PaintHighlight(component, e);

                    if (e.DrawBorderFormatting)
                    {
                        PaintEvents(md, dc, wpfRect);
                        PaintConditions(component, dc, wpfRect);
                    }
                }
            }

            // Cancel is cleared before Painted fires, whatever a Painting handler set.
            e.Cancel = false;
            if (e.DrawBorderFormatting)
                component.InvokePainted(component, e);
        }

        public virtual void PaintBackground(StiMarkdown md, DrawingContext dc, System.Windows.Rect rect)
        {
            // A fully transparent solid brush in the designer, with FillComponent on, is replaced
            // by white at alpha 150; every other case draws the component's own brush.
            if (md.Brush is StiSolidBrush brush && brush.Color.A == 0 && md.Report.Info.FillComponent && md.IsDesigning)
            {
                var color = System.Drawing.Color.FromArgb(150, System.Drawing.Color.White);
                StiWpfDrawing.DrawRectangle(dc, color.ToWpfBrush(), null!, rect);
            }
            else
            {
                StiWpfDrawing.DrawRectangle(dc, md.Brush.ToWpfBrush(), null!, rect);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Lays out the markdown at the text area's width and left edge, picks the fraction window,
        /// then paints that window's blocks from the top down, stopping at the first block whose
        /// top falls at or below the area's bottom.
        /// </summary>
        private static void PaintMarkdownContent(StiMarkdown md, DrawingContext dc, RectangleD rect)
        {
            var rectF = rect.ToRectangleF();
            // A collapsed area or empty text draws nothing, and no layout is computed.
            if (rectF.Width <= 0 || rectF.Height <= 0) return;

            if (string.IsNullOrEmpty(md.GetMarkdownText())) return;

            var style = CreateStyle(md);
            using (var ctx = new StiWpfRenderContext(dc))
            {
                // The layout covers the whole text, so the fractions select from the same block
                // list whichever window is shown.
                var blocks = GetLayout(md, ctx, style, rectF.Width, rectF.X);
                var visibleBlocks = StiMarkdownBreaker.SelectFractionWindow(blocks, md.ContentStartFraction, md.ContentEndFraction, out var windowTop);
                if (visibleBlocks.Count == 0) return;

                // Example: a window top of 300 and an area top of 50 give an offset of 250, and a
                // block laid out at Y 320 starts at 50 + (320 - 300) = 70.
                var offsetY = windowTop - rectF.Y;
                var clipRect = new Rect(rectF.X - ClipSidePadding, rectF.Y, rectF.Width + ClipSidePadding * 2, rectF.Height);
                // The clip is pushed before the loop and popped in finally, so the early return on
                // overflow still restores the context.
                dc.PushClip(new RectangleGeometry(clipRect));
                try
                {
                    foreach (var block in visibleBlocks)
                    {
                        var blockTop = rectF.Y + (block.Bounds.Y - windowTop);
                        if (blockTop >= rectF.Bottom) return;

                        block.Paint(ctx, style, offsetY);
                    }
                }
                finally
                {
                    dc.Pop();
                }
            }
        }

        private static StiMarkdownStyle CreateStyle(StiMarkdown md)
        {
            // Starts from the default style at scale 1 and, when Colors is set, applies the
            // component's palette to it.
            var style = StiMarkdownStyle.Default.Scale(1f, 1f);
            md.Colors?.ApplyTo(style);
            return style;
        }

        private static void PaintPaletteBackground(StiMarkdown md, DrawingContext dc, System.Windows.Rect rect)
        {
            // The palette background is drawn over the brush background only when its alpha is
            // above zero; with no Colors, transparent is used and nothing is drawn.
            var color = md.Colors?.Background ?? System.Drawing.Color.Transparent;
            if (color.A > 0)
                StiWpfDrawing.DrawRectangle(dc, color.ToWpfBrush(), null!, rect);
        }
        #endregion

        #region Markdown layout cache

        /// <summary>
        /// One remembered layout: the inputs it was computed from and the blocks it produced.
        /// </summary>
        private sealed class StiLayoutCacheEntry
        {
            public string Text = null!;
            public float Width;
            public float StartX;
            public List<StiDrawBlock> Blocks = null!;
        }

        private const int LayoutCacheSize = 3;

        /// <summary>
        /// Keyed weakly by component, so cached layouts do not keep a component alive; each
        /// component has its own list, locked for every scan and edit.
        /// </summary>
        private static readonly ConditionalWeakTable<StiMarkdown, List<StiLayoutCacheEntry>> layoutCache = new();

        /// <summary>
        /// Returns cached blocks when text (compared ordinally), width and start X exactly equal an
        /// entry's. Otherwise it lays out outside the lock, inserts the result first and trims to
        /// three entries. A hit does not move its entry forward, so eviction follows insertion
        /// order: after layouts A, B and C, a fourth layout D leaves D, C, B. The style is not part
        /// of the match.
        /// </summary>
        private static List<StiDrawBlock> GetLayout(StiMarkdown md, IStiRenderContext ctx, StiMarkdownStyle style, float width, float startX)
        {
            var markdownText = md.GetMarkdownText();
            var entries = layoutCache.GetOrCreateValue(md);

            lock (entries)
            {
                for (var i = 0; i < entries.Count; i++)
                {
                    var entry = entries[i];
                    if (entry.Width == width && entry.StartX == startX && string.Equals(entry.Text, markdownText, StringComparison.Ordinal))
                        return entry.Blocks;
                }
            }

            var blocks = new StiMarkdownLayoutEngine(style).Layout(ctx, markdownText, width, startX);

            lock (entries)
            {
                entries.Insert(0, new StiLayoutCacheEntry
                {
                    Text = markdownText,
                    Width = width,
                    StartX = startX,
                    Blocks = blocks
                });

                while (entries.Count > LayoutCacheSize)
                    entries.RemoveAt(entries.Count - 1);
            }

            return blocks;
        }
        #endregion
    }
}
