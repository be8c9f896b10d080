/*
 * Builds the PDF form XObject for a box in its checked state. First the background and border are
 * painted under a saved graphics state. Then, in a second saved state, the area inside the border
 * is clipped and a glyph from the document's check-box font is drawn in the foreground color. The
 * constructor stores the check box, and Save reads it to produce a content stream. Save then wraps
 * the stream in an object dictionary whose /Length, BBox and /ZaDb font reference come from that
 * stream and the box. The thread culture is en-US while numbers are formatted.
 */
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;

namespace Stimulsoft.Form.Pdf.Export.CheckBox
{
    /// <summary>
    /// Represents a PDF XObject with CheckBox item in second stage when checkbox exist.
    /// </summary>
    internal class StiPdfCheckBoxXObjectThird : StiPdfObject
    {
        /// <summary>
        /// Set by the constructor. Save reads its Background, BorderColor, Foreground, Size and
        /// Page.Document.CheckBoxFontName, so all of these must be available when Save is called.
        /// </summary>
        internal StiPdfCheckBox CheckBox { get; set; }

        /// <summary>
        /// Saves the current object to byte list.
        /// </summary>
        internal List<byte> Save()
        {
            var cult = Thread.CurrentThread.CurrentCulture;
            // An en-US culture ensures values like 12.5 are written as "12.5" rather than with a
            // comma, which PDF readers would not parse as a number.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            var byteList = new List<byte>();
            var paintList = new List<byte>();

            StiPdfUtils.AddTextLine("q", byteList);

            // The background is painted only when its color is not Color.Transparent and its alpha
            // is non-zero. ARGB(0,10,10,10), for instance, passes the first test but is skipped by
            // the second.
            if (CheckBox.Background.ToArgb() != Color.Transparent.ToArgb())
            {
                if (CheckBox.Background.A != 0)
                {
                    StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.Background.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.Background.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.Background.B)} rg", byteList);
                    // Size 14.123456 is rounded to 14.1235, giving "0 0 14.1235 14.1235 re" over
                    // the full BBox.
                    StiPdfUtils.AddTextLine($"0 0 {Math.Round(CheckBox.Size, 4)} {Math.Round(CheckBox.Size, 4)} re", byteList);
                    StiPdfUtils.AddTextLine("f", byteList);
                }
            }

            if (CheckBox.BorderColor.ToArgb() != Color.Transparent.ToArgb())
            {
                if (CheckBox.BorderColor.A != 0)
                {
                    StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.BorderColor.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.BorderColor.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.BorderColor.B)} RG", byteList);
                    // A 0.5 offset and a width of Size-1 keep a default width-1 stroke inside the
                    // box. For Size 10 the stroke covers 0 to 1 and 9 to 10 on each axis.
                    StiPdfUtils.AddTextLine($"0.5 0.5 {Math.Round(CheckBox.Size - 1, 4)} {Math.Round(CheckBox.Size - 1, 4)} re", byteList);
                    StiPdfUtils.AddTextLine("s", byteList);
                }
            }

            // Ends the first saved state, so the border color and fill color do not leak into the
            // mark drawing.
            StiPdfUtils.AddTextLine("Q", byteList);

            StiPdfUtils.AddTextLine("q", byteList);
            // Clips drawing to the square from 1 to Size-1, the inside of the border, before
            // painting the glyph. For Size 10 that square is 1 to 9.
            StiPdfUtils.AddTextLine($"1 1 {Math.Round(CheckBox.Size - 2, 4)} {Math.Round(CheckBox.Size - 2, 4)} re", byteList);
            StiPdfUtils.AddTextLine("W", byteList);
            StiPdfUtils.AddTextLine("n", byteList);
            StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.Foreground.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.Foreground.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.Foreground.B)} rg", byteList);
            // Text block: the font named /ZaDb is set at size 7, the origin is moved to (2, 3),
            // and character 4 is shown in the foreground color set just before.
            StiPdfUtils.AddTextLine("BT", byteList);
            StiPdfUtils.AddTextLine("/ZaDb 7 Tf", byteList);
            StiPdfUtils.AddTextLine("2 3 Td", byteList);
            StiPdfUtils.AddTextLine("8 TL", byteList);
            StiPdfUtils.AddTextLine("0 0 Td", byteList);
            StiPdfUtils.AddTextLine("(4) Tj", byteList);
            StiPdfUtils.AddTextLine("ET", byteList);
            StiPdfUtils.AddTextLine("Q", byteList);
            StiPdfUtils.AddTextLine("", byteList);


            //Generating the XObject with CheckBox item in second stage when checkbox exist
            StiPdfUtils.AddStartObject(ID, paintList);
            StiPdfUtils.AddTextLine("<<", paintList);
            StiPdfUtils.AddTextLine("/Type /XObject", paintList);
            StiPdfUtils.AddTextLine($"/BBox [ 0.000000 0.000000 {Math.Round(CheckBox.Size, 4)} {Math.Round(CheckBox.Size, 4)} ]", paintList);
            StiPdfUtils.AddTextLine("/FormType 1", paintList);
            // The dictionary's /Length is computed from the already finished byteList; appending
            // to byteList after this line would make it wrong.
            StiPdfUtils.AddTextLine($"/Length {byteList.Count}", paintList);
            StiPdfUtils.AddTextLine("/Matrix [ 1.000000 0.000000 0.000000 1.000000 0.000000 0.000000 ]", paintList);
            StiPdfUtils.AddTextLine("/Resources <<", paintList);
            StiPdfUtils.AddTextLine("/Font <<", paintList);
            // Maps /ZaDb in the stream to the document's check-box font object, referenced by its
            // ID with generation 0.
            StiPdfUtils.AddTextLine($"/ZaDb {CheckBox.Page.Document.CheckBoxFontName.ID} 0 R", paintList);
            StiPdfUtils.AddTextLine(">>", paintList);
            StiPdfUtils.AddTextLine("/ProcSet [ /PDF /Text ]", paintList);
            StiPdfUtils.AddTextLine(">>", paintList);
            StiPdfUtils.AddTextLine("/Subtype /Form", paintList);
            StiPdfUtils.AddTextLine(">>", paintList);
            StiPdfUtils.AddTextLine("stream", paintList);
            paintList.AddRange(byteList);
            StiPdfUtils.AddTextLine("", paintList);
            StiPdfUtils.AddTextLine("endstream", paintList);
            StiPdfUtils.AddEndObject(paintList);

            Thread.CurrentThread.CurrentCulture = cult;

            // Set the start byte of the XObject
            StartByte = paintList.Count;

            return paintList;
        }

        internal StiPdfCheckBoxXObjectThird(StiPdfCheckBox checkBox)
        {
            this.CheckBox = checkBox;
        }
    }
}
