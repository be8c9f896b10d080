/*
 * Writes the encoding dictionary that the simple TrueType font references. WinAnsi is the base,
 * and a /Differences array renames codes from 64 upward to glyph names taken from CharPdfNames.
 */
#region Usings

using Stimulsoft.Form.Pdf.Export.Fonts;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;
using System.Text;
#endregion

namespace Stimulsoft.Form.Pdf.Export.Text
{
    /// <summary>
    /// Represents the PDF font encoding object. Contains the character encoding information for the font.
    /// </summary>
    /// <seealso cref="Stimulsoft.Form.Pdf.Export.Object.StiPdfObject" />
    internal class StiPdfFontEncoding : Object.StiPdfObject
    {
        #region Properties
        internal StiPdfText Text { get; set; }
        #endregion

        #region Methods
        internal List<byte> Save(StiPdfFonts PdfFont)
        {
            List<byte> data = new List<byte>();
            StiPdfUtils.AddStartObject(ID, data);
            StiPdfUtils.AddTextLine("<<", data);
            StiPdfUtils.AddTextLine("/Type /Encoding", data);
            StiPdfUtils.AddTextLine("/BaseEncoding /WinAnsiEncoding", data);
            // Codes below 64 keep their WinAnsi meaning, and with 64 or fewer mapped symbols no
            // /Differences array is written. Example: MappedSymbolsCount 66 gives "[64
            // /name64/name65]", where the leading 64 is the first code replaced.
            if (PdfFont.MappedSymbolsCount > 64)
            {
                const ushort tempVal = 64;
                var sb = new StringBuilder(tempVal + " ");
                for (var i = 64; i < PdfFont.MappedSymbolsCount; i++)
                    sb.Append("/" + PdfFont.CharPdfNames[i]);
                StiPdfUtils.AddTextLine($"/Differences [{sb}]", data);
            }

            StiPdfUtils.AddTextLine(">>", data);
            StiPdfUtils.AddEndObject(data);

            StartByte = data.Count;
            return data;
        }
        #endregion

        #region Methods.constructor
        internal StiPdfFontEncoding(StiPdfText text)
        {
            Text = text;
        }
        #endregion
    }
}
