/*
 * Builds a PDF form field's appearance stream as a Form XObject: an optional background fill and
 * border are drawn, then the field text is rendered inside a marked-content block, and that
 * content is wrapped in an object dictionary with its bounding box, length and font resource. Save
 * needs ID to be set and the field font to be registered in the document's font info, because it
 * looks up the font number and then indexes FontTypesIds with it. The thread culture is switched
 * to en-US while building, so numbers are written with a period as the decimal separator.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;
using Stimulsoft.Form.Pdf.Export.Fonts;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;
using Stimulsoft.Form.Layout;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form;
using System;

namespace Stimulsoft.Form.Pdf.Export.DropDownBox
{
    internal class StiPdfDropDownBoxXObject : StiPdfObject
    {
        internal StiPdfPage Page { get; set; }
        internal StiPdfDropDownBox DropDownBox { get; set; }

        internal List<byte> Save(StiPdfPage page, Font font)
        {
            CultureInfo prevCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            var fontID = page.Document.PdfFontsInfo.GetFontNumber(DropDownBox.Font);

            var content = new List<byte>();
            var list = new List<byte>();

            // Text area inset by 2 on the left and 4 in total from the width, at full height; for
            // example SizeX 100 gives a box at x 2 that is 96 wide.
            var margins = new StiRectangleD(2, 0, Math.Round(DropDownBox.SizeX - 4, 4), Math.Round(DropDownBox.SizeY, 4));

            // The q/Q pair keeps the fill color and line width set for the decoration from
            // carrying into the text block below.
            StiPdfUtils.AddTextLine("q", content);

            // Colors equal to Color.Transparent or with alpha 0 are skipped; otherwise only R, G
            // and B are written, so partial alpha is drawn as opaque.
            if (DropDownBox.Background.ToArgb() != Color.Transparent.ToArgb())
            {
                if (DropDownBox.Background.A != 0)
                {
                    StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(DropDownBox.Background.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(DropDownBox.Background.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(DropDownBox.Background.B)} rg", content);
                    StiPdfUtils.AddTextLine($"0 0 {Math.Round(DropDownBox.SizeX, 4)} {Math.Round(DropDownBox.SizeY, 4)} re", content);
                    StiPdfUtils.AddTextLine("f", content);
                }
            }

            if (DropDownBox.BorderColor.ToArgb() != Color.Transparent.ToArgb())
            {
                if (DropDownBox.BorderColor.A != 0)
                {
                    StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(DropDownBox.BorderColor.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(DropDownBox.BorderColor.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(DropDownBox.BorderColor.B)} RG", content);

                    // The rectangle is inset by half the stroke width so the stroke stays inside
                    // the BBox; Thin uses the default width of 1, and Normal on 100x20 strokes a
                    // 98x18 rectangle at 1,1.
                    if (DropDownBox.BorderWeight == StiLineWeight.Thin)
                        StiPdfUtils.AddTextLine($"0.5 0.5 {Math.Round(DropDownBox.SizeX - 1, 4)} {Math.Round(DropDownBox.SizeY - 1, 4)} re", content);

                    else if (DropDownBox.BorderWeight == StiLineWeight.Normal)
                    {
                        StiPdfUtils.AddTextLine($"2 w", content);
                        StiPdfUtils.AddTextLine($"1 1 {Math.Round(DropDownBox.SizeX - 2, 4)} {Math.Round(DropDownBox.SizeY - 2, 4)} re", content);
                    }

                    else if (DropDownBox.BorderWeight == StiLineWeight.Thick)
                    {
                        StiPdfUtils.AddTextLine($"3 w", content);
                        StiPdfUtils.AddTextLine($"1.5 1.5 {Math.Round(DropDownBox.SizeX - 3, 4)} {Math.Round(DropDownBox.SizeY - 3, 4)} re", content);
                    }

                    StiPdfUtils.AddTextLine("s", content);
                }
            }

            StiPdfUtils.AddTextLine("Q", content);

            // Marks the variable-text region of the field appearance, closed by the EMC after the
            // text.
            StiPdfUtils.AddTextLine("/Tx BMC ", content);
            StiPdfUtils.AddTextLine("q", content);

            // The /F number must match the entry written under /Resources /Font in the dictionary
            // below.
            StiPdfUtils.AddTextLine($"/F{fontID} {DropDownBox.Font.Size} Tf", content);

            // Text is drawn left- and top-aligned within the margins with no padding; the font
            // info here comes from the field's own page document, not from the page parameter.
            StiPdfTextRender.RenderText(
                page,
                new StiPadding(0, 0, 0, 0),
                DropDownBox.Text,
                StiTextHorAlignment.Left,
                DropDownBox.Foreground,
                font,
                margins,
                false,
                false,
                true,
                DropDownBox.Page.Document.PdfFontsInfo,
                content,
                StiVertAlignment.Top,
                false,
                false);

            StiPdfUtils.AddTextLine("Q", content);

            StiPdfUtils.AddTextLine("EMC", content);

            StiPdfUtils.AddStartObject(ID, list);
            StiPdfUtils.AddTextLine("<<", list);
            StiPdfUtils.AddTextLine("/Type /XObject", list);
            StiPdfUtils.AddTextLine($"/BBox [ 0.000000 0.000000 {Math.Round(DropDownBox.SizeX, 4)} {Math.Round(DropDownBox.SizeY, 4)} ]", list);
            StiPdfUtils.AddTextLine("/FormType 1", list);
            // Length is the byte count of the content alone; the newline added after it before
            // endstream is not counted.
            StiPdfUtils.AddTextLine($"/Length {content.Count}", list);
            StiPdfUtils.AddTextLine("/Matrix [ 1.000000 0.000000 0.000000 1.000000 0.000000 0.000000 ]", list);
            StiPdfUtils.AddTextLine("/Resources <<", list);
            StiPdfUtils.AddTextLine("/Font <<", list);
            // Refers to the font object whose number is stored in FontTypesIds under the same font
            // number.
            StiPdfUtils.AddTextLine($"/F{fontID} {Page.Document.FontTypesIds[fontID]} 0 R", list);
            StiPdfUtils.AddTextLine(">>", list);
            StiPdfUtils.AddTextLine("/ProcSet [ /PDF /Text ]", list);
            StiPdfUtils.AddTextLine(">>", list);
            StiPdfUtils.AddTextLine("/Subtype /Form", list);
            StiPdfUtils.AddTextLine(">>", list);

            StiPdfUtils.AddTextLine("stream", list);
            list.AddRange(content);
            StiPdfUtils.AddTextLine("", list);
            StiPdfUtils.AddTextLine("endstream", list);

            StiPdfUtils.AddEndObject(list);

            Thread.CurrentThread.CurrentCulture = prevCulture;
            // StartByte receives the total byte size of the serialized object.
            StartByte = list.Count;
            return list;
        }

        /// <summary>
        /// The stored page is used only for the FontTypesIds lookup in Save.
        /// </summary>
        internal StiPdfDropDownBoxXObject(StiPdfPage page, StiPdfDropDownBox dropDownBox)
        {
            this.DropDownBox = dropDownBox;
            this.Page = page;
        }
    }
}
