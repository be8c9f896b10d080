/*
 * Builds one PDF object that holds a form XObject: a drawing of a square check box of side
 * CheckBox.Size, with an optional filled background and an optional stroked border. Save first
 * writes the drawing operators into their own byte list, so their byte count can be written as the
 * stream's /Length. It then wraps those bytes in the object dictionary and the stream markers. The
 * thread culture is switched to en-US while numbers are formatted, and the old culture is restored
 * before returning.
 */
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.States;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;

namespace Stimulsoft.Form.Pdf.Export
{
    internal class StiPdfCheckBoxXObjectSecond : StiPdfObject
    {
        #region Methods.XRef
        /// <summary>
        /// Returns the complete object bytes for the given check box and stores their total count
        /// in StartByte.
        /// </summary>
        internal List<byte> Save(StiPdfCheckBox CheckBox)
        {
            var oldCulture = Thread.CurrentThread.CurrentCulture;
            // Interpolated decimals follow the current culture, and a culture that uses a comma,
            // as in 12,5, would write numbers that are not valid PDF.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            var XObjectData = new List<byte>();
            var data = new List<byte>();

            StiPdfUtils.AddTextLine("q", XObjectData);

            // Both the full ARGB comparison and the alpha check must pass, so a colour with zero
            // alpha draws nothing.
            if (CheckBox.Background.ToArgb() != Color.Transparent.ToArgb())
            {
                if (CheckBox.Background.A != 0)
                {
                    StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.Background.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.Background.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.Background.B)} rg", XObjectData);
                    StiPdfUtils.AddTextLine($"0 0 {Math.Round(CheckBox.Size, 4)} {Math.Round(CheckBox.Size, 4)} re", XObjectData);
                    StiPdfUtils.AddTextLine("f", XObjectData);
                }
            }

            if (CheckBox.BorderColor.ToArgb() != Color.Transparent.ToArgb())
            {
                if (CheckBox.BorderColor.A != 0)
                {
                    StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.BorderColor.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.BorderColor.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.BorderColor.B)} RG", XObjectData);
                    // The rectangle is inset by half a unit and shrunk by one, so the default
                    // one-unit stroke stays inside the box; for Size 13 it spans 0.5 to 12.5.
                    StiPdfUtils.AddTextLine($"0.5 0.5 {Math.Round(CheckBox.Size - 1, 4)} {Math.Round(CheckBox.Size - 1, 4)} re", XObjectData);
                    StiPdfUtils.AddTextLine("s", XObjectData);
                }
            }

            StiPdfUtils.AddTextLine("s", XObjectData);
            StiPdfUtils.AddTextLine("Q", XObjectData);
            StiPdfUtils.AddTextLine("", XObjectData);

            StiPdfUtils.AddStartObject(ID, data);
            StiPdfUtils.AddTextLine("<<", data);
            StiPdfUtils.AddTextLine("/Type /XObject", data);
            StiPdfUtils.AddTextLine($"/BBox [ 0.000000 0.000000 {Math.Round(CheckBox.Size, 4)} {Math.Round(CheckBox.Size, 4)} ]", data);
            StiPdfUtils.AddTextLine("/FormType 1", data);
            // The length counts only the bytes of the drawing operators, including the blank line
            // added after Q.
            StiPdfUtils.AddTextLine($"/Length {XObjectData.Count}", data);
            StiPdfUtils.AddTextLine("/Matrix [ 1.000000 0.000000 0.000000 1.000000 0.000000 0.000000 ]", data);
            StiPdfUtils.AddTextLine("/Resources <<", data);
            StiPdfUtils.AddTextLine("/ProcSet [ /PDF ]", data);
            StiPdfUtils.AddTextLine(">>", data);
            StiPdfUtils.AddTextLine("/Subtype /Form", data);
            StiPdfUtils.AddTextLine(">>", data);
            StiPdfUtils.AddTextLine("stream", data);
            data.AddRange(XObjectData);
            StiPdfUtils.AddTextLine("", data);
            StiPdfUtils.AddTextLine("endstream", data);
            StiPdfUtils.AddEndObject(data);

            Thread.CurrentThread.CurrentCulture = oldCulture;

            StartByte = data.Count;
            return data;
        }
        #endregion

    }
}
