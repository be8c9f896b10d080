/*
 * Turns a StiMarkdown component into WordprocessingML body markup for the Word export by
 * overriding the output hooks of StiMarkdownFlowRenderer, each of which appends XML to the
 * inherited Builder. Render hands the base class a factory, so every renderer it creates shares
 * one addImage callback. Paragraph-level hooks open a w:p with its properties and leave it open
 * until EndParagraph, while run, tab, break, marker and hyperlink hooks write inside it. Point
 * sizes become twips or half-points, content widths become twips or EMU, and each image's index
 * from addImage is written into its picture ids and relationship reference.
 */
using System;
using System.Drawing;
using System.Globalization;

using Markdig.Extensions.Tables;
using Markdig.Syntax.Inlines;

using Stimulsoft.Report.Components;
using Stimulsoft.Report.Markdown.Rendering;

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Builds the WordprocessingML body of a StiMarkdown FlowingText for the Word export:
    /// every block becomes a paragraph or a real table, task boxes appear as Wingdings characters
    /// and images become DrawingML pictures.
    /// </summary>
    internal sealed class StiMarkdownWordRenderer : StiMarkdownFlowRenderer
    {
        #region Consts
        /// <summary>
        /// 1440 twips per inch divided by 100, so a content width of 500 units gives 7200 twips.
        /// </summary>
        private const float TwipsPerUnit = 14.4f;   //Twentieths (twips) on one cent of an inch.
        /// <summary>
        /// Multiplied by the block depth: depth 2 gives w:left 600.
        /// </summary>
        private const int IndentStep = 300;         //Twentieths per nesting depth.
        private const int HangingStep = 260;        //Putting the marker back at the old left edge.
        #endregion

        #region Fields
        /// <summary>
        /// Receives each bitmap placed in the document and returns its zero-based index, which
        /// TryWriteImage turns into docPr ids, file-style names and the rId relationship number.
        /// </summary>
        private readonly Func<Image, int> addImage;
        #endregion

        #region Methods
        /// <summary>
        /// Renders the Markdown of the component in the given style.
        /// </summary>
        internal static string Render(StiMarkdown markdown, Func<Image, int> addImage)
        {
            // The lambda captures addImage so each renderer built from a style and content width
            // writes its images through the same callback.
            return Render(markdown, (style, width) => new StiMarkdownWordRenderer(style, width, addImage));
        }

        /// <summary>
        /// Leaves the paragraph open, so every call must be matched by EndParagraph; the child
        /// elements are written in the order pBdr, shd, spacing, ind, which is the sequence the
        /// WordprocessingML schema requires.
        /// </summary>
        protected override void BeginParagraph(StiMarkdownBlock block)
        {
            Builder.Append("<w:p><w:pPr>");

            //Left bars and bottom rules become paragraph borders.
            if (block.BarColor.HasValue || block.RuleColor.HasValue)
            {
                Builder.Append("<w:pBdr>");
                if (block.BarColor.HasValue)
                    Builder.Append("<w:left w:val=\"single\" w:sz=\"").Append(block.Callout ? 18 : 12).Append("\" w:space=\"8\" w:color=\"").Append(Hex(block.BarColor.Value)).Append("\"/>");
                if (block.RuleColor.HasValue)
                    Builder.Append("<w:bottom w:val=\"single\" w:sz=\"6\" w:space=\"1\" w:color=\"").Append(Hex(block.RuleColor.Value)).Append("\"/>");
                Builder.Append("</w:pBdr>");
            }

            if (block.Shading.HasValue)
                Builder.Append("<w:shd w:val=\"clear\" w:color=\"auto\" w:fill=\"").Append(Hex(block.Shading.Value)).Append("\"/>");

            // Spacing is written only for positive values; 6 pt becomes w:after 120.
            if (block.SpaceBefore > 0f || block.SpaceAfter > 0f)
            {
                Builder.Append("<w:spacing");
                if (block.SpaceBefore > 0f) Builder.Append(" w:before=\"").Append(Twentieths(block.SpaceBefore)).Append('"');
                if (block.SpaceAfter > 0f) Builder.Append(" w:after=\"").Append(Twentieths(block.SpaceAfter)).Append('"');
                Builder.Append("/>");
            }

            // A hanging block with Indent 0 still gets w:left 0 plus w:hanging 260, which pulls
            // the first line left of the text.
            if (block.Indent > 0 || block.Hanging)
            {
                Builder.Append("<w:ind w:left=\"").Append(block.Indent * IndentStep).Append('"');
                if (block.Hanging)
                    Builder.Append(" w:hanging=\"").Append(HangingStep).Append('"');
                Builder.Append("/>");
            }

            Builder.Append("</w:pPr>");
        }

        protected override void EndParagraph()
        {
            Builder.Append("</w:p>");
        }

        protected override void WriteRun(string text, StiMarkdownRun run, float sizePt)
        {
            // Empty or null text writes no run at all, so an empty table cell ends up as a bare
            // w:p.
            if (string.IsNullOrEmpty(text)) return;

            Builder.Append("<w:r>");
            WriteRunProperties(run, sizePt);
            // xml:space preserve keeps leading and trailing spaces that Word would otherwise drop.
            Builder.Append("<w:t xml:space=\"preserve\">").Append(EscapeXml(text)).Append("</w:t></w:r>");
        }

        protected override void WriteRule(int depth)
        {
            // A rule is an empty paragraph carrying only a bottom border in the style's rule
            // color, indented to the list depth and followed by 6 pt.
            BeginParagraph(new StiMarkdownBlock { Indent = depth, RuleColor = Style.RuleColor, SpaceAfter = 6f });
            EndParagraph();
        }

        protected override void WriteListMarker(StiMarkdownMarker marker, int number)
        {
            //Task check boxes are drawn as the Wingdings square glyphs.
            if (marker == StiMarkdownMarker.TaskDone || marker == StiMarkdownMarker.TaskTodo)
            {
                Builder.Append("<w:r>");
                // The glyph run uses default run properties at the base font size; every other
                // marker kind is left to the base implementation.
                WriteRunProperties(new StiMarkdownRun(), Style.BaseFontSize);
                Builder.Append("<w:sym w:font=\"Wingdings\" w:char=\"").Append(marker == StiMarkdownMarker.TaskDone ? "F0FE" : "F0A8").Append("\"/></w:r>");
                return;
            }

            base.WriteListMarker(marker, number);
        }

        protected override void WriteTab()
        {
            Builder.Append("<w:r><w:tab/></w:r>");
        }

        protected override void WriteLineBreak()
        {
            Builder.Append("<w:r><w:br/></w:r>");
        }

        protected override void BeginHyperlink(string url, string title)
        {
            // Links rejected by IsExportableLink get no field, so their text is written as plain
            // runs; EndHyperlink applies the same test so the fldSimple tags stay balanced.
            if (!StiMarkdownExportRender.IsExportableLink(url)) return;

            // The URL and title sit inside the w:instr attribute, so their quotes are written as
            // &quot; and their text is XML-escaped.
            Builder.Append("<w:fldSimple w:instr=\"HYPERLINK &quot;").Append(EscapeXml(url)).Append("&quot;");
            if (!string.IsNullOrEmpty(title))
                Builder.Append(" \\o &quot;").Append(EscapeXml(title)).Append("&quot;");
            Builder.Append("\">");
        }

        protected override void EndHyperlink(string url)
        {
            if (StiMarkdownExportRender.IsExportableLink(url))
                Builder.Append("</w:fldSimple>");
        }

        protected override void WriteTable(Table table, int depth)
        {
            int header;
            int columns;
            // GetTableRows reports the column count and how many leading rows are header rows;
            // each row is then read at every index below columns.
            var rows = GetTableRows(table, out columns, out header);
            if (columns == 0) return;

            // The table width is never less than 60 units, which is 864 twips; integer division
            // can drop a remainder, so 7200 twips over 7 columns gives 1028 each.
            int totalWidth = (int)(Math.Max(60f, ContentWidth) * TwipsPerUnit);
            int columnWidth = totalWidth / columns;
            // The style's rule color is reused for all six table borders.
            string fill = Hex(Style.RuleColor);

            Builder.Append("<w:tbl><w:tblPr><w:tblW w:w=\"").Append(totalWidth).Append("\" w:type=\"dxa\"/>");
            Builder.Append("<w:tblBorders>");
            foreach (string side in new[] { "top", "left", "bottom", "right", "insideH", "insideV" })
                Builder.Append("<w:").Append(side).Append(" w:val=\"single\" w:sz=\"4\" w:space=\"0\" w:color=\"").Append(fill).Append("\"/>");
            Builder.Append("</w:tblBorders></w:tblPr><w:tblGrid>");
            for (int column = 0; column < columns; column++)
                Builder.Append("<w:gridCol w:w=\"").Append(columnWidth).Append("\"/>");
            Builder.Append("</w:tblGrid>");

            for (int row = 0; row < rows.Count; row++)
            {
                // Only rows below the header count are bold; each cell holds one paragraph with
                // one run at the base font size.
                var run = new StiMarkdownRun { Bold = row < header };
                Builder.Append("<w:tr>");
                for (int column = 0; column < columns; column++)
                {
                    Builder.Append("<w:tc><w:tcPr><w:tcW w:w=\"").Append(columnWidth).Append("\" w:type=\"dxa\"/></w:tcPr>");
                    Builder.Append("<w:p>");
                    WriteRun(rows[row][column], run, Style.BaseFontSize);
                    Builder.Append("</w:p></w:tc>");
                }
                Builder.Append("</w:tr>");
            }
            Builder.Append("</w:tbl>");

            //A table has to be followed by a paragraph.
            BeginParagraph(new StiMarkdownBlock { SpaceAfter = 3f });
            EndParagraph();
        }

        /// <summary>
        /// Returns false without writing anything when the URL is empty, the cached size is not
        /// positive, or no bitmap is produced.
        /// </summary>
        protected override bool TryWriteImage(LinkInline image)
        {
            string url = image.Url;
            if (string.IsNullOrEmpty(url)) return false;

            //Images are shown at their natural size, capped by the width of the text.
            Size size = StiImageCache.GetSize(url);
            if (size.Width <= 0 || size.Height <= 0) return false;

            float width = size.Width;
            float height = size.Height;
            // Wider images are scaled down with their aspect ratio kept: 800 by 400 with a content
            // width of 600 becomes 600 by 300; a zero content width leaves the natural size.
            if (width > ContentWidth && ContentWidth > 0f)
            {
                height *= ContentWidth / width;
                width = ContentWidth;
            }

            // Each requested dimension is at least 1 pixel, so very thin images truncated to 0
            // still give a bitmap.
            Image bitmap = StiImageCache.GetImage(url, Math.Max(1, (int)width), Math.Max(1, (int)height));
            if (bitmap == null) return false;

            // The image is registered before the markup is written because the returned index is
            // needed for the ids below; index 0 yields docPr id 2, name Picture 1, Image00001.png
            // and relationship rId5.
            int imageIndex = addImage(bitmap);
            // Units go to twips first and then to EMU, so 600 units become 8640 twips and 5486400
            // EMU.
            int cx = ToEmu(width * TwipsPerUnit);
            int cy = ToEmu(height * TwipsPerUnit);

            BeginParagraph(new StiMarkdownBlock { SpaceAfter = 6f });
            Builder.Append("<w:r><w:rPr><w:noProof/></w:rPr>");
            Builder.Append("<w:drawing><wp:inline distT=\"0\" distB=\"0\" distL=\"0\" distR=\"0\">");
            Builder.Append("<wp:extent cx=\"").Append(cx).Append("\" cy=\"").Append(cy).Append("\"/>");
            Builder.Append("<wp:effectExtent l=\"0\" t=\"0\" r=\"0\" b=\"0\"/>");
            Builder.Append("<wp:docPr id=\"").Append(imageIndex + 2).Append("\" name=\"Picture ").Append(imageIndex + 1).Append("\" descr=\"Image").Append((imageIndex + 1).ToString("D5", CultureInfo.InvariantCulture)).Append(".png\"/>");
            // Only the a and pic prefixes are declared here; the w, wp and r prefixes must be
            // declared by the document that contains this markup.
            Builder.Append("<wp:cNvGraphicFramePr><a:graphicFrameLocks xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" noChangeAspect=\"1\"/></wp:cNvGraphicFramePr>");
            Builder.Append("<a:graphic xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\">");
            Builder.Append("<a:graphicData uri=\"http://schemas.openxmlformats.org/drawingml/2006/picture\">");
            Builder.Append("<pic:pic xmlns:pic=\"http://schemas.openxmlformats.org/drawingml/2006/picture\">");
            Builder.Append("<pic:nvPicPr><pic:cNvPr id=\"0\" name=\"Image").Append((imageIndex + 1).ToString("D5", CultureInfo.InvariantCulture)).Append(".png\"/><pic:cNvPicPr/></pic:nvPicPr>");
            Builder.Append("<pic:blipFill><a:blip r:embed=\"rId").Append(5 + imageIndex).Append("\" cstate=\"print\"/><a:stretch><a:fillRect/></a:stretch></pic:blipFill>");
            Builder.Append("<pic:spPr><a:xfrm><a:off x=\"0\" y=\"0\"/><a:ext cx=\"").Append(cx).Append("\" cy=\"").Append(cy).Append("\"/></a:xfrm>");
            Builder.Append("<a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom></pic:spPr></pic:pic></a:graphicData></a:graphic>");
            Builder.Append("</wp:inline></w:drawing></w:r>");
            EndParagraph();

            return true;
        }

        /// <summary>
        /// Elements follow the schema order rFonts, b, i, strike, color, sz, u, shd, vertAlign;
        /// code runs switch to the style's code font for both ascii and hAnsi text.
        /// </summary>
        private void WriteRunProperties(StiMarkdownRun run, float sizePt)
        {
            string font = run.Code ? Style.CodeFontFamily : Style.FontFamily;

            Builder.Append("<w:rPr><w:rFonts w:ascii=\"").Append(EscapeXml(font)).Append("\" w:hAnsi=\"").Append(EscapeXml(font)).Append("\"/>");

            if (run.Bold) Builder.Append("<w:b/>");
            if (run.Italic) Builder.Append("<w:i/>");
            if (run.Strike) Builder.Append("<w:strike/>");

            // A run without its own color falls back to the style's text color, and a color
            // element is always written.
            var color = run.Color ?? Style.TextColor;
            Builder.Append("<w:color w:val=\"").Append(Hex(color)).Append("\"/>");
            Builder.Append("<w:sz w:val=\"").Append(ToHalfPoints(sizePt)).Append("\"/>");

            if (run.Underline) Builder.Append("<w:u w:val=\"single\"/>");
            if (run.Background.HasValue)
                Builder.Append("<w:shd w:val=\"clear\" w:color=\"auto\" w:fill=\"").Append(Hex(run.Background.Value)).Append("\"/>");
            // Superscript wins when both superscript and subscript are set.
            if (run.Superscript) Builder.Append("<w:vertAlign w:val=\"superscript\"/>");
            else if (run.Subscript) Builder.Append("<w:vertAlign w:val=\"subscript\"/>");

            Builder.Append("</w:rPr>");
        }

        /// <summary>
        /// Font sizes are stored in half-points.
        /// </summary>
        private static int ToHalfPoints(float sizePt)
        {
            // The size is scaled by 0.96 before doubling: 10 pt gives 19.2, rounded to 19
            // half-points, and results never drop below 2.
            return Math.Max(2, (int)Math.Round(sizePt * 0.96f * 2f));
        }

        private static int Twentieths(float sizePt)
        {
            // Points times 20 gives twips, so 6 pt becomes 120.
            return (int)Math.Round(sizePt * 20f);
        }

        /// <summary>
        /// Twentieths (TWIPS) to DrawingML English Metric Units, 914400 per inch.
        /// </summary>
        private static int ToEmu(float twips)
        {
            // Dividing by 14.4 and then 100 gives inches, which are then multiplied by 914400;
            // 8640 twips is 6 inches, or 5486400 EMU.
            return (int)Math.Round(twips / TwipsPerUnit / 100f * 914400f);
        }
        #endregion

        #region Ctor
        /// <summary>
        /// Private, so instances are created only through the factory passed in Render.
        /// </summary>
        private StiMarkdownWordRenderer(StiMarkdownStyle style, float contentWidth, Func<Image, int> addImage)
            : base(style, contentWidth)
        {
            this.addImage = addImage;
        }
        #endregion
    }
}
