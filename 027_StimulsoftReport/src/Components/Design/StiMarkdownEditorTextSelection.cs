/*
 * Maps mouse points to positions in laid-out markdown text lines, paints highlight rectangles for
 * the range between two such positions, and copies that range out as plain text. A position is a
 * block, run and character index, and Compare orders positions by those three values in turn.
 * Paint and CollectText pass their anchor and caret through Order, so a selection dragged
 * backwards works the same as one dragged forwards. HitTest and Paint walk the same
 * StiTextLineBlock layout, moving x by measured run widths and fixed checkbox widths. Because of
 * this, a position from HitTest lines up with the painted rectangle only when both get the same
 * context, blocks and style. Blocks that are not StiTextLineBlock are skipped everywhere.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using Stimulsoft.Report.Markdown.Rendering;

namespace Stimulsoft.Report.Components.Design
{
    internal static class StiMarkdownEditorTextSelection
    {
        /// <summary>
        /// Compares block first, then run, then character, and returns a negative, zero or positive
        /// value. Example: (1,0,5) against (1,2,0) is negative, because run 0 comes before run 2
        /// even though char 5 is greater than 0.
        /// </summary>
        internal static int Compare(StiMarkdownSelectionPosition a, StiMarkdownSelectionPosition b)
        {
            if (a.BlockIndex != b.BlockIndex) return a.BlockIndex.CompareTo(b.BlockIndex);
            if (a.RunIndex != b.RunIndex) return a.RunIndex.CompareTo(b.RunIndex);
            return a.CharIndex.CompareTo(b.CharIndex);
        }

        /// <summary>
        /// Equal positions keep a as the start, so an empty selection gives start == end.
        /// </summary>
        public static void Order(StiMarkdownSelectionPosition a, StiMarkdownSelectionPosition b, out StiMarkdownSelectionPosition start, out StiMarkdownSelectionPosition end)
        {
            if (Compare(a, b) <= 0) { start = a; end = b; }
            else { start = b; end = a; }
        }

        /// <summary>
        /// Returns a position in the first text-line block, in list order, whose vertical bounds
        /// hold mouseY, with both edges included. Runs are laid out left to right from Bounds.X.
        /// When mouseX lies outside every text run's span, the result is the end of the last run.
        /// Returns null only when no text-line block with runs matches mouseY.
        /// </summary>
        public static StiMarkdownSelectionPosition? HitTest(
            IStiRenderContext context,
            IReadOnlyList<StiDrawBlock> blocks,
            StiMarkdownStyle style,
            float mouseX,
            float mouseY)
        {
            for (int blockIndex = 0; blockIndex < blocks.Count; blockIndex++)
            {
                var block = blocks[blockIndex] as StiTextLineBlock;
                if (block == null) continue;
                if (mouseY < block.Bounds.Y || mouseY > block.Bounds.Bottom) continue;

                var x = block.Bounds.X;
                for (int runIndex = 0; runIndex < block.Runs.Count; runIndex++)
                {
                    var run = block.Runs[runIndex];
                    // A checkbox run is never returned as a hit. Only its width, taken from the
                    // line height, is added, so later runs keep the same x as in Paint.
                    if (run.Kind == StiInlineKind.CheckboxUnchecked || run.Kind == StiInlineKind.CheckboxChecked)
                    {
                        x += StiCheckbox.GetWidth(block.Bounds.Height);
                        continue;
                    }

                    var font = StiFontSpec.Resolve(run.Kind, style);
                    var runWidth = context.MeasureText(run.Text, font).Width;
                    // Both edges count, so a point exactly between two runs goes to the earlier
                    // run, at its end.
                    if (mouseX >= x && mouseX <= x + runWidth)
                    {
                        var charIndex = FindCharIndex(context, run.Text, font, mouseX - x);
                        return new StiMarkdownSelectionPosition { BlockIndex = blockIndex, RunIndex = runIndex, CharIndex = charIndex };
                    }

                    x += runWidth;
                }

                // A matched block with no runs gives no position, and the search goes on to later
                // blocks.
                if (block.Runs.Count > 0)
                {
                    return new StiMarkdownSelectionPosition
                    {
                        BlockIndex = blockIndex,
                        RunIndex = block.Runs.Count - 1,
                        CharIndex = block.Runs[block.Runs.Count - 1].Text.Length
                    };
                }
            }

            return null;
        }

        /// <summary>
        /// Measures longer and longer prefixes until one is at least xInRun wide, then picks the
        /// nearer of that character's two edges. Example: prefix widths 6, 12 and 18 with xInRun 10
        /// stop at index 2, where the midpoint is (6+12)/2=9. Since 10 ≥ 9, the result is 2. With
        /// xInRun 8 the result would be 1. A point past the whole run gives text.Length.
        /// </summary>
        private static int FindCharIndex(IStiRenderContext context, string text, StiFontSpec font, float xInRun)
        {
            if (string.IsNullOrEmpty(text)) return 0;
            var prev = 0f;
            for (int index = 1; index <= text.Length; index++)
            {
                var width = context.MeasureText(text.Substring(0, index), font).Width;
                if (width >= xInRun)
                {
                    var mid = (prev + width) / 2f;
                    return xInRun < mid ? index - 1 : index;
                }
                prev = width;
            }
            return text.Length;
        }

        /// <summary>
        /// Highlights the selection in view coordinates: originY is subtracted from each block's Y.
        /// Blocks between the start and end blocks are highlighted across all their runs. The start
        /// and end blocks are cut at their character offsets.
        /// </summary>
        public static void Paint(
            IStiRenderContext context,
            IReadOnlyList<StiDrawBlock> blocks,
            StiMarkdownStyle style,
            StiMarkdownSelectionPosition anchor,
            StiMarkdownSelectionPosition caret,
            Color highlight,
            float originY)
        {
            Order(anchor, caret, out var start, out var end);

            // Stops at the last block, so an end index past blocks.Count paints nothing beyond the
            // list.
            for (int blockIndex = start.BlockIndex; blockIndex <= end.BlockIndex && blockIndex < blocks.Count; blockIndex++)
            {
                var block = blocks[blockIndex] as StiTextLineBlock;
                if (block == null) continue;
                if (block.Runs.Count == 0) continue;

                int firstRun = blockIndex == start.BlockIndex ? start.RunIndex : 0;
                int firstChar = blockIndex == start.BlockIndex ? start.CharIndex : 0;
                int lastRun = blockIndex == end.BlockIndex ? end.RunIndex : block.Runs.Count - 1;
                int lastChar = blockIndex == end.BlockIndex ? end.CharIndex : block.Runs[block.Runs.Count - 1].Text.Length;
                // A start run past this block's runs paints nothing here. An end run past them is
                // clamped to the last run.
                if (firstRun >= block.Runs.Count) continue;
                if (lastRun >= block.Runs.Count) lastRun = block.Runs.Count - 1;

                var x = block.Bounds.X;
                var y = block.Bounds.Y - originY;
                var height = block.Bounds.Height;

                // Every run is walked, not just those from firstRun, because x must add up the
                // widths of the runs before the selection.
                for (int runIndex = 0; runIndex < block.Runs.Count; runIndex++)
                {
                    var run = block.Runs[runIndex];
                    if (run.Kind == StiInlineKind.CheckboxUnchecked || run.Kind == StiInlineKind.CheckboxChecked)
                    {
                        var checkboxWidth = StiCheckbox.GetWidth(block.Bounds.Height);
                        // A checkbox in the selected run range is filled across its whole width,
                        // whatever the character offsets are.
                        if (runIndex >= firstRun && runIndex <= lastRun)
                            context.FillRect(x, y, checkboxWidth, height, highlight);
                        x += checkboxWidth;
                        continue;
                    }

                    var font = StiFontSpec.Resolve(run.Kind, style);
                    if (runIndex < firstRun || runIndex > lastRun)
                    {
                        x += context.MeasureText(run.Text, font).Width;
                        continue;
                    }

                    var from = runIndex == firstRun ? firstChar : 0;
                    var to = runIndex == lastRun ? lastChar : run.Text.Length;
                    // Clamping keeps Substring in range when an offset is larger than this run's
                    // text.
                    if (from > run.Text.Length) from = run.Text.Length;
                    if (to > run.Text.Length) to = run.Text.Length;

                    // x0 and x1 are prefix widths. Example: run "Hello" with from 1 and to 3 fills
                    // from width("H") to width("Hel"), which covers "el".
                    var x0 = from > 0 ? context.MeasureText(run.Text.Substring(0, from), font).Width : 0f;
                    var x1 = to > 0 ? context.MeasureText(run.Text.Substring(0, to), font).Width : 0f;
                    // When from ≥ to, nothing is filled. This also leaves an empty selection with
                    // no highlight.
                    if (x1 > x0) context.FillRect(x + x0, y, x1 - x0, height, highlight);
                    x += context.MeasureText(run.Text, font).Width;
                }
            }
        }

        /// <summary>
        /// Builds the selected text block by block and puts a line break only between text blocks
        /// that have runs. Skipped blocks add no empty line. lastBlock only shows whether a block
        /// has already been written.
        /// </summary>
        public static string CollectText(IReadOnlyList<StiDrawBlock> blocks, StiMarkdownSelectionPosition anchor, StiMarkdownSelectionPosition caret)
        {
            Order(anchor, caret, out var start, out var end);
            var builder = new StringBuilder();
            int lastBlock = -1;

            for (int blockIndex = start.BlockIndex; blockIndex <= end.BlockIndex && blockIndex < blocks.Count; blockIndex++)
            {
                var block = blocks[blockIndex] as StiTextLineBlock;
                if (block == null || block.Runs.Count == 0) continue;

                if (lastBlock >= 0) builder.AppendLine();

                int firstRun = blockIndex == start.BlockIndex ? start.RunIndex : 0;
                int firstChar = blockIndex == start.BlockIndex ? start.CharIndex : 0;
                int lastRun = blockIndex == end.BlockIndex ? end.RunIndex : block.Runs.Count - 1;
                int lastChar = blockIndex == end.BlockIndex ? end.CharIndex : block.Runs[block.Runs.Count - 1].Text.Length;

                // The runIndex < Count check stops an out-of-range end run from indexing past the
                // list.
                for (int runIndex = firstRun; runIndex <= lastRun && runIndex < block.Runs.Count; runIndex++)
                {
                    var run = block.Runs[runIndex];
                    // Checkbox runs are copied as whole task markers, whatever the char offsets.
                    // A checked box is copied as "[x]", an unchecked one as "[ ]".
                    if (run.Kind == StiInlineKind.CheckboxChecked) { builder.Append("[x]"); continue; }
                    if (run.Kind == StiInlineKind.CheckboxUnchecked) { builder.Append("[ ]"); continue; }

                    var from = runIndex == firstRun ? firstChar : 0;
                    var to = runIndex == lastRun ? lastChar : run.Text.Length;
                    if (from > run.Text.Length) from = run.Text.Length;
                    if (to > run.Text.Length) to = run.Text.Length;
                    // Offsets are clamped as in Paint. An empty or reversed span appends nothing.
                    if (to > from) builder.Append(run.Text.Substring(from, to - from));
                }

                lastBlock = blockIndex;
            }

            return builder.ToString();
        }
    }

    /// <summary>
    /// Value type holding a selection position. Its default (0,0,0) is the smallest position under
    /// Compare.
    /// </summary>
    internal struct StiMarkdownSelectionPosition : IEquatable<StiMarkdownSelectionPosition>
    {
        public int BlockIndex { get; set; }
        public int RunIndex { get; set; }
        public int CharIndex { get; set; }

        public bool Equals(StiMarkdownSelectionPosition other)
        {
            return BlockIndex == other.BlockIndex && RunIndex == other.RunIndex && CharIndex == other.CharIndex;
        }
        public override bool Equals(object obj) { return obj is StiMarkdownSelectionPosition other && Equals(other); }
        /// <summary>
        /// Multiplication binds tighter than ^, so this is (BlockIndex*397) ^ (RunIndex*17) ^
        /// CharIndex. Equal positions always get equal hashes.
        /// </summary>
        public override int GetHashCode() { return BlockIndex * 397 ^ RunIndex * 17 ^ CharIndex; }
    }
}
