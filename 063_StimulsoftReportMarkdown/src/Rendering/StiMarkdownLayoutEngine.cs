/*
 * Turns Markdown text into a flat list of positioned draw blocks: the text is parsed with
 * StiBlockParser.ParseExtended, then each top-level Markdig block is dispatched through
 * RenderBlock with a vertical cursor y passed by reference. Each renderer appends blocks to an
 * output list and advances y by what it used, usually adding ParagraphSpacing after itself.
 * Containers (quotes, list items, table cells, footnotes, callouts) recurse back through
 * RenderBlock with a shifted x and a narrower width. Inline content is flattened into StiInlineRun
 * lists by CollectRuns and CollectInto, then split into lines by WrapRuns using the context's text
 * measurement. The only state kept between calls is slugCounts for heading anchors, which is
 * cleared at the start of every LayoutDocument call.
 */
using Markdig.Syntax.Inlines;
using Stimulsoft.Report.Markdown.Parsing;
using Stimulsoft.Report.Markdown.Rendering;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Versioning;
using System.Text;
using LinkInline = Markdig.Syntax.Inlines.LinkInline;
using AutolinkInline = Markdig.Syntax.Inlines.AutolinkInline;
using CodeInline = Markdig.Syntax.Inlines.CodeInline;
using ContainerInline = Markdig.Syntax.Inlines.ContainerInline;
using EmphasisInline = Markdig.Syntax.Inlines.EmphasisInline;
using HtmlInline = Markdig.Syntax.Inlines.HtmlInline;
using HtmlEntityInline = Markdig.Syntax.Inlines.HtmlEntityInline;
using Inline = Markdig.Syntax.Inlines.Inline;
using LineBreakInline = Markdig.Syntax.Inlines.LineBreakInline;
using LiteralInline = Markdig.Syntax.Inlines.LiteralInline;

namespace Stimulsoft.Report.Markdown.Rendering
{
    /// <summary>
    /// Layout engine. Walks the Markdig syntax tree once and produces a <c>List&lt;StiDrawBlock&gt;</c>
    /// of positioned draw blocks — one block per layout unit.
    /// </summary>
    public sealed class StiMarkdownLayoutEngine
    {
        #region Fields

        /// <summary>
        /// Never null after construction, because the constructor falls back to
        /// StiMarkdownStyle.Default; every font, spacing and indent value below is read from it.
        /// </summary>
        private readonly StiMarkdownStyle style;
        /// <summary>
        /// Maps each base heading slug to how many times it has been handed out in the current
        /// document, so repeated headings get numbered suffixes.
        /// </summary>
        private readonly Dictionary<string, int> slugCounts = new Dictionary<string, int>();

        #endregion Fields

        #region Constructors

        /// <summary>
        /// A null style selects StiMarkdownStyle.Default, so callers can omit it.
        /// </summary>
        public StiMarkdownLayoutEngine(StiMarkdownStyle style = null)
        {
            this.style = style ?? StiMarkdownStyle.Default;
        }

        #endregion Constructors

        #region Public API

        /// <summary>Parses <paramref name="markdown"/> and lays it out within <paramref name="width"/>.</summary>
        public List<StiDrawBlock> Layout(IStiRenderContext ctx, string markdown, float width, float startX = 0f)
        {
            // The column width bounds all wrapping, and startX only shifts blocks horizontally;
            // vertical positions always start at zero.
            var doc = StiBlockParser.ParseExtended(markdown);
            return LayoutDocument(ctx, doc, width, startX);
        }

        /// <summary>GDI convenience overload. Creates an <see cref="StiGdiRenderContext"/> internally.</summary>
        [SupportedOSPlatform("windows")]
        public List<StiDrawBlock> Layout(Graphics g, string markdown, float width, float startX = 0f)
        {
            // The wrapper context is disposed as soon as layout returns, so all measurement
            // happens inside this call.
            using (var ctx = new StiGdiRenderContext(g))
                return Layout(ctx, markdown, width, startX);
        }

        /// <summary>
        /// Parses and lays out, returning both the block list and the total height.
        /// </summary>
        public StiDocumentResult ParseDocument(IStiRenderContext ctx, string markdown, float width, float startX = 0f)
        {
            // Same work as Layout; only the return type differs.
            var doc = StiBlockParser.ParseExtended(markdown);
            var blocks = LayoutDocument(ctx, doc, width, startX);
            // Only the block list is passed on; the final cursor value is dropped, so any total
            // height has to come from the blocks themselves.
            return new StiDocumentResult(blocks);
        }

        /// <summary>
        /// Walks a pre-parsed Markdig document and produces draw blocks.
        /// </summary>
        [CLSCompliant(false)]
        public List<StiDrawBlock> LayoutDocument(IStiRenderContext ctx, Markdig.Syntax.MarkdownDocument doc, float width, float startX = 0f)
        {
            // Clearing here restarts anchor numbering per document, so a second layout on the same
            // engine does not give its first "intro" heading the id "intro-1".
            this.slugCounts.Clear();
            var blocks = new List<StiDrawBlock>();
            // The cursor is relative to the top of the document; every renderer below reads and
            // advances this single value through ref parameters.
            float y = 0f;
            // Top-level blocks start at depth 0, so their paragraphs draw no quote bar.
            foreach (var block in doc)
                RenderBlock(ctx, block, blocks, ref y, startX, width, depth: 0);
            return blocks;
        }

        #endregion Public API

        #region Heading Anchors

        /// <summary>
        /// Lowercases the heading text, keeps letters and digits, turns each run of '_', '-' or
        /// whitespace into one dash, and drops every other character. For example, "Hello, World!"
        /// gives "hello" + "-" + "world" = "hello-world"; a second identical heading gets
        /// "hello-world-1" and a third "hello-world-2".
        /// </summary>
        private string MakeAnchorId(string text)
        {
            var sb = new StringBuilder(text.Length);
            // Starting as true suppresses a dash for leading separators, so " Intro" does not
            // begin with '-'.
            bool lastWasDash = true;
            foreach (char c in text.ToLowerInvariant())
            {
                if (char.IsLetterOrDigit(c))
                {
                    sb.Append(c);
                    lastWasDash = false;
                }
                else if (c == '_' || c == '-' || char.IsWhiteSpace(c))
                {
                    if (!lastWasDash)
                    {
                        sb.Append('-');
                        lastWasDash = true;
                    }
                }
            }
            // Removes a dash left by trailing separators, e.g. "intro " becomes "intro-" and then
            // "intro".
            string slug = sb.ToString().Trim('-');
            // Text made only of punctuation, or empty text, leaves no characters, so a fixed
            // fallback slug is used.
            if (slug.Length == 0)
                slug = "section";
            // The stored count is both the suffix for this use and, after the increment, the
            // suffix for the next one: the first repeat returns "-1" and stores 2.
            if (this.slugCounts.TryGetValue(slug, out int count))
            {
                this.slugCounts[slug] = count + 1;
                // Only the base slug is tracked; the suffixed id is not added to the dictionary.
                return slug + "-" + count;
            }
            // First use returns the bare slug and records one use.
            this.slugCounts[slug] = 1;
            return slug;
        }

        #endregion Heading Anchors

        #region Block Rendering

        /// <summary>
        /// Dispatches one Markdig block to its renderer. Case order matters because of inheritance:
        /// FencedCodeBlock is checked before CodeBlock, and the specific container types (quote,
        /// list, table, footnotes, definition list) come before the generic ContainerBlock case.
        /// Leaf blocks that match no case add nothing and leave y unchanged.
        /// </summary>
        private void RenderBlock(IStiRenderContext ctx, Markdig.Syntax.Block block, List<StiDrawBlock> output, ref float y, float x, float width, int depth)
        {
            // Remembers where this block's output begins so the finally step touches only blocks
            // added by this call and its nested calls.
            int blockStart = output.Count;
            // Read before rendering, so the stamp step still has a line even if a renderer throws.
            int sourceLine = block.Line;
            // Using finally means blocks already added are stamped even when rendering throws
            // partway; the exception still propagates.
            try
            {
                switch (block)
                {
                    case Markdig.Syntax.HeadingBlock hb:
                        RenderHeading(ctx, hb, output, ref y, x, width);
                        break;
                    case Markdig.Syntax.ParagraphBlock pb:
                        // Paragraphs draw the quote bar only when nested, since RenderQuote is the
                        // only path that raises depth.
                        RenderParagraph(ctx, pb.Inline, output, ref y, x, width, depth, drawBar: depth > 0);
                        break;
                    case Markdig.Syntax.ThematicBreakBlock _:
                        RenderThematicBreak(output, ref y, x, width);
                        break;
                    case Markdig.Syntax.QuoteBlock qb:
                        RenderQuote(ctx, qb, output, ref y, x, width, depth);
                        break;
                    case Markdig.Syntax.FencedCodeBlock fcb:
                        // The backing line array of a Markdig StringLineGroup can be longer than
                        // its Count, so the count is passed separately to bound the loop.
                        RenderCodeLines(ctx, fcb.Lines.Lines, fcb.Lines.Count, output, ref y, x, width);
                        break;
                    case Markdig.Syntax.CodeBlock cb:
                        RenderCodeLines(ctx, cb.Lines.Lines, cb.Lines.Count, output, ref y, x, width);
                        break;
                    case Markdig.Syntax.ListBlock lb:
                        RenderList(ctx, lb, output, ref y, x, width, depth);
                        break;
                    case Markdig.Syntax.HtmlBlock htmlb:
                        RenderHtmlBlock(ctx, htmlb, output, ref y, x, width);
                        break;
                    case Markdig.Extensions.Tables.Table tbl:
                        RenderTable(ctx, tbl, output, ref y, x, width);
                        break;
                    case Markdig.Extensions.Footnotes.FootnoteGroup fg:
                        RenderFootnoteGroup(ctx, fg, output, ref y, x, width);
                        break;
                    case Markdig.Extensions.DefinitionLists.DefinitionList dl:
                        RenderDefinitionList(ctx, dl, output, ref y, x, width);
                        break;
                    // Blank lines produce no block and no height; spacing comes only from the
                    // renderers' own ParagraphSpacing.
                    case Markdig.Syntax.BlankLineBlock _:
                        break;
                    // Any other container is walked child by child at the same position and depth,
                    // so its content lays out as if it were not wrapped.
                    case Markdig.Syntax.ContainerBlock container:
                        // Unknown container extensions: recurse into children as a best-effort.
                        foreach (var child in container)
                            RenderBlock(ctx, child, output, ref y, x, width, depth);
                        break;
                }
            }
            finally
            {
                // Stamp the source line into every block produced by this call that has none yet.
                // Nested calls have already stamped their own blocks.
                for (int oi = blockStart; oi < output.Count; oi++)
                {
                    // A negative SourceLine marks a block as unstamped. Blocks from nested calls
                    // already carry the closer line of their own source block, so they keep it.
                    if (output[oi].SourceLine < 0)
                        output[oi].SourceLine = sourceLine;
                }
            }
        }

        /// <summary>
        /// Headings are flattened to plain text, so emphasis, links and code inside a heading lose
        /// their formatting. Each wrapped line becomes its own heading block with one Normal run.
        /// </summary>
        private void RenderHeading(IStiRenderContext ctx, Markdig.Syntax.HeadingBlock hb, List<StiDrawBlock> output, ref float y, float x, float width)
        {
            // Clamps the level to the range 1 to 6 before it is used to index HeadingScale.
            int level = Math.Max(1, Math.Min(6, hb.Level));
            // A level beyond the configured scales uses the base size; for example, with three
            // scales a level-4 heading gets scale 1.
            float scale = level <= this.style.HeadingScale.Length ? this.style.HeadingScale[level - 1] : 1f;
            var font = this.CreateHeadingFont(scale);
            // Runs are collected only to build the plain text; their kinds are discarded.
            var runs = this.CollectRuns(hb.Inline, StiInlineKind.Normal);
            string plainText = BuildPlainText(runs);
            float lineH = this.MeasureLineHeight(ctx, font);
            // The anchor is built from the whole heading text before wrapping, so a multi-line
            // heading still gets one id.
            string anchorId = this.MakeAnchorId(plainText);
            bool first = true;
            // WrapText breaks only at single spaces and measures with the heading font. An empty
            // heading still yields one empty line, so a heading block is always emitted.
            foreach (string ln in this.WrapText(ctx, font, plainText, width))
            {
                // Only the first line carries the anchor, so a link target resolves to the
                // heading's top.
                var block = new StiHeadingDrawBlock
                {
                    Bounds = new RectangleF(x, y, width, lineH),
                    Level = level,
                    AnchorId = first ? anchorId : null
                };
                block.Runs.Add(new StiInlineRun { Text = ln, Kind = StiInlineKind.Normal });
                output.Add(block);
                y += lineH;
                first = false;
            }
            // Spacing is added once after the last heading line, not between lines.
            y += this.style.ParagraphSpacing;
        }

        /// <summary>
        /// Lays out a paragraph either as one standalone image or as wrapped text lines that all
        /// share the base-font line height.
        /// </summary>
        private void RenderParagraph(IStiRenderContext ctx, ContainerInline inline, List<StiDrawBlock> output, ref float y, float x, float width, int depth, bool drawBar)
        {
            // A paragraph with no inline content produces nothing and adds no spacing.
            if (inline == null)
                return;
            // Detect a paragraph that is a single image (the only non-whitespace content is an
            // image link). Markdown convention treats `![alt](url)` on its own line as a
            // standalone image block — render it at its native/scaled size instead of inline.
            var standaloneImage = DetectStandaloneImage(inline);
            // When the image size cannot be read, rendering falls through to text, where the image
            // shows as its alt text or "[image]".
            if (standaloneImage != null && this.TryEmitImageBlock(ctx, standaloneImage, output, ref y, x, width))
                return;
            // Every line uses the base-font height even when runs are bold, code or links; per-run
            // fonts only affect width measurement in WrapRuns.
            var font = this.CreateBaseFont();
            float lineH = this.MeasureLineHeight(ctx, font);
            var runs = this.CollectRuns(inline, StiInlineKind.Normal);
            // Depth and drawBar go onto every wrapped line so the quote bar runs the full height
            // of the paragraph.
            this.EmitWrappedRuns(ctx, runs, output, ref y, x, width, lineH, depth, drawBar);
            y += this.style.ParagraphSpacing;
        }

        private void RenderThematicBreak(List<StiDrawBlock> output, ref float y, float x, float width)
        {
            // The block is the rule height plus 8 units of vertical room, never less than 4; e.g.
            // a rule height of 1 gives a block 9 high.
            float blockH = Math.Max(4f, this.style.ThematicRuleHeight + 8f);
            output.Add(new StiThematicRuleBlock
            {
                Bounds = new RectangleF(x, y, width, blockH)
            });
            y += blockH + this.style.ParagraphSpacing;
        }

        private void RenderQuote(IStiRenderContext ctx, Markdig.Syntax.QuoteBlock qb, List<StiDrawBlock> output, ref float y, float x, float width, int depth)
        {
            // A quote whose first paragraph starts with a marker such as "[!NOTE]" is drawn as a
            // callout box instead of an indented quote.
            var calloutType = DetectCallout(qb);
            if (calloutType.HasValue)
            {
                this.RenderCallout(ctx, qb, calloutType.Value, output, ref y, x, width);
                return;
            }
            // Children shift right by the indent, and the width never drops below 10 so deep
            // nesting still leaves room to measure.
            float childX = x + this.style.BlockquoteIndent;
            float childW = Math.Max(10f, width - this.style.BlockquoteIndent);
            // Depth rises by one per quote level, which is what turns on the bar for nested
            // paragraphs. No extra spacing is added after the quote beyond what its children add.
            foreach (var child in qb)
                this.RenderBlock(ctx, child, output, ref y, childX, childW, depth + 1);
        }

        private void RenderCallout(IStiRenderContext ctx, Markdig.Syntax.QuoteBlock qb, StiCalloutType type, List<StiDrawBlock> output, ref float y, float x, float width)
        {
            // Lays out a callout's content into a separate list and wraps it in one
            // StiCalloutDrawBlock whose height covers the label, content and padding. Inner blocks
            // keep absolute coordinates.
            float border = this.style.CalloutBorderWidth;
            float padH = this.style.CalloutPadding;
            // Content starts after the border and the left padding.
            float innerX = x + border + padH;
            // Width removes the border once and padding on both sides, with a floor of 10.
            float innerW = Math.Max(10f, width - border - padH * 2f);
            float startY = y;

            // The label starts one padding below the top edge of the box.
            float innerY = y + padH;

            // Content goes into its own list rather than the output so it can be nested inside the
            // callout block.
            var content = new List<StiDrawBlock>();

            // Bold body font for the label line.
            var labelFont = new StiFontSpec { Family = this.style.FontFamily, SizePt = this.style.BaseFontSize, Bold = true };
            // The label line is measured with a bold body font, which may differ from the plain
            // base-font lines that follow.
            float labelH = this.MeasureLineHeight(ctx, labelFont);
            var labelBlock = new StiTextLineBlock { Bounds = new RectangleF(innerX, innerY, innerW, labelH) };
            // The label is a fixed uppercase word for the type, not the marker text from the
            // source.
            labelBlock.Runs.Add(new StiInlineRun { Text = GetCalloutLabel(type), Kind = StiInlineKind.Bold });
            content.Add(labelBlock);
            innerY += labelH;

            // Render content after the label line.
            // If the first block is a ParagraphBlock with a soft break, lay out the
            // post-break text directly (avoids an extra blank line from paragraph spacing).
            if (qb.Count > 0 && qb[0] is Markdig.Syntax.ParagraphBlock firstPara)
            {
                // Only the text after the first line break in the first paragraph is kept.
                // Everything up to that break, including the marker, is not rendered, so a first
                // paragraph with no break contributes nothing.
                var afterBreak = this.CollectAfterFirstBreak(firstPara.Inline);
                // Paragraph spacing is added only when that remainder exists, so an empty first
                // paragraph leaves no blank gap under the label.
                if (afterBreak.Count > 0)
                {
                    var contentFont = this.CreateBaseFont();
                    float lineH = this.MeasureLineHeight(ctx, contentFont);
                    this.EmitWrappedRuns(ctx, afterBreak, content, ref innerY, innerX, innerW, lineH, depth: 0, drawBar: false);
                    innerY += this.style.ParagraphSpacing;
                }
            }
            // Starting from the second child is enough because DetectCallout matches only when the
            // first child is a paragraph, which was handled above.
            for (int i = 1; i < qb.Count; i++)
                this.RenderBlock(ctx, qb[i], content, ref innerY, innerX, innerW, depth: 0);

            // Bottom padding closes the box. For example, with y = 100, padding 8, label 20 and
            // one content line of 20 plus spacing 6, innerY ends at 108 + 20 + 20 + 6 + 8 = 162,
            // giving a height of 62.
            innerY += padH;
            // The height is measured from the outer top, so it includes both paddings.
            float blockH = innerY - startY;

            var calloutBlock = new StiCalloutDrawBlock
            {
                Type = type,
                Bounds = new RectangleF(x, startY, width, blockH)
            };
            // The content blocks live only inside the callout block and are not added to the
            // output list themselves.
            calloutBlock.Content.AddRange(content);
            output.Add(calloutBlock);
            // The cursor jumps to the bottom of the box, then gets the usual spacing below it.
            y = innerY;
            y += this.style.ParagraphSpacing;
        }

        /// <summary>
        /// Returns a callout type only when the quote's first child is a paragraph whose leading
        /// literal text, before any line break, starts with a known "[!TYPE]" marker.
        /// </summary>
        private static StiCalloutType? DetectCallout(Markdig.Syntax.QuoteBlock qb)
        {
            Markdig.Syntax.ParagraphBlock firstPara = null;
            // The loop body always breaks, so only the first child is examined; a non-paragraph
            // first child leaves firstPara null.
            foreach (var block in qb)
            {
                firstPara = block as Markdig.Syntax.ParagraphBlock;
                break;
            }
            if (firstPara?.Inline == null)
                return null;

            // Collect only literal text before any line break
            var sb = new System.Text.StringBuilder();
            // Literal pieces are concatenated, so a marker split across several literal inlines
            // still matches. Other inline types, such as emphasis, are skipped.
            foreach (var inline in firstPara.Inline)
            {
                if (inline is Markdig.Syntax.Inlines.LineBreakInline)
                    break;
                if (inline is Markdig.Syntax.Inlines.LiteralInline lit)
                    sb.Append(lit.Content.ToString());
            }

            // Trimming and uppercasing make the match case-insensitive and tolerant of leading
            // spaces: "[!tip] hint" matches Tip, because only the start of the text is compared.
            string text = sb.ToString().Trim().ToUpperInvariant();
            if (text.StartsWith("[!NOTE]"))
                return StiCalloutType.Note;
            if (text.StartsWith("[!TIP]"))
                return StiCalloutType.Tip;
            if (text.StartsWith("[!IMPORTANT]"))
                return StiCalloutType.Important;
            if (text.StartsWith("[!WARNING]"))
                return StiCalloutType.Warning;
            if (text.StartsWith("[!CAUTION]"))
                return StiCalloutType.Caution;

            return null;
        }

        /// <summary>
        /// Any type not listed, including Note itself, is labelled "NOTE".
        /// </summary>
        private static string GetCalloutLabel(StiCalloutType type) => type switch
        {
            StiCalloutType.Tip => "TIP",
            StiCalloutType.Important => "IMPORTANT",
            StiCalloutType.Warning => "WARNING",
            StiCalloutType.Caution => "CAUTION",
            _ => "NOTE",
        };

        /// <summary>
        /// Walks a paragraph's inline tree, skipping everything before (and including) the
        /// first <see cref="LineBreakInline"/>, and collects the remaining inline content
        /// into a flat list of <see cref="StiInlineRun"/>s. Used for callouts where the
        /// first line is just the <c>[!TYPE]</c> label.
        /// </summary>
        private List<StiInlineRun> CollectAfterFirstBreak(ContainerInline container)
        {
            // Returns an empty list for a null container, so callers can check Count without a
            // null test.
            var runs = new List<StiInlineRun>();
            if (container == null)
                return runs;
            // Stays false until the first LineBreakInline; that break and everything before it are
            // skipped.
            bool passed = false;
            foreach (var child in container)
            {
                if (!passed)
                {
                    if (child is LineBreakInline)
                        passed = true;
                    continue;
                }
                // Unlike CollectRuns, the result is not passed through CollapseInlineCheckboxes,
                // so "[ ]" text here stays literal.
                this.CollectInto(child, runs, StiInlineKind.Normal);
            }
            return runs;
        }

        /// <summary>
        /// Emits one code line block per source line with no wrapping; long lines keep their full
        /// text whatever the column width.
        /// </summary>
        private void RenderCodeLines(IStiRenderContext ctx, Markdig.Helpers.StringLine[] lines, int count, List<StiDrawBlock> output, ref float y, float x, float width)
        {
            var codeFont = new StiFontSpec { Family = this.style.CodeFontFamily, SizePt = this.style.BaseFontSize };
            // Vertical code padding is added once to every line's height.
            float lineH = this.MeasureLineHeight(ctx, codeFont) + this.style.CodePaddingV;
            // Only the first count entries are read, as the line array can be longer than the
            // group's Count.
            for (int i = 0; i < count; i++)
            {
                // Each StringLine is converted to its own text slice.
                string text = lines[i].ToString() ?? string.Empty;
                var block = new StiTextLineBlock
                {
                    Bounds = new RectangleF(x, y, width, lineH),
                    IsCode = true
                };
                block.Runs.Add(new StiInlineRun { Text = text, Kind = StiInlineKind.Code });
                output.Add(block);
                y += lineH;
            }
            y += this.style.ParagraphSpacing;
        }

        private void RenderHtmlBlock(IStiRenderContext ctx, Markdig.Syntax.HtmlBlock htmlb, List<StiDrawBlock> output, ref float y, float x, float width)
        {
            // Raw HTML is shown verbatim as code-styled lines rather than interpreted.
            var codeFont = new StiFontSpec { Family = this.style.CodeFontFamily, SizePt = this.style.BaseFontSize };
            // Unlike code blocks, no CodePaddingV is added, so HTML lines sit tighter than fenced
            // code.
            float lineH = this.MeasureLineHeight(ctx, codeFont);
            for (int i = 0; i < htmlb.Lines.Count; i++)
            {
                string text = htmlb.Lines.Lines[i].ToString() ?? string.Empty;
                var block = new StiTextLineBlock
                {
                    Bounds = new RectangleF(x, y, width, lineH),
                    IsCode = true
                };
                block.Runs.Add(new StiInlineRun { Text = text, Kind = StiInlineKind.Code });
                output.Add(block);
                y += lineH;
            }
            y += this.style.ParagraphSpacing;
        }

        private void RenderList(IStiRenderContext ctx, Markdig.Syntax.ListBlock lb, List<StiDrawBlock> output, ref float y, float x, float width, int depth)
        {
            // Lays out list items with a marker column on the left and each item's child blocks to
            // the right of it. The column width is fixed for the whole list so all item content
            // lines up.
            var font = this.CreateBaseFont();
            float lineH = this.MeasureLineHeight(ctx, font);
            // A missing or non-numeric ordered start falls back to 1.
            int startOrdinal = lb.OrderedStart != null && int.TryParse(lb.OrderedStart, out int n) ? n : 1;
            float markerColWidth = this.style.ListIndent;

            // For ordered lists, the column widens to fit the longest number plus 8. For example,
            // a list starting at 98 with 3 items measures "100.".
            if (lb.IsOrdered)
            {
                int itemCount = 0;
                foreach (var blk in lb)
                    if (blk is Markdig.Syntax.ListItemBlock)
                        itemCount++;
                // The last marker is assumed to be the widest, which holds for increasing positive
                // numbers.
                string lastMarker = (startOrdinal + itemCount - 1).ToString() + ".";
                // The column only grows here; a shorter marker keeps the ListIndent width.
                float markerPad = ctx.MeasureText(lastMarker, font).Width + 8f;
                if (markerPad > markerColWidth)
                    markerColWidth = markerPad;
            }

            // The gap between marker and content is at least 6 units or 18% of the line height; a
            // line height of 40 gives 7.2.
            float checkboxSpacing = Math.Max(6f, lineH * 0.18f);
            // One task item anywhere in the list widens the column for all items, so task and
            // non-task items still align.
            foreach (var blk in lb)
            {
                if (blk is Markdig.Syntax.ListItemBlock li)
                {
                    var task = DetectTask(li);
                    if (task != null)
                    {
                        // The loop stops at the first task found, because every task needs the
                        // same checkbox width.
                        markerColWidth = Math.Max(markerColWidth, StiCheckbox.GetWidth(lineH) + checkboxSpacing);
                        break;
                    }
                }
            }

            // Second pass emits the marker and lays out each item's children.
            foreach (var blk in lb)
            {
                // A non-item child still advances the ordinal, so it shifts the numbers of the
                // items after it.
                if (!(blk is Markdig.Syntax.ListItemBlock li))
                {
                    startOrdinal++;
                    continue;
                }
                var task = DetectTask(li);
                // Task items get no text marker (the checkbox is drawn from IsTask and IsChecked).
                // Bullets are always "•", whatever the nesting level.
                string marker = task != null
                    ? null
                    : (lb.IsOrdered) ? ((startOrdinal).ToString() + ".") : "•";

                // The marker box stops checkboxSpacing short of the content column, leaving a
                // visible gap.
                var markerBlock = new StiListMarkerBlock
                {
                    Bounds = new RectangleF(x, y, markerColWidth - checkboxSpacing, lineH),
                    Marker = marker,
                    IsTask = task != null,
                    IsChecked = task ?? false
                };
                output.Add(markerBlock);

                // Item content starts past the marker column, keeping at least 10 units of width.
                float childX = x + markerColWidth;
                float childW = Math.Max(10f, width - markerColWidth);
                float itemStart = y;
                foreach (var child in li)
                    this.RenderBlock(ctx, child, output, ref y, childX, childW, depth);
                // An item whose children produce no height still takes one line, so the next
                // marker does not overlap it. No spacing is added after the list as a whole.
                if (y == itemStart)
                    y += lineH;
                startOrdinal++;
            }
        }

        /// <summary>
        /// Returns the <see cref="LinkInline"/> if the paragraph renders to a single image
        /// (the only non-whitespace inline content is one image link). Returns null otherwise.
        /// </summary>
        private static LinkInline DetectStandaloneImage(ContainerInline inline)
        {
            // Whitespace-only literals and line breaks are ignored; a second image or any other
            // inline, such as emphasis or a link, disqualifies the paragraph.
            LinkInline found = null;
            foreach (var child in inline)
            {
                // Only direct children are checked, so an image wrapped in a link is not treated
                // as standalone.
                if (child is LinkInline link && link.IsImage)
                {
                    if (found != null)
                        return null;
                    found = link;
                    continue;
                }
                // Whitespace text around the image, such as trailing spaces, does not stop
                // detection.
                if (child is LiteralInline lit)
                {
                    if (string.IsNullOrWhiteSpace(lit.Content.ToString()))
                        continue;
                    return null;
                }
                // Anything left that is not a line break ends detection with null.
                if (!(child is LineBreakInline))
                    return null;
            }
            return found;
        }

        /// <summary>
        /// Attempts to emit a standalone <see cref="StiImageBlock"/> at the current cursor.
        /// Returns false if the image size cannot be determined, in which case the caller
        /// should fall through to inline text rendering.
        /// </summary>
        private bool TryEmitImageBlock(IStiRenderContext ctx, LinkInline image, List<StiDrawBlock> output, ref float y, float x, float width)
        {
            // An image without a URL cannot be sized, so it falls back to alt text.
            string src = image.Url;
            if (string.IsNullOrEmpty(src))
                return false;
            // The natural size comes from StiImageCache; a non-positive width or height means it
            // could not be read.
            var naturalSize = StiImageCache.GetSize(src);
            if (naturalSize.Width <= 0 || naturalSize.Height <= 0)
                return false;

            // Scale by the render DPI and clamp to the column width.
            float dpiScale = ctx.Dpi / 96f;
            // Natural pixels are treated as 96-DPI units and scaled to the render DPI.
            float renderWidth = naturalSize.Width * dpiScale;
            float renderHeight = naturalSize.Height * dpiScale;
            float drawWidth, drawHeight;
            // Images that fit keep their scaled size and stay left-aligned at x; they are never
            // stretched to fill the column.
            if (renderWidth <= width)
            {
                drawWidth = renderWidth;
                drawHeight = renderHeight;
            }
            else
            {
                // Wider images are scaled down uniformly to the column. For example, 800×600 at
                // 144 DPI becomes 1200×900; in a 600-wide column the factor is 0.5, giving
                // 600×450.
                drawWidth = width;
                drawHeight = renderHeight * (width / renderWidth);
            }

            output.Add(new StiImageBlock
            {
                Bounds = new RectangleF(x, y, drawWidth, drawHeight),
                Source = src
            });
            y += drawHeight + this.style.ParagraphSpacing;
            return true;
        }

        /// <summary>
        /// Maps SmartyPants token types to typographic characters for display.
        /// </summary>
        private static string GetSmartyText(Markdig.Extensions.SmartyPants.SmartyPantType t)
        {
            switch (t)
            {
                case Markdig.Extensions.SmartyPants.SmartyPantType.LeftDoubleQuote:
                    return "“";
                case Markdig.Extensions.SmartyPants.SmartyPantType.RightDoubleQuote:
                    return "”";
                case Markdig.Extensions.SmartyPants.SmartyPantType.LeftQuote:
                    return "‘";
                case Markdig.Extensions.SmartyPants.SmartyPantType.RightQuote:
                    return "’";
                // The undirected single and double quote types are drawn with the closing curly
                // forms.
                case Markdig.Extensions.SmartyPants.SmartyPantType.Quote:
                    return "’";
                case Markdig.Extensions.SmartyPants.SmartyPantType.DoubleQuote:
                    return "”";
                case Markdig.Extensions.SmartyPants.SmartyPantType.LeftAngleQuote:
                    return "«";
                case Markdig.Extensions.SmartyPants.SmartyPantType.RightAngleQuote:
                    return "»";
                case Markdig.Extensions.SmartyPants.SmartyPantType.Ellipsis:
                    return "…";
                case Markdig.Extensions.SmartyPants.SmartyPantType.Dash2:
                    return "–";
                case Markdig.Extensions.SmartyPants.SmartyPantType.Dash3:
                    return "—";
                // Unknown types give an empty string, which still produces an empty run in
                // CollectInto.
                default:
                    return string.Empty;
            }
        }

        private static bool? DetectTask(Markdig.Syntax.ListItemBlock li)
        {
            // Every branch returns on the first child, so only the first child decides. It counts
            // as a task when it is a paragraph whose first inline is a TaskList; the result is
            // that checkbox's state.
            foreach (var child in li)
            {
                // A first child that is not a paragraph, or has no inlines, means the item is not
                // a task.
                if (!(child is Markdig.Syntax.ParagraphBlock p) || p.Inline == null)
                    return null;
                // Only the first inline counts; a TaskList later in the paragraph is ignored.
                foreach (var inline in p.Inline)
                {
                    if (inline is Markdig.Extensions.TaskLists.TaskList tl)
                        return tl.Checked;
                    return null;
                }
                return null;
            }
            return null;
        }

        private void RenderTable(IStiRenderContext ctx, Markdig.Extensions.Tables.Table tbl, List<StiDrawBlock> output, ref float y, float x, float width)
        {
            // Lays out a table as a grid of bordered cells: column widths come from content
            // measurement, and each row's height is the tallest cell's.
            var font = this.CreateBaseFont();
            // Cell padding above and below makes this the minimum row height, even for empty rows.
            float lineH = this.MeasureLineHeight(ctx, font) + this.style.TableCellPaddingV * 2f;

            // Determine maximum column count across all rows (handles ragged tables).
            int colCount = tbl.ColumnDefinitions?.Count ?? 0;
            // Counts cells in every row so that rows with more cells than the column definitions
            // still get columns.
            foreach (var rowBlock in tbl)
            {
                if (rowBlock is Markdig.Extensions.Tables.TableRow tr)
                {
                    int cells = 0;
                    foreach (var c in tr)
                        if (c is Markdig.Extensions.Tables.TableCell)
                            cells++;
                    if (cells > colCount)
                        colCount = cells;
                }
            }

            // At least one column is kept, so the offset arrays below always have a first entry.
            if (colCount < 1)
                colCount = 1;
            // Widths always add up to the available width, except in the shrink and equal-split
            // cases, where they add up to exactly the width too.
            var colW = this.ComputeColumnWidths(ctx, tbl, colCount, width, font);
            // Pre-computed X offsets — parallel array to colW.
            var colX = new float[colCount];
            // Each column starts where the previous one ends, so borders touch with no gap.
            colX[0] = x;
            for (int c = 1; c < colCount; c++)
                colX[c] = colX[c - 1] + colW[c - 1];

            bool first = true;
            // Rows are emitted top to bottom; the first TableRow is treated as the header by
            // position.
            foreach (var rowBlock in tbl)
            {
                if (!(rowBlock is Markdig.Extensions.Tables.TableRow row))
                    continue;
                // Header status comes from the row's position, not from any flag on the row.
                bool isHeader = first;

                // Two-pass: measure cell heights first so every column's border is the same height
                // (CSS tables collapse to row height = max cell height).
                float rowH = lineH;
                // The first pass lays each cell out into a throwaway list just to find its height;
                // the real blocks are produced in the second pass.
                int measureIdx = 0;
                foreach (var cellBlk in row)
                {
                    // Keeps the index inside the column arrays when a row has more children than
                    // columns.
                    if (measureIdx >= colCount)
                        break;
                    if (!(cellBlk is Markdig.Extensions.Tables.TableCell cell))
                        { measureIdx++; continue; }
                    float cellW = colW[measureIdx];
                    float innerX = colX[measureIdx] + this.style.TableCellPaddingH;
                    float innerW = Math.Max(1f, cellW - this.style.TableCellPaddingH * 2f);
                    float measuredY = y + this.style.TableCellPaddingV;
                    // The scratch list is discarded, so only the advanced measuredY matters from
                    // this pass.
                    var scratch = new List<StiDrawBlock>();
                    foreach (var cellChild in cell)
                        this.RenderBlock(ctx, cellChild, scratch, ref measuredY, innerX, innerW, depth: 0);
                    // Cell height is content height plus top and bottom padding. For example, with
                    // y = 0, padding 4 and one 18-unit line plus 6 spacing, measuredY is 28 and
                    // the cell needs 32, which beats the 26 minimum.
                    float cellH = measuredY - y + this.style.TableCellPaddingV;
                    if (cellH > rowH)
                        rowH = cellH;
                    measureIdx++;
                }

                // Pass 2: emit per-cell borders + content using the unified row height.
                int emitIdx = 0;
                // Second pass: cells are laid out again with the same geometry as in the first
                // pass, this time into the real output.
                foreach (var cellBlk in row)
                {
                    if (emitIdx >= colCount)
                        break;
                    if (!(cellBlk is Markdig.Extensions.Tables.TableCell cell))
                        { emitIdx++; continue; }
                    float cellW = colW[emitIdx];
                    // Every border in the row uses the shared row height, so cells line up even
                    // when their content is shorter. Content stays top-aligned.
                    output.Add(new StiTableBorderBlock
                    {
                        Bounds = new RectangleF(colX[emitIdx], y, cellW, rowH),
                        IsHeader = isHeader
                    });
                    float cellX = colX[emitIdx] + this.style.TableCellPaddingH;
                    float cellInnerW = Math.Max(1f, cellW - this.style.TableCellPaddingH * 2f);
                    // Each cell has its own local cursor; the shared y moves only once per row.
                    float cellY = y + this.style.TableCellPaddingV;
                    foreach (var cellChild in cell)
                        this.RenderBlock(ctx, cellChild, output, ref cellY, cellX, cellInnerW, depth: 0);
                    emitIdx++;
                }

                // Columns missing in a ragged row get no border block, but the row still advances
                // by its full height.
                y += rowH;
                first = false;
            }
            // Spacing is added once, after the last row.
            y += this.style.ParagraphSpacing;
        }

        /// <summary>
        /// Per-column widths. Single source of truth for both header and body cells.
        /// Column width = max preferred content width across all rows in that column;
        /// shrinks proportionally if the total exceeds the available width, otherwise the
        /// slack is distributed in proportion to each column's preferred width.
        /// </summary>
        private float[] ComputeColumnWidths(IStiRenderContext ctx, Markdig.Extensions.Tables.Table tbl, int colCount, float width, StiFontSpec font)
        {
            // Preferred width per column is the widest cell in that column, padding included.
            var preferred = new float[colCount];
            // Horizontal padding on both sides is added to every measured cell so columns never
            // end up narrower than their padding.
            float cellPadTotal = this.style.TableCellPaddingH * 2f;

            // Header and body rows are measured together, so both share the same widths.
            foreach (var rowBlock in tbl)
            {
                if (!(rowBlock is Markdig.Extensions.Tables.TableRow row))
                    continue;
                int ci = 0;
                foreach (var cellBlock in row)
                {
                    if (ci >= colCount)
                        break;
                    if (cellBlock is Markdig.Extensions.Tables.TableCell cell)
                    {
                        float contentW = this.MeasureCellPreferredWidth(ctx, cell, font) + cellPadTotal;
                        if (contentW > preferred[ci])
                            preferred[ci] = contentW;
                    }
                    ci++;
                }
            }

            // The sum of preferred widths decides whether the columns shrink, grow or split
            // evenly.
            float totalPreferred = 0f;
            for (int c = 0; c < colCount; c++)
                totalPreferred += preferred[c];

            var colW = new float[colCount];
            // Reached only when no row contributes any cell; a column that merely has no cells
            // still gets 0 in the other branches.
            if (totalPreferred <= 0f)
            {
                // Degenerate empty table — fall back to equal split.
                float each = width / colCount;
                // Each column gets width / colCount.
                for (int c = 0; c < colCount; c++)
                    colW[c] = each;
            }
            else if (totalPreferred >= width)
            {
                // Smart shrink: each column gets a proportional share of the available width.
                float factor = width / totalPreferred;
                // Columns shrink by one common factor. For example, preferred widths 100 and 300
                // in a 200-wide column give factor 0.5, so 50 and 150.
                for (int c = 0; c < colCount; c++)
                    colW[c] = preferred[c] * factor;
            }
            else
            {
                // Table fits: distribute the slack proportional to each column's preferred size,
                // so wider columns get a wider share and everything fills the available width.
                float slack = width - totalPreferred;
                // Each column grows by its share of the slack. For example, 100 and 300 in a
                // 600-wide column leave 200 of slack, split into 150 and 450.
                for (int c = 0; c < colCount; c++)
                    colW[c] = preferred[c] + slack * (preferred[c] / totalPreferred);
            }
            return colW;
        }

        /// <summary>
        /// Per-cell preferred width = max of natural content width and a small floor
        /// (the width of "XXX") so empty/short cells still draw an identifiable column block
        /// and table columns with one long cell don't collapse the others to nothing.
        /// </summary>
        private float MeasureCellPreferredWidth(IStiRenderContext ctx, Markdig.Extensions.Tables.TableCell cell, StiFontSpec font)
        {
            // Measures the cell's text as one unwrapped line, so a long cell asks for a wide
            // column, and wrapping happens only when the table shrinks.
            var sb = new StringBuilder();
            CollectCellText(cell, sb);
            // The "XXX" width is the floor for every cell.
            float minWidth = ctx.MeasureText("XXX", font).Width;
            // Empty cells skip the text measurement and take the floor width.
            if (sb.Length == 0)
                return minWidth; // empty cells still occupy some width
            // Cell text is measured in the base font even if it is bold or code.
            float rawWidth = ctx.MeasureText(sb.ToString(), font).Width;
            return Math.Max(rawWidth, minWidth);
        }

        // Recursively concatenate plain text from cell children, including link labels,
        // code spans, and emphasis (so the width estimate isn't zero for marked-up cells).
        private static void CollectCellText(Markdig.Syntax.Block block, StringBuilder sb)
        {
            // A leaf block with inlines is read through its inline chain. Leaf blocks without
            // inlines, such as code blocks, add no text.
            if (block is Markdig.Syntax.LeafBlock leaf && leaf.Inline != null)
            {
                CollectInlineText(leaf.Inline, sb);
                return;
            }
            // Container blocks add the text of every child block in order.
            if (block is Markdig.Syntax.ContainerBlock container)
                foreach (var child in container)
                    CollectCellText(child, sb);
        }

        /// <summary>
        /// Walks sibling inlines and recurses into containers, so link labels and emphasis count
        /// toward width. Inline kinds not listed here (autolinks, entities, SmartyPants, HTML) add
        /// nothing to the estimate.
        /// </summary>
        private static void CollectInlineText(Markdig.Syntax.Inlines.Inline inline, StringBuilder sb)
        {
            // The sibling chain is followed directly rather than through an enumerator, starting
            // from the given inline.
            for (; inline != null; inline = inline.NextSibling)
            {
                switch (inline)
                {
                    case Markdig.Syntax.Inlines.LiteralInline lit:
                        sb.Append(lit.Content.ToString());
                        break;
                    case Markdig.Syntax.Inlines.CodeInline code:
                        sb.Append(code.Content);
                        break;
                    // A line break counts as one space, since the estimate is a single line.
                    case Markdig.Syntax.Inlines.LineBreakInline lb:
                        sb.Append(' ');
                        break;
                    // Checkbox text is counted as three characters, although CollectInto draws
                    // nothing for a TaskList inline.
                    case Markdig.Extensions.TaskLists.TaskList tl:
                        sb.Append(tl.Checked ? "[x]" : "[ ]");
                        break;
                    // Link and emphasis inlines are containers, so their visible text is collected
                    // through this branch.
                    case Markdig.Syntax.Inlines.ContainerInline container:
                        CollectInlineText(container.FirstChild, sb);
                        break;
                }
            }
        }

        /// <summary>
        /// Draws a rule, then lays out each footnote at full width and prefixes its first text line
        /// with its number.
        /// </summary>
        private void RenderFootnoteGroup(IStiRenderContext ctx, Markdig.Extensions.Footnotes.FootnoteGroup fg, List<StiDrawBlock> output, ref float y, float x, float width)
        {
            // Draw a thematic break before footnotes to separate them from body content.
            this.RenderThematicBreak(output, ref y, x, width);
            // Footnotes are handled in group order; other children of the group are skipped.
            foreach (var footnoteBlock in fg)
            {
                if (!(footnoteBlock is Markdig.Extensions.Footnotes.Footnote footnote))
                    continue;
                // Marks where this footnote's output starts so the number goes on its own first
                // line.
                int blockStart = output.Count;
                foreach (var child in footnote)
                    this.RenderBlock(ctx, child, output, ref y, x, width, depth: 0);
                // Prepend "[N] " to the first text line in this footnote's output.
                for (int fi = blockStart; fi < output.Count; fi++)
                {
                    // Only a StiTextLineBlock takes the prefix; if the footnote produces no such
                    // block, it gets no number.
                    if (!(output[fi] is StiTextLineBlock tlb))
                        continue;
                    // The prefix goes in after wrapping, so it is not included in the width
                    // measurement of that line.
                    tlb.Runs.Insert(0, new StiInlineRun { Text = "[" + footnote.Order + "] ", Kind = StiInlineKind.Normal });
                    break;
                }
            }
        }

        /// <summary>
        /// Terms are drawn bold at the left edge; each description is indented and pulled up by one
        /// ParagraphSpacing so it sits close under its term.
        /// </summary>
        private void RenderDefinitionList(IStiRenderContext ctx, Markdig.Extensions.DefinitionLists.DefinitionList dl, List<StiDrawBlock> output, ref float y, float x, float width)
        {
            var font = this.CreateBaseFont();
            float lineH = this.MeasureLineHeight(ctx, font);

            // Non-item children of the list are skipped.
            foreach (var item in dl)
            {
                if (!(item is Markdig.Extensions.DefinitionLists.DefinitionItem di))
                    continue;
                foreach (var child in di)
                {
                    // Terms are collected with Bold as the base kind, so single emphasis inside a
                    // term becomes BoldItalic while code stays Code.
                    if (child is Markdig.Extensions.DefinitionLists.DefinitionTerm term)
                    {
                        // Bold term text, not indented.
                        this.EmitWrappedRuns(ctx, this.CollectRuns(term.Inline, StiInlineKind.Bold), output, ref y, x, width, lineH, depth: 0, drawBar: false);
                    }
                    else
                    {
                        // definition description — indented
                        float defX = x + this.style.DefinitionIndent;
                        // Description width loses the indent, with a floor of 10.
                        float defW = Math.Max(10f, width - this.style.DefinitionIndent);
                        // Descriptions use the normal block path, so paragraphs, lists and code
                        // all work inside them.
                        this.RenderBlock(ctx, child, output, ref y, defX, defW, depth: 0);
                        // The subtraction assumes the child renderer added ParagraphSpacing; a
                        // renderer that adds none, such as a list, leaves the cursor that much
                        // higher.
                        y -= this.style.ParagraphSpacing; // keep tight spacing between term and def
                    }
                }
                // DefinitionSpacing separates items; terms themselves add no spacing.
                y += this.style.DefinitionSpacing;
            }
        }

        #endregion Block Rendering

        #region Inline Collection

        /// <summary>
        /// Flattens an inline tree into runs that inherit the given base kind, then folds bracket
        /// checkboxes into sentinel runs.
        /// </summary>
        private List<StiInlineRun> CollectRuns(ContainerInline container, StiInlineKind kind = StiInlineKind.Normal)
        {
            var result = new List<StiInlineRun>();
            if (container == null)
                return result;

            foreach (var inline in container)
                this.CollectInto(inline, result, kind);

            // Checkbox folding runs after flattening because the brackets can arrive in separate
            // runs.
            return CollapseInlineCheckboxes(result);
        }

        /// <summary>
        /// Folds a run ending in '[' followed by a run starting with " ]", "x]" or "X]" into
        /// the text before the bracket, a CheckboxUnchecked-or-Checked sentinel run and the
        /// text after the closing bracket. List-item task markers arrive as
        /// <see cref="Markdig.Extensions.TaskLists.TaskList"/> inlines and are not handled here.
        /// </summary>
        private static List<StiInlineRun> CollapseInlineCheckboxes(List<StiInlineRun> runs)
        {
            // Looks only at adjacent pairs: a run ending in '[' and a following run whose second
            // character is ']'. For example, "See [" and " ] done" become "See ", an unchecked
            // sentinel and " done".
            var result = new List<StiInlineRun>(runs.Count);
            for (int i = 0; i < runs.Count; i++)
            {
                var lhs = runs[i];
                // Code runs never take part, so brackets inside code spans stay literal.
                if (i + 1 < runs.Count
                    && lhs.Kind != StiInlineKind.Code
                    && lhs.Text != null
                    && lhs.Text.Length > 0
                    && lhs.Text[lhs.Text.Length - 1] == '[')
                {
                    // The second run must start with the state character followed by ']'; "[x]"
                    // held entirely inside one run is left unchanged.
                    var mid = runs[i + 1];
                    if (mid.Kind != StiInlineKind.Code
                        && mid.Text != null
                        && mid.Text.Length >= 2
                        && mid.Text[1] == ']')
                    {
                        // Only 'x', 'X' or a space count as a checkbox state; "[y]" stays text.
                        char state = mid.Text[0];
                        if (state == 'x' || state == 'X' || state == ' ')
                        {
                            // Strip the trailing '[' from LHS.
                            string left = lhs.Text.Substring(0, lhs.Text.Length - 1);
                            // The left text keeps the original run's kind and link data; it is
                            // dropped when only the bracket was there.
                            if (!string.IsNullOrEmpty(left))
                                result.Add(new StiInlineRun { Text = left, Kind = lhs.Kind, Href = lhs.Href, Title = lhs.Title });

                            // Marker sentinel.
                            result.Add(new StiInlineRun
                            {
                                Text = string.Empty,
                                Kind = state == ' '
                                    ? StiInlineKind.CheckboxUnchecked
                                    : StiInlineKind.CheckboxChecked
                            });

                            // RHS: the text after the state character and the closing bracket.
                            string right = mid.Text.Substring(2);
                            // The remaining text after "]" keeps the second run's kind and link
                            // data.
                            if (!string.IsNullOrEmpty(right))
                                result.Add(new StiInlineRun { Text = right, Kind = mid.Kind, Href = mid.Href, Title = mid.Title });

                            // The right-hand text is added directly and not checked again as the
                            // start of another pair.
                            i++; // mid is consumed as well
                            continue;
                        }
                    }
                }
                result.Add(lhs);
            }
            return result;
        }

        /// <summary>
        /// Appends runs for one inline node. kind is the formatting inherited from enclosing
        /// emphasis or links, and each case either keeps it, replaces it, or emits a fixed kind.
        /// </summary>
        private void CollectInto(Markdig.Syntax.Inlines.Inline node, List<StiInlineRun> result, StiInlineKind kind)
        {
            switch (node)
            {
                // Empty literals are skipped so they cannot become empty runs.
                case LiteralInline lit:
                    if (lit.Content.Length > 0)
                        result.Add(new StiInlineRun { Text = lit.Content.ToString(), Kind = kind });
                    break;
                // Code spans always use the Code kind, dropping any outer bold or italic.
                case CodeInline code:
                    result.Add(new StiInlineRun { Text = code.Content, Kind = StiInlineKind.Code });
                    break;
                // Inline HTML is shown as its literal tag text.
                case HtmlInline html:
                    result.Add(new StiInlineRun { Text = html.Tag, Kind = kind });
                    break;
                // A hard break becomes a "\n" run, which WrapRuns treats as a forced line end; a
                // soft break becomes a space.
                case LineBreakInline br:
                    result.Add(new StiInlineRun { Text = br.IsHard ? "\n" : " ", Kind = kind });
                    break;
                // A single kind value carries the formatting, so strikethrough, highlight and the
                // sub/superscript forms replace the inherited kind rather than combine with it.
                // Only bold and italic merge.
                case EmphasisInline emph:
                    {
                        StiInlineKind childKind;
                        // With '~', two or more delimiters mean strikethrough and one means
                        // subscript.
                        if (emph.DelimiterChar == '~')
                            childKind = emph.DelimiterCount >= 2 ? StiInlineKind.Strikethrough : StiInlineKind.Subscript;
                        else if (emph.DelimiterChar == '=')
                            childKind = StiInlineKind.Highlight;
                        else if (emph.DelimiterChar == '^')
                            childKind = StiInlineKind.Superscript;
                        else
                            childKind = emph.DelimiterCount >= 2 ? MergeBold(kind) : MergeItalic(kind);
                        // For example, in "**a *b* c**", "a" and "c" are Bold while "b" becomes
                        // MergeItalic(Bold) = BoldItalic.
                        foreach (var child in emph)
                            this.CollectInto(child, result, childKind);
                    }
                    break;
                // Inline task markers add nothing here; list items render the checkbox from
                // DetectTask instead.
                case Markdig.Extensions.TaskLists.TaskList:
                    // Task checkboxes (`- [ ] / - [x]`) are drawn by the list marker;
                    // the inline form takes no space here.
                    break;
                // Typographic replacements keep the surrounding formatting.
                case Markdig.Extensions.SmartyPants.SmartyPant sp:
                    result.Add(new StiInlineRun { Text = GetSmartyText(sp.Type), Kind = kind });
                    break;
                // Footnote references render as "[N]" using the footnote index.
                case Markdig.Extensions.Footnotes.FootnoteLink fl:
                    if (!fl.IsBackLink)
                        result.Add(new StiInlineRun { Text = "[" + fl.Index + "]", Kind = kind });
                    // Back-link (↩) is suppressed — HTML-only navigation anchor.
                    break;
                // LinkInline must come before the generic ContainerInline case, which it would
                // otherwise match.
                case LinkInline link:
                    // Markdig disambiguates `![alt](url)` → LinkInline(IsImage=true)
                    // and `[text](url)` → LinkInline(IsImage=false). Standalone image paragraphs
                    // are detected earlier in RenderParagraph and emitted as StiImageBlock.
                    // Inline images (embedded mid-text) fall back to their alt text or the
                    // `[image]` placeholder.
                    if (link.IsImage)
                    {
                        // If an inline image has no alt text, the "[image]" placeholder is used
                        // instead.
                        int beforeImg = result.Count;
                        foreach (var child in link)
                            this.CollectInto(child, result, kind);
                        if (result.Count == beforeImg)
                            result.Add(new StiInlineRun { Text = "[image]", Kind = kind });
                    }
                    else
                    {
                        // Link label runs are collected as Link. Emphasis inside a label turns its
                        // runs Bold or Italic, and code stays Code, so those runs get no Href.
                        int startIdx = result.Count;
                        foreach (var child in link)
                            this.CollectInto(child, result, kind: StiInlineKind.Link);
                        // Stamp href/title onto every run we just emitted for this link.
                        for (int _i = startIdx; _i < result.Count; _i++)
                        {
                            // Only runs still marked Link receive the link's URL and title.
                            if (result[_i].Kind == StiInlineKind.Link)
                            {
                                result[_i].Href = link.Url;
                                result[_i].Title = link.Title;
                            }
                        }
                    }
                    break;
                // The autolink's URL is both the shown text and the target.
                case AutolinkInline auto:
                    // Autolinks display their URL.
                    result.Add(new StiInlineRun { Text = auto.Url, Kind = StiInlineKind.Link, Href = auto.Url });
                    break;
                // HTML entities render as their decoded text.
                case HtmlEntityInline ent:
                    result.Add(new StiInlineRun { Text = ent.Transcoded.ToString(), Kind = kind });
                    break;
                // Any other container inline contributes its children with the inherited kind.
                case ContainerInline cont:
                    // Fallback: walk children of unknown container inlines.
                    foreach (var child in cont)
                        this.CollectInto(child, result, kind);
                    break;
            }
        }

        /// <summary>
        /// Bold over italic, or over bold-italic, gives BoldItalic; over any other kind, such as
        /// Link or Strikethrough, it gives plain Bold.
        /// </summary>
        private static StiInlineKind MergeBold(StiInlineKind k)
            => k == StiInlineKind.Italic || k == StiInlineKind.BoldItalic ? StiInlineKind.BoldItalic : StiInlineKind.Bold;

        /// <summary>
        /// Italic over bold gives BoldItalic; any other inherited kind becomes plain Italic.
        /// </summary>
        private static StiInlineKind MergeItalic(StiInlineKind k)
            => k == StiInlineKind.Bold || k == StiInlineKind.BoldItalic ? StiInlineKind.BoldItalic : StiInlineKind.Italic;

        /// <summary>
        /// Joins run texts with no separators; checkbox sentinels contribute nothing because their
        /// text is empty.
        /// </summary>
        private static string BuildPlainText(List<StiInlineRun> runs)
        {
            var sb = new StringBuilder();
            foreach (var r in runs)
                sb.Append(r.Text);
            return sb.ToString();
        }

        #endregion Inline Collection

        #region Font & Measurement Helpers

        /// <summary>
        /// Body text font: the style's family at the base size, with no weight flags.
        /// </summary>
        private StiFontSpec CreateBaseFont() => new StiFontSpec
        {
            Family = this.style.FontFamily,
            SizePt = this.style.BaseFontSize
        };

        /// <summary>
        /// The heading size is the base size times the level's scale; the weight follows
        /// BoldHeadings.
        /// </summary>
        private StiFontSpec CreateHeadingFont(float scale) => new StiFontSpec
        {
            Family = this.style.FontFamily,
            SizePt = this.style.BaseFontSize * scale,
            Bold = this.style.BoldHeadings
        };

        /// <summary>
        /// The context's line height scaled by LineSpacing; e.g. 16 × 1.25 = 20.
        /// </summary>
        private float MeasureLineHeight(IStiRenderContext ctx, StiFontSpec font)
            => ctx.GetLineHeight(font) * this.style.LineSpacing;

        /// <summary>
        /// Every wrapped line gets a full-width block of the same height, advancing y by lineH per
        /// line.
        /// </summary>
        private void EmitWrappedRuns(
            IStiRenderContext ctx, List<StiInlineRun> runs,
            List<StiDrawBlock> output, ref float y, float x, float width, float lineH,
            int depth = 0, bool drawBar = false)
        {
            // WrapRuns always yields at least one line, so even empty input emits one block.
            foreach (var lineRuns in this.WrapRuns(ctx, runs, width))
            {
                var block = new StiTextLineBlock
                {
                    Bounds = new RectangleF(x, y, width, lineH),
                    Depth = depth,
                    DrawBar = drawBar
                };
                block.Runs.AddRange(lineRuns);
                output.Add(block);
                y += lineH;
            }
        }

        /// <summary>
        /// Greedy word wrap: words are added while the measured line still fits, and a word wider
        /// than maxWidth stays alone on an overflowing line. Consecutive spaces survive as empty
        /// words.
        /// </summary>
        private List<string> WrapText(IStiRenderContext ctx, StiFontSpec font, string text, float maxWidth)
        {
            var lines = new List<string>();
            // Empty text still yields one empty line, so the caller always emits a block.
            if (string.IsNullOrEmpty(text))
            {
                lines.Add(string.Empty);
                return lines;
            }
            // Only the space character separates words; tabs and newlines stay inside words.
            string[] words = text.Split(' ');
            var current = new StringBuilder();
            foreach (var word in words)
            {
                // The first word of a line is always accepted unmeasured, which is what lets an
                // over-wide word overflow instead of looping.
                if (current.Length == 0)
                {
                    current.Append(word);
                    continue;
                }
                // The whole candidate line is measured, not word by word, so kerning and spaces
                // are counted.
                string trial = current + " " + word;
                if (ctx.MeasureText(trial, font).Width <= maxWidth)
                    current.Append(' ').Append(word);
                else
                {
                    lines.Add(current.ToString());
                    current.Clear().Append(word);
                }
            }
            // Flushes the last partial line.
            if (current.Length > 0)
                lines.Add(current.ToString());
            // Covers text made only of spaces: " " splits into two empty words, nothing is
            // appended, and one empty line is returned.
            if (lines.Count == 0)
                lines.Add(string.Empty);
            return lines;
        }

        /// <summary>
        /// Greedy line breaking over styled runs. Plain runs are split into word tokens; links and
        /// checkboxes are kept whole; a "\n" run ends the line. Runs on each line keep their kind
        /// and link data.
        /// </summary>
        private List<List<StiInlineRun>> WrapRuns(IStiRenderContext ctx, List<StiInlineRun> runs, float maxWidth)
        {
            var lines = new List<List<StiInlineRun>>();
            var current = new List<StiInlineRun>();
            float curWidth = 0f;

            // Fixed advance for inline checkbox runs — the box is the same size
            // regardless of which state (space vs x) the source markdown chose.
            var baseFontForCb = this.CreateBaseFont();
            // Checkbox width comes from the raw base-font line height, without the LineSpacing
            // factor used for line heights.
            float cbAdvance = StiCheckbox.GetWidth(ctx.GetLineHeight(baseFontForCb));

            // curWidth tracks the measured width already on the current line.
            foreach (var run in runs)
            {
                // A hard break always starts a new line, even when the current one is empty, so
                // consecutive breaks give blank lines.
                if (run.Text == "\n")
                {
                    lines.Add(current);
                    current = new List<StiInlineRun>();
                    curWidth = 0f;
                    continue;
                }

                // Checkbox sentinels take a fixed width and wrap like a word.
                if (run.Kind == StiInlineKind.CheckboxChecked || run.Kind == StiInlineKind.CheckboxUnchecked)
                {
                    // A new line is started only when the current one already has content, so a
                    // checkbox never ends up alone on an otherwise empty line.
                    if (curWidth + cbAdvance > maxWidth && current.Count > 0)
                    {
                        lines.Add(current);
                        current = new List<StiInlineRun>();
                        curWidth = 0f;
                    }
                    current.Add(new StiInlineRun { Text = string.Empty, Kind = run.Kind });
                    curWidth += cbAdvance;
                    continue;
                }

                // Each run is measured in the font for its own kind, so bold or code text wraps by
                // its real width.
                var font = this.ResolveFont(run.Kind);
                // Links are measured and placed as one piece, so a link wider than the column
                // overflows instead of wrapping.
                if (run.Kind == StiInlineKind.Link)
                {
                    // Atomic link unit: the whole link label stays on one visual line. If the
                    // link doesn't fit in the remaining slot, push it to a fresh line and
                    // accept the overflow rather than splitting it across lines.
                    float linkW = ctx.MeasureText(run.Text, font).Width;
                    // A link only moves to a new line when the current line already has something
                    // on it.
                    if (curWidth + linkW > maxWidth && current.Count > 0)
                    {
                        lines.Add(current);
                        current = new List<StiInlineRun>();
                        curWidth = 0f;
                    }
                    current.Add(new StiInlineRun { Text = run.Text, Kind = run.Kind, Href = run.Href, Title = run.Title });
                    curWidth += linkW;
                    continue;
                }
                // Split into "word + trailing space" tokens so wrapping can break at spaces.
                string[] tokens = run.Text.Split(' ');
                // Each token except a run's last keeps its trailing space. For example, "ab cd"
                // gives "ab " and "cd", and "ab " gives "ab " followed by an empty last token that
                // is skipped.
                for (int ti = 0; ti < tokens.Length; ti++)
                {
                    string token = tokens[ti];
                    string spaceText;
                    // Empty tokens come from doubled or leading spaces and become a single-space
                    // token.
                    if (token.Length == 0)
                    {
                        // The empty token after a trailing space adds nothing, because that space
                        // is already attached to the previous token.
                        if (ti == tokens.Length - 1)
                            continue;
                        spaceText = " ";
                    }
                    else
                    {
                        // The run's last token gets no space, so adjacent runs such as "bold" +
                        // "." join without a gap.
                        bool isLast = ti == tokens.Length - 1;
                        spaceText = isLast ? token : token + " ";
                    }

                    // The trailing space is included in the width check, so a word can wrap even
                    // when it would fit without its space.
                    var measure = ctx.MeasureText(spaceText, font);
                    // Wrap only when the current line already holds something; a token that
                    // is wider than the whole line stays in one piece instead of being split.
                    if (curWidth + measure.Width > maxWidth && current.Count > 0)
                    {
                        // Wrapping happens only when the line already has content; a token wider
                        // than the whole line stays in one piece.
                        lines.Add(current);
                        current = new List<StiInlineRun>();
                        curWidth = 0f;

                        // A wrapped line does not start with a space; a space-only token
                        // disappears at the break.
                        spaceText = spaceText.TrimStart();
                        if (string.IsNullOrEmpty(spaceText))
                            continue;
                        measure = ctx.MeasureText(spaceText, font);
                    }

                    // Only non-empty text is added, so no empty runs reach the draw blocks.
                    if (!string.IsNullOrEmpty(spaceText))
                    {
                        current.Add(new StiInlineRun { Text = spaceText, Kind = run.Kind, Href = run.Href, Title = run.Title });
                        curWidth += measure.Width;
                    }
                }
            }

            // The last partial line is flushed.
            if (current.Count > 0)
                lines.Add(current);
            // Empty input still returns one empty line so callers emit a block.
            if (lines.Count == 0)
                lines.Add(new List<StiInlineRun>());
            return lines;
        }

        /// <summary>
        /// Picks the font for a run's kind from the current style through StiFontSpec.Resolve.
        /// </summary>
        private StiFontSpec ResolveFont(StiInlineKind kind) => StiFontSpec.Resolve(kind, style);

        #endregion Font & Measurement Helpers
    }
}
