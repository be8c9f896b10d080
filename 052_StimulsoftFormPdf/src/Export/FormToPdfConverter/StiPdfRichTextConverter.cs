/*
 * Converts a form text element into a one-cell grid that holds a background rectangle and a PDF
 * text item. The text content comes from parsed rich text when Text is set, and otherwise from the
 * element's HTML string. An invisible element still returns the grid, with an unfilled text item.
 */
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Form.Items.Elements;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Text;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.Pdf.Export.FormToPdfConverter.TextParser.RichTextParser;

namespace Stimulsoft.Form.Pdf.Export.FormToPdfConverter
{
    internal class StiPdfRichTextConverter
    {
        internal static StiGridLayout ExportText(StiPdfPage pdfPage, StiTextElement text)
        {
			var textPdf = new StiPdfText(pdfPage);
			if (text.Visible)
            {
				var font = new Font(text.Font.FontFamily, text.Font.Size, text.Font.Style);

				var textFromRtfCollection = new List<TextFromRtf>();

				textPdf.Font = font;
				textPdf.TextHorizontalAlignment = text.TextHorizontalAlignment;

                if (!string.IsNullOrEmpty(text.Text))
                {
                    // The parser returns markup and also fills textFromRtfCollection with the runs
                    // it found; a null result becomes an empty string.
                    textPdf.HTMLText = TextParser.RichTextParser.RichTextParser.ParseRichTextFormat(text.Text, textFromRtfCollection) ?? "";
                }
                else
                {
                    // Every occurrence of "/div" in the HTML string gets a left text-align style
                    // appended.
                    textPdf.HTMLText = text.HtmlTextString.Replace("/div", "/div style=\"text-align: left; \"");
                }

				textPdf.TextMargin = text.Padding;
				textPdf.TextElementWidth = text.Geometry.Width;
				textPdf.TextElementHeight = text.Geometry.Height;

                // Fallback when parsing yielded no runs and no markup but Text is non-empty: the
                // raw Text is drawn as plain letters in black.
                if (textFromRtfCollection.Count == 0 && string.IsNullOrEmpty(textPdf.HTMLText) && !string.IsNullOrEmpty(text.Text))
                {
					textPdf.TextColor = Color.Black;
					textPdf.TextLetters = text.Text;
                }
            }

			var pdfRectangle = new StiPdfRectangleDraw(pdfPage);
            // The rectangle is filled only for PDF/A-1 documents, using the page background, or
            // white when that colour is fully transparent. Otherwise no fill colour is set.
            if (pdfPage.Document.PdfA1)
            {
                if (pdfPage.BackgroundColor.A == 0)
                {
                    pdfRectangle.FillColor = Color.White;
                }
                else
                {
                    pdfRectangle.FillColor = pdfPage.BackgroundColor;
                }
            }

            var grid = new StiGridLayout(1, 1);
            grid.Add(pdfRectangle, 0, 0, 1, 1);
            grid.Add(textPdf, 0, 0, 1, 1);

			return grid;
		}
    }
}
