/*
 * Builds a PDF stream object that holds a bitmap of the glyph indices a font uses. Save marks each
 * glyph in PdfFont.GlyphList and, when glyph widths are available, every glyph with a positive
 * width and a zero GlyphBackList entry. It then packs the marks into bytes, most significant bit
 * first, and stores them, deflated when the document is compressed.
 */
using Stimulsoft.Form.Export;
using Stimulsoft.Form.Export.Properties;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Form.Pdf.Export
{
    internal class StiPdfTextStreamSecond : StiPdfObject
    {
        #region Properties

        internal StiPdfText Text { get; set; }

        #endregion

        internal List<byte> Save(StiPdfPage page, StiPdfFonts PdfFont)
        {
            var data = new List<byte>();

            StiPdfUtils.AddStartObject(ID, data);
            StiPdfUtils.AddTextLine("<<", data);

            // One bit for each possible 16-bit glyph index, plus 32 spare bits.
            var ba = new BitArray(256 * 256 + 32);
            var iIndex = 0;
            for (var i = 0; i < PdfFont.GlyphList.Length; i++)
            {
                var val = PdfFont.GlyphList[i];
                // 0xFFFF marks an unused slot and is skipped; iIndex tracks the highest glyph set,
                // which sets the buffer length.
                if (val != 0xFFFF)
                {
                    ba[val] = true;
                    if (val > iIndex)
                    {
                        iIndex = val;
                    }
                }
            }

            // The width scan runs only when GlyphWidths exists and its 0xFFFF entry is non-zero.
            if (PdfFont.GlyphWidths != null && PdfFont.GlyphWidths[0xFFFF] != 0)
            {
                for (var i = 0; i < 0xFFFF; i++)
                {
                    if (PdfFont.GlyphWidths[i] > 0 && PdfFont.GlyphBackList[i] == 0)
                    {
                        ba[i] = true;
                        if (i > iIndex)
                        {
                            iIndex = i;
                        }
                    }
                }
            }

            // Just enough bytes to cover glyph iIndex: a highest glyph of 20 gives lenBuf 3,
            // covering bits 0 to 23, and buf gets one extra byte that stays zero.
            var lenBuf = iIndex / 8 + 1;
            var buf = new byte[lenBuf + 1];
            for (var l = 0; l < lenBuf; l++)
            {
                var shift = l * 8;
                byte val = 0;
                // Glyph 0 of each byte is worth 128 and glyph 7 is worth 1, so glyphs 1 and 3 set
                // give 64 + 16 = 80.
                if (ba[shift + 0]) val += 128;
                if (ba[shift + 1]) val += 64;
                if (ba[shift + 2]) val += 32;
                if (ba[shift + 3]) val += 16;
                if (ba[shift + 4]) val += 8;
                if (ba[shift + 5]) val += 4;
                if (ba[shift + 6]) val += 2;
                if (ba[shift + 7]) val += 1;
                buf[l] = val;
            }
            if (page.Document.IsCompressed)
            {
                var fbIn = buf.ToList();
                var mms = StiPdfUtils.MakePdfDeflateStream(fbIn);
                // /Length1 reports buf.Length, which counts the trailing zero byte.
                StiPdfUtils.StoreMemoryStream2(data, mms.ToArray(), "/Length {0} /Filter [/FlateDecode] /Length1 " + buf.Length.ToString());
            }
            else
            {
                StiPdfUtils.StoreMemoryStream2(data, buf, "/Length {0} /Filter [] /Length1 " + buf.Length.ToString());
            }
            StiPdfUtils.AddTextLine("", data);

            StiPdfUtils.AddTextLine("endstream", data);
            StiPdfUtils.AddEndObject(data);
            // StartByte is set to the total length of the returned object bytes.
            this.StartByte = data.Count;
            return data;
        }

        #region Constructor

        internal StiPdfTextStreamSecond(StiPdfText text) : base() => this.Text = text;

        #endregion

    }
}
