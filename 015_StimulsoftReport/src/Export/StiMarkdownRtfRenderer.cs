/*
 * Writes markdown as RTF on top of StiMarkdownFlowRenderer, whose traversal calls these overrides
 * to append control words to Builder. No font or color tables are written here: the fontNumber and
 * colorNumber callbacks turn families and colors into table indexes, and imageString returns
 * picture markup for a decoded image. The inTable flag marks every paragraph as inside a cell and
 * switches markdown tables to nested-table syntax, so the output can be placed into an existing
 * table cell.
 */
#region Using directives

using System;
using System.Drawing;
using System.Text;

using Stimulsoft.Report.Components;
using Stimulsoft.Report.Markdown.Rendering;

using Markdig.Extensions.Tables;
using Markdig.Syntax.Inlines;

#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// An RTF renderer. Faithful but basic: plain RTF without custom character or paragraph styles.
    /// </summary>
    internal sealed class StiMarkdownRtfRenderer : StiMarkdownFlowRenderer
    {
        /// <summary>
        /// Twips per layout unit: 72 / 5 = 14.4.
        /// </summary>
        private const float TwipsPerUnit = 72f / 5;

        /// <summary>
        /// Left indent per nesting level, in twips; depth 2 gives \li600.
        /// </summary>
        private const int IndentStep = 300;

        /// <summary>
        /// A negative first-line indent in twips, so a list marker hangs left of the item's text.
        /// </summary>
        private const int HangingStep = 260;

        private readonly Func<string, int> fontNumber;

        private readonly Func<Color, int> colorNumber;

        private readonly Func<Image, int, int, string> imageString;

        private readonly bool inTable;

        #region Init

        /// <summary>
        /// The base Render calls the factory with the style and content width and builds one
        /// renderer instance for each call.
        /// </summary>
        internal static string Render(StiMarkdown markdown, Func<string, int> fontNumber, Func<Color, int> colorNumber, Func<Image, int, int, string> imageString, bool inTable)
        {
            return Render(markdown, (style, width) => new StiMarkdownRtfRenderer(style, width, fontNumber, colorNumber, imageString, inTable));
        }

        private StiMarkdownRtfRenderer(StiMarkdownStyle style, float contentWidth, Func<string, int> fontNumber, Func<Color, int> colorNumber, Func<Image, int, int, string> imageString, bool inTable)
            : base(style, contentWidth)
        {
            this.fontNumber = fontNumber;
            this.colorNumber = colorNumber;
            this.imageString = imageString;
            this.inTable = inTable;
        }
        #endregion

        #region StiMarkdownFlowRenderer

        protected override void BeginParagraph(StiMarkdownBlock block)
        {
            // \pard resets the formatting of the previous paragraph before this block's settings
            // are applied.
            Builder.Append(inTable ? @"\pard\intbl" : @"\pard");

            if (block.Indent > 0)
                Builder.Append(@"\li").Append(block.Indent * IndentStep);

            if (block.Hanging)
                Builder.Append(@"\fi-").Append(HangingStep);

            // Draws a left bar as a paragraph border, 30 twips wide for callouts and 20 otherwise.
            if (block.BarColor != null)
                Builder.Append(@"\brdrl\brdrs\brdrw").Append(block.Callout ? 30 : 20).Append(@"\brdrcf").Append(colorNumber(block.BarColor.Value));

            if (block.RuleColor != null)
                Builder.Append(@"\brdrb\brdrs\brdrw10\brdrcf").Append(colorNumber(block.RuleColor.Value));

            // Spacing is converted from points to twips; 6 pt becomes \sb120.
            if (block.SpaceBefore > 0)
                Builder.Append(@"\sb").Append(Twentieths(block.SpaceBefore));

            if (block.SpaceAfter > 0)
                Builder.Append(@"\sa").Append(Twentieths(block.SpaceAfter));
        }

        protected override void EndParagraph()
        {
            Builder.Append(@"\par");
        }

        protected override void WriteRun(string text, StiMarkdownRun run, float sizePt)
        {
            if (string.IsNullOrEmpty(text))
                return;

            // Each run is its own brace group, so its character formatting ends with the group.
            Builder.Append('{').Append(GetFormat(run, sizePt)).Append(' ').Append(Escape(text)).Append('}');
        }

        protected override void WriteRule(int depth)
        {
            // A rule is an empty paragraph with only a bottom border in the rule color, followed
            // by 6 pt of space.
            BeginParagraph(new StiMarkdownBlock { Indent = depth, RuleColor = Style.RuleColor, SpaceAfter = 6 });
            EndParagraph();
        }

        protected override void WriteListMarker(StiMarkdownMarker marker, int number)
        {
            // Task markers are drawn as two different characters from the Wingdings symbol font
            // rather than as text.
            if ((marker == StiMarkdownMarker.TaskDone) || (marker == StiMarkdownMarker.TaskTodo))
                Builder.Append("{\\f").Append(fontNumber("Wingdings"))
                    .Append(marker == StiMarkdownMarker.TaskDone ? " \\'fe}" : " \\'a8}");
            else if (marker == StiMarkdownMarker.Number)
                WriteRun(number + ".", default, Style.BaseFontSize);
            else
                Builder.Append('{').Append(GetFormat(default, Style.BaseFontSize)).Append("\\bullet}");
        }

        protected override void WriteTab()
        {
            Builder.Append(@"\tab ");
        }

        protected override void WriteLineBreak()
        {
            Builder.Append(@"\line ");
        }

        protected override void BeginHyperlink(string url, string title)
        {
            if (!StiMarkdownExportRender.IsExportableLink(url))
                return;

            // The URL is field-instruction text, so braces and backslashes are escaped like any
            // other text.
            Builder.Append("{\\field{\\*\\fldinst{HYPERLINK \"").Append(Escape(url)).Append('"');

            if (!string.IsNullOrEmpty(title))
                Builder.Append(" \\\\o \"").Append(Escape(title)).Append('"');

            Builder.Append("}}{\\fldrslt");
        }

        protected override void EndHyperlink(string url)
        {
            // This checks the same condition as BeginHyperlink, so the two closing braces are
            // written only when the field groups were opened, keeping the braces balanced.
            if (StiMarkdownExportRender.IsExportableLink(url))
                Builder.Append("}}");
        }

        protected override void WriteTable(Table table, int depth)
        {
            var rows = GetTableRows(table, out var columns, out var headerRows);
            if (columns == 0)
                return;

            // The table width is at least 60 units and split evenly; a content width of 500 gives
            // 7200 twips, so 3 columns have edges at 2400, 4800 and 7200.
            var width = (int)(Math.Max(60, ContentWidth) * TwipsPerUnit);
            var columnWidth = width / columns;

            for (var index = 0; index < rows.Count; index++)
            {
                // Rows before headerRows are bold; all rows share one run format otherwise.
                var row = new StiMarkdownRun { Bold = index < headerRows };

                for (var column = 0; column < columns; column++)
                {
                    // Cell paragraphs come before the row definition, and nested cells need \itap2
                    // and \nestcell instead of \cell.
                    Builder.Append(inTable ? @"\pard\intbl\itap2" : @"\pard\intbl");
                    WriteRun(rows[index][column], row, Style.BaseFontSize);
                    Builder.Append(inTable ? @"\nestcell" : @"\cell");
                }

                // For a nested table, the row properties go in a \*\nesttableprops destination
                // that \nestrow} ends.
                if (inTable)
                    Builder.Append("{\\*\\nesttableprops");

                Builder.Append(@"\trowd\trgaph40");

                if (inTable)
                    Builder.Append(@"\itap2");

                for (var column = 0; column < columns; column++)
                {
                    AppendCellBorders();
                    Builder.Append(@"\cellx").Append((column + 1) * columnWidth);
                }

                Builder.Append(inTable ? @"\nestrow}" : @"\row");
            }
        }

        protected override bool TryWriteImage(LinkInline image)
        {
            var url = image.Url;

            if (string.IsNullOrEmpty(url))
                return false;

            // Only the size is read first, so the target size can be worked out before the image
            // is decoded.
            var sourceSize = StiImageCache.GetSize(url);
            if ((sourceSize.Width <= 0) || (sourceSize.Height <= 0))
                return false;

            var width = (float)sourceSize.Width;
            var height = (float)sourceSize.Height;

            // Wider images are scaled down to the content width, keeping the aspect ratio: 800 ×
            // 400 with a content width of 400 becomes 400 × 200.
            if ((width > ContentWidth) && (ContentWidth > 0))
            {
                height *= ContentWidth / width;
                width = ContentWidth;
            }

            var decoded = StiImageCache.GetImage(url, Math.Max(1, (int)width), Math.Max(1, (int)height));
            if (decoded == null)
                return false;

            BeginParagraph(new StiMarkdownBlock { SpaceAfter = 6 });

            // The size is passed in twips, and the picture forms its own paragraph with 6 pt after
            // it.
            Builder.Append(' ').Append(imageString(decoded, (int)(width * TwipsPerUnit), (int)(height * TwipsPerUnit)));

            EndParagraph();
            return true;
        }
        #endregion

        private string GetFormat(StiMarkdownRun run, float sizePt)
        {
            var builder = new StringBuilder();

            // Code runs use the code font family; all other runs use the body font.
            builder.Append("\\f").Append(fontNumber(run.Code ? Style.CodeFontFamily : Style.FontFamily));
            builder.Append("\\fs").Append(ToHalfPoints(sizePt));

            builder.Append("\\cf").Append(colorNumber(run.Color ?? Style.TextColor));

            // Code runs always use the code background, which takes precedence over a run's own
            // background.
            if (run.Code)
                builder.Append("\\chshdng0\\chcbpat").Append(colorNumber(Style.CodeBackColor));
            else if (run.Background != null)
                builder.Append("\\chshdng0\\chcbpat").Append(colorNumber(run.Background.Value));

            if (run.Bold)
                builder.Append(@"\b");

            if (run.Italic)
                builder.Append(@"\i");

            if (run.Strike)
                builder.Append(@"\strike");

            if (run.Underline)
                builder.Append(@"\ul");

            // Superscript wins when both flags are set.
            if (run.Superscript)
                builder.Append(@"\super");
            else if (run.Subscript)
                builder.Append(@"\sub");

            return builder.ToString();
        }

        private void AppendCellBorders()
        {
            // Every cell edge gets the same single 10-twip border in the rule color.
            var border = @"\brdrs\brdrw10\brdrcf" + colorNumber(Style.RuleColor);

            Builder.Append(@"\clbrdrt").Append(border);
            Builder.Append(@"\clbrdrl").Append(border);
            Builder.Append(@"\clbrdrb").Append(border);
            Builder.Append(@"\clbrdrr").Append(border);
        }

        private static int Twentieths(float sizePt)
        {
            return (int)Math.Round(sizePt * 20f);
        }

        private static int ToHalfPoints(float sizePt)
        {
            // A 10 pt size gives round(19.2) = \fs19; the result is at least 2.
            return Math.Max(2, (int)Math.Round(sizePt * 0.96f * 2));
        }

        private static string Escape(string text)
        {
            var builder = new StringBuilder(text.Length);

            foreach (var character in text)
            {
                // Backslashes and braces are RTF syntax characters and are escaped with a
                // backslash.
                if ((character == '\\') || (character == '{') || (character == '}'))
                {
                    builder.Append('\\').Append(character);
                    continue;
                }

                if (character == '\n')
                    builder.Append(@"\line ");
                else if (character == '\t')
                    builder.Append(@"\tab ");
                else if (character > 127)
                    builder.Append(@"\u").Append((short)character).Append('?');
                else
                    builder.Append(character);
            }

            return builder.ToString();
        }
    }
}
