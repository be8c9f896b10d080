/*
 * Writes a simple TrueType font dictionary with a WinAnsi-based encoding, an alternative to the
 * composite Type0/CID chain. It reads the descriptor and encoding object IDs through the owning
 * StiPdfText. It also writes one width per character code, from 32 up to the font's mapped symbol
 * count.
 */
#region Usings

using Stimulsoft.Form.Pdf.Export.Fonts;
using Stimulsoft.Form.Pdf.Export.Fonts.Structures;
using Stimulsoft.Form.Pdf.Export.Utils;
using System;
using System.Collections.Generic;
using System.Text;
#endregion

namespace Stimulsoft.Form.Pdf.Export.Text
{

    /// <summary>
    /// Represents the second PDF base font object.
    /// </summary>
    /// <seealso cref="Stimulsoft.Form.Pdf.Export.Object.StiPdfObject" />
    internal class StiPdfBaseFontSecond : Object.StiPdfObject
    {
        #region Properties
        internal StiPdfText Text { get; set; }
        #endregion

        #region Methods

        internal List<byte> Save(StiPdfFonts PdfFont, StringBuilder tempSb, StiPdfontInfo tempInfo, int index)
        {
            var name = tempInfo.Name;

            List<byte> data = new List<byte>();
            StiPdfUtils.AddStartObject(ID, data);
            StiPdfUtils.AddTextLine("<<", data);
            StiPdfUtils.AddTextLine("/Type /Font", data);
            StiPdfUtils.AddTextLine("/Subtype /TrueType", data);

            // The tempSb argument is replaced here, so the builder the caller passed is not used.
            // Example: name "Arial" with Bold and Italic set becomes "Arial,BoldItalic".
            tempSb = new StringBuilder(StiPdfUtils.CorrectNameEnconding(name));

            if (tempInfo.Bold || tempInfo.Italic)
            {
                tempSb.Append(",");
                if (tempInfo.Bold) tempSb.Append("Bold");
                if (tempInfo.Italic) tempSb.Append("Italic");
            }

            StiPdfUtils.AddTextLine($"/BaseFont /{tempSb}", data);
            StiPdfUtils.AddTextLine($"/FontDescriptor {Text.FontDescriptor.ID} 0 R", data);
            StiPdfUtils.AddTextLine($"/Encoding {Text.FontEncoding.ID} 0 R", data);
            var sb = new StringBuilder(" ");
            // Widths starts at character 32, so code i uses Widths[i - 32]. With
            // MappedSymbolsCount 100 this writes 68 widths and LastChar 99, keeping /Widths as
            // long as FirstChar and LastChar require.
            for (var i = 32; i < PdfFont.MappedSymbolsCount; i++)
                sb.Append(PdfFont.Widths[i - 32] + " ");
            StiPdfUtils.AddTextLine("/FirstChar 32", data);
            StiPdfUtils.AddTextLine($"/LastChar {PdfFont.MappedSymbolsCount - 1}", data);
            StiPdfUtils.AddTextLine($"/Widths [{sb}]", data);
            // Uses the same /F{index} resource naming as StiPdfFontType.
            StiPdfUtils.AddTextLine($"/Name /F{index}", data);
            StiPdfUtils.AddTextLine(">>", data);
            StiPdfUtils.AddEndObject(data);

            StartByte = data.Count;
            return data;
        }
        #endregion

        #region Methods.constructor
        internal StiPdfBaseFontSecond(StiPdfText text)
        {
            Text = text;
        }
        #endregion
    }
}
