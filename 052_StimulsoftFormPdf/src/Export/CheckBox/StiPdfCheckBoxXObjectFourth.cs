/*
 * Builds the PDF form XObject for an unchecked box. Only the background fill and the border stroke
 * are drawn, with no glyph, so the resources name no font and the ProcSet holds only /PDF. Save
 * takes the check box as an argument on each call. It writes the drawing operators into one list,
 * then wraps them in an object whose dictionary takes its BBox from Size and its /Length from that
 * list. The culture is en-US while numbers are formatted and is reset afterwards.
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
    /// Represents a PDF XObject with turned off checkbox with ballot boxes.
    /// </summary>
    internal class StiPdfCheckBoxXObjectFourth : StiPdfObject
    {
        /// <summary>
        /// Saves the current object to byte list.
        /// </summary>
        internal List<byte> Save(StiPdfCheckBox CheckBox)
        {
            var cult = Thread.CurrentThread.CurrentCulture;
            // en-US makes the rounded doubles print with a dot separator, which PDF number syntax
            // needs.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            var byteList = new List<byte>();
            var paintList = new List<byte>();

            StiPdfUtils.AddTextLine("q", byteList);

            // A color with alpha 0 other than Color.Transparent, such as ARGB(0,255,0,0), passes
            // this test but is stopped by the alpha check below, so no fill is written.
            if (CheckBox.Background.ToArgb() != Color.Transparent.ToArgb())
            {
                if (CheckBox.Background.A != 0)
                {
                    StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.Background.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.Background.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.Background.B)} rg", byteList);
                    // The fill covers the full square from the origin to Size; for example, Size
                    // 15.5 gives "0 0 15.5 15.5 re".
                    StiPdfUtils.AddTextLine($"0 0 {Math.Round(CheckBox.Size, 4)} {Math.Round(CheckBox.Size, 4)} re", byteList);
                    StiPdfUtils.AddTextLine("f", byteList);
                }
            }

            if (CheckBox.BorderColor.ToArgb() != Color.Transparent.ToArgb())
            {
                if (CheckBox.BorderColor.A != 0)
                {
                    StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.BorderColor.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.BorderColor.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.BorderColor.B)} RG", byteList);
                    // Half-unit inset: for Size 20 the border path spans 0.5 to 19.5, so a width-1
                    // stroke ends exactly at the 0..20 BBox edges.
                    StiPdfUtils.AddTextLine($"0.5 0.5 {Math.Round(CheckBox.Size - 1, 4)} {Math.Round(CheckBox.Size - 1, 4)} re", byteList);
                    StiPdfUtils.AddTextLine("s", byteList);
                }
            }
            StiPdfUtils.AddTextLine("s", byteList);

            // Q closes the q opened at the start, so the colors chosen here stay local to this
            // XObject's stream.
            StiPdfUtils.AddTextLine("Q", byteList);
            StiPdfUtils.AddTextLine("", byteList);

            //Generating the XObject with turned off checkbox
            StiPdfUtils.AddStartObject(ID, paintList);
            StiPdfUtils.AddTextLine("<<", paintList);
            StiPdfUtils.AddTextLine("/Type /XObject", paintList);
            StiPdfUtils.AddTextLine($"/BBox [ 0.000000 0.000000 {Math.Round(CheckBox.Size, 4)} {Math.Round(CheckBox.Size, 4)} ]", paintList);
            StiPdfUtils.AddTextLine("/FormType 1", paintList);
            // The length comes from byteList, which must be complete at this point; nothing is
            // added to it afterwards.
            StiPdfUtils.AddTextLine($"/Length {byteList.Count}", paintList);
            StiPdfUtils.AddTextLine("/Matrix [ 1.000000 0.000000 0.000000 1.000000 0.000000 0.000000 ]", paintList);
            StiPdfUtils.AddTextLine("/Resources <<", paintList);
            // No text is drawn, so the resources need no font entry and list only the /PDF
            // procedure set.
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
