/*
 * Writes the ToUnicode CMap stream that the Type0 font references, mapping each glyph ID used by
 * the text back to its Unicode value. The CMap text is built in a separate buffer so that it can
 * be deflated as a whole when the document is compressed. It is then wrapped in this stream
 * object.
 */
#region Usings

using Stimulsoft.Form.Pdf.Export.Fonts;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;

#endregion

namespace Stimulsoft.Form.Pdf.Export.Text
{
    #region StiPdfTextStreamFirst

    /// <summary>
    /// Represents the first stream object for text in PDF export, containing font and mapping information.
    /// </summary>
    /// <seealso cref="Stimulsoft.Form.Pdf.Export.Object.StiPdfObject" />
    internal class StiPdfTextStreamFirst : Object.StiPdfObject
    {
        #region Properties
        internal StiPdfText Text { get; set; }
        #endregion

        #region Methods
        internal List<byte> Save(StiPdfPage page, StiPdfFonts PdfFont)
        {
            List<byte> data = new List<byte>();
            // The CMap name and ordering come from this object's ID, so each font's CMap gets its
            // own name.
            var name = $"SR+F{ID}";
            List<byte> tempData = new List<byte>();

            // Characters below 32 get no mapping; with MappedSymbolsCount 32 or less, no bfchar
            // block is written.
            var symCount = PdfFont.MappedSymbolsCount - 32;
            var pos = 32;

            StiPdfUtils.AddStartObject(ID, data);
            StiPdfUtils.AddTextLine("<<", data);

            StiPdfUtils.AddTextLine("/CIDInit /ProcSet findresource begin", tempData);
            StiPdfUtils.AddTextLine("12 dict begin", tempData);
            StiPdfUtils.AddTextLine("begincmap", tempData);
            StiPdfUtils.AddTextLine("/CIDSystemInfo", tempData);
            StiPdfUtils.AddTextLine("<<", tempData);
            StiPdfUtils.AddTextLine("/Registry (Adobe)", tempData);
            StiPdfUtils.AddTextLine("/Ordering (" + name + ")", tempData);
            StiPdfUtils.AddTextLine("/Supplement 0", tempData);
            StiPdfUtils.AddTextLine(">> def", tempData);
            StiPdfUtils.AddTextLine("/CMapName /" + name + " def", tempData);
            StiPdfUtils.AddTextLine("/CMapType 2 def", tempData);
            StiPdfUtils.AddTextLine("1 begincodespacerange", tempData);
            // Declares two-byte codes over the full range, matching the Identity-H encoding of the
            // Type0 font.
            StiPdfUtils.AddTextLine("<0000> <FFFF>", tempData);
            StiPdfUtils.AddTextLine("endcodespacerange", tempData);
            while (symCount > 0)
            {
                var itemCount = symCount;
                // A bfchar block holds at most 100 entries, so the mappings are split. Example:
                // MappedSymbolsCount 282 gives 250 entries, written as blocks of 100, 100 and 50.
                if (itemCount > 100)
                    itemCount = 100;
                StiPdfUtils.AddTextLine($"{itemCount} beginbfchar", tempData);
                for (var index = 0; index < itemCount; index++)
                {
                    // Each entry pairs a glyph ID with its Unicode value as four hex digits; glyph
                    // 36 mapped to U+0041 is written "<0024> <0041>".
                    StiPdfUtils.AddTextLine(
                        $"<{PdfFont.GlyphList[pos]:X4}> <{PdfFont.UnicodeMapBack[pos]:X4}>",
                        tempData);
                    pos += 1;
                }

                StiPdfUtils.AddTextLine("endbfchar", tempData);

                symCount -= itemCount;
            }

            StiPdfUtils.AddTextLine("endcmap", tempData);
            StiPdfUtils.AddTextLine("CMapName currentdict /CMap defineresource pop", tempData);
            StiPdfUtils.AddTextLine("end", tempData);
            StiPdfUtils.AddTextLine("end", tempData);
            StiPdfUtils.AddTextLine("", tempData);
            // /Length1 records the uncompressed CMap size in both branches.
            if (page.Document.IsCompressed)
            {
                var ms = StiPdfUtils.MakePdfDeflateStream(tempData);
                StiPdfUtils.StoreMemoryStream2(data, ms.ToArray(),
                    "/Length {0} /Filter [/FlateDecode] /Length1 " + tempData.ToArray().Length);
            }
            else
            {
                StiPdfUtils.StoreMemoryStream2(data, tempData.ToArray(),
                    "/Length {0} /Filter [] /Length1 " + tempData.ToArray().Length);
            }

            StiPdfUtils.AddTextLine("", data);
            StiPdfUtils.AddTextLine("endstream", data);

            StiPdfUtils.AddEndObject(data);
            StartByte = data.Count;
            return data;
        }
        #endregion

        #region Methods.constructor
        internal StiPdfTextStreamFirst(StiPdfText text)
        {
            Text = text;
        }
        #endregion
    }
    #endregion
}
