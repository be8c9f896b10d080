/*
 * Writes the PDF form XObject that shows the box with no mark. It draws the background and border
 * only when their colors are visible, and draws no text, so neither a font resource nor /Text
 * appears. The caller passes the check box to Save. Save formats its colors and Size into a
 * content stream, then places that stream after an object header and a dictionary carrying the
 * BBox, an identity Matrix and /Length. The thread runs under en-US culture during this and gets
 * its own culture back at the end.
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
    /// Represents a PDF XObject with CheckBox item in first stage when CheckBox not exist with ballot boxes.
    /// </summary>
    internal class StiPdfCheckBoxXObjectSecond : StiPdfObject
    {
        /// <summary>
        /// Saves the current object to byte list.
        /// </summary>
        internal List<byte> Save(StiPdfCheckBox CheckBox)
        {
            var cult = Thread.CurrentThread.CurrentCulture;
            // Numbers such as Math.Round(Size, 4) are formatted through the current culture, so it
            // is pinned to en-US here to get dot decimals.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            var byteList = new List<byte>();
            var paintList = new List<byte>();

            StiPdfUtils.AddTextLine("q", byteList);

            // Two checks guard the fill. Color.Transparent fails the first, and any other color
            // with alpha 0 fails the second, so only colors with some opacity are painted.
            if (CheckBox.Background.ToArgb() != Color.Transparent.ToArgb())
            {
                if (CheckBox.Background.A != 0)
                {
                    StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.Background.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.Background.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.Background.B)} rg", byteList);
                    // With Size 9.87654, rounding to four places gives "0 0 9.8765 9.8765 re", the
                    // whole BBox area.
                    StiPdfUtils.AddTextLine($"0 0 {Math.Round(CheckBox.Size, 4)} {Math.Round(CheckBox.Size, 4)} re", byteList);
                    StiPdfUtils.AddTextLine("f", byteList);
                }
            }

            if (CheckBox.BorderColor.ToArgb() != Color.Transparent.ToArgb())
            {
                if (CheckBox.BorderColor.A != 0)
                {
                    StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.BorderColor.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.BorderColor.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.BorderColor.B)} RG", byteList);
                    // The border rectangle starts at 0.5 and is Size-1 wide, so a width-1 stroke
                    // is centred half a unit inside each edge and does not spill past the BBox.
                    StiPdfUtils.AddTextLine($"0.5 0.5 {Math.Round(CheckBox.Size - 1, 4)} {Math.Round(CheckBox.Size - 1, 4)} re", byteList);
                    StiPdfUtils.AddTextLine("s", byteList);
                }
            }
            StiPdfUtils.AddTextLine("s", byteList);

            StiPdfUtils.AddTextLine("Q", byteList);
            StiPdfUtils.AddTextLine("", byteList);

            //Generating the XObject with CheckBox item in first stage when CheckBox not exist
            StiPdfUtils.AddStartObject(ID, paintList);
            StiPdfUtils.AddTextLine("<<", paintList);
            StiPdfUtils.AddTextLine("/Type /XObject", paintList);
            StiPdfUtils.AddTextLine($"/BBox [ 0.000000 0.000000 {Math.Round(CheckBox.Size, 4)} {Math.Round(CheckBox.Size, 4)} ]", paintList);
            StiPdfUtils.AddTextLine("/FormType 1", paintList);
            // /Length must match the stream bytes, so it is read from byteList only after every
            // operator has been appended.
            StiPdfUtils.AddTextLine($"/Length {byteList.Count}", paintList);
            StiPdfUtils.AddTextLine("/Matrix [ 1.000000 0.000000 0.000000 1.000000 0.000000 0.000000 ]", paintList);
            StiPdfUtils.AddTextLine("/Resources <<", paintList);
            // Only /PDF is listed because this stream contains graphics operators and no text.
            StiPdfUtils.AddTextLine("/ProcSet [ /PDF ]", paintList);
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
    }
}
