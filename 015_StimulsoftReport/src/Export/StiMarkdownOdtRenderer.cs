/*
 * Writes Markdown as OpenDocument text XML into the flow renderer's Builder, implementing its
 * hooks for paragraphs, runs, rules, tabs, line breaks, hyperlinks, images and tables. Paragraphs,
 * runs, tables, columns and cells build a properties fragment and pass it with a style family to
 * registerStyle; the returned name goes into the style-name attribute. nextName supplies names for
 * frames and tables. addPicture stores a picture and returns the key used as its image link.
 * Lengths are written in centimetres and font sizes in points.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using Markdig.Extensions.Tables;
using Markdig.Syntax.Inlines;
using Stimulsoft.Report.Markdown.Rendering;

namespace Stimulsoft.Report.Export
{
    internal sealed class StiMarkdownOdtRenderer : StiMarkdownFlowRenderer
    {
        #region Converting

        /// <summary>
        /// Left margin per indent level in centimetres, so Indent 2 gives 1cm.
        /// </summary>
        private const float IndentStep = 0.5f;
        private const float HangingStep = 0.35f;
        /// <summary>
        /// Converts point spacing to centimetres, so SpaceAfter 6 gives 0.15cm.
        /// </summary>
        private const float CentimetresPerPoint = 0.025f;
        /// <summary>
        /// Converts layout widths to centimetres, so 500 units give 12.7cm.
        /// </summary>
        private const float CentimetresPerUnit = 0.0254f;

        private readonly Func<string, string, string> registerStyle;
        private readonly Func<string> nextName;
        private readonly Func<Image, string> addPicture;

        internal static string Render(Components.StiMarkdown markdown, Func<string, string, string> registerStyle, Action<string> registerFont, Func<string> nextName, Func<Image, string> addPicture)
        {
            return Render(
                markdown,
                delegate (StiMarkdownStyle style, float width)
                {
                    // The body font family and the code font family are both registered before the
                    // renderer is created, because runs may use either.
                    registerFont(style.FontFamily);
                    registerFont(style.CodeFontFamily);
                    return new StiMarkdownOdtRenderer(style, width, registerStyle, nextName, addPicture);
                });
        }

        private StiMarkdownOdtRenderer(StiMarkdownStyle style, float contentWidth, Func<string, string, string> registerStyle, Func<string> nextName, Func<Image, string> addPicture)
            : base(style, contentWidth)
        {
            this.registerStyle = registerStyle;
            this.nextName = nextName;
            this.addPicture = addPicture;
        }

        protected override void BeginParagraph(StiMarkdownBlock block)
        {
            this.Builder.Append("<text:p text:style-name=\"").Append(this.registerStyle("paragraph", this.GetParagraphProperties(block))).Append("\">");
        }

        protected override void EndParagraph()
        {
            this.Builder.Append("</text:p>");
        }

        protected override void WriteRun(string text, StiMarkdownRun run, float sizePt)
        {
            if (string.IsNullOrEmpty(text))
                return;

            // Each non-empty run becomes a span with its own registered text style, and its text
            // is XML-escaped.
            this.Builder
                .Append("<text:span text:style-name=\"")
                .Append(this.registerStyle("text", this.GetTextProperties(run, sizePt)))
                .Append("\">")
                .Append(EscapeXml(text))
                .Append("</text:span>");
        }

        protected override void WriteRule(int depth)
        {
            // A rule is an empty paragraph whose bottom border takes the rule colour. It is
            // indented to the given depth and has 6pt of space after it.
            this.BeginParagraph(new StiMarkdownBlock
            {
                Indent = depth,
                RuleColor = this.Style.RuleColor,
                SpaceAfter = 6f
            });
            this.EndParagraph();
        }

        protected override void WriteTab()
        {
            this.Builder.Append("<text:tab/>");
        }

        protected override void WriteLineBreak()
        {
            this.Builder.Append("<text:line-break/>");
        }

        protected override void BeginHyperlink(string url, string title)
        {
            // Non-exportable links emit no anchor. EndHyperlink repeats the same check, so opening
            // and closing tags stay paired while the link text is still written.
            if (!StiMarkdownExportRender.IsExportableLink(url))
                return;

            this.Builder.Append("<text:a xlink:type=\"simple\" xlink:href=\"").Append(EscapeXml(url)).Append('"');

            if (!string.IsNullOrEmpty(title))
                this.Builder.Append(" office:title=\"").Append(EscapeXml(title)).Append('"');

            this.Builder.Append('>');
        }

        protected override void EndHyperlink(string url)
        {
            if (StiMarkdownExportRender.IsExportableLink(url))
                this.Builder.Append("</text:a>");
        }

        /// <summary>
        /// Returns false without writing anything when the URL is empty, the natural size is
        /// unknown or the picture cannot be loaded.
        /// </summary>
        protected override bool TryWriteImage(LinkInline image)
        {
            var source = image.Url;
            if (string.IsNullOrEmpty(source))
                return false;

            var naturalSize = StiImageCache.GetSize(source);
            if (naturalSize.Width <= 0 || naturalSize.Height <= 0)
                return false;

            var width = (float)naturalSize.Width;
            var height = (float)naturalSize.Height;

            // Wider images are scaled down to the content width, keeping their aspect ratio:
            // 800x400 with a width of 400 becomes 400x200. A content width of zero or below leaves
            // the size unchanged.
            if (width > this.ContentWidth && this.ContentWidth > 0)
            {
                height *= this.ContentWidth / width;
                width = this.ContentWidth;
            }

            // Sizes are truncated to whole pixels and kept at least 1.
            var picture = StiImageCache.GetImage(source, Math.Max(1, (int)width), Math.Max(1, (int)height));
            if (picture == null)
                return false;

            var key = this.addPicture(picture);

            this.BeginParagraph(new StiMarkdownBlock
            {
                SpaceAfter = 6f
            });

            // The frame is anchored as a character inside its own paragraph, and its size is
            // written in centimetres, so a width of 400 units gives 10.16cm.
            this.Builder
                .Append("<draw:frame draw:style-name=\"fr1\" draw:name=\"")
                .Append(this.nextName())
                .Append("\" text:anchor-type=\"as-char\" svg:width=\"")
                .Append(Length(width * CentimetresPerUnit))
                .Append("\" svg:height=\"")
                .Append(Length(height * CentimetresPerUnit))
                .Append("\" draw:z-index=\"0\">");

            this.Builder.Append("<draw:image xlink:href=\"").Append(EscapeXml(key)).Append("\" xlink:type=\"simple\" xlink:show=\"embed\" xlink:actuate=\"onLoad\"/>");
            this.Builder.Append("</draw:frame>");

            this.EndParagraph();

            return true;
        }

        protected override void WriteTable(Table table, int depth)
        {
            // GetTableRows supplies the cell texts, the column count and the number of header
            // rows. A table with no columns writes nothing.
            var rows = GetTableRows(table, out var columns, out var headerRows);
            if (columns == 0)
                return;

            // Table width is the content width in centimetres but never below 2cm, and each column
            // gets an equal share. For example, 600 units give 15.24cm, split into three columns
            // of 5.08cm.
            var width = Math.Max(2f, this.ContentWidth * CentimetresPerUnit);
            var tableStyle = this.nextName();
            var tableStyleXml = this.registerStyle("table", "<style:table-properties style:width=\"" + Length(width) + "\" table:align=\"left\"/>");
            var columnStyle = this.registerStyle("table-column", "<style:table-column-properties style:column-width=\"" + Length(width / columns) + "\"/>");
            var cellStyle = this.registerStyle("table-cell", "<style:table-cell-properties fo:border=\"0.02cm solid #" + Hex(this.Style.RuleColor) + "\" fo:padding=\"0.1cm\"/>");

            this.Builder.Append("<table:table table:name=\"").Append(tableStyle).Append("\" table:style-name=\"").Append(tableStyleXml).Append("\">");
            this.Builder.Append("<table:table-column table:style-name=\"").Append(columnStyle).Append("\" table:number-columns-repeated=\"").Append(columns).Append("\"/>");

            for (var row = 0; row < rows.Count; row++)
            {
                // Header rows are written bold, and body rows use a plain run.
                var run = new StiMarkdownRun
                {
                    Bold = row < headerRows
                };

                this.Builder.Append("<table:table-row>");

                for (var column = 0; column < columns; column++)
                {
                    this.Builder
                        .Append("<table:table-cell table:style-name=\"")
                        .Append(cellStyle)
                        .Append("\" office:value-type=\"string\">");

                    // Every cell holds one default paragraph whose text is written at the base
                    // font size.
                    this.BeginParagraph(new StiMarkdownBlock());
                    this.WriteRun(rows[row][column], run, this.Style.BaseFontSize);
                    this.EndParagraph();

                    this.Builder.Append("</table:table-cell>");
                }

                this.Builder.Append("</table:table-row>");
            }

            this.Builder.Append("</table:table>");
        }

        #endregion

        #region Helpers

        private string GetParagraphProperties(StiMarkdownBlock block)
        {
            // Attributes are added only for values that are set, so a default block yields a bare
            // self-closing element.
            var builder = new StringBuilder("<style:paragraph-properties");

            if (block.Indent > 0)
                builder.Append(" fo:margin-left=\"").Append(Length(block.Indent * IndentStep)).Append('"');

            // A hanging block pulls its first line back by HangingStep and gets a tab stop at the
            // same distance, written at the end.
            if (block.Hanging)
                builder.Append(" fo:text-indent=\"-").Append(Length(HangingStep)).Append('"');

            if (block.SpaceBefore > 0)
                builder.Append(" fo:margin-top=\"").Append(Length(block.SpaceBefore * CentimetresPerPoint)).Append('"');

            if (block.SpaceAfter > 0)
                builder.Append(" fo:margin-bottom=\"").Append(Length(block.SpaceAfter * CentimetresPerPoint)).Append('"');

            // A bar colour becomes a left border, with padding that keeps the text off the bar.
            if (block.BarColor.HasValue)
            {
                builder.Append(" fo:border-left=\"0.06cm solid #").Append(Hex(block.BarColor.Value)).Append("\" fo:padding-left=\"0.2cm\"");
            }

            if (block.RuleColor.HasValue)
                builder.Append(" fo:border-bottom=\"0.02cm solid #").Append(Hex(block.RuleColor.Value)).Append('"');

            if (block.Shading.HasValue)
                builder.Append(" fo:background-color=\"#").Append(Hex(block.Shading.Value)).Append('"');

            // Hanging blocks need a child tab-stops element, so this element is closed with an end
            // tag instead of self-closing.
            if (block.Hanging)
            {
                builder.Append("><style:tab-stops><style:tab-stop style:position=\"").Append(Length(HangingStep)).Append("\"/></style:tab-stops></style:paragraph-properties>");
                return builder.ToString();
            }

            builder.Append("/>");
            return builder.ToString();
        }

        private string GetTextProperties(StiMarkdownRun run, float sizePt)
        {
            // Code runs take the code font. A run without its own colour takes the style's text
            // colour.
            var family = run.Code ? this.Style.CodeFontFamily : this.Style.FontFamily;
            Color color = run.Color ?? this.Style.TextColor;
            string size = Points(sizePt);
            var builder = new StringBuilder("<style:text-properties style:font-name=\"");

            builder.Append(EscapeXml(family)).Append('"');
            builder.Append(" fo:font-size=\"").Append(size).Append('"');
            // The same size is set for the asian and complex script attributes, so mixed-script
            // text stays one size.
            builder.Append(" style:font-size-asian=\"").Append(size).Append('"');
            builder.Append(" style:font-size-complex=\"").Append(size).Append('"');
            builder.Append(" fo:color=\"#").Append(Hex(color)).Append('"');

            if (run.Bold)
                builder.Append(" fo:font-weight=\"bold\" style:font-weight-asian=\"bold\" style:font-weight-complex=\"bold\"");

            if (run.Italic)
                builder.Append(" fo:font-style=\"italic\" style:font-style-asian=\"italic\" style:font-style-complex=\"italic\"");

            if (run.Underline)
                builder.Append(" style:text-underline-style=\"solid\" style:text-underline-width=\"auto\" style:text-underline-color=\"font-color\"");

            if (run.Strike)
                builder.Append(" style:text-line-through-style=\"solid\" style:text-line-through-type=\"single\"");

            if (run.Background.HasValue)
                builder.Append(" fo:background-color=\"#").Append(Hex(run.Background.Value)).Append('"');

            // Superscript wins when both flags are set. Either one shifts the text and shrinks it
            // to 58%.
            if (run.Superscript)
                builder.Append(" style:text-position=\"super 58%\"");
            else if (run.Subscript)
                builder.Append(" style:text-position=\"sub 58%\"");

            builder.Append("/>");

            return builder.ToString();
        }

        private static string Length(float centimeters)
        {
            // Writes up to two decimals with the invariant culture, e.g. 0.15f gives "0.15cm" and
            // 1f gives "1cm".
            return centimeters.ToString("0.##", CultureInfo.InvariantCulture) + "cm";
        }

        private static string Points(float sizePt)
        {
            // Sizes are scaled by 0.96 before writing, so 12 gives "11.52pt".
            return (sizePt * 0.96f).ToString("0.##", CultureInfo.InvariantCulture) + "pt";
        }

        #endregion
    }
}
