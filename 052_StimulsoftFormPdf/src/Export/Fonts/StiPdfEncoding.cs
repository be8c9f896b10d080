/*
 * Writes one PDF font encoding dictionary whose Differences array maps a fixed set of character
 * codes to named glyphs. Save emits the object header for this object's ID, then the dictionary
 * lines, then the object trailer, all through StiPdfUtils into a new byte list. It records the
 * list's length in StartByte and returns the list. Only the object's ID varies between calls.
 */
using Stimulsoft.Form.Pdf.Export.Document;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export.Fonts
{
    internal class StiPdfEncoding : StiPdfDocumentObject
    {
        #region Methods
        /// <summary>
        /// Builds a new byte list on each call, so the returned bytes belong to the caller.
        /// </summary>
        internal List<byte> Save()
        {
            List<byte> resultBytes = new List<byte>();

            // The object header carries the ID inherited from StiPdfDocumentObject, so other
            // objects must refer to this encoding by that ID.
            StiPdfUtils.AddStartObject(ID, resultBytes);

            StiPdfUtils.AddTextLine("<<", resultBytes);
            StiPdfUtils.AddTextLine("/Type /Encoding", resultBytes);
            // In a Differences array, a number sets the code for the next name, and each following
            // name takes the next code. Here breve gets 24, caron 25 and tilde 31, and then 39
            // restarts the count for quotesingle.
            StiPdfUtils.AddTextLine("/Differences [ 24 /breve /caron /circumflex /dotaccent /hungarumlaut /ogonek /ring /tilde 39", resultBytes);
            StiPdfUtils.AddTextLine("/quotesingle 96 /grave 128 /bullet /dagger /daggerdbl /ellipsis /emdash /endash", resultBytes);
            StiPdfUtils.AddTextLine("/florin /fraction /guilsinglleft /guilsinglright /minus /perthousand /quotedblbase /quotedblleft /quotedblright /quoteleft", resultBytes);
            StiPdfUtils.AddTextLine("/quoteright /quotesinglbase /trademark /fi /fl /Lslash /OE /Scaron /Ydieresis /Zcaron", resultBytes);
            // Codes 160 and 164 are set explicitly, so the Euro and currency names land at those
            // codes and not at codes that follow the previous run.
            StiPdfUtils.AddTextLine("/dotlessi /lslash /oe /scaron /zcaron 160 /Euro 164 /currency 166", resultBytes);
            // Counting on from 172, logicalnot gets 172 and .notdef gets 173, so code 173 is
            // mapped to the undefined glyph.
            StiPdfUtils.AddTextLine("/brokenbar 168 /dieresis /copyright /ordfeminine 172 /logicalnot /.notdef /registered /macron", resultBytes);
            StiPdfUtils.AddTextLine("/degree /plusminus /twosuperior /threesuperior /acute /mu 183 /periodcentered /cedilla /onesuperior", resultBytes);
            StiPdfUtils.AddTextLine("/ordmasculine 188 /onequarter /onehalf /threequarters 192 /Agrave /Aacute /Acircumflex /Atilde", resultBytes);
            StiPdfUtils.AddTextLine("/Adieresis /Aring /AE /Ccedilla /Egrave /Eacute /Ecircumflex /Edieresis /Igrave /Iacute", resultBytes);
            StiPdfUtils.AddTextLine("/Icircumflex /Idieresis /Eth /Ntilde /Ograve /Oacute /Ocircumflex /Otilde /Odieresis /multiply", resultBytes);
            StiPdfUtils.AddTextLine("/Oslash /Ugrave /Uacute /Ucircumflex /Udieresis /Yacute /Thorn /germandbls /agrave /aacute", resultBytes);
            StiPdfUtils.AddTextLine("/acircumflex /atilde /adieresis /aring /ae /ccedilla /egrave /eacute /ecircumflex /edieresis", resultBytes);
            StiPdfUtils.AddTextLine("/igrave /iacute /icircumflex /idieresis /eth /ntilde /ograve /oacute /ocircumflex /otilde", resultBytes);
            StiPdfUtils.AddTextLine("/odieresis /divide /oslash /ugrave /uacute /ucircumflex /udieresis /yacute /thorn /ydieresis", resultBytes);
            StiPdfUtils.AddTextLine("]", resultBytes);

            StiPdfUtils.AddTextLine(">>", resultBytes);

            StiPdfUtils.AddEndObject(resultBytes);

            // StartByte receives the length of this object's bytes, not an offset within the file.
            StartByte = resultBytes.Count;

            return resultBytes;
        }
        #endregion

        #region.ctor
        internal StiPdfEncoding(StiPdfDocument document) : base(document)
        {
        }
        #endregion
    }
}
