/*
 * Builds the form XObject used as the button's normal appearance. Its content stream fills the
 * background, clips to a one-unit inset and draws the centred caption. A dictionary wraps the
 * stream and gives its bounding box, length and font resource. The bounding box uses the same
 * SizeX and SizeY as the annotation's /Rect, so the drawing covers the widget exactly. Numbers are
 * formatted under en-US, and the previous culture is restored at the end.
 */
using Stimulsoft.Form.Pdf.Export.Fonts;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;
using Stimulsoft.Form.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;
using Stimulsoft.Form.Layout;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Form.Pdf.Export.Button
{
    internal class StiPdfButtonXObject : StiPdfObject
    {
        internal List<byte> Save(StiPdfPage page, StiPdfButton button)
        {
            CultureInfo oldCI = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            int numFont = page.Document.PdfFontsInfo.GetFontNumber(button.Font);
            
            // data collects the content stream first, so its byte count is known before the
            // dictionary with /Length is written into pageData.
            List<byte> data = new List<byte>();
            List<byte> pageData = new List<byte>();

            // Text area for RenderText, offset by LeftPadding and sized like the button.
            StiRectangleD rect = new StiRectangleD(button.LeftPadding, 0, Math.Round(button.SizeX, 4), Math.Round(button.SizeY, 4));

            // Write const code
            StiPdfUtils.AddTextLine("q", data);

            //Set background
            if (button.Background.ToArgb() != Color.Transparent.ToArgb())
            {
                if (button.Background.A != 0)
                {
                    // This grey fill is replaced by the rg fill colour on the next line, before
                    // the rectangle is filled.
                    StiPdfUtils.AddTextLine("0.75 g", data);
                    StiPdfUtils.AddTextLine(StiPdfUtils.ConvertTransparancyAndColorToBinary(button.Background.R) + " " +
                        StiPdfUtils.ConvertTransparancyAndColorToBinary(button.Background.G) + " " +
                        StiPdfUtils.ConvertTransparancyAndColorToBinary(button.Background.B) + " rg", data);

                    StiPdfUtils.AddTextLine($"0 0 {Math.Round(button.SizeX, 4)} {Math.Round(button.SizeY, 4)} re", data);
                    StiPdfUtils.AddTextLine("f", data);
                    // Q closes the state opened by the first q. The new q opens the state that
                    // holds the clip and is closed by the final Q.
                    StiPdfUtils.AddTextLine("Q", data);
                    StiPdfUtils.AddTextLine("q", data);
                    // Clips to the area inset by one unit on each side; for example, 80 by 20
                    // becomes a 78 by 18 region starting at (1,1). n ends the path without
                    // painting it.
                    StiPdfUtils.AddTextLine($"1 1 {Math.Round(button.SizeX - 2, 4)} {Math.Round(button.SizeY - 2, 4)} re W n", data);

                    StiPdfUtils.AddTextLine($"/F{numFont} {Math.Round(button.Font.Size, 4)} Tf", data);

                    StiPdfUtils.AddTextLine("0 g", data);
                    StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(button.TextColor.R)} " +
                        $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(button.TextColor.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(button.TextColor.B)} rg", data);
                    
                }
            }

            
            var padding = new StiPadding(0, 0, 0, 0);
            // Draws the caption centred horizontally, starting from the top of rect, into the same
            // data buffer.
            StiPdfTextRender.RenderText(page, padding, button.Text, StiTextHorAlignment.Center, button.TextColor, button.Font, rect, 
                false, false, true, page.Document.PdfFontsInfo, data, StiVertAlignment.Top, false, false);
            
            StiPdfUtils.AddTextLine("Q", data);

            StiPdfUtils.AddStartObject(this.ID, pageData);
            StiPdfUtils.AddTextLine("<<", pageData);
            StiPdfUtils.AddTextLine("/Type /XObject", pageData);
            StiPdfUtils.AddTextLine($"/BBox [ 0.000000 0.000000 {Math.Round(button.SizeX, 4)} {Math.Round(button.SizeY, 4)} ]", pageData);
            StiPdfUtils.AddTextLine("/FormType 1", pageData);
            StiPdfUtils.AddTextLine($"/Length {data.Count}", pageData);
            StiPdfUtils.AddTextLine("/Matrix [ 1.000000 0.000000 0.000000 1.000000 0.000000 0.000000 ]", pageData);
            StiPdfUtils.AddTextLine("/Resources <<", pageData);

            StiPdfUtils.AddTextLine("/Font <<", pageData);
            // The resource name /F{numFont} matches the one used by Tf, and FontTypesIds maps that
            // number to the font object's ID.
            StiPdfUtils.AddTextLine($"/F{numFont} {page.Document.FontTypesIds[numFont]} 0 R", pageData);
            StiPdfUtils.AddTextLine(">>", pageData);
            StiPdfUtils.AddTextLine("/ProcSet [ /PDF /Text ]", pageData);
            StiPdfUtils.AddTextLine(">>", pageData);
            StiPdfUtils.AddTextLine("/Subtype /Form", pageData);
            StiPdfUtils.AddTextLine(">>", pageData);
            StiPdfUtils.AddTextLine("stream", pageData);

            //Write page content
            pageData.AddRange(data);

            // This line break comes after the counted stream bytes, so it is not included in
            // /Length.
            StiPdfUtils.AddTextLine("", pageData);
            StiPdfUtils.AddTextLine("endstream", pageData);
            StiPdfUtils.AddEndObject(pageData);

            Thread.CurrentThread.CurrentCulture = oldCI;

            this.StartByte = pageData.Count;
            return pageData;
        }
    }
}
