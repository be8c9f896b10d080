/*
 * Writes the CIDFontType2 font dictionary that a Type0 font lists as its descendant, together with
 * its /W glyph width array. The widths come from the glyph list and per-character widths of the
 * passed StiPdfFonts and are grouped into runs of consecutive glyph IDs. The font descriptor's ID
 * is read through the owning StiPdfText, so that object needs its ID before Save runs.
 */
#region Usings

using Stimulsoft.Form.Pdf.Export.Document;
using Stimulsoft.Form.Pdf.Export.Fonts;
using Stimulsoft.Form.Pdf.Export.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

#endregion

namespace Stimulsoft.Form.Pdf.Export.Text
{
    #region StiPdfBaseFont

    /// <summary>
    /// Represents the PDF base font object. Contains the metadata, encoding information, and references to descendant fonts.
    /// </summary>
    /// <seealso cref="Stimulsoft.Form.Pdf.Export.Object.StiPdfObject" />
    internal class StiPdfBaseFont : Object.StiPdfObject
	{
		#region Properties
		internal StiPdfText Text { get; set; }
        #endregion

        #region Methods

        internal List<byte> Save(StiPdfDocument document, StringBuilder tempSb, StiPdfFonts PdfFont)
        {
            List<byte> data = new List<byte>();

            StiPdfUtils.AddStartObject(ID, data);
            StiPdfUtils.AddTextLine("<<", data);
            StiPdfUtils.AddTextLine("/Type /Font", data);
            StiPdfUtils.AddTextLine("/Subtype /CIDFontType2", data);
            StiPdfUtils.AddTextLine($"/BaseFont /{tempSb}", data);
            StiPdfUtils.AddTextLine("/CIDSystemInfo", data);
            StiPdfUtils.AddTextLine("<<", data);
            StiPdfUtils.AddTextLine("/Registry (Adobe)", data);
            StiPdfUtils.AddTextLine("/Ordering (Identity)", data);
            StiPdfUtils.AddTextLine("/Supplement 0", data);
            StiPdfUtils.AddTextLine(">>", data);

            // The explicit identity CID-to-glyph map is written only for the PDF/A variants.
            if (document.PdfA1 || document.PdfA2 || document.PdfA3)
            {
                StiPdfUtils.AddTextLine($"/CIDToGIDMap /Identity", data);
            }

            StiPdfUtils.AddTextLine($"/FontDescriptor {Text.FontDescriptor.ID} 0 R", data);
            // Opens the /W array with glyph 0 at width 1000; the matching closing bracket is
            // written after all the runs.
            StiPdfUtils.AddTextLine("/W [0 [1000]", data);

            ushort[] glyphList = PdfFont.GlyphList;
            var symCount = glyphList.Length;
            var toSort = new int[symCount];
            var widthHash = new Hashtable();
            // Slots 0 to 31 stay zero, and because glyph IDs are unsigned these zeros sort to the
            // front, so the runs below start at index 32, past them. Widths is indexed from
            // character 32, hence i - 32.
            for (var i = 32; i < symCount; i++)
            {
                toSort[i] = glyphList[i];
                // Keyed by glyph ID, so when two characters share a glyph the later width wins.
                widthHash[toSort[i]] = PdfFont.Widths[i - 32];
            }
            Array.Sort(toSort);

            var sb = new StringBuilder();

            var index = 32;
            // Example: sorted IDs 40, 41, 42, 42, 50 give "40 [w40 w41 w42]" and then "50 [w50]".
            // The repeated 42 ends the first inner loop and is skipped by the second.
            while (index < PdfFont.MappedSymbolsCount)
            {
                sb.Append(toSort[index] + " [");
                sb.Append(widthHash[toSort[index]]);

                index += 1;

                while ((index < PdfFont.MappedSymbolsCount) && (toSort[index] - 1 == toSort[index - 1]))
                {
                    sb.Append(" " + widthHash[toSort[index]]);
                    index += 1;
                }

                while ((index < PdfFont.MappedSymbolsCount) && (toSort[index] == toSort[index - 1]))
                {
                    index += 1;
                }

                sb.Append("]");
                StiPdfUtils.AddTextLine($"{sb}", data);

                sb = new StringBuilder();
            }

            // The last slot of GlyphWidths acts as a switch: the extra single-glyph entries are
            // written only when it is nonzero.
            if (PdfFont.GlyphWidths != null && PdfFont.GlyphWidths[65535] != 0)
            {
                for (var i = 0; i < 65535; i++)
                {
                    // Each glyph with a positive width and no GlyphBackList entry gets its own "id
                    // [width]" entry.
                    if (PdfFont.GlyphWidths[i] > 0 && PdfFont.GlyphBackList[i] == 0 /* diff from the char widths */)
                        StiPdfUtils.AddTextLine($"{i} [{PdfFont.GlyphWidths[i]}]", data);
                }
            }

            StiPdfUtils.AddTextLine("]", data);
            StiPdfUtils.AddTextLine(">>", data);
            StiPdfUtils.AddEndObject(data);

            StartByte = data.Count;
            return data;
        }
        #endregion

        #region Methods.constructor
        internal StiPdfBaseFont(StiPdfText text)
		{
			Text = text;
		}
		#endregion
	}
	#endregion
}
