/*
 * Draws a markdown component into a rectangle through a render context. The overloads funnel into
 * the last one; a geometry writer is wrapped in a painter that lives only for that call. That
 * method paints the background, lays the text out inside margins and borders, keeps the block
 * window chosen by the component's start and end fractions, and paints each block moved up into
 * the content area. An optional claim callback may take some blocks, which are then skipped.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Markdown.Pagination;
using Stimulsoft.Report.Markdown.Rendering;

namespace Stimulsoft.Report.Export
{
    public static class StiMarkdownExportRender
    {
        internal const float FontScale = 0.96f;

        internal static bool IsExportableLink(string url)
        {
            if (StiOptions.Export.AllowHyperlinks != StiHyperlinksExportMode.None) return false;
            // Empty URLs and the javascript: scheme are rejected, with leading whitespace and
            // letter case ignored.
            return !string.IsNullOrEmpty(url) && !url.TrimStart().StartsWith("javascript:", StringComparison.OrdinalIgnoreCase);
        }

        public static void Render(StiMarkdown markdown, IStiExportGeomWriter writer, RectangleF rect)
        {
            Render(markdown, writer, rect, null);
        }

        public static void Render(StiMarkdown markdown, IStiExportGeomWriter writer, RectangleF rect, Action<string, string, float, float, float, float> onLink)
        {
            // The painter forwards link details to onLink and is disposed when this call returns.
            using var painter = new StiMarkdownGeomPainter(writer, onLink);
            Render(markdown, painter, rect);
        }

        public static void Render(StiMarkdown markdown, IStiRenderContext painter, RectangleF rect)
        {
            Render(markdown, painter, rect, null);
        }

        public static void Render(StiMarkdown markdown, IStiRenderContext painter, RectangleF rect,
            Func<IReadOnlyList<StiDrawBlock>, StiMarkdownStyle, float, ICollection<StiDrawBlock>> claim)
        {
            // A null component or context, or a rectangle with no area, draws nothing.
            if (markdown == null || painter == null) return;
            if (rect.Width <= 0 || rect.Height <= 0) return;

            Color bg = markdown.Colors?.Background ?? Color.Transparent;
            // The background is painted before the text check, so an empty component still gets
            // its fill.
            if (bg.A > 0) painter.FillRect(rect.X, rect.Y, rect.Width, rect.Height, bg);

            if (string.IsNullOrEmpty(markdown.GetMarkdownText())) return;

            // The content area shrinks first by margins, then by borders; if nothing is left, no
            // text is drawn.
            var bounds = markdown.ConvertTextMargins(RectangleD.CreateFromRectangle(rect), false);
            bounds = markdown.ConvertTextBorders(bounds, false);
            var rectCMargins = bounds.ToRectangleF();
            if (rectCMargins.Width <= 0 || rectCMargins.Height <= 0) return;

            var style = StiMarkdownStyle.Default.Scale(1f, 1f);
            markdown.Colors?.ApplyTo(style);
            var layoutEngine = new StiMarkdownLayoutEngine(style);
            var allBlocks = layoutEngine.Layout(painter, markdown.GetMarkdownText(), rectCMargins.Width, rectCMargins.X);
            var fragment = StiMarkdownBreaker.SelectFractionWindow(allBlocks, markdown.ContentStartFraction, markdown.ContentEndFraction, out float windowTop);
            if (fragment.Count == 0) return;
            // If windowTop is 120 and the content top is 20, shift is 100, so a block at layout Y
            // 150 lands at 50.
            float shift = windowTop - rectCMargins.Y;
            // The callback returns the blocks it drew itself; a null result means every block is
            // painted here.
            ICollection<StiDrawBlock> handled = claim?.Invoke(fragment, style, shift);
            foreach (var block in fragment)
            {
                if (handled != null && handled.Contains(block)) continue;
                float y = rectCMargins.Y + (block.Bounds.Y - windowTop);
                // Drawing stops at the first block whose top falls at or below the content bottom;
                // no later block in the window is painted.
                if (y >= rectCMargins.Bottom) break;
                block.Paint(painter, style, shift);
            }
        }
    }
}
