/*
 * Builds the PDF form XObject for a check box that shows its mark. It draws the same square
 * background and border as the plain appearance, then a single glyph in the foreground colour
 * using the font registered under /ZaDb. The check box is passed to the constructor and kept in
 * CheckBox. Save reads it and writes the drawing operators into their own byte list to measure
 * /Length, then wraps them in the object dictionary and stream. The thread culture is forced to
 * en-US while numbers are formatted and restored afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base;
using System.Globalization;
using System.Threading;
using Stimulsoft.Form.Properties;
using Stimulsoft.Form.States;

namespace Stimulsoft.Form.Pdf.Export
{
    internal class StiPdfCheckBoxXObjectThird : StiPdfObject
    {
        #region Fields
        /// <summary>
        /// Supplies the size and colours, and through Page.Document the font object named in the
        /// resources; it must be set before Save runs.
        /// </summary>
        internal StiPdfCheckBox CheckBox { get; set; }
        #endregion

        #region Methods.XRef
        internal List<byte> Save()
        {
            var oldCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            var XObjectData = new List<byte>();
            var data = new List<byte>();

            StiPdfUtils.AddTextLine("q", XObjectData);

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
                    StiPdfUtils.AddTextLine($"0.5 0.5 {Math.Round(CheckBox.Size - 1, 4)} {Math.Round(CheckBox.Size - 1, 4)} re", XObjectData);
                    StiPdfUtils.AddTextLine("s", XObjectData);
                }
            }

            // Closing the first saved state here keeps the background and border settings apart
            // from the clipping set up for the mark.
            StiPdfUtils.AddTextLine("Q", XObjectData);

            StiPdfUtils.AddTextLine("q", XObjectData);
            // Clips the mark to the interior, one unit in from each edge and inside the border;
            // for Size 13 that is 1 to 12 on both axes.
            StiPdfUtils.AddTextLine($"1 1 {Math.Round(CheckBox.Size - 2, 4)} {Math.Round(CheckBox.Size - 2, 4)} re", XObjectData);
            StiPdfUtils.AddTextLine("W", XObjectData);
            StiPdfUtils.AddTextLine("n", XObjectData);
            StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.Foreground.R)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.Foreground.G)} {StiPdfUtils.ConvertTransparancyAndColorToBinary(CheckBox.Foreground.B)} rg", XObjectData);
            StiPdfUtils.AddTextLine("BT", XObjectData);
            // Selects the /ZaDb font resource at size 7, and the 2 3 Td below places the glyph 2
            // units right and 3 up from the origin; these values do not scale with Size.
            StiPdfUtils.AddTextLine("/ZaDb 7 Tf", XObjectData);
            StiPdfUtils.AddTextLine("2 3 Td", XObjectData);
            StiPdfUtils.AddTextLine("8 TL", XObjectData);
            StiPdfUtils.AddTextLine("0 0 Td", XObjectData);
            StiPdfUtils.AddTextLine("(4) Tj", XObjectData);
            StiPdfUtils.AddTextLine("ET", XObjectData);
            StiPdfUtils.AddTextLine("Q", XObjectData);
            StiPdfUtils.AddTextLine("", XObjectData);

            StiPdfUtils.AddStartObject(ID, data);
            StiPdfUtils.AddTextLine("<<", data);
            StiPdfUtils.AddTextLine("/Type /XObject", data);
            StiPdfUtils.AddTextLine($"/BBox [ 0.000000 0.000000 {Math.Round(CheckBox.Size, 4)} {Math.Round(CheckBox.Size, 4)} ]", data);
            StiPdfUtils.AddTextLine("/FormType 1", data);
            StiPdfUtils.AddTextLine($"/Length {XObjectData.Count}", data);
            StiPdfUtils.AddTextLine("/Matrix [ 1.000000 0.000000 0.000000 1.000000 0.000000 0.000000 ]", data);
            StiPdfUtils.AddTextLine("/Resources <<", data);
            StiPdfUtils.AddTextLine("/Font <<", data);
            // Refers to the document's check box font object by its ID, so that object must have
            // its ID assigned before this runs.
            StiPdfUtils.AddTextLine($"/ZaDb {CheckBox.Page.Document.CheckBoxFontName.ID} 0 R", data);
            StiPdfUtils.AddTextLine(">>", data);
            // /Text is listed because this stream uses text operators, which the plain appearance
            // does not.
            StiPdfUtils.AddTextLine("/ProcSet [ /PDF /Text ]", data);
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

        /// <summary>
        /// Stores the check box whose marked appearance Save will render.
        /// </summary>
        internal StiPdfCheckBoxXObjectThird(StiPdfCheckBox checkBox)
        {
            CheckBox = checkBox;
        }
    }
}
