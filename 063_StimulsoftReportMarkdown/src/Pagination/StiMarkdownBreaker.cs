/*
 * Splits a fully laid-out list of draw blocks into page slices, and separately picks the blocks
 * that fall in a vertical fraction of the document. Paginate asks FindBreakY for the lowest block
 * bottom that fits within one page height of the current start. It then gives each block to the
 * page where its top lies, so blocks are never cut. Coordinates stay document-wide, and each page
 * records its start as OriginY.
 */
using System.Collections.Generic;

using Stimulsoft.Report.Markdown.Rendering;

namespace Stimulsoft.Report.Markdown.Pagination;

public static class StiMarkdownBreaker
{
    public static List<StiMarkdownPage> Paginate(
        IReadOnlyList<StiDrawBlock> blocks, float pageHeight, float pageWidth)
    {
        var pages = new List<StiMarkdownPage>();

        // Null or empty input still returns one empty page, so callers always get at least one
        // page.
        if (blocks == null || blocks.Count == 0)
        {
            pages.Add(new StiMarkdownPage(0, pageHeight, pageWidth,
                new List<StiDrawBlock>()));
            return pages;
        }

        // A non-positive page height returns one page holding every block; it also keeps the guard
        // below from dividing by zero.
        if (pageHeight <= 0f)
        {
            pages.Add(new StiMarkdownPage(0, pageHeight, pageWidth,
                new List<StiDrawBlock>(blocks)));
            return pages;
        }

        float totalHeight = 0;
        foreach (var b in blocks)
            if (b.Bounds.Bottom > totalHeight)
                totalHeight = b.Bounds.Bottom;

        float startY = 0;
        // Caps the iterations at block count plus the expected page count plus a margin, so the
        // loop ends even if breaks advance very little.
        int guard = blocks.Count + (int)(totalHeight / pageHeight) + 4;
        while (startY < totalHeight - 0.01f && guard-- > 0)
        {
            var breakY = FindBreakY(blocks, pageHeight, startY);
            // No block fits from here, for example when the next block is taller than a page, so
            // cut at a full page height to keep moving.
            if (breakY <= startY + 0.01f)
                breakY = startY + pageHeight;

            var pageBlocks = new List<StiDrawBlock>();
            // Example with page height 100 and blocks at Y 0, 40 and 80, each 40 high. The break
            // is 80, so page one takes the first two blocks. The block at 80 starts page two.
            foreach (var b in blocks)
            {
                var top = b.Bounds.Y;
                if (top >= startY - 0.01f && top < breakY - 0.01f)
                    pageBlocks.Add(b);
            }

            pages.Add(new StiMarkdownPage(startY, pageHeight, pageWidth, pageBlocks));
            startY = breakY;
        }

        if (pages.Count == 0)
            pages.Add(new StiMarkdownPage(0, pageHeight, pageWidth,
                new List<StiDrawBlock>(blocks)));

        return pages;
    }
    /// <summary>
    /// Selects blocks whose vertical midpoint lies in [startFraction*total, endFraction*total),
    /// where total is the lowest block bottom. originY is the smallest top among them, or 0 if none
    /// match. Example: total 200 with fractions 0.5 and 1 gives the range 100 to 200. A block at Y
    /// 90 that is 30 high has midpoint 105, so it is selected and originY becomes 90.
    /// </summary>
    public static List<StiDrawBlock> SelectFractionWindow(
        IReadOnlyList<StiDrawBlock>? blocks, float startFraction, float endFraction,
        out float originY)
    {
        originY = 0f;
        var selected = new List<StiDrawBlock>();
        if (blocks == null || blocks.Count == 0)
            return selected;

        float total = 0f;
        foreach (var b in blocks)
            if (b.Bounds.Bottom > total)
                total = b.Bounds.Bottom;
        if (total <= 0f)
            return selected;

        var lo = startFraction * total;
        var hi = endFraction * total;
        var first = true;

        foreach (var b in blocks)
        {
            var mid = b.Bounds.Y + b.Bounds.Height * 0.5f;
            if (mid < lo || mid >= hi)
                continue;
            if (first || b.Bounds.Y < originY)
                originY = b.Bounds.Y;
            first = false;
            selected.Add(b);
        }

        return selected;
    }
    /// <summary>
    /// Returns the largest block bottom no lower than startY+maxHeight among blocks starting at or
    /// below startY, or startY itself if none fit. Scanning stops at the first block whose top is
    /// past the page end, so blocks must be ordered by top.
    /// </summary>
    public static float FindBreakY(IReadOnlyList<StiDrawBlock> blocks, float maxHeight, float startY = 0)
    {
        var pageEnd = startY + maxHeight;
        var bestEnd = startY;

        foreach (var b in blocks)
        {
            var top = b.Bounds.Y;
            if (top < startY)
                continue;
            if (top >= pageEnd)
                break;

            var end = top + b.Bounds.Height;
            if (end <= pageEnd && end > bestEnd)
                bestEnd = end;
        }

        return bestEnd;
    }
}
