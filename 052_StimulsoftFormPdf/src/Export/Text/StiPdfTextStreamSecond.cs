/*
 * Writes one PDF stream object whose data is a bitmap with one bit per glyph number, taking glyphs
 * from the font's `GlyphList` and, when enabled, from its width table. `Save` gathers the glyph
 * numbers into a `BitArray`. It packs them eight to a byte, high bit first, and stores the bytes
 * either deflated or raw. It then closes the object.
 */
using Stimulsoft.Form.Pdf.Export.Fonts;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Form.Pdf.Export.Text
{
    internal class StiPdfTextStreamSecond : StiPdfObject
    {
        #region Properties
        internal StiPdfText Text { get; set; }
        #endregion

        internal List<byte> Save(StiPdfPage page, StiPdfFonts PdfFont)
        {
            var data = new List<byte>();
            StiPdfUtils.AddStartObject(this.ID, data);

            StiPdfUtils.AddTextLine("<<", data);

            // The array is sized past 65536 so that reading `j + 1` to `j + 7` for the last byte
            // stays in range: the highest glyph kept is 65534, which gives `j` = 65528 and a last
            // read at 65535.
            var glyphs = new BitArray(65536 + 32, false);
            int maxGlyphNum = 0;
            // Entries equal to 65535 mark no glyph and are skipped. Every other entry sets its bit
            // and raises `maxGlyphNum` if it is higher.
            for (var index = 0; index < PdfFont.GlyphList.Length; index++)
            {
                ushort num3 = PdfFont.GlyphList[index];
                if (num3 != 65535)
                {
                    glyphs[(int)num3] = true;
                    if (num3 > maxGlyphNum)
                    {
                        maxGlyphNum = num3;
                    }
                }
            }
            // A nonzero `GlyphWidths[65535]` acts as a switch. It also marks every glyph below
            // 65535 that has a positive width and a zero `GlyphBackList` entry.
            if (PdfFont.GlyphWidths != null && PdfFont.GlyphWidths[65535] != 0)
            {
                for (int i = 0; i < 65535; i++)
                {
                    if ((PdfFont.GlyphWidths[i] > 0) && (PdfFont.GlyphBackList[i] == 0))
                    {
                        glyphs[i] = true;
                        if (i > maxGlyphNum)
                        {
                            maxGlyphNum = i;
                        }
                    }
                }
            }

            // Eight glyph numbers fit in one byte, so `maxGlyphNum` 20 gives 20 / 8 + 1 = 3 bytes.
            // The array gets one more byte that stays zero, and `Length1` below counts it, giving
            // 4.
            int cidToGidLengthWithoutCompress = maxGlyphNum / 8 + 1;
            byte[] cidToGidBytesWithoutCompress = new byte[cidToGidLengthWithoutCompress + 1];
            for (int i = 0; i < cidToGidLengthWithoutCompress; i++)
            {
                // Glyph `j` lands in the high bit 0x80 and glyph `j + 7` in the low bit 0x01. For
                // example, glyph 9 sets 0x40 of byte 1.
                int j = i * 8;
                byte bits = 0;
                if (glyphs[j])
                    bits |= 0x80;
                if (glyphs[j + 1])
                    bits |= 0x40;
                if (glyphs[j + 2])
                    bits |= 0x20;
                if (glyphs[j + 3])
                    bits |= 0x10;
                if (glyphs[j + 4])
                    bits |= 0x08;
                if (glyphs[j + 5])
                    bits |= 0x04;
                if (glyphs[j + 6])
                    bits |= 0x02;
                if (glyphs[j + 7])
                    bits |= 0x01;
                cidToGidBytesWithoutCompress[i] = bits;
            }

            // In compressed documents the bytes are deflated and tagged `FlateDecode`, while
            // `Length1` keeps the uncompressed size. The `{0}` is left as a format slot for
            // `StoreMemoryStream2`.
            if (page.Document.IsCompressed)
            {
                var tmpList = cidToGidBytesWithoutCompress.ToList();
                var deflateStreamString = StiPdfUtils.MakePdfDeflateStream(tmpList);
                StiPdfUtils.StoreMemoryStream2(data, deflateStreamString.ToArray(), "/Length {0} /Filter [/FlateDecode] /Length1 " + cidToGidBytesWithoutCompress.Length);
            }
            else
            {
                StiPdfUtils.StoreMemoryStream2(data, cidToGidBytesWithoutCompress, "/Length {0} /Filter [] /Length1 " + cidToGidBytesWithoutCompress.Length);
            }

            // The empty line ends the stream data before the `endstream` keyword.
            StiPdfUtils.AddTextLine("", data);
            StiPdfUtils.AddTextLine("endstream", data);

            StiPdfUtils.AddEndObject(data);
            // `StartByte` is set to the total byte count of the finished object.
            this.StartByte = data.Count;

            return data;
        }

        internal StiPdfTextStreamSecond(StiPdfText text)
        {
            this.Text = text;
        }
    }
}
