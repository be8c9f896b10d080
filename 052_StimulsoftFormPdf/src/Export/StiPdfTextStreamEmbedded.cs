/*
 * Builds the PDF object that holds an embedded font file for a text's font. Save returns the
 * object's bytes: a stream with the reduced and possibly deflated font data, or an empty
 * dictionary. It records the byte count in StartByte.
 */
using Stimulsoft.Form.Export;
using Stimulsoft.Form.Export.Properties;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Form.Pdf.Export
{
    internal class StiPdfTextStreamEmbedded : StiPdfObject
    {
        #region Properties

        internal StiPdfText Text { get; set; }

        #endregion

        /// <summary>
        /// Only non-empty font data with ParentFontNumber -1 is embedded; any other input still
        /// emits an object under ID, holding an empty dictionary.
        /// </summary>
        internal List<byte> Save(StiPdfPage page, byte[] fontBuff, StiPdfontInfo tempInfo, StiPdfFonts PdfFont)
        {
            var isReducedOpenType = true;
            var isForceUnicode = false;

            var data = new List<byte>();
            if (fontBuff != null && fontBuff.Length > 0 && tempInfo.ParentFontNumber == -1)
            {
                if (isReducedOpenType)
                {
                    // isReducedOpenType is always true here, so the buffer is always shrunk in
                    // place using PdfFont's glyph lists, and the reduced length is what /Length1
                    // reports.
                    PdfFont.OpenTypeHelper.ReduceFontSize(ref fontBuff, tempInfo.Name, PdfFont.UseUnicode && !isForceUnicode, PdfFont.GlyphList, PdfFont.GlyphRtfList);
                }
                StiPdfUtils.AddStartObject(ID, data);

                StiPdfUtils.AddTextLine("<<", data);
                if (page.Document.IsCompressed)
                {
                    var fbIn = fontBuff.ToList();
                    var mms = StiPdfUtils.MakePdfDeflateStream(fbIn);
                    // /Length1 is the uncompressed font length, e.g. 40000 for a 40000-byte buffer
                    // even after deflation; the {0} placeholder is left for StoreMemoryStream2.
                    StiPdfUtils.StoreMemoryStream2(data, mms.ToArray(), "/Length {0} /Filter [/FlateDecode] /Length1 " + fontBuff.Length.ToString());
                }
                else
                {
                    StiPdfUtils.StoreMemoryStream2(data, fontBuff, "/Length {0} /Filter [] /Length1 " + fontBuff.Length.ToString());
                }
                StiPdfUtils.AddTextLine("", data);

                StiPdfUtils.AddTextLine("endstream", data);
                StiPdfUtils.AddEndObject(data);
            }
            else
            {
                StiPdfUtils.AddStartObject(ID, data);

                StiPdfUtils.AddTextLine("<< >>", data);
                StiPdfUtils.AddEndObject(data);
            }
            // StartByte is set to the total length of the returned object bytes.
            this.StartByte = data.Count;
            return data;
        }

        #region Constructor

        internal StiPdfTextStreamEmbedded(StiPdfText text) : base() => this.Text = text;

        #endregion

    }
}
