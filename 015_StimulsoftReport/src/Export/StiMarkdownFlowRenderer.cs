/*
 * Renders a Markdown component into one output string for a particular back end. Render parses the
 * text and can limit the top-level blocks to a vertical slice of the laid-out content. It then
 * sends each remaining block through RenderBlock, which picks a handler by block type. Each
 * handler opens a paragraph with StiMarkdownBlock metadata, writes styled runs and closes it.
 * Derived renderers supply the abstract paragraph, run, table and rule writers, may override the
 * virtual hooks, and append to the shared Builder, whose text GetResult returns. Character
 * formatting passes down the inline tree as a StiMarkdownRun value, copied at each nesting level.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Markdown.Parsing;
using Stimulsoft.Report.Markdown.Rendering;
using Markdig.Extensions.DefinitionLists;
using Markdig.Extensions.Footnotes;
using Markdig.Extensions.SmartyPants;
using Markdig.Extensions.TaskLists;
using Markdig.Extensions.Tables;
using Markdig.Helpers;
using Markdig.Syntax;
using Markdig.Syntax.Inlines;

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Transforms the Markdown block tree into a flow document: a sequence of paragraphs in
    /// reading order, where every paragraph knows the font and indentation it needs. Block
    /// level structure - lists, quotes, callouts, code fences, tables and rules - travels in
    /// the per paragraph metadata; inside a paragraph only character formatting survives the
    /// trip.
    /// </summary>
    internal abstract class StiMarkdownFlowRenderer
    {
        #region Fields/Constructors

        protected const float BlockSpacing = 6f;
        protected const float ItemSpacing = 3f;

        /// <summary>
        /// The one output buffer for a render pass. Derived renderers append through Builder, and
        /// the default GetResult returns its text.
        /// </summary>
        private readonly StringBuilder builder = new StringBuilder();
        private readonly StiMarkdownStyle style;
        /// <summary>
        /// The component Width after ConvertToHInches, taken from Width alone and not from the
        /// margin-adjusted rectangle that SelectVisibleBlocks uses.
        /// </summary>
        private readonly float contentWidth;

        protected StiMarkdownFlowRenderer(StiMarkdownStyle style, float contentWidth)
        {
            this.style = style;
            this.contentWidth = contentWidth;
        }

        #endregion

        #region Properties

        protected StringBuilder Builder
        {
            get
            {
                return builder;
            }
        }

        protected StiMarkdownStyle Style
        {
            get
            {
                return style;
            }
        }

        protected float ContentWidth
        {
            get
            {
                return contentWidth;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called once before the runs of every paragraph, and always paired with EndParagraph in
        /// the same handler. The block carries indent level, spacing, bar, shading and list marker.
        /// </summary>
        protected abstract void BeginParagraph(StiMarkdownBlock block);

        protected abstract void EndParagraph();

        /// <summary>
        /// Writes one piece of text with the given character formatting at sizePt. It is only
        /// called between BeginParagraph and EndParagraph.
        /// </summary>
        protected abstract void WriteRun(string text, StiMarkdownRun run, float sizePt);

        /// <summary>
        /// Receives the raw Markdig table. GetTableRows, GetColumnWidths and JoinColumns are the
        /// helpers for turning it into aligned plain text.
        /// </summary>
        protected abstract void WriteTable(Table table, int depth);

        /// <summary>
        /// Called for thematic breaks with the nesting depth of the break.
        /// </summary>
        protected abstract void WriteRule(int depth);

        /// <summary>
        /// Parses the Markdown text of a component, applies the component colors to the style
        /// and drives the given renderer over the resulting block tree.
        /// </summary>
        protected static string Render(StiMarkdown markdown, Func<StiMarkdownStyle, float, StiMarkdownFlowRenderer> create)
        {
            // Any exception from parsing, layout or a derived writer makes the whole result empty,
            // never partial output.
            try
            {
                if (markdown == null || string.IsNullOrEmpty(markdown.GetMarkdownText()))
                    return string.Empty;

                var style = StiMarkdownStyle.Default.Scale(1f, 1f);
                // With no Colors the default style colors stay in effect.
                markdown.Colors?.ApplyTo(style);

                float contentWidth = (float)markdown.Report.Unit.ConvertToHInches(markdown.Width);
                // The factory receives the prepared style and width, so the derived renderer is
                // built only after both are known.
                var renderer = create(style, contentWidth);

                var document = StiBlockParser.ParseExtended(markdown.GetMarkdownText());

                // Null means every block renders. Otherwise the array is indexed in step with the
                // document's top-level blocks.
                var visible = SelectVisibleBlocks(markdown, document);

                // Only top-level blocks are filtered; nested blocks always follow their parent.
                for (int index = 0; index < document.Count; index++)
                {
                    if (visible == null || visible[index])
                        renderer.RenderBlock(document[index], 0);
                }

                return renderer.GetResult();
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Keeps only the blocks whose vertical position falls into a fraction of the laid out
        /// content height. Returns null when the complete document is visible or no layout
        /// is available. Layout is run once for the whole document.
        /// </summary>
        private static bool[] SelectVisibleBlocks(StiMarkdown markdown, MarkdownDocument document)
        {
            // A start of 0 or less together with an end of 1 or more selects everything, so layout
            // is skipped.
            float startFraction = markdown.ContentStartFraction;
            float endFraction = markdown.ContentEndFraction;
            if (startFraction <= 0 && endFraction >= 1)
                return null;

            // Margins and borders are removed so the layout width matches the area where the text
            // is actually drawn.
            var bounds = markdown.Report.Unit.ConvertToHInches(markdown.ClientRectangle);
            bounds = markdown.ConvertTextMargins(bounds, false);
            bounds = markdown.ConvertTextBorders(bounds, false);
            if (bounds.Width <= 0)
                return null;

            IReadOnlyList<StiDrawBlock> layout;
            // The measure context is only needed for the single layout pass and is disposed right
            // after it.
            using (var context = StiRenderBackend.CreateMeasureContext())
            {
                layout = new StiMarkdownLayoutEngine(null)
                    .Layout(context, markdown.GetMarkdownText(), (float)bounds.Width, 0f);
            }

            // Content height is the largest Bottom among all laid-out items. An empty layout
            // leaves it at 0, which turns filtering off.
            float contentHeight = 0f;
            foreach (var item in layout)
            {
                if (item.Bounds.Bottom > contentHeight)
                    contentHeight = item.Bounds.Bottom;
            }
            if (contentHeight <= 0)
                return null;

            // Start lines of the top-level blocks, which FindOwner scans in ascending order.
            var blockLines = new int[document.Count];
            for (int index = 0; index < document.Count; index++)
                blockLines[index] = document[index].Line;

            // NaN marks blocks that end up with no layout item.
            var tops = new float[document.Count];
            for (int index = 0; index < tops.Length; index++)
                tops[index] = float.NaN;

            // Each layout item belongs to the block that starts at or before its source line. The
            // smallest Y seen becomes that block's top.
            foreach (var item in layout)
            {
                int owner = FindOwner(blockLines, item.SourceLine);
                if (float.IsNaN(tops[owner]) || item.Bounds.Y < tops[owner])
                    tops[owner] = item.Bounds.Y;
            }

            // An edge fraction opens the range completely. Example: start 0.5, end 1 and height
            // 400 give minimum 200 and maximum MaxValue, so a block at 200 is kept and one at
            // 199.9 is dropped.
            float minimum = startFraction <= 0 ? float.MinValue : startFraction * contentHeight;
            float maximum = endFraction >= 1 ? float.MaxValue : endFraction * contentHeight;

            var result = new bool[document.Count];
            float top = 0f;
            for (int index = 0; index < result.Length; index++)
            {
                // A block without layout items inherits the top of the block before it, or 0 at
                // the start, so it shares its neighbour's visibility.
                float current = float.IsNaN(tops[index]) ? top : tops[index];
                top = current;
                // The range is half-open, so slices such as 0 to 0.5 and 0.5 to 1 never both
                // contain the same block.
                result[index] = current >= minimum && current < maximum;
            }
            return result;
        }

        /// <summary>
        /// Returns the last index whose line is at most sourceLine and stops at the first larger
        /// line. Example: lines {0, 4, 9} with sourceLine 6 give 1. Lines before the first block
        /// map to 0.
        /// </summary>
        private static int FindOwner(int[] lines, int sourceLine)
        {
            int owner = 0;
            for (int index = 0; index < lines.Length && lines[index] <= sourceLine; index++)
            {
                owner = index;
            }
            return owner;
        }

        /// <summary>
        /// Derived renderers may override this to post-process or wrap the buffered text.
        /// </summary>
        protected virtual string GetResult()
        {
            return builder.ToString();
        }

        /// <summary>
        /// The specific container types are tested before the generic ContainerBlock branch, so
        /// they get their own handling. Any other non-container block produces no output.
        /// </summary>
        protected void RenderBlock(Block block, int depth)
        {
            if (block is HeadingBlock heading)
                RenderHeading(heading);
            else if (block is ParagraphBlock paragraph)
                RenderParagraph(paragraph, depth);
            else if (block is ThematicBreakBlock)
                WriteRule(depth);
            else if (block is QuoteBlock quote)
                RenderQuote(quote, depth);
            else if (block is CodeBlock code)
                RenderCode(code, depth);
            else if (block is ListBlock list)
                RenderList(list, depth);
            else if (block is Table table)
                WriteTable(table, depth);
            else if (block is FootnoteGroup footnotes)
                RenderFootnotes(footnotes, depth);
            else if (block is DefinitionList definitions)
                RenderDefinitions(definitions, depth);
            else if (block is ContainerBlock container)
            {
                // Children of unrecognised containers render at the same depth, so they add no
                // indent.
                foreach (var child in container)
                    RenderBlock(child, depth);
            }
        }

        private void RenderHeading(HeadingBlock heading)
        {
            // The level is clamped to 1 through 6 to keep the HeadingScale index between 0 and 5.
            // Headings ignore depth, so a heading nested in a list or quote is not indented.
            int level = Math.Max(1, Math.Min(6, heading.Level));

            var run = new StiMarkdownRun { Bold = style.BoldHeadings, Color = style.HeadingColor };
            BeginParagraph(new StiMarkdownBlock { SpaceBefore = 6, SpaceAfter = 3 });
            // Example: with BaseFontSize 10 and a first scale entry of 2, a level-one heading is
            // written at 20.
            RenderInlines(heading.Inline, run, style.BaseFontSize * style.HeadingScale[level - 1]);
            EndParagraph();
        }

        private void RenderParagraph(ParagraphBlock paragraph, int depth)
        {
            // An image alone in a paragraph is offered to the back end first. If TryWriteImage
            // declines, which the default does, the paragraph renders normally and the image's
            // child inlines are written as text.
            var image = DetectStandaloneImage(paragraph.Inline);
            if (image != null && TryWriteImage(image))
                return;

            var run = new StiMarkdownRun();

            // Plain paragraphs indent to the current depth, not depth + 1, unlike quotes and list
            // items.
            BeginParagraph(new StiMarkdownBlock { Indent = depth, SpaceAfter = 6 });
            RenderInlines(paragraph.Inline, run, style.BaseFontSize);
            EndParagraph();
        }

        private void RenderQuote(QuoteBlock quote, int depth)
        {
            // Callouts are GitHub-style quotes whose first line carries a marker such as [!NOTE];
            // they get their own colored layout.
            var callout = DetectCallout(quote);
            if (callout != null)
            {
                RenderCallout(quote, callout.Value, depth);
                return;
            }

            foreach (var child in quote)
            {
                if (child is ParagraphBlock paragraph)
                {
                    var run = new StiMarkdownRun { Color = style.BlockquoteTextColor };

                    // Direct paragraphs of a quote get the bar and quote text color one level
                    // deeper. Other children recurse at depth + 1, so nested quotes keep adding
                    // indent.
                    BeginParagraph(new StiMarkdownBlock { Indent = depth + 1, SpaceAfter = 6, BarColor = style.BlockquoteBarColor });
                    RenderInlines(paragraph.Inline, run, style.BaseFontSize);
                    EndParagraph();
                }
                else
                {
                    RenderBlock(child, depth + 1);
                }
            }
        }

        private void RenderCallout(QuoteBlock quote, StiCalloutType type, int depth)
        {
            var color = GetCalloutColor(type);
            // The header paragraph shows the type name in upper case, for example Warning becomes
            // WARNING. It is bold, uses the callout color, and has space before it but none after.
            var marker = new StiMarkdownRun { Bold = true, Color = color };

            BeginParagraph(new StiMarkdownBlock { Indent = depth + 1, SpaceBefore = 3, BarColor = color, Callout = true });
            WriteRun(type.ToString().ToUpperInvariant(), marker, style.BaseFontSize);
            EndParagraph();

            var first = true;
            foreach (var child in quote)
            {
                if (child is ParagraphBlock paragraph)
                {
                    BeginParagraph(new StiMarkdownBlock { Indent = depth + 1, SpaceAfter = 6, BarColor = color, Callout = true });
                    // Only the first paragraph drops its marker line. RenderCalloutInlines uses a
                    // fresh run, so body text carries no callout color. Non-paragraph children
                    // recurse without the callout bar.
                    RenderCalloutInlines(paragraph.Inline, first);
                    EndParagraph();

                    first = false;
                }
                else
                {
                    RenderBlock(child, depth + 1);
                }
            }
        }

        private void RenderCode(CodeBlock code, int depth)
        {
            var lines = code.Lines;
            var run = new StiMarkdownRun
            {
                Code = true,
                Color = style.CodeForeColor,
                Background = style.CodeBackColor
            };

            // Each source line becomes its own shaded paragraph with no spacing, so blank code
            // lines become empty paragraphs. The loop is bounded by Count, not by the length of
            // the Lines array. The fence info string is not used.
            for (int index = 0; index < lines.Count; index++)
            {
                BeginParagraph(new StiMarkdownBlock { Indent = depth, Shading = style.CodeBackColor });
                WriteRun(lines.Lines[index].Slice.ToString(), run, style.BaseFontSize);
                EndParagraph();
            }
        }

        private void RenderList(ListBlock list, int depth)
        {
            int number = 1;
            // OrderedStart is text, so "3." starts the numbering at 3. A start that does not parse
            // as an integer, such as a letter, falls back to 1.
            if (list.IsOrdered && int.TryParse(list.OrderedStart, out int start))
                number = start;

            foreach (var child in list)
            {
                if (!(child is ListItemBlock item))
                    continue;

                // A task checkbox replaces the number or bullet marker.
                var task = DetectTask(item);
                var marker = task != null
                    ? (task == true ? StiMarkdownMarker.TaskDone : StiMarkdownMarker.TaskTodo)
                    : (list.IsOrdered ? StiMarkdownMarker.Number : StiMarkdownMarker.Bullet);

                bool firstChild = true;
                foreach (var block in item)
                {
                    // Only a paragraph that is the item's first child gets the marker and hanging
                    // indent. Later paragraphs go through RenderBlock at depth + 1 without a
                    // marker, and nested lists put their items at depth + 2.
                    if (firstChild && block is ParagraphBlock paragraph)
                    {
                        var run = new StiMarkdownRun();

                        BeginParagraph(new StiMarkdownBlock { Indent = depth + 1, Hanging = true, SpaceAfter = 3, Marker = marker, Number = number });
                        WriteListMarker(marker, number);
                        WriteTab();
                        // For task items the first literal is trimmed, so the space left after the
                        // checkbox does not follow the marker.
                        RenderInlines(paragraph.Inline, run, style.BaseFontSize, task != null);
                        EndParagraph();
                    }
                    else
                    {
                        RenderBlock(block, depth + 1);
                    }
                    // The flag clears after the first child whatever its type. An item that opens
                    // with, say, a code block gets no marker paragraph at all.
                    firstChild = false;
                }

                // The counter advances for every item, including bullets and tasks where it is not
                // shown.
                number++;
            }
        }

        private void RenderFootnotes(FootnoteGroup footnotes, int depth)
        {
            foreach (var child in footnotes)
            {
                if (!(child is Footnote footnote))
                    continue;

                foreach (var block in footnote)
                {
                    if (!(block is ParagraphBlock paragraph))
                    {
                        RenderBlock(block, depth + 1);
                        continue;
                    }

                    var run = new StiMarkdownRun { Color = style.BlockquoteTextColor };

                    BeginParagraph(new StiMarkdownBlock { Indent = depth, SpaceAfter = 3 });
                    // Every paragraph of a footnote is prefixed with its Order, for example "2. ",
                    // so multi-paragraph footnotes repeat the number. The prefix and text share
                    // the quote text color.
                    WriteRun(footnote.Order.ToString() + ". ", run, style.BaseFontSize);
                    RenderInlines(paragraph.Inline, run, style.BaseFontSize);
                    EndParagraph();
                }
            }
        }

        private void RenderDefinitions(DefinitionList definitions, int depth)
        {
            foreach (var child in definitions)
            {
                if (!(child is DefinitionItem item))
                    continue;

                foreach (var block in item)
                {
                    // Terms are bold at the current depth and definition paragraphs sit one level
                    // deeper. Any other block recurses at depth + 1.
                    if (block is DefinitionTerm term)
                    {
                        var run = new StiMarkdownRun { Bold = true };

                        BeginParagraph(new StiMarkdownBlock { Indent = depth });
                        RenderInlines(term.Inline, run, style.BaseFontSize);
                        EndParagraph();
                    }
                    else if (block is ParagraphBlock paragraph)
                    {
                        var run = new StiMarkdownRun();

                        BeginParagraph(new StiMarkdownBlock { Indent = depth + 1, SpaceAfter = 3 });
                        RenderInlines(paragraph.Inline, run, style.BaseFontSize);
                        EndParagraph();
                    }
                    else
                    {
                        RenderBlock(block, depth + 1);
                    }
                }
            }
        }

        protected void RenderInlines(ContainerInline container, StiMarkdownRun run, float sizePt)
        {
            RenderInlines(container, run, sizePt, false);
        }

        /// <summary>
        /// trimStart trims only the first literal inline met, even if non-literal inlines come
        /// before it. A TaskList inline renders nothing, so the literal after the checkbox is the
        /// one trimmed.
        /// </summary>
        protected void RenderInlines(ContainerInline container, StiMarkdownRun run, float sizePt, bool trimStart)
        {
            if (container == null)
                return;

            var trim = trimStart;
            foreach (var inline in container)
            {
                if (trim && inline is LiteralInline literal)
                {
                    WriteRun(literal.Content.ToString().TrimStart(), run, sizePt);
                    trim = false;
                    continue;
                }
                RenderInline(inline, run, sizePt);
            }
        }

        /// <summary>
        /// Drops every inline up to and including the first line break, which removes the [!TYPE]
        /// marker line. If the paragraph has no line break, all of it is dropped. The rest is
        /// written with a fresh run at base size.
        /// </summary>
        private void RenderCalloutInlines(ContainerInline container, bool skipMarkerLine)
        {
            if (container == null)
                return;

            var skip = skipMarkerLine;
            foreach (var inline in container)
            {
                if (skip)
                {
                    if (inline is LineBreakInline)
                        skip = false;
                    continue;
                }
                RenderInline(inline, new StiMarkdownRun(), style.BaseFontSize);
            }
        }

        private void RenderInline(Inline inline, StiMarkdownRun run, float sizePt)
        {
            // StiMarkdownRun is a struct, so each copy below changes only that copy. Formatting
            // never leaks to sibling inlines or back to the parent.
            if (inline is LiteralInline literal)
            {
                WriteRun(literal.Content.ToString(), run, sizePt);
            }
            else if (inline is EmphasisInline emphasis)
            {
                // Nested emphasis accumulates formatting. For example, an inner italic inside an
                // outer bold yields a run that is both bold and italic.
                RenderInlines(emphasis, ApplyEmphasis(run, emphasis), sizePt);
            }
            else if (inline is CodeInline code)
            {
                var codeRun = run;
                codeRun.Code = true;
                codeRun.Color = style.CodeForeColor;
                codeRun.Background = style.CodeBackColor;
                WriteRun(code.Content, codeRun, sizePt);
            }
            else if (inline is LinkInline link)
            {
                if (link.IsImage)
                {
                    // For an image, only its child inlines (the alt text) are written, with the
                    // current formatting.
                    RenderInlines(link, run, sizePt);
                }
                else
                {
                    var linkRun = run;
                    linkRun.Color = style.LinkColor;
                    linkRun.Underline = true;

                    // The hyperlink hooks bracket the link text. By default they do nothing, and
                    // the text is still colored and underlined.
                    BeginHyperlink(link.Url, link.Title);
                    RenderInlines(link, linkRun, sizePt);
                    EndHyperlink(link.Url);
                }
            }
            else if (inline is AutolinkInline autolink)
            {
                var linkRun = run;
                linkRun.Color = style.LinkColor;
                linkRun.Underline = true;

                BeginHyperlink(autolink.Url, null);
                WriteRun(autolink.Url, linkRun, sizePt);
                EndHyperlink(autolink.Url);
            }
            else if (inline is LineBreakInline lineBreak)
            {
                // A soft break becomes one space. A hard break goes to WriteLineBreak, which also
                // writes a space unless a derived renderer overrides it.
                if (lineBreak.IsHard)
                    WriteLineBreak();
                else
                    WriteRun(" ", run, sizePt);
            }
            else if (inline is HtmlEntityInline entity)
            {
                // The entity is written as its decoded text, for example &amp; becomes &.
                WriteRun(entity.Transcoded.ToString(), run, sizePt);
            }
            else if (inline is TaskList)
            {
                // The marker is rendered in the list item prefix.
            }
            else if (inline is SmartyPant smarty)
            {
                WriteRun(GetSmartyText(smarty.Type), run, sizePt);
            }
            else if (inline is FootnoteLink footnote)
            {
                // Back-links are skipped. References become a superscript such as "[1]" using the
                // footnote index.
                if (!footnote.IsBackLink)
                {
                    var footnoteRun = run;
                    footnoteRun.Superscript = true;
                    WriteRun("[" + footnote.Index.ToString() + "]", footnoteRun, sizePt);
                }
            }
            else if (inline is ContainerInline container)
            {
                // Any other inline that is not a container, such as raw HTML, produces no output.
                RenderInlines(container, run, sizePt);
            }
        }

        /// <summary>
        /// Example: "~~x~~" becomes Strike, "~x~" Subscript, "^x^" Superscript, and "==x==" gets an
        /// opaque highlight background. For any other delimiter, two or more characters mean Bold
        /// and one means Italic.
        /// </summary>
        private StiMarkdownRun ApplyEmphasis(StiMarkdownRun run, EmphasisInline emphasis)
        {
            var current = run;
            if (emphasis.DelimiterChar == '~')
            {
                if (emphasis.DelimiterCount >= 2)
                    current.Strike = true;
                else
                    current.Subscript = true;
            }
            else if (emphasis.DelimiterChar == '^')
            {
                current.Superscript = true;
            }
            else if (emphasis.DelimiterChar == '=')
            {
                current.Background = Opaque(style.HighlightColor);
            }
            else if (emphasis.DelimiterCount >= 2)
            {
                current.Bold = true;
            }
            else
            {
                current.Italic = true;
            }
            return current;
        }

        protected virtual void WriteListMarker(StiMarkdownMarker marker, int number)
        {
            // Writes the marker as plain text at base size, with no inherited formatting.
            WriteRun(GetMarkerText(marker, number), new StiMarkdownRun(), style.BaseFontSize);
        }

        /// <summary>
        /// The default writes nothing between the marker and the item text. Derived renderers
        /// override it to emit a separator.
        /// </summary>
        protected virtual void WriteTab()
        {
        }

        protected virtual void WriteLineBreak()
        {
            WriteRun(" ", new StiMarkdownRun(), style.BaseFontSize);
        }

        /// <summary>
        /// A back end implements an image that is the only content of a paragraph.
        /// </summary>
        protected virtual bool TryWriteImage(LinkInline image)
        {
            return false;
        }

        protected virtual void BeginHyperlink(string url, string title)
        {
        }

        protected virtual void EndHyperlink(string url)
        {
        }

        /// <summary>
        /// Example: Number with 3 gives "3.". Bullet, and any unlisted marker, falls through to the
        /// bullet glyph.
        /// </summary>
        protected virtual string GetMarkerText(StiMarkdownMarker marker, int number)
        {
            switch (marker)
            {
                case StiMarkdownMarker.Number:
                    return number.ToString() + ".";

                case StiMarkdownMarker.TaskDone:
                    return "☑";

                case StiMarkdownMarker.TaskTodo:
                    return "☐";

                default:
                    return "•";
            }
        }

        /// <summary>
        /// Unlisted SmartyPant types map to an empty string, so they vanish from the output.
        /// </summary>
        protected virtual string GetSmartyText(SmartyPantType type)
        {
            switch (type)
            {
                case SmartyPantType.LeftDoubleQuote:
                    return "“";

                case SmartyPantType.RightDoubleQuote:
                    return "”";

                case SmartyPantType.LeftQuote:
                    return "‘";

                case SmartyPantType.RightQuote:
                    return "’";

                case SmartyPantType.Dash2:
                    return "–";

                case SmartyPantType.Dash3:
                    return "—";

                case SmartyPantType.Ellipsis:
                    return "…";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Caution, and any other value, falls through to the caution color.
        /// </summary>
        protected Color GetCalloutColor(StiCalloutType type)
        {
            switch (type)
            {
                case StiCalloutType.Note:
                    return style.CalloutNoteColor;

                case StiCalloutType.Tip:
                    return style.CalloutTipColor;

                case StiCalloutType.Important:
                    return style.CalloutImportantColor;

                case StiCalloutType.Warning:
                    return style.CalloutWarningColor;

                default:
                    return style.CalloutCautionColor;
            }
        }

        /// <summary>
        /// Collects the table as rows of plain cell text. The rows are padded to the width
        /// of the widest row.
        /// </summary>
        protected static List<string[]> GetTableRows(Table table, out int columns, out int headers)
        {
            // columns is the largest cell count of any row. headers counts only header rows that
            // form an unbroken run at the top: rows H, H, B, H give 2. Short rows are padded with
            // empty strings. With no cells at all, the list is empty and both outputs are 0.
            columns = 0;
            headers = 0;

            foreach (var child in table)
            {
                if (child is TableRow row && row.Count > columns)
                    columns = row.Count;
            }

            var result = new List<string[]>();
            if (columns == 0)
                return result;

            foreach (var child in table)
            {
                if (!(child is TableRow row))
                    continue;

                var cells = new string[columns];
                for (int index = 0; index < columns; index++)
                    cells[index] = index < row.Count && row[index] is TableCell cell ? GetCellText(cell) : string.Empty;

                if (row.IsHeader && result.Count == headers)
                    headers++;

                result.Add(cells);
            }
            return result;
        }

        /// <summary>
        /// Columns are separated by two spaces. Every column except the last is padded to its
        /// width, so lines have no trailing spaces. widths must cover every cell and be at least
        /// each cell's length, as GetColumnWidths ensures. Example: {"a","bcd"} with widths {3,3}
        /// gives "a    bcd".
        /// </summary>
        protected static string JoinColumns(string[] cells, int[] widths)
        {
            var sb = new StringBuilder();
            for (int index = 0; index < cells.Length; index++)
            {
                if (index > 0)
                    sb.Append("  ");

                sb.Append(cells[index]);

                if (index + 1 < cells.Length)
                    sb.Append(' ', widths[index] - cells[index].Length);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Every row must hold at least columns cells, as GetTableRows guarantees by padding.
        /// Widths are string lengths in UTF-16 characters.
        /// </summary>
        protected static int[] GetColumnWidths(List<string[]> rows, int columns)
        {
            var widths = new int[columns];
            foreach (var row in rows)
            {
                for (int index = 0; index < columns; index++)
                {
                    if (row[index].Length > widths[index])
                        widths[index] = row[index].Length;
                }
            }
            return widths;
        }

        /// <summary>
        /// Text from all paragraphs of a cell is joined with no separator, newlines become spaces,
        /// and the ends are trimmed.
        /// </summary>
        private static string GetCellText(TableCell cell)
        {
            var sb = new StringBuilder();
            foreach (var block in cell)
            {
                if (block is ParagraphBlock paragraph && paragraph.Inline != null)
                    AppendPlainText(sb, paragraph.Inline);
            }
            return sb.Replace('\n', ' ').ToString().Trim();
        }

        /// <summary>
        /// Formatting is dropped, but emphasis and link containers are walked so their text
        /// survives. Any other inline that is not a container adds nothing.
        /// </summary>
        private static void AppendPlainText(StringBuilder sb, ContainerInline container)
        {
            foreach (var inline in container)
            {
                if (inline is LiteralInline literal)
                    sb.Append(literal.Content.ToString());
                else if (inline is CodeInline code)
                    sb.Append(code.Content);
                else if (inline is AutolinkInline autolink)
                    sb.Append(autolink.Url);
                else if (inline is LineBreakInline)
                    sb.Append(' ');
                else if (inline is ContainerInline child)
                    AppendPlainText(sb, child);
            }
        }

        /// <summary>
        /// Returns the image when the paragraph consists of nothing but that image, so it is
        /// rendered as a block rather than as an inline run.
        /// </summary>
        private static LinkInline DetectStandaloneImage(ContainerInline inline)
        {
            // Whitespace literals and line breaks may surround the image. A second image or any
            // other inline returns null. Example: "![a](x.png) " yields the image, while "See
            // ![a](x.png)" yields null.
            if (inline == null)
                return null;

            LinkInline image = null;
            foreach (var item in inline)
            {
                if (item is LinkInline link && link.IsImage)
                {
                    if (image != null)
                        return null;

                    image = link;
                    continue;
                }

                if (item is LiteralInline literal)
                {
                    if (!string.IsNullOrWhiteSpace(literal.Content.ToString()))
                        return null;
                    continue;
                }

                if (item is LineBreakInline)
                    continue;

                return null;
            }
            return image;
        }

        private static bool? DetectTask(ListItemBlock item)
        {
            // Only the first block is inspected, because every path returns on the first
            // iteration. The result is the Checked flag of the first TaskList inline, or null when
            // there is none.
            foreach (var block in item)
            {
                if (!(block is ParagraphBlock paragraph) || paragraph.Inline == null)
                    return null;

                foreach (var inline in paragraph.Inline)
                {
                    if (inline is TaskList task)
                        return task.Checked;
                }
                return null;
            }
            return null;
        }

        private static StiCalloutType? DetectCallout(QuoteBlock quote)
        {
            // Only the first block is inspected. Literal text before the first line break is
            // concatenated, so the marker matches even when it spans several literal inlines. The
            // prefix match is case-sensitive, so "[!tip]" returns null.
            foreach (var block in quote)
            {
                if (!(block is ParagraphBlock paragraph) || paragraph.Inline == null)
                    return null;

                var text = new StringBuilder();
                foreach (var inline in paragraph.Inline)
                {
                    if (inline is LineBreakInline)
                        break;

                    if (inline is LiteralInline literal)
                        text.Append(literal.Content.ToString());
                }

                var value = text.ToString();
                if (value.StartsWith("[!NOTE]"))
                    return StiCalloutType.Note;
                if (value.StartsWith("[!TIP]"))
                    return StiCalloutType.Tip;
                if (value.StartsWith("[!IMPORTANT]"))
                    return StiCalloutType.Important;
                if (value.StartsWith("[!WARNING]"))
                    return StiCalloutType.Warning;
                if (value.StartsWith("[!CAUTION]"))
                    return StiCalloutType.Caution;

                return null;
            }
            return null;
        }

        protected static bool IsValidUrl(string url)
        {
            // Rejects null, empty and javascript: URLs. The scheme check ignores case.
            return !string.IsNullOrEmpty(url) &&
                !url.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase);
        }

        protected static Color Opaque(Color color)
        {
            // Keeps the RGB values and forces alpha to 255. Example: ARGB(128, 255, 255, 0)
            // becomes (255, 255, 255, 0).
            return color.A == 255 ? color : Color.FromArgb(255, color);
        }

        protected static string Hex(Color color)
        {
            // Six uppercase hex digits in RRGGBB order, with alpha dropped. Example: RGB(10, 0,
            // 255) gives "0A00FF".
            return color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
        }

        protected static string EscapeXml(string text)
        {
            // The ampersand is replaced first, so the entities added by the later replacements are
            // not escaped again. Example: "a<b" becomes "a&lt;b".
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }

        #endregion

        #region Structs

        /// <summary>
        /// Paragraph metadata handed to BeginParagraph. Indent is a nesting level, not a distance.
        /// Number accompanies list markers, and Callout marks paragraphs inside a callout.
        /// </summary>
        protected struct StiMarkdownBlock
        {
            public int Indent;
            public bool Hanging;
            public float SpaceBefore;
            public float SpaceAfter;
            public Color? BarColor;
            public Color? RuleColor;
            public Color? Shading;
            public StiMarkdownMarker Marker;
            public int Number;
            public bool Callout;
        }

        /// <summary>
        /// Character formatting for one run. The default value means no style flags and no explicit
        /// colors.
        /// </summary>
        protected struct StiMarkdownRun
        {
            public bool Bold;
            public bool Italic;
            public bool Strike;
            public bool Superscript;
            public bool Subscript;
            public bool Underline;
            public bool Code;
            public Color? Color;
            public Color? Background;
        }

        #endregion
    }
}
