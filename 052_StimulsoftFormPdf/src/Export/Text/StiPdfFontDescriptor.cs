/*
 * Writes the font descriptor dictionary, with metrics from StiPdfFonts scaled for display DPI. It
 * can also link to the embedded font file stream and to the CIDSet stream. The embedded stream's
 * ID is referenced only when GetFontDataBuf returns a non-empty buffer, and the CIDSet link
 * depends on the PDF/A level and Unicode use.
 */
#region Usings

using Stimulsoft.Form.Pdf.Export.Fonts;
using Stimulsoft.Form.Pdf.Export.Fonts.Structures;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;
using System.Text;
#endregion

namespace Stimulsoft.Form.Pdf.Export.Text
{
    internal class StiPdfFontDescriptor : Object.StiPdfObject
    {
        #region Properties
        internal StiPdfText Text { get; set; }
        #endregion

        #region Methods
        internal List<byte> Save(StiPdfPage page, StringBuilder tempSb, StiPdfontInfo tempInfo, StiPdfFonts PdfFont)
        {
            // Always true here, so font data is always fetched; it serves only to decide whether
            // /FontFile2 is written.
            var useTextToFormSubsettingEmbedded = true;

            byte[] fontData = null;
            if (useTextToFormSubsettingEmbedded)
                PdfFont.GetFontDataBuf(tempInfo.Font, out fontData, PdfFont.GlyphBackList == null, false);

            List<byte> data = new List<byte>();

            // Example: without font scaling, scale is 1 and the bounding box factor is 0.88. An
            // LLX of -100 becomes -88 and a URX of 1000 becomes 880, while ascent, cap height and
            // descent use scale alone.
            var scale = StiDpiHelper.NeedFontScaling ? StiDpiHelper.GraphicsScale : 1;

            var widthScale = scale * 0.88;

            StiPdfUtils.AddStartObject(ID, data);
            StiPdfUtils.AddTextLine("<<", data);
            StiPdfUtils.AddTextLine("/Type /FontDescriptor", data);
            StiPdfUtils.AddTextLine($"/FontName /{tempSb}", data);
            // Value 32 is the Nonsymbolic bit of the PDF font descriptor flags.
            StiPdfUtils.AddTextLine("/Flags 32", data);
            StiPdfUtils.AddTextLine($"/Ascent {(int)(PdfFont.tmASC * scale)}", data);
            StiPdfUtils.AddTextLine($"/CapHeight {(int)(PdfFont.CH * scale)}", data);
            StiPdfUtils.AddTextLine($"/Descent {(int)(PdfFont.tmDESC * scale)}", data);
            StiPdfUtils.AddTextLine($"/FontBBox [{(int)(PdfFont.LLX * widthScale)} {(int)(PdfFont.LLY * widthScale)} {(int)(PdfFont.URX * widthScale)} {(int)(PdfFont.URY * widthScale)}]", data);
            StiPdfUtils.AddTextLine($"/ItalicAngle {PdfFont.ItalicAngle}", data);
            StiPdfUtils.AddTextLine($"/StemV {PdfFont.StemV}", data);

            if (useTextToFormSubsettingEmbedded && fontData != null && fontData.Length > 0)
                StiPdfUtils.AddTextLine($"/FontFile2 {Text.TextStreamEmbedded.ID} 0 R", data);

            // The CIDSet reference is left out for PDF/A-2 and PDF/A-3; otherwise it is written
            // only for Unicode fonts.
            if (!page.Document.PdfA2 && !page.Document.PdfA3)
            {
                if (PdfFont.UseUnicode)
                    StiPdfUtils.AddTextLine($"/CIDSet {Text.TextStreamSecond.ID} 0 R", data);
            }

            StiPdfUtils.AddTextLine(">>", data);
            StiPdfUtils.AddEndObject(data);

            StartByte = data.Count;
            return data;
        }
        #endregion

        #region Methods.constructor
        internal StiPdfFontDescriptor(StiPdfText text)
        {
            Text = text;
        }
        #endregion
    }
}
