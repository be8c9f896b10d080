/*
 * Renders markdown as plain text on top of StiMarkdownFlowRenderer: runs are collected in a
 * paragraph buffer, and EndParagraph wraps that buffer to the target width and writes indented
 * lines to Builder. Shaded blocks, rules and table rows are preformatted, so they are never
 * wrapped. Character formatting is dropped, smart punctuation and list markers are mapped to
 * ASCII, and a link's URL is added in parentheses.
 */
#region Using directives

using System;
using System.Text;

using Stimulsoft.Report.Components;
using Stimulsoft.Report.Markdown.Rendering;

using Markdig.Extensions.SmartyPants;
using Markdig.Extensions.Tables;

#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// A plain text renderer: items are bulleted, tables and rules use ASCII characters.
    /// </summary>
    internal sealed class StiMarkdownTextRenderer : StiMarkdownFlowRenderer
    {
        /// <summary>
        /// Spaces added for each indent level.
        /// </summary>
        private const int IndentSize = 2;

        private readonly int width;

        private readonly StringBuilder paragraph = new StringBuilder();

        private int indent;

        /// <summary>
        /// When true, AppendText keeps lines as they are instead of wrapping them.
        /// </summary>
        private bool preformatted;

        #region Init

        internal static string Render(StiMarkdown markdown, int width)
        {
            return Render(markdown, (style, contentWidth) => new StiMarkdownTextRenderer(style, contentWidth, width));
        }

        protected override string GetResult()
        {
            // Trailing newlines are trimmed, so the result does not end in blank lines.
            return Builder.ToString().TrimEnd('\n');
        }

        private StiMarkdownTextRenderer(StiMarkdownStyle style, float contentWidth, int width)
            : base(style, contentWidth)
        {
            this.width = width;
        }
        #endregion

        #region StiMarkdownFlowRenderer

        protected override void BeginParagraph(StiMarkdownBlock block)
        {
            paragraph.Length = 0;
            indent = block.Indent;
            // Shaded blocks are treated as preformatted.
            preformatted = block.Shading != null;
        }

        protected override void EndParagraph()
        {
            AppendText(paragraph.ToString());
            paragraph.Length = 0;
        }

        protected override void WriteRun(string text, StiMarkdownRun run, float sizePt)
        {
            paragraph.Append(text);
        }

        protected override void WriteRule(int depth)
        {
            BeginParagraph(new StiMarkdownBlock { Indent = depth });
            preformatted = true;
            // The rule fills the width left after indentation and is never shorter than 3; width
            // 40 at depth 1 gives 38 dashes.
            paragraph.Append('-', Math.Max(3, width - depth * IndentSize));
            EndParagraph();
        }

        protected override void WriteTab()
        {
            paragraph.Append(' ');
        }

        protected override void WriteLineBreak()
        {
            paragraph.Append('\n');
        }

        protected override void EndHyperlink(string url)
        {
            if (!IsValidUrl(url))
                return;

            var text = paragraph.ToString();
            // If the link text is already the URL, as with autolinks, it is not repeated.
            if (!text.EndsWith(url))
                paragraph.Append(" (").Append(url).Append(')');
        }

        protected override void WriteTable(Table table, int depth)
        {
            var rows = GetTableRows(table, out var columns, out var headerRows);
            if (columns == 0)
                return;

            var widths = GetColumnWidths(rows, columns);

            for (var index = 0; index < rows.Count; index++)
            {
                WritePreformatted(JoinColumns(rows[index], widths), depth);

                // The dashed separator follows the last header row; with no header rows none is
                // written.
                if (index + 1 == headerRows)
                {
                    var rule = new string[columns];

                    for (var column = 0; column < columns; column++)
                        rule[column] = new string('-', Math.Max(1, widths[column]));

                    WritePreformatted(JoinColumns(rule, widths), depth);
                }
            }
        }

        protected override string GetSmartyText(SmartyPantType type)
        {
            switch (type)
            {
                case SmartyPantType.LeftDoubleQuote:
                case SmartyPantType.RightDoubleQuote:
                    return "\"";

                case SmartyPantType.LeftQuote:
                case SmartyPantType.RightQuote:
                    return "'";

                case SmartyPantType.Dash2:
                    return "-";

                case SmartyPantType.Dash3:
                    return "--";

                case SmartyPantType.Ellipsis:
                    return "...";

                default:
                    return string.Empty;
            }
        }

        protected override string GetMarkerText(StiMarkdownMarker marker, int number)
        {
            switch (marker)
            {
                case StiMarkdownMarker.Number:
                    return number + ".";

                case StiMarkdownMarker.TaskDone:
                    return "[" + StiOptions.Export.Text.CheckBoxTextForTrue + "]";

                case StiMarkdownMarker.TaskTodo:
                    return "[" + StiOptions.Export.Text.CheckBoxTextForFalse + "]";

                default:
                    return "-";
            }
        }
        #endregion

        private void WritePreformatted(string line, int depth)
        {
            BeginParagraph(new StiMarkdownBlock { Indent = depth });
            preformatted = true;
            paragraph.Append(line);
            EndParagraph();
        }

        private void AppendText(string text)
        {
            // Lines are at least 8 characters wide, so deep indentation cannot leave a useless
            // width.
            var limit = Math.Max(8, width - indent * IndentSize);

            foreach (var source in text.Split('\n'))
            {
                var rest = source;

                while (!preformatted && (rest.Length > limit))
                {
                    // Breaks at the last space at or before the limit. With a limit of 18, "aaaa
                    // bbbb cccc dddd eeee" splits after "cccc" at index 14, and the rest continues
                    // as "dddd eeee".
                    var index = rest.LastIndexOf(' ', limit);

                    // With no usable space, the word is cut hard at the limit.
                    if (index <= 0)
                        index = limit;

                    AppendLine(rest.Substring(0, index));
                    rest = rest.Substring(index).TrimStart();
                }

                AppendLine(rest);
            }
        }

        private void AppendLine(string line)
        {
            var trimmed = line.TrimEnd();

            // Whitespace-only lines are written as empty lines without indentation.
            if (trimmed.Length > 0)
                Builder.Append(' ', indent * IndentSize).Append(trimmed);

            Builder.Append('\n');
        }
    }
}
