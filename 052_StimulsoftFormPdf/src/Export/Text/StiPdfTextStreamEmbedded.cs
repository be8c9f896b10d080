/*
 * Writes the embedded TrueType font file stream that the font descriptor references through
 * /FontFile2. The font buffer is first reduced, then stored deflated or raw depending on the
 * document's compression setting. When there is no buffer, or ParentFontNumber is not -1, an empty
 * dictionary object is still written under this ID.
 */
#region Usings

using Stimulsoft.Form.Pdf.Export.Fonts;
using Stimulsoft.Form.Pdf.Export.Fonts.Structures;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace Stimulsoft.Form.Pdf.Export.Text
{
    internal class StiPdfTextStreamEmbedded : Object.StiPdfObject
    {
        #region Properties
        internal StiPdfText Text { get; set; }

        #endregion

        #region Methods
        internal List<byte> Save(StiPdfPage page, byte[] fontBuff, StiPdfontInfo tempInfo, StiPdfFonts PdfFont)
        {
            // Both flags are fixed, so the reduction always runs and its Unicode argument equals
            // PdfFont.UseUnicode.
            var useTextToFormSubsettingEmbedded = true;
            var showGlyphsWithoutUnicode = false;

            List<byte> data = new List<byte>();
            if (fontBuff != null && fontBuff.Length > 0 && tempInfo.ParentFontNumber == -1)
            {
                // fontBuff is passed by ref, so /Length1 below gives the length of the buffer
                // after ReduceFontSize.
                if (useTextToFormSubsettingEmbedded)
                    PdfFont.OpenTypeHelper.ReduceFontSize(ref fontBuff, tempInfo.Name,
                        (PdfFont.UseUnicode && !showGlyphsWithoutUnicode), PdfFont.GlyphList, PdfFont.GlyphRtfList);

                StiPdfUtils.AddStartObject(ID, data);
                StiPdfUtils.AddTextLine("<<", data);

                // /Length1 records the uncompressed font size, and the {0} slot is handed to
                // StoreMemoryStream2 for /Length.
                if (page.Document.IsCompressed)
                {
                    var originalListStream = fontBuff.ToList();
                    var ms = StiPdfUtils.MakePdfDeflateStream(originalListStream);
                    StiPdfUtils.StoreMemoryStream2(data, ms.ToArray(),
                        "/Length {0} /Filter [/FlateDecode] /Length1 " + fontBuff.Length);
                }
                else
                {
                    StiPdfUtils.StoreMemoryStream2(data, fontBuff, "/Length {0} /Filter [] /Length1 " + fontBuff.Length);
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

            StartByte = data.Count;

            return data;
        }
        #endregion

        #region Methods.constructor
        internal StiPdfTextStreamEmbedded(StiPdfText text)
        {
            Text = text;
        }
        #endregion
    }
}
