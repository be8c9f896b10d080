/*
 * Builds the form XObject that serves as a text box's appearance. It writes a content stream with
 * an optional background and border, drawn inside a saved graphics state, followed by the text
 * inside a /Tx marked-content section. That stream is wrapped in an XObject dictionary whose
 * bounding box is the box size. Save fills the content bytes first, because the dictionary's
 * /Length needs their count, and then writes header, stream and end markers into a second buffer.
 */
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Pdf.Export.Fonts;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;
using Stimulsoft.Form.Properties;
using System.Drawing;
using System.Globalization;
using System.Threading;

namespace Stimulsoft.Form.Pdf.Export.TextBox
{
    internal class StiPdfTextBoxXObject : StiPdfObject
    {
        internal StiPdfPage Page { get; set; }
        internal StiPdfTextBox TextBox { get; set; }

        /// <summary>
        /// The font number for the resource dictionary comes from TextBox.Font, while the text
        /// itself is rendered with the font argument.
        /// </summary>
        internal List<byte> Save(Font font)
        {
            var cultureInfo = Thread.CurrentThread.CurrentCulture;
            // en-US keeps '.' as the decimal separator in every number written into the stream.
            // The saved culture is restored before returning.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            var fontNumber = Page.Document.PdfFontsInfo.GetFontNumber(TextBox.Font);

            var content = new List<byte>();
            var data = new List<byte>();

            // Editable boxes inset the text by 2 on the left and shrink the width by 4; e.g. SizeX
            // 100 gives x 2 and width 96. Labels use the full width starting at 0.
            var layoutRect = new StiRectangleD(2, (decimal)TextBox.TextY, Math.Round(TextBox.SizeX - 4, 4),
                Math.Round(TextBox.SizeY, 4));

            if (TextBox.IsLabel)
                layoutRect = new StiRectangleD(0, (decimal)TextBox.TextY, Math.Round(TextBox.SizeX, 4),
                    Math.Round(TextBox.SizeY, 4));

            // q and Q bracket the background and border drawing, so their colours and line widths
            // do not carry over into the text.
            StiPdfUtils.AddTextLine("q", content);

            // A fully transparent background writes no fill; otherwise the whole bounding box is
            // filled.
            if (TextBox.Background.A != 0)
            {
                StiPdfUtils.AddTextLine(
                    $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(TextBox.Background.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(TextBox.Background.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(TextBox.Background.B)} rg", content);
                StiPdfUtils.AddTextLine($"0 0 {Math.Round(TextBox.SizeX, 4)} {Math.Round(TextBox.SizeY, 4)} re", content);
                StiPdfUtils.AddTextLine("f", content);
            }

            if (TextBox.BorderColor.ToArgb() != Color.Transparent.ToArgb())
            {
                if (TextBox.BorderColor.A != 0)
                {
                    StiPdfUtils.AddTextLine(
                        $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(TextBox.BorderColor.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(TextBox.BorderColor.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(TextBox.BorderColor.B)} RG",
                        content);

                    // Each rectangle is inset by half its line width, so the stroke stays inside
                    // the bounding box; e.g. Normal on a 100×20 box writes "2 w" and "1 1 98 18
                    // re", which covers 0 to 100. Thin sets no width and uses the current line
                    // width.
                    if (TextBox.BorderWeight == StiLineWeight.Thin)
                        StiPdfUtils.AddTextLine(
                            $"0.5 0.5 {Math.Round(TextBox.SizeX - 1, 4)} {Math.Round(TextBox.SizeY - 1, 4)} re", content);
                    else if (TextBox.BorderWeight == StiLineWeight.Normal)
                    {
                        StiPdfUtils.AddTextLine("2 w", content);
                        StiPdfUtils.AddTextLine(
                            $"1 1 {Math.Round(TextBox.SizeX - 2, 4)} {Math.Round(TextBox.SizeY - 2, 4)} re", content);
                    }
                    else if (TextBox.BorderWeight == StiLineWeight.Thick)
                    {
                        StiPdfUtils.AddTextLine("3 w", content);
                        StiPdfUtils.AddTextLine(
                            $"1.5 1.5 {Math.Round(TextBox.SizeX - 3, 4)} {Math.Round(TextBox.SizeY - 3, 4)} re",
                            content);
                    }

                    StiPdfUtils.AddTextLine("s", content);
                }
            }

            StiPdfUtils.AddTextLine("Q", content);
            StiPdfUtils.AddTextLine("/Tx BMC ", content);


            // Any alignment value other than Center, Right or Left falls back to Left.
            var textHorAlignment = TextBox.TextAlignment switch
            {
                StiHorizontalAlignment.Center => StiTextHorAlignment.Center,
                StiHorizontalAlignment.Right => StiTextHorAlignment.Right,
                StiHorizontalAlignment.Left => StiTextHorAlignment.Left,
                _ => StiTextHorAlignment.Left
            };
            // Multi-line text passes true for the first flag and is aligned to the top, while
            // single-line text passes false and is centred vertically in layoutRect.
            if (TextBox.IsMultiLine)
            {
                StiPdfTextRender.RenderText(Page,
                    new StiPadding(0, 0, 0, 0), TextBox.Text, textHorAlignment,
                    TextBox.Foreground, font, layoutRect, true, false, true,
                    TextBox.Page.Document.PdfFontsInfo, content, StiVertAlignment.Top, true);
            }
            else
            {
                StiPdfTextRender.RenderText(Page,
                    new StiPadding(0, 0, 0, 0), TextBox.Text, textHorAlignment,
                    TextBox.Foreground, font, layoutRect, false, false, true,
                    TextBox.Page.Document.PdfFontsInfo, content, StiVertAlignment.Center, true);
            }

            StiPdfUtils.AddTextLine("EMC", content);

            StiPdfUtils.AddStartObject(ID, data);
            StiPdfUtils.AddTextLine("<<", data);
            StiPdfUtils.AddTextLine("/Type /XObject", data);
            StiPdfUtils.AddTextLine($"/BBox [ 0.000000 0.000000 {Math.Round(TextBox.SizeX, 4)} {Math.Round(TextBox.SizeY, 4)} ]", data);
            StiPdfUtils.AddTextLine("/FormType 1", data);
            // /Length is the exact byte count of the content stream, which is why content is
            // finished before this header is written.
            StiPdfUtils.AddTextLine($"/Length {content.Count}", data);
            StiPdfUtils.AddTextLine("/Matrix [ 1.000000 0.000000 0.000000 1.000000 0.000000 0.000000 ]", data);
            StiPdfUtils.AddTextLine("/Resources <<", data);
            StiPdfUtils.AddTextLine("/Font <<", data);

            // If the font number is outside FontTypesIds, the /Font dictionary is left empty.
            if (fontNumber < Page.Document.FontTypesIds.Count)
            {
                StiPdfUtils.AddTextLine($"/F{fontNumber} {Page.Document.FontTypesIds[fontNumber]} 0 R", data);
            }

            StiPdfUtils.AddTextLine(">>", data);
            StiPdfUtils.AddTextLine("/ProcSet [ /PDF /Text ]", data);
            StiPdfUtils.AddTextLine(">>", data);
            StiPdfUtils.AddTextLine("/Subtype /Form", data);
            StiPdfUtils.AddTextLine(">>", data);
            StiPdfUtils.AddTextLine("stream", data);
            data.AddRange(content);
            // A line end separates the stream bytes from the endstream keyword.
            StiPdfUtils.AddTextLine("", data);
            StiPdfUtils.AddTextLine("endstream", data);
            StiPdfUtils.AddEndObject(data);

            Thread.CurrentThread.CurrentCulture = cultureInfo;

            // StartByte is set to the length of the complete serialized object.
            StartByte = data.Count;

            return data;
        }

        internal StiPdfTextBoxXObject(StiPdfPage page, StiPdfTextBox textBox)
        {
            TextBox = textBox;
            Page = page;
        }
    }
}
