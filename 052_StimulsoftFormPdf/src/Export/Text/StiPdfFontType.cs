/*
 * Writes the Type0 composite font dictionary with Identity-H encoding. It ties the text to its
 * CIDFontType2 descendant (BaseFont) and to its ToUnicode CMap (TextStreamFirst). Both IDs are
 * read through the owning StiPdfText, so those objects need their IDs before this one is saved.
 */
#region Usings

using Stimulsoft.Form.Pdf.Export.Utils;
using System;
using System.Collections.Generic;
using System.Text;
#endregion

namespace Stimulsoft.Form.Pdf.Export.Text
{
    /// <summary>
    /// Represents the PDF font type object, which defines the font's subtype and descendant fonts for Unicode text rendering.
    /// </summary>
    /// <seealso cref="Stimulsoft.Form.Pdf.Export.Object.StiPdfObject" />
    internal class StiPdfFontType : Object.StiPdfObject
    {
        #region Properties
        internal StiPdfText Text { get; set; }
        #endregion

        #region Methods
        internal List<byte> Save(int index, StringBuilder tempSb)
        {
            List<byte> data = new List<byte>();
            StiPdfUtils.AddStartObject(ID, data);
            StiPdfUtils.AddTextLine("<<", data);
            StiPdfUtils.AddTextLine("/Type /Font", data);
            StiPdfUtils.AddTextLine("/Subtype /Type0", data);
            StiPdfUtils.AddTextLine($"/BaseFont /{tempSb}", data);
            StiPdfUtils.AddTextLine($"/DescendantFonts [{Text.BaseFont.ID} 0 R]", data);
            // Identity-H uses each two-byte code in the content directly as a CID, matching the
            // 0000-FFFF codespace of the ToUnicode CMap.
            StiPdfUtils.AddTextLine("/Encoding /Identity-H", data);
            StiPdfUtils.AddTextLine($"/ToUnicode {Text.TextStreamFirst.ID} 0 R", data);
            StiPdfUtils.AddTextLine($"/Name /F{index}", data);
            StiPdfUtils.AddTextLine(">>", data);
            StiPdfUtils.AddEndObject(data);

            StartByte = data.Count;
            return data;
        }
        #endregion

        #region Methods.constructor
        internal StiPdfFontType(StiPdfText text)
        {
            Text = text;
        }
        #endregion
    }
}
