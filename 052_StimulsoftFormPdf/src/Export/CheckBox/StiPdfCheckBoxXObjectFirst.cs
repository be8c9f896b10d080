/*
 * Builds the PDF form XObject for a checked box. The background and border are drawn inside a
 * save/restore pair, then a glyph from the document's check-box font is drawn in the foreground
 * color, clipped to the inside of the border. The constructor stores the check box. Save reads its
 * colors, Size and font object ID and writes the drawing operators into one list. It then wraps
 * that list in an object whose dictionary takes /Length from the list. The thread culture is set
 * to en-US while numbers are formatted and put back at the end.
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
    /// Represents a PDF XObject with true CheckBox item.
    /// </summary>
    internal class StiPdfCheckBoxXObjectFirst : StiPdfObject
    {
        /// <summary>
        /// The check box that supplies every value Save writes. It is set by the constructor, and
        /// it and its Page.Document.CheckBoxFontName must be non-null before Save runs.
        /// </summary>
        internal StiPdfCheckBox CheckBox { get; set; }

        /// <summary>
        /// Saves the current object to byte list.
        /// </summary>
        internal List<byte> Save()
        {
            // The culture is swapped so the interpolated doubles below print with a dot as the
            // decimal separator, as PDF number syntax requires. The saved culture is restored once
            // the object is built.
            var cult = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            var byteList = new List<byte>();
            var paintList = new List<byte>();

            StiPdfUtils.AddTextLine("q", byteList);

            // Both tests must pass for a background to be painted. The first rejects
            // Color.Transparent itself; the alpha test also rejects any other invisible color,
            // such as ARGB(0,0,0,0), whose value differs from Transparent's.
            if (CheckBox.Background.ToArgb() != Color.Transparent.ToArgb())
            {
                if (CheckBox.Background.A != 0)
                {
                    StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.Background.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.Background.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.Background.B)} rg", byteList);
                    // Sizes are rounded to four places, so a Size of 12.345678 gives "0 0 12.3457
                    // 12.3457 re", a rectangle filling the whole BBox.
                    StiPdfUtils.AddTextLine($"0 0 {Math.Round(CheckBox.Size, 4)} {Math.Round(CheckBox.Size, 4)} re", byteList);
                    StiPdfUtils.AddTextLine("f", byteList);
                }
            }

            if (CheckBox.BorderColor.ToArgb() != Color.Transparent.ToArgb())
            {
                if (CheckBox.BorderColor.A != 0)
                {
                    StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.BorderColor.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.BorderColor.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.BorderColor.B)} RG", byteList);
                    // The border path is inset by half a unit. With Size 10 it runs from 0.5 to
                    // 9.5, so a stroke of the default width 1 stays inside the 0..10 BBox.
                    StiPdfUtils.AddTextLine($"0.5 0.5 {Math.Round(CheckBox.Size - 1, 4)} {Math.Round(CheckBox.Size - 1, 4)} re", byteList);
                    StiPdfUtils.AddTextLine("s", byteList);
                }
            }

            // Restoring the state saved by q keeps the fill and stroke colors set above from
            // carrying into the mark section.
            StiPdfUtils.AddTextLine("Q", byteList);

            StiPdfUtils.AddTextLine("q", byteList);
            // Clips to the area inside the border (1 to Size-1) so the glyph cannot paint over it.
            // The following n ends the path without filling it.
            StiPdfUtils.AddTextLine($"1 1 {Math.Round(CheckBox.Size - 2, 4)} {Math.Round(CheckBox.Size - 2, 4)} re", byteList);
            StiPdfUtils.AddTextLine("W", byteList);
            StiPdfUtils.AddTextLine("n", byteList);
            StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.Foreground.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.Foreground.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.Foreground.B)} rg", byteList);
            // Draws character 4 of the font bound to /ZaDb at size 7, with the text origin moved
            // to (2, 3) from the lower-left corner.
            StiPdfUtils.AddTextLine("BT", byteList);
            StiPdfUtils.AddTextLine("/ZaDb 7 Tf", byteList);
            StiPdfUtils.AddTextLine("2 3 Td", byteList);
            StiPdfUtils.AddTextLine("8 TL", byteList);
            StiPdfUtils.AddTextLine("0 0 Td", byteList);
            StiPdfUtils.AddTextLine("(4) Tj", byteList);
            StiPdfUtils.AddTextLine("ET", byteList);
            StiPdfUtils.AddTextLine("Q", byteList);
            StiPdfUtils.AddTextLine("", byteList);


            //Generating the XObject with true CheckBox
            StiPdfUtils.AddStartObject(ID, paintList);
            StiPdfUtils.AddTextLine("<<", paintList);
            StiPdfUtils.AddTextLine("/Type /XObject", paintList);
            StiPdfUtils.AddTextLine($"/BBox [ 0.000000 0.000000 {Math.Round(CheckBox.Size, 4)} {Math.Round(CheckBox.Size, 4)} ]", paintList);
            StiPdfUtils.AddTextLine("/FormType 1", paintList);
            // /Length is taken from byteList here, so the content stream must be complete before
            // the dictionary is written.
            StiPdfUtils.AddTextLine($"/Length {byteList.Count}", paintList);
            StiPdfUtils.AddTextLine("/Matrix [ 1.000000 0.000000 0.000000 1.000000 0.000000 0.000000 ]", paintList);
            StiPdfUtils.AddTextLine("/Resources <<", paintList);
            StiPdfUtils.AddTextLine("/Font <<", paintList);
            // Binds the /ZaDb name used in the stream to the document's check-box font object by
            // its ID.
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

        internal StiPdfCheckBoxXObjectFirst(StiPdfCheckBox checkBox)
        {
            this.CheckBox = checkBox;
        }
    }
}
