/*
 * Turns the bytes of a PDF into a StiPdfImportDocument of pages, shapes, text and form fields, all
 * inside the static Parse method that PdfParser feeds from a file path. Parse first scans the raw
 * bytes twice. The first scan collects every startxref offset and the Size and Index entries of
 * cross-reference stream data. The second cuts out each stream, decodes it and splits object
 * streams into numbered objects. StiPdfImportUtils turns the collected lines into
 * StiPdfImportObject instances, keeping the last object for each repeated ID. Content lines are
 * then classified into numbered Properties keys, and a final pass turns Page and annotation
 * objects into typed elements.
 */
using Stimulsoft.Form.Pdf.Import.Button;
using Stimulsoft.Form.Pdf.Import.CheckBox;
using Stimulsoft.Form.Pdf.Import.Document;
using Stimulsoft.Form.Pdf.Import.DateTimeBox;
using Stimulsoft.Form.Pdf.Import.DigitalSignature;
using Stimulsoft.Form.Pdf.Import.DropDownBox;
using Stimulsoft.Form.Pdf.Import.Elements;
using Stimulsoft.Form.Pdf.Import.Elements.Base;
using Stimulsoft.Form.Pdf.Import.Fonts;
using Stimulsoft.Form.Pdf.Import.ListBox;
using Stimulsoft.Form.Pdf.Import.MultipleSelection;
using Stimulsoft.Form.Pdf.Import.SingleSelection;
using Stimulsoft.Form.Pdf.Import.Text;
using Stimulsoft.Form.Pdf.Import.TextBox;
using Stimulsoft.Form.Pdf.Import.Utils;
using Stimulsoft.Form.Pdf.Import.Watermark;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Threading;

namespace Stimulsoft.Form.Pdf.Import.ParsePdf
{
    /// <summary>
    /// Has only static members and no fields, so every list and flag a parse needs lives as a local
    /// of Parse and nothing carries over between calls.
    /// </summary>
    public class StiPdfParser
    {
        #region Methods.Parser
        /// <summary>
        /// Loads the whole file into memory and passes the bytes on; File.ReadAllBytes throws for a
        /// path that does not exist or cannot be read, and that exception reaches the caller
        /// unchanged.
        /// </summary>
        public static StiPdfImportDocument PdfParser(string path)
        {
            var pdfBytes = File.ReadAllBytes(path);

            return Parse(pdfBytes);
        }
        #endregion
        /// <summary>
        /// Works in fixed phases whose order matters. The offset scan must finish before
        /// later-revision tails are copied. Stream extraction must run before objects are built
        /// from the collected lines. Property extraction must finish before the element passes read
        /// the numbered keys it writes. Parse failures outside the local try blocks leave the
        /// method.
        /// </summary>
        public static StiPdfImportDocument Parse(byte[] pdfBytes)
        {
            StiPdfImportDocument doc = new StiPdfImportDocument();
            // Final object list: filled by ObjectCreator from the main lines, extended with
            // objects from every revision tail, then deduplicated by ID and stripped of nulls
            // before any property is read.
            List<StiPdfImportObject> objects = new List<StiPdfImportObject>();
            // Positions in objects whose ID occurs again further on; filled by the dedupe step,
            // removed from the highest position down, then cleared.
            List<int> arrIndeces = new List<int>();
            // Bytes of the stream currently being read in the second pass. The first bytes are the
            // stream keyword itself, so they are trimmed before decoding, and the list is cleared
            // at each endstream.
            List<byte> stream = new List<byte>();
            List<string[]> lines = new List<string[]>();
            // One array of parsed lines per ordinary stream, in file order.
            List<string[]> objLines = new List<string[]>();
            // One array of parsed lines per object stream; when the file has an object stream,
            // ordinary-stream arrays whose first line ends in obj are moved here as well.
            List<string[]> objStmLines = new List<string[]>();
            // Every Size value read from cross-reference stream data, in file order; only the last
            // entry is used, to cap each batch of objects built from a revision tail.
            List<int> arrIndecesInObjStm = new List<int>();
            // Passed to the first PdfDocumentPreparer call and then to ObjectCreator to build the
            // base object list.
            List<string> changedLines = new List<string>();
            // One line list per revision tail, each from its own PdfDocumentPreparer call with a
            // fresh list.
            List<List<string>> trailerLines = new List<List<string>>();
            // Receives the lines between each q and the next Q of every object, one list per
            // block.
            List<List<string>> linesQInBlocks = new List<List<string>>();
            // All non-null objects except ObjStm containers; the page pass and the field pass walk
            // it, and element parsers look up objects in it by ID.
            List<StiPdfImportObject> objForAF = new List<StiPdfImportObject>();
            // Receives ObjectCreator output for the revision tails before the items are copied
            // into objects.
            List<StiPdfImportObject> objForCreate = new List<StiPdfImportObject>();
            // The number after every startxref keyword, read as a byte offset; two or more entries
            // make the parser also read each tail from those offsets.
            List<int> trailerStartOffsets = new List<int>();
            // Integer lists parsed from each Index array found in cross-reference stream data, one
            // list per array.
            List<List<int>> indexOffsets = new List<List<int>>();
            // Bytes captured between a DecodeParms keyword and the next endob, scanned afterwards
            // for Size and Index.
            List<byte> trailerChars = new List<byte>();
            // Copies of the file from each distinct valid startxref offset to its end.
            List<List<byte>> trailerTPerm = new List<List<byte>>();
            // Digit bytes of the current startxref value while it is being read.
            List<byte> trailerList = new List<byte>();
            // Digit bytes of the current Size value while it is being read.
            List<byte> trailerSizeList = new List<byte>();
            // Bytes between Index[ and ] while an Index array is being read.
            List<byte> trailerStartOffsetList = new List<byte>();
            // The same instance is passed to every ObjectCreator call, for the main lines and for
            // every tail.
            StiPdfImportObject baseObject = new StiPdfImportObject();
            // Makes the standard character table load once, when the first Page object is met.
            bool isFirstObj = true;
            bool isStream = false;
            bool isObjStm = false;
            // isStartXref, isTrailer, startOffset and prev are never assigned again in this method
            // and are passed without ref, so PdfDocumentPreparer always receives false and zero
            // for them.
            bool isStartXref = false;
            bool isTrailer = false;
            // True outside streams; while it is set no bytes are collected. It is cleared at each
            // stream keyword and set again at each endstream.
            bool isTitle = false;
            // True while digits of a Size value are being collected from trailerChars.
            bool isSize = false;
            // True from just after startxref plus CR LF until the next CR LF.
            bool isPrev = false;
            // True between a DecodeParms keyword and the next endob.
            bool isXRef = false;
            // True while the contents of an Index array are being collected.
            bool isStartOffset = false;
            // Stays false here and is passed to ObjectCreator by value.
            bool isBlock = false;
            int startOffset = 0;
            int prev = 0;
            // ISO-8859-1 maps each byte to exactly one character, so the text has the same length
            // as the byte array and no byte is merged or lost in the conversion.
            string txt = Encoding.GetEncoding("ISO-8859-1").GetString(pdfBytes);
            // Splits on CR LF or LF; a lone CR stays inside its line. These lines feed the first
            // PdfDocumentPreparer call.
            var stringLines = txt.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
            // Keeps the input array on the document; no step of the parse writes into it.
            doc.PdfBytes = pdfBytes;

            // First pass: each byte is looked at once to note whether ObjStm appears anywhere, to
            // read each startxref offset, and to capture cross-reference stream data for its Size
            // and Index entries. Nothing here builds objects; it only fills the lists used when
            // revision tails are merged.
            for (var position = 0; position < pdfBytes.Length; position++)
            {
                // Compares the six bytes starting at position with ObjStm; the bound requires at
                // least one byte after the keyword.
                if (position + 5 < pdfBytes.Length - 1)
                {
                    var s = pdfBytes[position];
                    if (s == 0x4F)
                    {
                        s = pdfBytes[position + 1];
                        if (s == 0x62)
                        {
                            s = pdfBytes[position + 2];
                            if (s == 0x6A)
                            {
                                s = pdfBytes[position + 3];
                                if (s == 0x53)
                                {
                                    s = pdfBytes[position + 4];
                                    if (s == 0x74)
                                    {
                                        s = pdfBytes[position + 5];
                                        if (s == 0x6D)
                                        {
                                            // Any occurrence anywhere in the file counts,
                                            // including text inside a stream; the flag later
                                            // enables object-stream splitting and the sorting of
                                            // objLines.
                                            doc.isObjStreamHere = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                #region For prev:
                // While a startxref value is being read, CR followed by LF ends it and the
                // collected bytes are parsed.
                if (isPrev && position + 1 < pdfBytes.Length)
                {
                    var s = pdfBytes[position];
                    if (s == 0x0D)
                    {
                        s = pdfBytes[position + 1];
                        if (s == 0x0A)
                        {
                            isPrev = false;
                            // Encoding.Default turns the collected digit bytes back into text;
                            // int.Parse throws a FormatException if anything but an optional sign,
                            // digits and surrounding white space was collected.
                            var prevString = Encoding.Default.GetString(trailerList.ToArray());
                            trailerStartOffsets.Add(int.Parse(prevString));
                            trailerList.Clear();
                        }
                    }
                }
                // Runs after the CR LF test, so the CR that ends the value is never collected; the
                // LF at the end of the keyword is not collected either, because isPrev is only set
                // further down in that same iteration.
                if (isPrev)
                {
                    trailerList.Add(pdfBytes[position]);
                }
                // Looks backwards: matches when the bytes from position - 10 spell startxref,
                // followed by CR, with LF at position itself, so collection of the value starts
                // with the next byte. A startxref followed by a lone LF does not start collection.
                if (position > 9)
                {
                    var s = pdfBytes[position - 10];
                    if (s == 0x73)
                    {
                        s = pdfBytes[position - 9];
                        if (s == 0x74)
                        {
                            s = pdfBytes[position - 8];
                            if (s == 0x61)
                            {
                                s = pdfBytes[position - 7];
                                if (s == 0x72)
                                {
                                    s = pdfBytes[position - 6];
                                    if (s == 0x74)
                                    {
                                        s = pdfBytes[position - 5];
                                        if (s == 0x78)
                                        {
                                            s = pdfBytes[position - 4];
                                            if (s == 0x72)
                                            {
                                                s = pdfBytes[position - 3];
                                                if (s == 0x65)
                                                {
                                                    s = pdfBytes[position - 2];
                                                    if (s == 0x66)
                                                    {
                                                        s = pdfBytes[position - 1];
                                                        if (s == 0x0D)
                                                        {
                                                            s = pdfBytes[position];
                                                            if (s == 0x0A)
                                                            {
                                                                isPrev = true;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
                #region For Array:
                // While cross-reference stream data is being captured, the five bytes endob end
                // it; only then are the collected bytes searched, so Size and Index are read from
                // one complete chunk.
                if (isXRef && position + 4 < pdfBytes.Length)
                {
                    var s = pdfBytes[position];
                    if (s == 0x65)
                    {
                        s = pdfBytes[position + 1];
                        if (s == 0x6E)
                        {
                            s = pdfBytes[position + 2];
                            if (s == 0x64)
                            {
                                s = pdfBytes[position + 3];
                                if (s == 0x6F)
                                {
                                    s = pdfBytes[position + 4];
                                    if (s == 0x62)
                                    {
                                        // Clearing the flag first keeps the endob bytes out of
                                        // trailerChars in this iteration.
                                        isXRef = false;

                                        // Reads Size values: after the four characters Size and a
                                        // space, bytes are collected until the next slash and
                                        // parsed. Example: collected text '/Size 45/W' records 45.
                                        for (int i = 0; i < trailerChars.Count; i++)
                                        {
                                            if (isSize)
                                            {
                                                s = trailerChars[i];
                                                if (s == 0x2F)
                                                {
                                                    isSize = false;
                                                    var sizeString = Encoding.Default.GetString(trailerSizeList.ToArray());
                                                    // Kept in file order; the merge step reads only the
                                                    // last entry.
                                                    arrIndecesInObjStm.Add(int.Parse(sizeString));
                                                    trailerSizeList.Clear();

                                                }
                                            }
                                            if (isSize)
                                            {
                                                trailerSizeList.Add(trailerChars[i]);
                                            }
                                            // The keyword test runs after the collection step, so
                                            // the space ending the keyword is not part of the
                                            // value.
                                            if (i > 3)
                                            {
                                                s = trailerChars[i - 4];
                                                if (s == 0x53)
                                                {
                                                    s = trailerChars[i - 3];
                                                    if (s == 0x69)
                                                    {
                                                        s = trailerChars[i - 2];
                                                        if (s == 0x7A)
                                                        {
                                                            s = trailerChars[i - 1];
                                                            if (s == 0x65)
                                                            {
                                                                s = trailerChars[i];
                                                                if (s == 0x20)
                                                                {
                                                                    isSize = true;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // Second sweep over the same bytes reads Index arrays:
                                        // after Index[ every byte up to ] is collected, split on
                                        // single spaces and parsed. Example: Index[0 5 12 3] adds
                                        // the list 0, 5, 12, 3.
                                        for (int i = 0; i < trailerChars.Count; i++)
                                        {
                                            if (isStartOffset)
                                            {
                                                s = trailerChars[i];
                                                if (s == 0x5D)
                                                {
                                                    isStartOffset = false;
                                                    var startOffsets = new List<int>();
                                                    var stringOffsets = Encoding.Default.GetString(trailerStartOffsetList.ToArray());
                                                    var arrayOfOffsets = stringOffsets.Split(' ');
                                                    foreach (var item in arrayOfOffsets)
                                                    {
                                                        startOffsets.Add(int.Parse(item));
                                                    }
                                                    indexOffsets.Add(startOffsets);
                                                    trailerStartOffsetList.Clear();
                                                }
                                            }
                                            if (isStartOffset)
                                            {
                                                trailerStartOffsetList.Add(trailerChars[i]);
                                            }
                                            // Like the Size test, runs after collection, so the [
                                            // itself is left out of the value.
                                            if (i > 4)
                                            {
                                                s = trailerChars[i - 5];
                                                if (s == 0x49)
                                                {
                                                    s = trailerChars[i - 4];
                                                    if (s == 0x6E)
                                                    {
                                                        s = trailerChars[i - 3];
                                                        if (s == 0x64)
                                                        {
                                                            s = trailerChars[i - 2];
                                                            if (s == 0x65)
                                                            {
                                                                s = trailerChars[i - 1];
                                                                if (s == 0x78)
                                                                {
                                                                    s = trailerChars[i];
                                                                    if (s == 0x5B)
                                                                    {
                                                                        isStartOffset = true;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // Emptied so the next DecodeParms section is scanned on
                                        // its own.
                                        trailerChars.Clear();
                                    }
                                }
                            }
                        }
                    }
                }
                // Collects bytes strictly between DecodeParms and endob: the flag is set after
                // this step at the start and cleared before it at the end.
                if (isXRef)
                {
                    trailerChars.Add(pdfBytes[position]);
                }
                // Matches when the eleven bytes ending at position spell DecodeParms, so capture
                // begins with the following byte.
                if (position > 9)
                {
                    var s = pdfBytes[position - 10];
                    if (s == 0x44)
                    {
                        s = pdfBytes[position - 9];
                        if (s == 0x65)
                        {
                            s = pdfBytes[position - 8];
                            if (s == 0x63)
                            {
                                s = pdfBytes[position - 7];
                                if (s == 0x6F)
                                {
                                    s = pdfBytes[position - 6];
                                    if (s == 0x64)
                                    {
                                        s = pdfBytes[position - 5];
                                        if (s == 0x65)
                                        {
                                            s = pdfBytes[position - 4];
                                            if (s == 0x50)
                                            {
                                                s = pdfBytes[position - 3];
                                                if (s == 0x61)
                                                {
                                                    s = pdfBytes[position - 2];
                                                    if (s == 0x72)
                                                    {
                                                        s = pdfBytes[position - 1];
                                                        if (s == 0x6D)
                                                        {
                                                            s = pdfBytes[position];
                                                            if (s == 0x73)
                                                            {
                                                                isXRef = true;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
            }
            // Revision tails are built only when at least two startxref values were read; with a
            // single one, the first PdfDocumentPreparer call over the whole text is the only
            // source of objects.
            if (trailerStartOffsets.Count > 1)
            {
                var copiedOffsets = new HashSet<int>();
                foreach (var item in trailerStartOffsets)
                {
                    // Skips offsets outside the file and offsets seen before, so each distinct
                    // valid offset yields exactly one tail.
                    if (item < 0 || item >= pdfBytes.Length || !copiedOffsets.Add(item))
                    {
                        continue;
                    }
                    var compressedPartStream = new List<byte>();
                    // Copies every byte from the offset to the end of the file, so each tail also
                    // contains all revisions that follow it; an offset near the start copies
                    // almost the whole file.
                    for (int i = item; i < pdfBytes.Length; i++)
                    {
                        compressedPartStream.Add(pdfBytes[i]);
                    }
                    trailerTPerm.Add(compressedPartStream);
                }
            }
            #region Parsing:
            // Second pass: cuts each stream out of the raw bytes, removes its keyword and
            // line-ending framing, decodes it and parses it into lines, putting the result into
            // objLines or objStmLines.
            for (var position = 0; position < pdfBytes.Length; position++)
            {
                #region Close for stream:
                {
                    // Matches the keyword stream starting at position; requiring the previous byte
                    // to differ from d keeps the tail of endstream from matching, and position > 0
                    // makes that look-behind possible.
                    if (position > 0 && position + 5 < pdfBytes.Length - 1)
                    {
                        var s = pdfBytes[position];
                        if (s == 0x73)
                        {
                            s = pdfBytes[position + 1];
                            if (s == 0x74)
                            {
                                s = pdfBytes[position + 2];
                                if (s == 0x72)
                                {
                                    s = pdfBytes[position + 3];
                                    if (s == 0x65)
                                    {
                                        s = pdfBytes[position + 4];
                                        if (s == 0x61)
                                        {
                                            s = pdfBytes[position + 5];
                                            if (s == 0x6D)
                                            {
                                                s = pdfBytes[position - 1];
                                                if (s != 0x64)
                                                {
                                                    // Because isStream is set in this iteration, the
                                                    // first letter of the keyword is the first byte
                                                    // collected at the bottom of the loop, which is why
                                                    // the trimming at endstream removes the keyword plus
                                                    // its line ending.
                                                    isStream = true;
                                                    isTitle = false;
                                                    // Checks the eight bytes just before the keyword;
                                                    // ObjStm>> there marks an object stream. Any space
                                                    // or line break between >> and stream prevents the
                                                    // match.
                                                    if (position > 7)
                                                    {
                                                        s = pdfBytes[position - 8];
                                                        if (s == 0x4F)
                                                        {
                                                            s = pdfBytes[position - 7];
                                                            if (s == 0x62)
                                                            {
                                                                s = pdfBytes[position - 6];
                                                                if (s == 0x6A)
                                                                {
                                                                    s = pdfBytes[position - 5];
                                                                    if (s == 0x53)
                                                                    {
                                                                        s = pdfBytes[position - 4];
                                                                        if (s == 0x74)
                                                                        {
                                                                            s = pdfBytes[position - 3];
                                                                            if (s == 0x6D)
                                                                            {
                                                                                s = pdfBytes[position - 2];
                                                                                if (s == 0x3E)
                                                                                {
                                                                                    s = pdfBytes[position - 1];
                                                                                    if (s == 0x3E)
                                                                                    {
                                                                                        isObjStm = true;
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Matches endstream starting at position; isStream is cleared before the
                    // collection step at the bottom of the loop, so none of the endstream bytes
                    // join the stream.
                    if (position + 8 < pdfBytes.Length - 1)
                    {
                        var s = pdfBytes[position];
                        if (s == 0x65)
                        {
                            s = pdfBytes[position + 1];
                            if (s == 0x6E)
                            {
                                s = pdfBytes[position + 2];
                                if (s == 0x64)
                                {
                                    s = pdfBytes[position + 3];
                                    if (s == 0x73)
                                    {
                                        s = pdfBytes[position + 4];
                                        if (s == 0x74)
                                        {
                                            s = pdfBytes[position + 5];
                                            if (s == 0x72)
                                            {
                                                s = pdfBytes[position + 6];
                                                if (s == 0x65)
                                                {
                                                    s = pdfBytes[position + 7];
                                                    if (s == 0x61)
                                                    {
                                                        s = pdfBytes[position + 8];
                                                        if (s == 0x6D)
                                                        {
                                                            // Per-stream scratch lists: numbers and offsets from
                                                            // an object-stream header, the rebuilt object texts,
                                                            // and the lines StringParser produces.
                                                            var objStmLinesNeedOb = new List<string>();
                                                            var objStmStrings = new List<string>();
                                                            var stringObjs = new List<string>();
                                                            bool checkFirstNeedOb = true;

                                                            isStream = false;
                                                            isTitle = true;


                                                            // Removes the six-byte keyword and the line ending
                                                            // after it: with CR at index 6 and LF at index 7
                                                            // eight bytes go, otherwise seven, taking the ending
                                                            // as one byte. Example: keyword, CR, LF, then data x
                                                            // y leaves x y.
                                                            if (stream.Count > 7)
                                                            {
                                                                s = stream[6];
                                                                if (s == 0x0D)
                                                                {
                                                                    s = stream[7];
                                                                    if (s == 0x0A)
                                                                    {
                                                                        stream.RemoveRange(0, 8);
                                                                    }
                                                                    else
                                                                    {
                                                                        stream.RemoveRange(0, 7);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    stream.RemoveRange(0, 7);
                                                                }
                                                            }
                                                            else if (stream.Count > 6)
                                                            {
                                                                stream.RemoveRange(0, 7);
                                                            }

                                                            // Drops the line ending before endstream: CR LF
                                                            // removes two bytes, anything else removes one byte,
                                                            // taken as a lone LF or CR.
                                                            if (stream.Count > 1)
                                                            {
                                                                s = stream[stream.Count - 2];
                                                                if (s == 0x0D)
                                                                {
                                                                    s = stream[stream.Count - 1];
                                                                    if (s == 0x0A)
                                                                    {
                                                                        stream.RemoveRange(stream.Count - 2, 2);
                                                                    }
                                                                    else
                                                                    {
                                                                        stream.RemoveRange(stream.Count - 1, 1);
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    stream.RemoveRange(stream.Count - 1, 1);
                                                                }
                                                            }
                                                            else if (stream.Count > 0)
                                                            {
                                                                stream.RemoveRange(stream.Count - 1, 1);
                                                            }
                                                            string stringFromStream;
                                                            try
                                                            {
                                                                // Decompress is tried first; if it throws, the bytes
                                                                // are read as plain text with Encoding.Default, so
                                                                // uncompressed streams still produce lines.
                                                                stringFromStream = StiPdfImportUtils.Decompress(stream.ToArray());
                                                            }
                                                            catch
                                                            {
                                                                stringFromStream = Encoding.Default.GetString(stream.ToArray());
                                                            }
                                                            // Only for object streams in a file where ObjStm was
                                                            // seen in the first pass. The decoded text opens
                                                            // with pairs of object number and offset; everything
                                                            // from the first << or [ is object data, and the
                                                            // offsets count from that point.
                                                            if (doc.isObjStreamHere && isObjStm)
                                                            {
                                                                StringBuilder stringBuilder = new StringBuilder();
                                                                int removeT = 0;
                                                                bool isOk = false;
                                                                // Copies characters into stringBuilder until the
                                                                // first << or [ appears; at that moment the builder
                                                                // holds exactly the header, which is split on spaces
                                                                // while its length is saved as removeT.
                                                                for (int i = 0; i < stringFromStream.Length; i++)
                                                                {
                                                                    if (stringFromStream.Length > 0 && i < stringFromStream.Length - 1 && stringFromStream[i] == '<' && stringFromStream[i + 1] == '<')
                                                                    {
                                                                        isOk = true;
                                                                    }
                                                                    else if (stringFromStream[i] == '[')
                                                                    {
                                                                        isOk = true;
                                                                    }
                                                                    // Runs only once per stream, since checkFirstNeedOb
                                                                    // is cleared here.
                                                                    if (checkFirstNeedOb && isOk)
                                                                    {
                                                                        var array = stringBuilder.ToString().Split(' ');
                                                                        foreach (var item in array)
                                                                        {
                                                                            objStmLinesNeedOb.Add(item);
                                                                            removeT = stringBuilder.Length;
                                                                        }
                                                                        stringBuilder.Clear();

                                                                        checkFirstNeedOb = false;
                                                                        isOk = false;
                                                                    }
                                                                    stringBuilder.Append(stringFromStream[i]);
                                                                }

                                                                // Cutting off the header makes character positions
                                                                // match the offsets written in it.
                                                                string newStrignFromStream = stringFromStream.Remove(0, removeT);
                                                                // Walks the number/offset pairs: when another pair
                                                                // follows, an object runs from its offset to the
                                                                // next pair's offset, and the last pair runs to the
                                                                // end. Example: header '5 0 6 20 ' gives object 5 as
                                                                // the first 20 characters and object 6 from 20 to
                                                                // the end, each wrapped as 'N 0 obj ... endobj'. The
                                                                // empty item left by the trailing space is passed
                                                                // over by both bounds.
                                                                for (int i = 0; i < objStmLinesNeedOb.Count; i += 2)
                                                                {
                                                                    var concatString = "";
                                                                    if (objStmLinesNeedOb.Count > 2 && i < objStmLinesNeedOb.Count - 3)
                                                                    {
                                                                        try
                                                                        {
                                                                            // Substring or int.Parse failures are swallowed, so
                                                                            // an object with an offset outside the text is
                                                                            // simply left out.
                                                                            concatString = objStmLinesNeedOb[i] + " 0 obj" + (newStrignFromStream.Substring(int.Parse(objStmLinesNeedOb[i + 1]), int.Parse(objStmLinesNeedOb[i + 3]) - int.Parse(objStmLinesNeedOb[i + 1]))) + " endobj";
                                                                            objStmStrings.Add(concatString);
                                                                        }
                                                                        catch
                                                                        {

                                                                        }
                                                                    }
                                                                    else if (objStmLinesNeedOb.Count > 0 && i < objStmLinesNeedOb.Count - 1)
                                                                    {
                                                                        try
                                                                        {
                                                                            concatString = objStmLinesNeedOb[i] + " 0 obj" + (newStrignFromStream.Substring(int.Parse(objStmLinesNeedOb[i + 1]))) + " endobj";
                                                                            objStmStrings.Add(concatString);
                                                                        }
                                                                        catch
                                                                        {

                                                                        }
                                                                    }

                                                                }
                                                            }
                                                            // Rebuilt objects are parsed one at a time; when
                                                            // there are none, the whole decoded text is parsed
                                                            // at once.
                                                            if (objStmStrings.Count > 0)
                                                            {
                                                                foreach (var item in objStmStrings)
                                                                {
                                                                    StiPdfImportUtils.StringParser(item, stringObjs);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                StiPdfImportUtils.StringParser(stringFromStream, stringObjs);
                                                            }

                                                            // isObjStm is reset only here, at the end of the
                                                            // stream it was set for.
                                                            if (isObjStm)
                                                            {
                                                                isObjStm = false;
                                                                objStmLines.Add(stringObjs.ToArray());
                                                            }
                                                            else
                                                            {
                                                                objLines.Add(stringObjs.ToArray());
                                                            }
                                                            // Keeps the raw bytes of every non-empty stream, as
                                                            // stored in the file minus their framing, on the
                                                            // document in file order.
                                                            if (stream.Count > 0)
                                                            {
                                                                doc.streamsInBytes.Add(stream.ToArray());
                                                            }

                                                            // Clearing is required, or the bytes of this stream
                                                            // would be prepended to the next one.
                                                            stream.Clear();
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Collects bytes only between a stream keyword and its endstream.
                    if (isStream && !isTitle)
                    {
                        stream.Add(pdfBytes[position]);
                    }
                }
                #endregion
            }
            #endregion
            #region Search in ObjStm
            // When an object stream exists, ordinary-stream arrays whose first line ends in obj
            // are moved to objStmLines and all others go to lines; without one, lines stays empty
            // at this point.
            if (doc.isObjStreamHere)
            {
                foreach (var item in objLines)
                {
                    // A first line shorter than three characters cannot end in obj and goes to
                    // lines.
                    if (item[0].Length > 2)
                    {
                        var strChange = item[0].Substring(item[0].Length - 3);
                        if (strChange == "obj")
                        {
                            objStmLines.Add(item);
                        }
                        else
                        {
                            lines.Add(item);
                        }
                    }
                    else
                    {
                        lines.Add(item);
                    }
                }
            }
            #endregion
            // First preparation over the full text lines, sharing lines, objLines and objStmLines;
            // changedLines is then handed to ObjectCreator for the base objects.
            StiPdfImportUtils.PdfDocumentPreparer(doc, stringLines, isStartXref, startOffset, lines, changedLines, objLines, isTrailer, objStmLines, prev);
            // Each revision tail goes through the same preparation with its own permLines, while
            // sharing lines, objLines and objStmLines with the main call.
            if (trailerTPerm.Count > 0)
            {
                foreach (var item in trailerTPerm)
                {
                    var textTrail = Encoding.Default.GetString(item.ToArray());
                    // Normalises CR LF and lone CR to LF before splitting, unlike the main text,
                    // which splits only on CR LF and LF.
                    string[] arrTrail = textTrail.Replace("\r\n", "\r").Replace("\r", "\n").Split('\n');
                    List<string> permLines = new List<string>();
                    StiPdfImportUtils.PdfDocumentPreparer(doc, arrTrail, isStartXref, startOffset, lines, permLines, objLines, isTrailer, objStmLines, prev);
                    trailerLines.Add(permLines);
                }
            }
            // Builds the base objects; objects from the tails are appended after them, which is
            // why the last occurrence of an ID in the dedupe step comes from a tail.
            StiPdfImportUtils.ObjectCreator(changedLines, isBlock, baseObject, objects);
            if (trailerTPerm.Count > 0)
            {
                foreach (var item in trailerLines)
                {
                    // Objects from this tail go into objForCreate and are then appended to
                    // objects.
                    StiPdfImportUtils.ObjectCreator(item, isBlock, baseObject, objForCreate);
                    // Caps the batch at the last Size read from cross-reference stream data by
                    // removing items from index Size on. Example: Size 40 and 55 items removes the
                    // 15 items at indices 40 to 54; with no Size recorded nothing is removed.
                    if (arrIndecesInObjStm.Count > 0 && arrIndecesInObjStm[arrIndecesInObjStm.Count - 1] < objForCreate.Count)
                    {
                        objForCreate.RemoveRange(arrIndecesInObjStm[arrIndecesInObjStm.Count - 1], objForCreate.Count - arrIndecesInObjStm[arrIndecesInObjStm.Count - 1]);
                    }
                    foreach (var newItem in objForCreate)
                    {
                        objects.Add(newItem);
                    }
                }
                // Marks every position whose ID appears again further on, so for each ID only the
                // last occurrence survives. Example: IDs 7, 3, 7, 7 mark positions 0 and 2,
                // leaving 3 and the final 7. Null entries are passed over here and removed
                // afterwards. The pairwise scan grows with the square of the object count.
                for (int i = 0; i < objects.Count - 1; i++)
                {
                    for (int j = i + 1; j < objects.Count; j++)
                    {
                        if (objects[i] != null && objects[j] != null)
                        {
                            if (objects[i].ID == objects[j].ID)
                            {
                                // Keeps a position from being added twice when its ID has more
                                // than one later match.
                                bool addRemove = true;
                                foreach (var item in arrIndeces)
                                {
                                    if (item == i)
                                    {
                                        addRemove = false;
                                    }
                                }
                                if (addRemove)
                                {
                                    arrIndeces.Add(i);

                                }
                            }
                        }
                    }
                }
                // Removal goes from the highest position down so the remaining marked positions
                // stay valid; sorting makes that order hold.
                arrIndeces.Sort();
                if (arrIndeces.Count > 0)
                {
                    for (int i = arrIndeces.Count - 1; i >= 0; i--)
                    {
                        objects.RemoveAt(arrIndeces[i]);
                    }
                    arrIndeces.Clear();
                }

            }
            // Rebuilds the list without nulls whether or not tails were merged, so later loops can
            // read every entry directly.
            var nullObjects = new List<StiPdfImportObject>();
            foreach (var item in objects)
            {
                if (item != null)
                {
                    nullObjects.Add(item);
                }
            }
            objects.Clear();
            objects = nullObjects;
            #region Create properties for Elements
            // Per object, turns content lines into numbered Properties keys such as
            // colorRectangle0 or text2. Each key family has its own counter that restarts for
            // every object; some families share a counter so that entries stay paired by index for
            // the page pass.
            foreach (var obj in objects)
            {
                // print counts fill colours, off clipping rectangles, offOblique text positions,
                // offRig lines ending in w, offApr Tj lines; rectForBorder is shared by stroked
                // and filled rectangles, and rectForSurface counts surface colours.
                int print = 0;
                int off = 0;
                int offOblique = 0;
                int offRig = 0;
                int offApr = 0;
                int transI = 0;
                int rectForBorder = 0;
                int rectForSurface = 0;
                int surfaceTransI = 0;
                int pathTransI = 0;
                int pathMSt = 0;
                int pathLSt = 0;
                int pathPaint = 0;
                int mainColor = 0;
                int type = 0;
                int watermarkSize = 0;
                // Last stroking colour seen outside text, reused for later paths that start
                // without their own colour.
                string colorChange = "";
                // True between BT and ET; colour lines inside text are not classified.
                bool isTextBlock = false;
                // True between q and the next Q while lines are copied into goodLines.
                bool isTransec = false;
                // isMatrics means a cm line arrived since the last Q; isSaveMatrix means the cm
                // list changed and must be composed again.
                bool isMatrics = false;
                bool isSaveMatrix = true;
                List<string> matritixLines = new List<string>();
                List<string> goodLines = new List<string>();
                // Starts as identity; composed from the cm lines, and set to null on Q.
                Matrix matrix = new Matrix();
                if (obj != null)
                {
                    // Copies the lines between each q and the next Q into linesQInBlocks; a nested
                    // q does not start a new block and is copied like any other line, and the
                    // first Q ends the block.
                    foreach (var line in obj.StringLines)
                    {
                        if (line == "Q")
                        {
                            var goodLinesPerm = new List<string>();
                            isTransec = false;
                            foreach (var item in goodLines)
                            {
                                goodLinesPerm.Add(item);
                            }
                            linesQInBlocks.Add(goodLinesPerm);
                            goodLines.Clear();
                        }
                        if (isTransec)
                        {
                            goodLines.Add(line);
                        }
                        if (line == "q")
                        {
                            isTransec = true;
                        }
                    }

                    // Main classification loop. The chain below is ordered so longer suffixes win:
                    // re S is tested before the general S test, l S before it too, and each line
                    // lands in at most one branch.
                    for (int i = 0; i < obj.StringLines.Count; i++)
                    {
                        var length = obj.StringLines[i].Length;
                        // Composes the collected cm lines at the first line that does not end in
                        // cm, before the chain runs, so a filled rectangle on that same line
                        // already sees the new matrix.
                        if (isMatrics && length > 1 && isSaveMatrix && length > 1 && obj.StringLines[i].Substring(length - 2) != "cm")
                        {
                            List<Matrix> lyst = new List<Matrix>();
                            foreach (var item in matritixLines)
                            {
                                var arrLine = item.Split(' ');
                                List<float> floats = new List<float>();
                                // Only lines of exactly seven tokens, six numbers and the
                                // operator, become matrices; any other cm line is passed over.
                                if (arrLine.Length == 7)
                                {
                                    for (int k = 0; k < arrLine.Length - 1; k++)
                                    {
                                        floats.Add(float.Parse(arrLine[k], System.Globalization.CultureInfo.InvariantCulture));
                                    }
                                    // Matrix takes the six values in the same order as the cm
                                    // operands.
                                    Matrix currM = new Matrix(floats[0], floats[1], floats[2], floats[3], floats[4], floats[5]);
                                    lyst.Add(currM);
                                }
                            }
                            // Multiply prepends by default, so the result is the last matrix times
                            // the earlier ones down to the first; TransformPoints then applies the
                            // last cm first. matrix refers to the same object as lyst[0], which
                            // Multiply changes in place.
                            if (lyst.Count > 0)
                            {
                                matrix = lyst[0];
                                for (int k = 1; k < lyst.Count; k++)
                                {
                                    matrix.Multiply(lyst[k]);
                                }
                            }
                            // Stops recomposing on each following line until another cm arrives.
                            isSaveMatrix = false;
                        }
                        // Q drops all collected cm lines and the matrix, so the next cm starts a
                        // fresh list.
                        if (isMatrics && obj.StringLines[i] == "Q")
                        {
                            isMatrics = false;
                            matritixLines.Clear();
                            matrix = null;
                        }

                        #region Distribution
                        // Lines opening with a slash are named entries or operators with a name
                        // operand; gs lines are excluded here and taken by the next branch.
                        if (length > 1 && obj.StringLines[i][0] == '/' && obj.StringLines[i].Substring(length - 2) != "gs")
                        {
                            // Outside text, a name line ending in Do is an image draw: the
                            // previous line, read later as a cm with six numbers, is stored as its
                            // size and position, and the name line under the same index.
                            if (!isTextBlock && length > 1 && obj.StringLines[i].Substring(length - 2) == "Do")
                            {
                                obj.Properties[$"watermarkSize{watermarkSize}"] = obj.StringLines[i - 1];
                                obj.Properties[$"watermarkName{watermarkSize}"] = obj.StringLines[i];
                                watermarkSize++;
                            }
                            else
                            {
                                // Splits name from value at the first space after the slash.
                                // Example: '/Subtype /Widget' gives key Subtype and value Widget;
                                // '/Off' has no space, so spacePosition becomes the last index,
                                // the key is everything after the slash and the value stays empty.
                                var spacePosition = obj.StringLines[i].IndexOf(" ", 1);
                                if (spacePosition == -1)
                                {
                                    spacePosition = length - 1;
                                }
                                var key = "";
                                var value = "";
                                var symb = obj.StringLines[i][spacePosition];
                                if (symb == ' ')
                                {
                                    key = obj.StringLines[i].Substring(1, spacePosition - 1);
                                }
                                else
                                {
                                    key = obj.StringLines[i].Substring(1, spacePosition);
                                }
                                if (spacePosition < length - 1)
                                {
                                    value = obj.StringLines[i].Substring(spacePosition + 1);
                                }
                                // Keeps only the first token of Length, so an indirect '12 0 R'
                                // becomes '12'.
                                if (key == "Length")
                                {
                                    var value1 = value.Split(' ')[0];
                                    if (value1 != null)
                                    {
                                        value = value1;
                                    }
                                }
                                // Drops one leading slash from name values, or a space plus slash
                                // when the value starts with a space. Example: '/Widget' becomes
                                // Widget.
                                var isSlashRemoved = false;
                                if (value.Length > 0)
                                {
                                    symb = value[0];
                                    if (symb.ToString() == "/")
                                    {
                                        value = value.Substring(1);
                                        isSlashRemoved = true;
                                    }
                                }
                                if (!isSlashRemoved && value.Length > 1)
                                {
                                    symb = value[0];
                                    if (symb.ToString() == " ")
                                    {
                                        symb = value[1];
                                        if (symb.ToString() == "/")
                                        {
                                            value = value.Substring(2);
                                        }
                                    }
                                }
                                // The first Type sets obj.Type; later Type entries other than Page
                                // go to type0, type1 and so on; Page always takes over obj.Type.
                                // Example: Annot then Page leaves the type as Page.
                                if (key == "Type" && string.IsNullOrEmpty(obj.Type))
                                {
                                    obj.Type = value;
                                }
                                else if (key == "Type" && !string.IsNullOrEmpty(obj.Type) && value != "Page")
                                {
                                    obj.Properties[$"type{type}"] = value;
                                    type++;
                                }
                                else if (key == "Type" && value == "Page")
                                {
                                    obj.Type = value;
                                }
                                else
                                {
                                    // A V ending in R is an indirect reference and is stored as
                                    // V1, leaving V for direct values. Example: '/V 12 0 R' stores
                                    // '12 0 R' under V1.
                                    if (key == "V" && value.Length > 1)
                                    {
                                        symb = value[value.Length - 1];
                                        if (symb.ToString() == "R")
                                        {
                                            key = "V1";
                                            obj.Properties[key] = value;
                                            continue;
                                        }
                                    }
                                    // A line holding only a key and an opening bracket has its
                                    // array on the next line, and that line becomes the value. A
                                    // repeated key overwrites its earlier value.
                                    if (value == "[" && obj.StringLines[i].Split(' ').Length == 2 && i + 1 < obj.StringLines.Count)
                                    {
                                        obj.Properties[key] = obj.StringLines[i + 1];
                                    }
                                    else
                                    {
                                        obj.Properties[key] = value;
                                    }

                                }
                            }
                        }
                        else if (length > 1 && obj.StringLines[i][0] == '/' && obj.StringLines[i].Substring(length - 2) == "gs")
                        {
                            // Graphics-state lines are sorted by context into path, surface or
                            // general transparency, and stored without their leading slash.
                            var dividedLine = obj.StringLines[i];
                            if (dividedLine.Length > 0)
                            {
                                var symb = dividedLine[0];
                                if (symb.ToString() == "/")
                                {
                                    dividedLine = dividedLine.Substring(1);
                                }
                            }
                            // A P fourth from the end marks path transparency at once.
                            if (dividedLine.Length > 4)
                            {
                                var symb = dividedLine[dividedLine.Length - 4];
                                if (symb.ToString() == "P")
                                {
                                    obj.Properties[$"pathTransparency{pathTransI}"] = dividedLine;
                                    pathTransI++;
                                    continue;
                                }
                            }
                            // After a stroking colour (RG) and not before a stroked rectangle, the
                            // state belongs to a path. The test reads the lines before and after,
                            // so a gs line needs neighbours on both sides.
                            if (obj.StringLines[i - 1].Length > 1 && obj.StringLines[i + 1].Length > 3 && obj.StringLines[i - 1].Substring(obj.StringLines[i - 1].Length - 2) == "RG" && obj.StringLines[i + 1].Substring(obj.StringLines[i + 1].Length - 4) != "re S")
                            {
                                obj.Properties[$"pathTransparency{pathTransI}"] = dividedLine;
                                pathTransI++;
                            }
                            else if (i > 1 && obj.StringLines[i - 2] != "2 J")
                            {
                                // After a fill colour and before a filled rectangle it is surface
                                // transparency, paired by index with colorSurface; anything else
                                // is general transparency. When the line two back is 2 J, neither
                                // is stored.
                                if (obj.StringLines[i - 1].Length > 1 && obj.StringLines[i + 1].Length > 3 && obj.StringLines[i - 1].Substring(obj.StringLines[i - 1].Length - 2) == "rg" && obj.StringLines[i + 1].Substring(obj.StringLines[i + 1].Length - 4) == "re f")
                                {
                                    obj.Properties[$"surfaceTransparency{surfaceTransI}"] = dividedLine;
                                    surfaceTransI++;
                                }
                                else
                                {
                                    obj.Properties[$"transparency{transI}"] = dividedLine;
                                    transI++;
                                }
                            }
                        }
                        else if (length > 3 && obj.StringLines[i].Substring(length - 4) == "re S")
                        {
                            // Stroked and filled rectangles share rectForBorder, so index n names
                            // one kind or the other but never both; the surface walk in the page
                            // pass relies on that.
                            var dividedLine = obj.StringLines[i];

                            obj.Properties[$"rectangleBorderConstruction{rectForBorder}"] = dividedLine;
                            rectForBorder++;
                        }
                        else if (length > 3 && obj.StringLines[i].Substring(length - 4) == "re f")
                        {
                            var dividedLine = obj.StringLines[i];
                            if (dividedLine.Length > 0 && dividedLine.ToString() != "2 J")
                            {
                                // Under an active cm, the rectangle's corners go through the
                                // composed matrix and are stored as x, y minus height, width,
                                // height. Example: cm '1 0 0 1 10 20' and '5 5 100 50 re f' map
                                // the corners to (15,25), (115,25), (115,75) and store '15 -25 100
                                // 50 re f'.
                                if (isMatrics)
                                {
                                    var splittedLine = dividedLine.Split(' ');
                                    List<float> list = new List<float>();
                                    if (splittedLine.Length > 1)
                                    {
                                        // Parses all tokens but the last two, re and f, giving x,
                                        // y, width and height.
                                        for (int j = 0; j < splittedLine.Length - 2; j++)
                                        {
                                            list.Add(float.Parse(splittedLine[j], System.Globalization.CultureInfo.InvariantCulture));
                                        }
                                    }
                                    // Switches to en-US while the floats are formatted into
                                    // newLine so the decimal separator is a period whatever the
                                    // user's culture, then puts the previous culture back.
                                    var c = Thread.CurrentThread.CurrentCulture;
                                    Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US", false);
                                    PointF[] points = { new PointF(list[0], list[1]), new PointF(list[0] + list[2], list[1]), new PointF(list[0] + list[2], list[1] + list[3]), new PointF(list[0], list[1] + list[3]) };
                                    matrix.TransformPoints(points);
                                    var x = points[0].X;
                                    var y = points[0].Y;
                                    // Absolute differences keep sizes positive under a flipping
                                    // matrix; only corners 0, 1 and 2 are used.
                                    var width = Math.Abs(points[1].X - points[0].X);
                                    var height = Math.Abs(points[2].Y - points[0].Y);

                                    string newLine = $"{x} {(y - height)} {width} {height} re f";

                                    obj.Properties[$"colorRectangle{rectForBorder}"] = newLine;

                                    Thread.CurrentThread.CurrentCulture = c;
                                }
                                else
                                {
                                    // Without a cm the line is stored unchanged, with the
                                    // coordinates as written in the content.
                                    obj.Properties[$"colorRectangle{rectForBorder}"] = dividedLine;
                                }
                                rectForBorder++;
                            }
                        }
                        else if (length > 5 && obj.StringLines[i].Substring(length - 6) == "re W n")
                        {
                            // Clipping rectangles become textRectangle entries in order.
                            var dividedLine = obj.StringLines[i];
                            obj.Properties[$"textRectangle{off}"] = dividedLine;
                            off++;
                        }
                        else if (length > 1 && obj.StringLines[i].Substring(length - 2) == "Td")
                        {
                            // Td lines become textPosition entries in order.
                            var dividedLine = obj.StringLines[i];
                            obj.Properties[$"textPosition{offOblique}"] = dividedLine;
                            offOblique++;
                        }
                        else if (length > 0 && obj.StringLines[i][length - 1] == 'w')
                        {
                            // Any line ending in w lands here; the page pass reads
                            // textGraficsState n as the width of path n.
                            var dividedLine = obj.StringLines[i];
                            if (dividedLine.Length > 0 && dividedLine.ToString() != " ")
                            {
                                obj.Properties[$"textGraficsState{offRig}"] = dividedLine;
                                offRig++;
                            }
                        }
                        else if (length > 1 && obj.StringLines[i].Substring(length - 2) == "Tj")
                        {
                            // Tj lines become text entries in order.
                            var dividedLine = obj.StringLines[i];
                            obj.Properties[$"text{offApr}"] = dividedLine;
                            offApr++;
                        }
                        else if (length > 1 && obj.StringLines[i].Substring(length - 2) == " m")
                        {
                            // pathConstructionM and pathConstructionL keep separate counters, so
                            // the page pass pairs the n-th m line with the n-th l line.
                            var dividedLine = obj.StringLines[i];
                            obj.Properties[$"pathConstructionM{pathMSt}"] = dividedLine;
                            pathMSt++;

                            // When neither of the two previous lines set a stroking colour, the
                            // last RG colour is stored again as the next mainColor, keeping
                            // mainColor n aligned with path n. Example: RG, m, l, then m, l again
                            // repeats the colour for the second path.
                            if (i > 1 && obj.StringLines[i - 1].Length > 1 && obj.StringLines[i - 2].Length > 1 && obj.StringLines[i - 1].Substring(obj.StringLines[i - 1].Length - 2) != "RG" && obj.StringLines[i - 2].Substring(obj.StringLines[i - 2].Length - 2) != "RG")
                            {
                                if (!string.IsNullOrEmpty(colorChange))
                                {
                                    obj.Properties[$"mainColor{mainColor}"] = colorChange;
                                    mainColor++;
                                }
                            }
                        }
                        else if (length > 1 && obj.StringLines[i].Substring(length - 2) == " l")
                        {
                            // A line-to, with or without a trailing stroke, completes the path
                            // entry started by the matching m.
                            var dividedLine = obj.StringLines[i];
                            obj.Properties[$"pathConstructionL{pathLSt}"] = dividedLine;
                            pathLSt++;
                        }
                        else if (length > 3 && obj.StringLines[i].Substring(length - 4) == " l S")
                        {
                            var dividedLine = obj.StringLines[i];
                            obj.Properties[$"pathConstructionL{pathLSt}"] = dividedLine;
                            pathLSt++;
                        }
                        else if (length > 1 && obj.StringLines[i].Substring(length - 2) == "cm")
                        {
                            // Collects cm lines; composition waits for the first line that is not
                            // a cm.
                            var dividedLine = obj.StringLines[i];
                            isMatrics = true;
                            matritixLines.Add(dividedLine);
                            isSaveMatrix = true;
                        }
                        else if (length > 0 && obj.StringLines[i][length - 1] == 'S')
                        {
                            // Any other line ending in S is recorded as path painting.
                            var dividedLine = obj.StringLines[i];
                            obj.Properties[$"pathPainting{pathPaint}"] = dividedLine;
                            pathPaint++;
                        }
                        else if (length > 1)
                        {
                            // BT turns text mode on before the colour tests and ET turns it off
                            // after them.
                            switch (obj.StringLines[i])
                            {
                                case "BT":
                                    isTextBlock = true;
                                    break;
                                default:
                                    break;
                            }

                            // Outside text, a fill colour is matched to what follows: gs then re
                            // f, re f alone, or re S make it the next colorSurface; anything else
                            // makes it a color entry. Lines starting with q or Q and colours right
                            // after 2 J are skipped.
                            if (!isTextBlock && obj.StringLines[i].Substring(obj.StringLines[i].Length - 2) == "rg")
                            {
                                var dividedLine = obj.StringLines[i];
                                if (dividedLine.Length > 0)
                                {
                                    var symb = dividedLine[0];
                                    if (symb.ToString() != "q")
                                    {
                                        symb = dividedLine[0];
                                        if (symb.ToString() != "Q" && i > 0 && obj.StringLines[i - 1] != "2 J")
                                        {
                                            // Reads one or two lines after the colour, so it needs
                                            // lines after it.
                                            if (obj.StringLines[i + 1].Length > 1 && obj.StringLines[i + 2].Length > 3 && obj.StringLines[i + 1].Substring(obj.StringLines[i + 1].Length - 2) == "gs" && obj.StringLines[i + 2].Substring(obj.StringLines[i + 2].Length - 4) == "re f")
                                            {
                                                obj.Properties[$"colorSurface{rectForSurface}"] = dividedLine;
                                                rectForSurface++;
                                            }
                                            else if (obj.StringLines[i + 1].Length > 3 && obj.StringLines[i + 1].Substring(obj.StringLines[i + 1].Length - 4) == "re f")
                                            {
                                                obj.Properties[$"colorSurface{rectForSurface}"] = dividedLine;
                                                rectForSurface++;
                                            }
                                            else if (obj.StringLines[i + 1].Length > 3 && obj.StringLines[i + 1].Substring(obj.StringLines[i + 1].Length - 4) == "re S")
                                            {
                                                obj.Properties[$"colorSurface{rectForSurface}"] = dividedLine;
                                                rectForSurface++;
                                            }
                                            else
                                            {
                                                obj.Properties[$"color{print}"] = dividedLine;
                                                print++;
                                            }
                                        }

                                    }
                                }
                            }
                            else if (!isTextBlock && obj.StringLines[i].Substring(obj.StringLines[i].Length - 2) == "RG")
                            {
                                var dividedLine = obj.StringLines[i];
                                // A stroking colour before re S is a surface colour; otherwise it
                                // becomes the current path colour and the next mainColor.
                                if (obj.StringLines[i + 1].Length > 3 && obj.StringLines[i + 1].Substring(obj.StringLines[i + 1].Length - 4) == "re S")
                                {
                                    obj.Properties[$"colorSurface{rectForSurface}"] = dividedLine;
                                    rectForSurface++;
                                }
                                else if (dividedLine.Length > 0)
                                {
                                    var symb = dividedLine[0];
                                    if (symb.ToString() != "q")
                                    {
                                        symb = dividedLine[0];
                                        if (symb.ToString() != "Q")
                                        {
                                            // Remembered so later path starts without their own RG
                                            // can reuse it.
                                            colorChange = dividedLine;
                                            obj.Properties[$"mainColor{mainColor}"] = dividedLine;
                                            mainColor++;

                                        }
                                    }
                                }
                            }

                            switch (obj.StringLines[i])
                            {
                                case "ET":
                                    isTextBlock = false;
                                    break;
                                default:
                                    break;
                            }
                        }
                        #endregion
                    }

                }
                // Objects that produced no properties are relabelled UnidentifiedElement and
                // reread as raw text; fonts, field name and value are taken from each line split
                // at slashes.
                if (obj != null && obj.Properties.Count == 0)
                {
                    obj.Type = "UnidentifiedElement";
                    foreach (var item in obj.StringLines)
                    {
                        bool secondLine = false;
                        var stringBuilder = new StringBuilder();
                        bool isRemove = true;
                        // Each line starts with fresh rejoin state; every segment between slashes
                        // is tested in turn.
                        var splittedLine = item.Split('/');
                        if (splittedLine.Length != 0)
                        {
                            var fontItems = new List<string>();

                            #region Fonts block
                            for (int i = 0; i < splittedLine.Length; i++)
                            {
                                // After a Font<< segment, takes every following segment up to and
                                // including the first one ending in >; each is read as font name,
                                // object number, generation and R.
                                if (splittedLine[i] == "Font<<")
                                {
                                    bool isFirst = true;
                                    for (int j = i + 1; j < splittedLine.Length; j++)
                                    {
                                        // The first segment ending in > closes the list, and
                                        // isFirst then blocks every later segment on this line.
                                        if (splittedLine[j].Length > 0 && splittedLine[j][splittedLine[j].Length - 1] == '>' && isFirst)
                                        {
                                            fontItems.Add(splittedLine[j]);
                                            isFirst = false;
                                        }
                                        else if (isFirst)
                                        {
                                            fontItems.Add(splittedLine[j]);
                                        }
                                    }
                                }
                                // Drops entries whose name is already in doc.Fonts. This runs for
                                // every segment, so fonts created in one iteration are filtered
                                // out in the next instead of being created twice.
                                var removeIndices = new List<int>();
                                {
                                    if (fontItems.Count > 0)
                                    {
                                        for (int j = 0; j < fontItems.Count; j++)
                                        {
                                            for (int k = 0; k < doc.Fonts.Count; k++)
                                            {
                                                if (fontItems[j].Split(' ')[0] == doc.Fonts[k].Name)
                                                {
                                                    removeIndices.Add(j);
                                                }
                                            }
                                        }
                                        removeIndices.Sort();
                                    }
                                    if (removeIndices.Count > 0)
                                    {
                                        // Removal runs from the highest index down so earlier
                                        // indexes stay valid.
                                        for (int j = removeIndices.Count - 1; j >= 0; j--)
                                        {
                                            fontItems.RemoveAt(removeIndices[j]);
                                        }
                                    }
                                }
                                if (fontItems.Count > 0)
                                {
                                    // For each new font the name, the object lookup, a ToUnicode
                                    // or Differences map and a System.Drawing font are set up
                                    // before the font joins doc.Fonts.
                                    foreach (var currFontItem in fontItems)
                                    {
                                        StiPdfImportFont newFont = new StiPdfImportFont();
                                        // The first token is the resource name and the second the
                                        // object number; the font dictionary is read from that
                                        // object's second line.
                                        newFont.Name = currFontItem.Split(' ')[0];
                                        var objIDFont = int.Parse(currFontItem.Split(' ')[1]);
                                        var fontObj = StiPdfImportUtils.GetObjById(objects, objIDFont);
                                        var splittedFontAttributes = fontObj.StringLines[1].Split('/');
                                        string nameFromFontObj = "";

                                        for (int f = 0; f < splittedFontAttributes.Length; f++)
                                        {
                                            // The segment after BaseFont gives the family as the
                                            // part after the first plus sign; a name without a
                                            // plus leaves nameFromFontObj empty. Example:
                                            // 'XYZ+Name' gives Name.
                                            if (splittedFontAttributes[f] == "BaseFont")
                                            {
                                                if (splittedFontAttributes[f + 1].Split('+').Length > 1)
                                                {
                                                    nameFromFontObj = splittedFontAttributes[f + 1].Split('+')[1];
                                                }
                                            }
                                            // ToUnicode switches the font to Unicode mode and
                                            // reads the referenced stream's lines; a line starting
                                            // with < is stripped of brackets and line breaks and,
                                            // if exactly two codes remain, added as a mapping.
                                            // Example: '<0003> <0020>' maps 0003 to 0020. FFFF
                                            // source codes are skipped and failed adds ignored.
                                            if (splittedFontAttributes[f].Split(' ')[0] == "ToUnicode")
                                            {
                                                var charIndex = int.Parse(splittedFontAttributes[f].Split(' ')[1]);
                                                newFont.IsUnicode = true;
                                                var unicodeLines = StiPdfImportUtils.ChangedStreamStringFinder(pdfBytes, charIndex);
                                                foreach (var line in unicodeLines)
                                                {
                                                    if (!string.IsNullOrEmpty(line))
                                                    {
                                                        var firstChar = line[0];
                                                        if (firstChar == '<')
                                                        {
                                                            var withOutMarks = line.Replace("<", "").Replace(">", "").Replace("\n", "\r").Replace("\r", "");
                                                            var codes = withOutMarks.Split(' ');
                                                            if (codes.Length == 2 && codes[0] != "FFFF")
                                                            {
                                                                try
                                                                {
                                                                    newFont.CharEncodingCollection.Add(codes[0], codes[1]);
                                                                }
                                                                catch
                                                                {

                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Without ToUnicode, an Encoding reference is followed to
                                        // read its Differences array.
                                        if (!newFont.IsUnicode)
                                        {
                                            for (int f = 0; f < splittedFontAttributes.Length; f++)
                                            {
                                                if (splittedFontAttributes[f].Split(' ').Length > 1 && splittedFontAttributes[f].Split(' ')[0] == "Encoding")
                                                {
                                                    var encodingObjIndex = int.Parse(splittedFontAttributes[f].Split(' ')[1]);
                                                    var encodingObj = StiPdfImportUtils.GetObjById(objects, encodingObjIndex);
                                                    // The Differences text is built once per encoding
                                                    // object and cached in its Properties, so fonts
                                                    // sharing that object reuse it; the text is the
                                                    // start code, a space, then slash-joined glyph
                                                    // names.
                                                    if (string.IsNullOrEmpty(encodingObj.Properties["Differences"] as string))
                                                    {
                                                        StringBuilder stringBuilderForDifferences = new StringBuilder();
                                                        foreach (var diff in encodingObj.StringLines)
                                                        {
                                                            var spltDif = diff.Split('/');
                                                            bool isDifferences = false;
                                                            if (spltDif.Length > 1)
                                                            {
                                                                foreach (var spl in spltDif)
                                                                {
                                                                    // Order within a segment: a closing ]>> stops
                                                                    // collection and keeps its name, an open collection
                                                                    // appends the segment, and Differences[ starts
                                                                    // collection with the number after one skipped
                                                                    // character.
                                                                    if (spl.Split(']').Length > 1 && spl.Split(']')[1] == ">>")
                                                                    {
                                                                        isDifferences = false;
                                                                        stringBuilderForDifferences.Append("/" + spl.Split(']')[0]);
                                                                    }
                                                                    if (isDifferences)
                                                                    {
                                                                        stringBuilderForDifferences.Append("/" + spl);
                                                                    }
                                                                    if (spl.Split('[').Length > 1 && spl.Split('[')[0] == "Differences")
                                                                    {
                                                                        isDifferences = true;
                                                                        stringBuilderForDifferences.Append(spl.Split('[')[1].Remove(0, 1) + " ");
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        encodingObj.Properties["Differences"] = stringBuilderForDifferences.ToString();
                                                    }
                                                    var diffBlock = (encodingObj.Properties["Differences"] as string).Split(' ');
                                                    int beginDifferences = 0;

                                                    // The first token is the start code when it is a
                                                    // number, otherwise the second token.
                                                    if (int.TryParse(diffBlock[0], out beginDifferences))
                                                    {
                                                        beginDifferences = int.Parse(diffBlock[0]);
                                                    }
                                                    else
                                                    {
                                                        beginDifferences = int.Parse(diffBlock[1]);
                                                    }
                                                    // Glyph names come from the second token without its
                                                    // first and last characters; the d-th name is stored
                                                    // under code start + d.
                                                    var charsDif = diffBlock[1].Remove(diffBlock[1].Length - 1, 1).Remove(0, 1).Split('/');
                                                    newFont.IsWinAnsi = true;
                                                    for (int d = 0; d < charsDif.Length; d++)
                                                    {
                                                        try
                                                        {
                                                            newFont.CharEncodingCollection.Add(beginDifferences + d, charsDif[d]);
                                                        }
                                                        catch
                                                        {

                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // FontFamily throws ArgumentException for an empty or
                                        // unknown family, so such fonts fall back to Arial; either
                                        // way the size is 9 points.
                                        try
                                        {
                                            newFont.PdfFont = new Font(new FontFamily(nameFromFontObj), 9, FontStyle.Regular, GraphicsUnit.Point);

                                        }
                                        catch
                                        {
                                            newFont.PdfFont = new Font(new FontFamily("Arial"), 9, FontStyle.Regular, GraphicsUnit.Point);

                                        }
                                        // The font is added even when no character mapping was
                                        // found.
                                        doc.Fonts.Add(newFont);

                                    }
                                }

                                // FontName comes from the second segment after Font<<: all tokens
                                // but the last three are joined without spaces and the part after
                                // the last plus is kept. Example: 'XYZ+Name 5 0 R' gives Name.
                                if (i + 2 < splittedLine.Length && splittedLine[i] == "Font<<")
                                {
                                    var objName = splittedLine[i + 2].Split(' ');
                                    string name = "";
                                    for (int j = 0; j < objName.Length - 3; j++)
                                    {
                                        name += objName[j];
                                    }

                                    objName = name.Split('+');
                                    if (objName.Length != 0)
                                    {
                                        name = objName[objName.Length - 1];
                                    }
                                    obj.Properties["FontName"] = name;
                                }
                                // A DA segment ending in ) is kept whole; otherwise the first
                                // token of the next segment is stored, and the value lookup below
                                // compares it with font names.
                                if (splittedLine[i].Length > 1 && splittedLine[i][0] == 'D' && splittedLine[i][1] == 'A')
                                {
                                    if (splittedLine[i][splittedLine[i].Length - 1] == ')')
                                    {
                                        obj.Properties["DA"] = splittedLine[i];
                                    }
                                    else if (i + 1 < splittedLine.Length)
                                    {
                                        obj.Properties["DA"] = splittedLine[i + 1].Split(' ')[0];
                                    }

                                }
                                // && binds tighter than ||, so this branch runs for a V( segment
                                // and also for any segment while a value split at slashes is being
                                // rejoined.
                                if (splittedLine[i].Length > 1 && splittedLine[i][0] == 'V' && splittedLine[i][1] == '(' || secondLine)
                                {
                                    // A complete value ends in >. With a zero char at index 4,
                                    // four leading and three trailing characters are cut;
                                    // otherwise V( and the last three. Example: 'V(abc)>>' gives
                                    // abc. Zero chars are removed afterwards.
                                    if (splittedLine[i][splittedLine[i].Length - 1] == '>' && !secondLine)
                                    {
                                        var strTj = splittedLine[i];
                                        if (splittedLine[i].Length > 4 && splittedLine[i][4] == '\0')
                                        {
                                            strTj = splittedLine[i].Remove(splittedLine[i].Length - 3, 3).Remove(0, 4).Replace("\0", "");
                                        }
                                        else if (splittedLine[i].Length > 2 && splittedLine[i][splittedLine[i].Length - 1] == '>')
                                        {
                                            strTj = splittedLine[i].Remove(splittedLine[i].Length - 3, 3).Remove(0, 2).Replace("\0", "");
                                        }
                                        else
                                        {
                                            strTj = splittedLine[i].Remove(0, 2).Replace("\0", "");
                                        }

                                        obj.Properties["Value"] = strTj;
                                    }
                                    else if (splittedLine[i][splittedLine[i].Length - 1] == '>' & secondLine)
                                    {
                                        // End of a rejoined value: the segment is added after a
                                        // slash and the whole string is cut like a single one.
                                        // Example: 'V(a' then 'b)>>' rebuild 'V(a/b)>>', giving
                                        // a/b.
                                        stringBuilder.Append('/');
                                        stringBuilder.Append(splittedLine[i]);
                                        StringBuilder concatStringForJS = new StringBuilder();
                                        var newItemForConcat = stringBuilder.ToString();

                                        foreach (var tempSymb in newItemForConcat)
                                        {
                                            concatStringForJS.Append(tempSymb);
                                        }
                                        var strTj = concatStringForJS.ToString();
                                        if (strTj.Length > 4 && strTj[4] == '\0')
                                        {
                                            strTj = strTj.Remove(strTj.Length - 3, 3).Remove(0, 4).Replace("\0", "");
                                        }
                                        else if (strTj.Length > 2 && strTj[strTj.Length - 1] == '>')
                                        {
                                            strTj = strTj.Remove(strTj.Length - 3, 3).Remove(0, 2).Replace("\0", "");
                                        }
                                        else
                                        {
                                            strTj = strTj.Remove(0, 2).Replace("\0", "");
                                        }

                                        obj.Properties["Value"] = strTj;
                                        secondLine = false;
                                        stringBuilder.Clear();
                                    }
                                    else
                                    {
                                        // A value segment not yet ending in > starts or extends
                                        // the rejoin; the first piece goes in without a slash.
                                        secondLine = true;
                                        if (isRemove)
                                        {
                                            stringBuilder.Append(splittedLine[i]);
                                            isRemove = false;
                                        }
                                        else
                                        {
                                            stringBuilder.Append("/");
                                            stringBuilder.Append(splittedLine[i]);
                                        }

                                    }
                                }
                                else if (splittedLine[i].Length > 2 && splittedLine[i][0] == 'V' && splittedLine[i][2] == '(' || secondLine)
                                {
                                    // For V, one character, then (, a segment ending in ) plus one
                                    // character is cut directly. Example: 'V (abc) ' loses its
                                    // last two and first three characters, giving abc.
                                    if (splittedLine[i][splittedLine[i].Length - 2] == ')' && !secondLine)
                                    {
                                        var strTj = splittedLine[i];
                                        if (splittedLine[i].Length > 4 && splittedLine[i][4] == 0)
                                        {
                                            strTj = splittedLine[i].Remove(splittedLine[i].Length - 3, 3).Remove(0, 4).Replace("\0", "");
                                        }
                                        else if (splittedLine[i].Length > 2 && splittedLine[i][splittedLine[i].Length - 1] == '>')
                                        {
                                            strTj = splittedLine[i].Remove(splittedLine[i].Length - 3, 3).Remove(0, 2).Replace("\0", "");
                                        }
                                        else
                                        {
                                            strTj = splittedLine[i].Remove(splittedLine[i].Length - 2, 2).Remove(0, 3).Replace("\0", "");
                                        }

                                        obj.Properties["Value"] = strTj;
                                    }
                                    else if (splittedLine[i][splittedLine[i].Length - 1] == '>' & secondLine)
                                    {
                                        stringBuilder.Append('/');
                                        stringBuilder.Append(splittedLine[i]);
                                        StringBuilder concatStringForJS = new StringBuilder();
                                        var newItemForConcat = stringBuilder.ToString();

                                        foreach (var tempSymb in newItemForConcat)
                                        {
                                            concatStringForJS.Append(tempSymb);
                                        }
                                        var strTj = concatStringForJS.ToString();
                                        if (strTj.Length > 4 && strTj[4] == 0)
                                        {
                                            strTj = strTj.Remove(strTj.Length - 3, 3).Remove(0, 4).Replace("\0", "");
                                        }
                                        else if (strTj.Length > 2 && strTj[strTj.Length - 1] == '>')
                                        {
                                            strTj = strTj.Remove(strTj.Length - 3, 3).Remove(0, 2).Replace("\0", "");
                                        }
                                        else
                                        {
                                            strTj = strTj.Remove(0, 2).Replace("\0", "");
                                        }

                                        obj.Properties["Value"] = strTj;
                                        secondLine = false;
                                        stringBuilder.Clear();
                                    }
                                    else
                                    {
                                        secondLine = true;
                                        if (isRemove)
                                        {
                                            stringBuilder.Append(splittedLine[i]);
                                            isRemove = false;
                                        }
                                        else
                                        {
                                            stringBuilder.Append("/");
                                            stringBuilder.Append(splittedLine[i]);
                                        }
                                    }
                                }
                                // A bare V segment means the value is in the next segment; when
                                // that ends in >, the last two characters go. Example: segments
                                // 'V' and 'Yes>>' give Yes.
                                if (i + 1 < splittedLine.Length && splittedLine[i].Length == 1 && splittedLine[i][0] == 'V')
                                {
                                    var strTj = splittedLine[i + 1];
                                    if (strTj[strTj.Length - 1] == '>')
                                    {
                                        if (strTj.Length > 4 && strTj[4] == 0)
                                        {
                                            strTj = strTj.Remove(strTj.Length - 3, 3).Remove(0, 4).Replace("\0", "");
                                        }
                                        else if (strTj.Length > 2 && strTj[strTj.Length - 1] == '>')
                                        {
                                            strTj = strTj.Remove(strTj.Length - 2, 2).Replace("\0", "");
                                        }
                                        else
                                        {
                                            strTj = strTj.Replace("\0", "");
                                        }
                                        obj.Properties["Value"] = strTj;
                                    }
                                }
                                // T( gives the field name by cutting two leading characters and
                                // the last one, so 'T(Field1)' gives Field1.
                                if (splittedLine[i].Length > 1 && splittedLine[i][0] == 'T' && splittedLine[i][1] == '(')
                                {
                                    var strTj = splittedLine[i];
                                    if (splittedLine[i].Length > 4 && splittedLine[i][4] == 0)
                                    {
                                        strTj = splittedLine[i].Remove(splittedLine[i].Length - 1, 1).Remove(0, 4).Replace("\0", "");
                                    }
                                    else
                                    {
                                        strTj = splittedLine[i].Remove(splittedLine[i].Length - 1, 1).Remove(0, 2).Replace("\0", "");
                                    }
                                    obj.Properties["Name"] = strTj;
                                }
                                // For T, one character, then (, a zero char at index 5 cuts five
                                // leading and two trailing characters; otherwise two leading and
                                // one trailing.
                                if (splittedLine[i].Length > 2 && splittedLine[i][0] == 'T' && splittedLine[i][2] == '(')
                                {
                                    var strTj = splittedLine[i];
                                    if (splittedLine[i].Length > 4 && splittedLine[i][5] == 0)
                                    {
                                        strTj = splittedLine[i].Remove(splittedLine[i].Length - 2, 2).Remove(0, 5).Replace("\0", "");
                                    }
                                    else
                                    {
                                        strTj = splittedLine[i].Remove(splittedLine[i].Length - 1, 1).Remove(0, 2).Replace("\0", "");
                                    }
                                    obj.Properties["Name"] = strTj;
                                }

                            }
                            #endregion
                            // An N entry with more than three tokens refers to another object: its
                            // number is stored, that object's lines are scanned for fonts as
                            // above, and its content is read for shown text. Example: 'N 12 0 R>>'
                            // stores 12.
                            for (int i = 0; i < splittedLine.Length; i++)
                            {
                                if (splittedLine[i].Split(' ').Length > 3 && splittedLine[i].Split(' ')[0] == "N")
                                {
                                    obj.Properties["N"] = splittedLine[i].Split(' ')[1];
                                    // fontItems is reused for the referenced object's font
                                    // entries, so it is cleared first.
                                    var currObj = StiPdfImportUtils.GetObjById(objects, int.Parse(obj.Properties["N"] as string));
                                    fontItems.Clear();
                                    foreach (var itemForF in currObj.StringLines)
                                    {
                                        var splitForF = itemForF.Split('/');
                                        if (splitForF.Length != 0)
                                        {
                                            for (int k = 0; k < splitForF.Length; k++)
                                            {
                                                if (splitForF[k] == "Font<<")
                                                {
                                                    bool isFirst = true;
                                                    for (int m = k + 1; m < splitForF.Length; m++)
                                                    {
                                                        if (splitForF[m].Length > 0 && splitForF[m][splitForF[m].Length - 1] == '>' && isFirst)
                                                        {
                                                            fontItems.Add(splitForF[m]);
                                                            isFirst = false;
                                                        }
                                                        else if (isFirst)
                                                        {
                                                            fontItems.Add(splitForF[m]);
                                                        }
                                                    }
                                                }
                                                // Same known-font filtering as above, run for every
                                                // segment of each referenced line.
                                                var removeIndices = new List<int>();
                                                {
                                                    if (fontItems.Count > 0)
                                                    {
                                                        for (int j = 0; j < fontItems.Count; j++)
                                                        {
                                                            for (int l = 0; l < doc.Fonts.Count; l++)
                                                            {
                                                                if (fontItems[j].Split(' ')[0] == doc.Fonts[l].Name)
                                                                {
                                                                    removeIndices.Add(j);
                                                                }
                                                            }
                                                        }
                                                        removeIndices.Sort();
                                                    }
                                                    if (removeIndices.Count > 0)
                                                    {
                                                        for (int n = removeIndices.Count - 1; n >= 0; n--)
                                                        {
                                                            fontItems.RemoveAt(removeIndices[n]);
                                                        }
                                                    }
                                                }
                                                // Same font construction as for the object's own
                                                // lines.
                                                if (fontItems.Count > 0)
                                                {
                                                    foreach (var currFontItem in fontItems)
                                                    {
                                                        StiPdfImportFont newFont = new StiPdfImportFont();
                                                        newFont.Name = currFontItem.Split(' ')[0];
                                                        var objIDFont = int.Parse(currFontItem.Split(' ')[1]);
                                                        var fontObj = StiPdfImportUtils.GetObjById(objects, objIDFont);
                                                        var splittedFontAttributes = fontObj.StringLines[1].Split('/');
                                                        string nameFromFontObj = "";

                                                        for (int f = 0; f < splittedFontAttributes.Length; f++)
                                                        {
                                                            if (splittedFontAttributes[f] == "BaseFont")
                                                            {
                                                                if (splittedFontAttributes[f + 1].Split('+').Length > 1)
                                                                {
                                                                    nameFromFontObj = splittedFontAttributes[f + 1].Split('+')[1];
                                                                }
                                                            }
                                                            if (splittedFontAttributes[f].Split(' ')[0] == "ToUnicode")
                                                            {
                                                                var charIndex = int.Parse(splittedFontAttributes[f].Split(' ')[1]);
                                                                newFont.IsUnicode = true;
                                                                var unicodeLines = StiPdfImportUtils.ChangedStreamStringFinder(pdfBytes, charIndex);
                                                                foreach (var line in unicodeLines)
                                                                {
                                                                    if (!string.IsNullOrEmpty(line))
                                                                    {
                                                                        var firstChar = line[0];
                                                                        if (firstChar == '<')
                                                                        {
                                                                            var withOutMarks = line.Replace("<", "").Replace(">", "").Replace("\n", "\r").Replace("\r", "");
                                                                            var codes = withOutMarks.Split(' ');
                                                                            if (codes.Length == 2 && codes[0] != "FFFF")
                                                                            {
                                                                                try
                                                                                {
                                                                                    newFont.CharEncodingCollection.Add(codes[0], codes[1]);
                                                                                }
                                                                                catch
                                                                                {
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        if (!newFont.IsUnicode)
                                                        {
                                                            for (int f = 0; f < splittedFontAttributes.Length; f++)
                                                            {
                                                                if (splittedFontAttributes[f].Split(' ').Length > 1 && splittedFontAttributes[f].Split(' ')[0] == "Encoding")
                                                                {
                                                                    var encodingObjIndex = int.Parse(splittedFontAttributes[f].Split(' ')[1]);
                                                                    var encodingObj = StiPdfImportUtils.GetObjById(objects, encodingObjIndex);
                                                                    if (string.IsNullOrEmpty(encodingObj.Properties["Differences"] as string))
                                                                    {
                                                                        StringBuilder stringBuilderForDifferences = new StringBuilder();
                                                                        foreach (var diff in encodingObj.StringLines)
                                                                        {
                                                                            var spltDif = diff.Split('/');
                                                                            bool isDifferences = false;
                                                                            if (spltDif.Length > 1)
                                                                            {
                                                                                foreach (var spl in spltDif)
                                                                                {
                                                                                    if (spl.Split(']').Length > 1 && spl.Split(']')[1] == ">>")
                                                                                    {
                                                                                        isDifferences = false;
                                                                                        stringBuilderForDifferences.Append("/" + spl.Split(']')[0]);
                                                                                    }
                                                                                    if (isDifferences)
                                                                                    {
                                                                                        stringBuilderForDifferences.Append("/" + spl);
                                                                                    }
                                                                                    if (spl.Split('[').Length > 1 && spl.Split('[')[0] == "Differences")
                                                                                    {
                                                                                        isDifferences = true;
                                                                                        stringBuilderForDifferences.Append(spl.Split('[')[1].Remove(0, 1) + " ");
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                        encodingObj.Properties["Differences"] = stringBuilderForDifferences.ToString();
                                                                    }
                                                                    var diffBlock = (encodingObj.Properties["Differences"] as string).Split(' ');
                                                                    int beginDifferences = 0;

                                                                    if (int.TryParse(diffBlock[0], out beginDifferences))
                                                                    {
                                                                        beginDifferences = int.Parse(diffBlock[0]);
                                                                    }
                                                                    else
                                                                    {
                                                                        beginDifferences = int.Parse(diffBlock[1]);
                                                                    }
                                                                    var charsDif = diffBlock[1].Remove(diffBlock[1].Length - 1, 1).Remove(0, 1).Split('/');
                                                                    newFont.IsWinAnsi = true;
                                                                    for (int d = 0; d < charsDif.Length; d++)
                                                                    {
                                                                        try
                                                                        {
                                                                            newFont.CharEncodingCollection.Add(beginDifferences + d, charsDif[d]);
                                                                        }
                                                                        catch
                                                                        {

                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        try
                                                        {
                                                            newFont.PdfFont = new Font(new FontFamily(nameFromFontObj), 9, FontStyle.Regular, GraphicsUnit.Point);

                                                        }
                                                        catch
                                                        {
                                                            newFont.PdfFont = new Font(new FontFamily("Arial"), 9, FontStyle.Regular, GraphicsUnit.Point);

                                                        }
                                                        doc.Fonts.Add(newFont);

                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // The text '12 0 obj' for N = 12 must occur in the raw bytes
                                    // before that object's stream lines are read.
                                    string fonStrPosString = $"{int.Parse(obj.Properties["N"] as string)} 0 obj";
                                    var bytesOfFontStrPos = Encoding.ASCII.GetBytes(fonStrPosString);
                                    string stringForPor = "";
                                    StringBuilder stringBuilderResult = new StringBuilder();
                                    var indexForPos = StiPdfImportUtils.IndexOfSerchigBytes(pdfBytes, bytesOfFontStrPos);
                                    if (indexForPos != -1 && indexForPos < pdfBytes.Length)
                                    {
                                        var clearStrings = StiPdfImportUtils.ChangedStreamStringFinder(pdfBytes, int.Parse(obj.Properties["N"] as string));
                                        List<string> listOfSubStr = new List<string>();
                                        StiPdfImportFont fontForPos = new StiPdfImportFont();
                                        // Picks the font whose name equals DA; if that leaves no
                                        // PdfFont, the last font whose name is a non-empty
                                        // property of the referenced object is used.
                                        foreach (var font in doc.Fonts)
                                        {
                                            if (font.Name == obj.Properties["DA"] as string)
                                            {
                                                fontForPos = font;
                                            }
                                        }
                                        if (fontForPos.PdfFont == null)
                                        {
                                            foreach (var font in doc.Fonts)
                                            {
                                                if (!string.IsNullOrEmpty(currObj.Properties[font.Name] as string))
                                                {
                                                    fontForPos = font;
                                                }
                                            }
                                        }
                                        // Tj lines contribute in order. A line ending in ') Tj'
                                        // loses its first character and the last four and is
                                        // appended as is; other lines lose the first character and
                                        // ' Tj' and pass through TextConverter with the chosen
                                        // font. Example: '(Hello) Tj' adds Hello.
                                        for (int cl = 0; cl < clearStrings.Length; cl++)
                                        {
                                            var currStr = clearStrings[cl];
                                            if (currStr.Length > 1 && currStr[currStr.Length - 2] == 'T' && currStr[currStr.Length - 1] == 'j')
                                            {
                                                if (currStr[currStr.Length - 3] == ' ' && currStr[currStr.Length - 4] == ')')
                                                {
                                                    stringForPor = currStr.Remove(currStr.Length - 4, 4).Replace("\0", "").Remove(0, 1);
                                                    stringBuilderResult.Append(stringForPor ?? "");
                                                    listOfSubStr.Add(stringForPor);
                                                }
                                                else
                                                {
                                                    stringForPor = currStr.Remove(currStr.Length - 3, 3).Replace("\0", "").Remove(0, 1);
                                                    stringBuilderResult.Append((StiPdfImportUtils.TextConverter(doc, stringForPor, fontForPos)) ?? "");
                                                    listOfSubStr.Add(stringForPor);
                                                }
                                            }
                                        }
                                        // Value is only overwritten when at least one Tj line was
                                        // found.
                                        if (listOfSubStr.Count != 0)
                                        {
                                            obj.Properties["Value"] = stringBuilderResult.ToString();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            #endregion
            #region Create Elements
            // ObjStm containers are kept out of element building; every other object goes to
            // objForAF.
            foreach (var item in objects)
            {
                if (item != null)
                {
                    switch (item.Type)
                    {
                        case "ObjStm":
                            break;
                        default:
                            objForAF.Add(item);
                            break;
                    }
                }

            }
            // Page pass: one StiPdfImportPage per Page object in object order, with its size,
            // annotation IDs, rectangles, images, lines and text taken from its first content
            // stream.
            foreach (var item in objForAF)
            {
                if (item != null)
                {
                    switch (item.Type)
                    {
                        case "Page":
                            StiPdfImportPage newPage = new StiPdfImportPage();
                            // MediaBox is split on spaces and tokens 3 and 4 are read. Example: '[
                            // 0 0 612 792 ]' gives width 612 and height 792.
                            var arrangementArray = (item.Properties["MediaBox"] as string).Split(' ');
                            var value3 = arrangementArray[3];
                            var value4 = arrangementArray[4];
                            newPage.Width = decimal.Parse(value3.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                            newPage.Height = decimal.Parse(value4.ToString(), System.Globalization.CultureInfo.InvariantCulture);
                            // Annots holds a reference; that object's second line is the array.
                            // Example: '[ 10 0 R 11 0 R ]' loses '[ ', splits at R into '10 0 ', '
                            // 11 0 ' and ' ]', and the first two, minus their last two characters,
                            // give IDs 10 and 11.
                            if (!string.IsNullOrEmpty(item.Properties["Annots"] as string))
                            {
                                var index = int.Parse((item.Properties["Annots"] as string).Split(' ')[0]);
                                var obj = StiPdfImportUtils.GetObjById(objForAF, index);
                                if (!string.IsNullOrEmpty(obj.StringLines[1]))
                                {
                                    var withOutMarks = obj.StringLines[1].Remove(0, 2).Split('R');
                                    for (int r = 0; r < withOutMarks.Length - 1; r++)
                                    {
                                        newPage.ElementsIndexCollection.Add(int.Parse(withOutMarks[r].Remove(withOutMarks[r].Length - 2, 2)));
                                    }
                                }
                            }
                            // Loads the standard character table once, before the first page: each
                            // entry's first four characters become the value and the rest the key,
                            // and adds that fail are skipped.
                            if (isFirstObj)
                            {
                                int index = 0;
                                while (index < StiPdfImportUtils.StandardFontCharsNames.Length)
                                {
                                    try
                                    {
                                        doc.StandardCharCollection.Add(StiPdfImportUtils.StandardFontCharsNames[index].Substring(4), StiPdfImportUtils.StandardFontCharsNames[index].Substring(0, 4));
                                    }
                                    catch
                                    {

                                    }
                                    index++;
                                }
                                isFirstObj = false;
                            }
                            // Runs for each page before that page's content is read.
                            StiPdfImportUtils.FontCollector(doc, objForAF, item);

                            // Contents may be one reference or an array; when the first token is
                            // [, only the first referenced stream is read. Example: '[ 20 0 R 21 0
                            // R ]' reads object 20.
                            if (item.Properties["Contents"] is string contents)
                            {
                                string[] value = contents.Split(' ');
                                int index = 0;
                                if (value[0] == "[")
                                {
                                    index = 1;
                                }
                                int j = int.Parse(value[index]);
                                StiPdfImportObject obj = StiPdfImportUtils.GetObjById(objForAF, j);
                                List<string> listToText = new List<string>();
                                List<double> color = new List<double>();
                                int numberOfsurfaceElements = 0;
                                int numberOfWatermarkElements = 0;
                                int numberOfPathElements = 0;
                                float firstFontSize = 9;
                                string firstFontName = "";
                                bool isCanParse = false;

                                // Walks rectangles by their shared index and stops at the first
                                // index with neither a fill nor a stroke entry.
                                while (!string.IsNullOrEmpty(obj.Properties[$"colorRectangle{numberOfsurfaceElements}"] as string) || !string.IsNullOrEmpty(obj.Properties[$"rectangleBorderConstruction{numberOfsurfaceElements}"] as string))
                                {
                                    if (!string.IsNullOrEmpty(obj.Properties[$"colorRectangle{numberOfsurfaceElements}"] as string))
                                    {
                                        StiPdfImportColorSurfaceElement surface = new StiPdfImportColorSurfaceElement();
                                        var stringOfRectID = (obj.Properties[$"colorRectangle{numberOfsurfaceElements}"] as string).Split(' ');
                                        // Geometry comes from the first four tokens as x, y,
                                        // width, height, the order the property pass stored them
                                        // in.
                                        surface.Geometry.X = decimal.Parse(stringOfRectID[0].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                                        surface.Geometry.Y = decimal.Parse(stringOfRectID[1].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                                        surface.Geometry.Width = decimal.Parse(stringOfRectID[2].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                                        surface.Geometry.Height = decimal.Parse(stringOfRectID[3].ToString(), System.Globalization.CultureInfo.InvariantCulture);

                                        // colorSurface n loses its last three characters, the
                                        // operator and its space, and the remaining numbers become
                                        // colour channels; surfaceTransparency n, when present,
                                        // goes in first as alpha.
                                        if (!string.IsNullOrEmpty(obj.Properties[$"colorSurface{numberOfsurfaceElements}"] as string))
                                        {
                                            var strTj = (obj.Properties[$"colorSurface{numberOfsurfaceElements}"] as string).Remove((obj.Properties[$"colorSurface{numberOfsurfaceElements}"] as string).Length - 3, 3).Split(' ');
                                            if (!string.IsNullOrEmpty(obj.Properties[$"surfaceTransparency{numberOfsurfaceElements}"] as string))
                                            {
                                                double c = 0;
                                                try
                                                {
                                                    // The alpha is the stored gs text minus two leading
                                                    // and four trailing characters, read as decimal or,
                                                    // if that throws, as hexadecimal. Example: 'ab255x
                                                    // gs' gives 255, and 'abFFx gs' gives 255 too.
                                                    c = int.Parse((obj.Properties[$"surfaceTransparency{numberOfsurfaceElements}"] as string).Remove((obj.Properties[$"surfaceTransparency{numberOfsurfaceElements}"] as string).Length - 4, 4).Remove(0, 2), System.Globalization.CultureInfo.InvariantCulture);

                                                }
                                                catch
                                                {
                                                    c = int.Parse((obj.Properties[$"surfaceTransparency{numberOfsurfaceElements}"] as string).Remove((obj.Properties[$"surfaceTransparency{numberOfsurfaceElements}"] as string).Length - 4, 4).Remove(0, 2), System.Globalization.NumberStyles.HexNumber);
                                                }
                                                surface.ARGBBackground.Add(c);
                                            }
                                            for (int j2 = 0; j2 < strTj.Length; j2++)
                                            {
                                                surface.ARGBBackground.Add(double.Parse(strTj[j2], System.Globalization.CultureInfo.InvariantCulture));

                                            }
                                        }
                                        newPage.ColorSurfaceCollection.Add(surface);
                                        numberOfsurfaceElements++;
                                    }
                                    else if (!string.IsNullOrEmpty(obj.Properties[$"rectangleBorderConstruction{numberOfsurfaceElements}"] as string))
                                    {
                                        StiPdfImportColorSurfaceElement surface = new StiPdfImportColorSurfaceElement();
                                        var stringOfRectID = (obj.Properties[$"rectangleBorderConstruction{numberOfsurfaceElements}"] as string).Split(' ');
                                        surface.Geometry.X = decimal.Parse(stringOfRectID[0].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                                        surface.Geometry.Y = decimal.Parse(stringOfRectID[1].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                                        surface.Geometry.Width = decimal.Parse(stringOfRectID[2].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                                        surface.Geometry.Height = decimal.Parse(stringOfRectID[3].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                                        // Stroked rectangles are flagged for a border, and their
                                        // colour numbers go to ARGBBorderColor.
                                        surface.NeedBorder = true;

                                        if (!string.IsNullOrEmpty(obj.Properties[$"colorSurface{numberOfsurfaceElements}"] as string))
                                        {
                                            var strTj = (obj.Properties[$"colorSurface{numberOfsurfaceElements}"] as string).Remove((obj.Properties[$"colorSurface{numberOfsurfaceElements}"] as string).Length - 3, 3).Split(' ');
                                            if (!string.IsNullOrEmpty(obj.Properties[$"surfaceTransparency{numberOfsurfaceElements}"] as string))
                                            {
                                                double c = 0;
                                                try
                                                {
                                                    c = int.Parse((obj.Properties[$"surfaceTransparency{numberOfsurfaceElements}"] as string).Remove((obj.Properties[$"surfaceTransparency{numberOfsurfaceElements}"] as string).Length - 4, 4).Remove(0, 2), System.Globalization.CultureInfo.InvariantCulture);

                                                }
                                                catch
                                                {
                                                    c = int.Parse((obj.Properties[$"surfaceTransparency{numberOfsurfaceElements}"] as string).Remove((obj.Properties[$"surfaceTransparency{numberOfsurfaceElements}"] as string).Length - 4, 4).Remove(0, 2), System.Globalization.NumberStyles.HexNumber);
                                                }
                                                surface.ARGBBackground.Add(c);
                                            }
                                            for (int j2 = 0; j2 < strTj.Length; j2++)
                                            {
                                                surface.ARGBBorderColor.Add(double.Parse(strTj[j2], System.Globalization.CultureInfo.InvariantCulture));

                                            }
                                        }
                                        newPage.ColorSurfaceCollection.Add(surface);
                                        numberOfsurfaceElements++;
                                    }

                                }
                                // Each recorded Do becomes an image: the preceding cm gives width
                                // (token 0), height (token 3) and position (tokens 4 and 5).
                                // Example: '612 0 0 792 0 0 cm' on a 612 by 792 page covers the
                                // whole page.
                                while (!string.IsNullOrEmpty(obj.Properties[$"watermarkSize{numberOfWatermarkElements}"] as string))
                                {
                                    StiPdfImportWatermarkElement watermarkElement = new StiPdfImportWatermarkElement();
                                    var waterMarkStringSize = (obj.Properties[$"watermarkSize{numberOfWatermarkElements}"] as string).Split(' ');
                                    watermarkElement.Geometry.X = decimal.Parse(waterMarkStringSize[4].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                                    watermarkElement.Geometry.Y = decimal.Parse(waterMarkStringSize[5].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                                    watermarkElement.Geometry.Width = decimal.Parse(waterMarkStringSize[0].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                                    watermarkElement.Geometry.Height = decimal.Parse(waterMarkStringSize[3].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                                    // The image name loses its slash, and its object number is
                                    // read from the page object's own property of that name.
                                    watermarkElement.WatermarkName = (obj.Properties[$"watermarkName{numberOfWatermarkElements}"] as string).Split(' ')[0].Remove(0, 1);
                                    watermarkElement.WatermarkID = int.Parse(item.Properties[watermarkElement.WatermarkName ?? ""].ToString().Split(' ')[0]);
                                    var image = StiPdfImportWatermarkParser.WatermarkParser(doc, objForAF, watermarkElement);
                                    // Width and height equal to the page size cast to int make the
                                    // image a page background; any other size becomes a positioned
                                    // element. Because of the cast, a page 612.5 wide never
                                    // matches.
                                    if (watermarkElement.Geometry.Width == (int)newPage.Width && watermarkElement.Geometry.Height == (int)newPage.Height)
                                    {
                                        foreach (var images in image.ImageBytes)
                                        {
                                            newPage.BackgroundImage.Add(images);
                                        }
                                    }
                                    else
                                    {
                                        image.Geometry.X = watermarkElement.Geometry.X;
                                        image.Geometry.Y = watermarkElement.Geometry.Y;
                                        image.Geometry.Width = watermarkElement.Geometry.Width;
                                        image.Geometry.Height = watermarkElement.Geometry.Height;

                                        newPage.Elements.Add(image);
                                    }
                                    numberOfWatermarkElements++;
                                }
                                string lastLineWidth = "1"; // the PDF default line width
                                // Pairs the n-th move with the n-th line-to and stops at the first
                                // n missing either.
                                while (!string.IsNullOrEmpty(obj.Properties[$"pathConstructionM{numberOfPathElements}"] as string) && !string.IsNullOrEmpty(obj.Properties[$"pathConstructionL{numberOfPathElements}"] as string))
                                {
                                    string[] firstPointOfPath = (obj.Properties[$"pathConstructionM{numberOfPathElements}"] as string).Split(' ');

                                    string[] lastPointOfPath = (obj.Properties[$"pathConstructionL{numberOfPathElements}"] as string).Split(' ');
                                    // A path without its own width entry keeps the previous path's
                                    // width.
                                    var lineWidth = obj.Properties[$"textGraficsState{numberOfPathElements}"] as string ?? lastLineWidth;
                                    lastLineWidth = lineWidth;
                                    string[] transparency = lineWidth.Split(' ');

                                    // Equal y values make a horizontal line whose height is the
                                    // line width. Example: '10 20 m' and '110 20 l' with '2 w'
                                    // give X 10, Y 20, width 100, height 2.
                                    if (decimal.Parse(firstPointOfPath[1].ToString(), System.Globalization.CultureInfo.InvariantCulture) == decimal.Parse(lastPointOfPath[1].ToString(), System.Globalization.CultureInfo.InvariantCulture))
                                    {
                                        StiPdfImportPathElement line = new StiPdfImportPathElement();
                                        if (!string.IsNullOrEmpty(obj.Properties[$"mainColor{numberOfPathElements}"] as string))
                                        {
                                            // mainColor n minus its operator gives the channels;
                                            // alpha goes first, from pathTransparency n minus two
                                            // leading and four trailing characters, parsed in the
                                            // current culture, or 255 when there is none. Without
                                            // mainColor n no colour is set.
                                            var colorMass = (obj.Properties[$"mainColor{numberOfPathElements}"] as string).Remove((obj.Properties[$"mainColor{numberOfPathElements}"] as string).Length - 3, 3).Split(' ');
                                            if (!string.IsNullOrEmpty(obj.Properties[$"pathTransparency{numberOfPathElements}"] as string))
                                            {
                                                line.ARGBBackground.Add(double.Parse((obj.Properties[$"pathTransparency{numberOfPathElements}"] as string).Remove((obj.Properties[$"pathTransparency{numberOfPathElements}"] as string).Length - 4, 4).Remove(0, 2)));
                                            }
                                            else
                                            {
                                                line.ARGBBackground.Add(255);
                                            }
                                            for (int stl = 0; stl < colorMass.Length; stl++)
                                            {
                                                line.ARGBBackground.Add(double.Parse(colorMass[stl], System.Globalization.CultureInfo.InvariantCulture));
                                            }
                                        }
                                        line.Geometry.X = decimal.Parse(firstPointOfPath[0].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                                        line.Geometry.Y = decimal.Parse(firstPointOfPath[1].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                                        line.Geometry.Width = decimal.Parse(lastPointOfPath[0].ToString(), System.Globalization.CultureInfo.InvariantCulture) - decimal.Parse(firstPointOfPath[0].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                                        line.Geometry.Height = decimal.Parse(transparency[0].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                                        newPage.Elements.Add(line);
                                    }
                                    else
                                    {
                                        // Other lines keep only their two end points, truncated to
                                        // integers by the cast.
                                        StiPdfImportNotGorizontalPathElement line = new StiPdfImportNotGorizontalPathElement();
                                        if (!string.IsNullOrEmpty(obj.Properties[$"mainColor{numberOfPathElements}"] as string))
                                        {
                                            var colorMass = (obj.Properties[$"mainColor{numberOfPathElements}"] as string).Remove((obj.Properties[$"mainColor{numberOfPathElements}"] as string).Length - 3, 3).Split(' ');
                                            if (!string.IsNullOrEmpty(obj.Properties[$"pathTransparency{numberOfPathElements}"] as string))
                                            {
                                                line.ARGBBackground.Add(double.Parse((obj.Properties[$"pathTransparency{numberOfPathElements}"] as string).Remove((obj.Properties[$"pathTransparency{numberOfPathElements}"] as string).Length - 4, 4).Remove(0, 2)));
                                            }
                                            else
                                            {
                                                line.ARGBBackground.Add(255);
                                            }
                                            for (int stl = 0; stl < colorMass.Length; stl++)
                                            {
                                                line.ARGBBackground.Add(double.Parse(colorMass[stl], System.Globalization.CultureInfo.InvariantCulture));

                                            }
                                        }
                                        Point first = new Point((int)decimal.Parse(firstPointOfPath[0].ToString(), System.Globalization.CultureInfo.InvariantCulture), (int)decimal.Parse(firstPointOfPath[1].ToString(), System.Globalization.CultureInfo.InvariantCulture));

                                        Point second = new Point((int)decimal.Parse(lastPointOfPath[0].ToString(), System.Globalization.CultureInfo.InvariantCulture), (int)decimal.Parse(lastPointOfPath[1].ToString(), System.Globalization.CultureInfo.InvariantCulture));



                                        line.PointCollection.Add(first);
                                        line.PointCollection.Add(second);
                                        newPage.Elements.Add(line);
                                    }
                                    numberOfPathElements++;
                                }

                                // Text pass over the raw content lines: rg or g lines set the fill
                                // colour, Tf sets font name and size, and the inner lines of each
                                // BT and ET block go to TextParser with the colour and font
                                // current at ET.
                                for (int j2 = 0; j2 < obj.StringLines.Count; j2++)
                                {
                                    var currnetText = obj.StringLines[j2];
                                    // color is cleared before parsing, so a line that fails
                                    // partway leaves the numbers read before the failure.
                                    if (currnetText.Length > 1 && currnetText[currnetText.Length - 2] == 'r' && currnetText[currnetText.Length - 1] == 'g')
                                    {
                                        var strTj = currnetText.Remove(currnetText.Length - 3, 3).Split(' ');
                                        try
                                        {
                                            color.Clear();
                                            for (int s = 0; s < strTj.Length; s++)
                                            {
                                                color.Add(double.Parse(strTj[s], System.Globalization.CultureInfo.InvariantCulture));
                                            }
                                        }
                                        catch
                                        {

                                        }
                                    }
                                    if (currnetText.Length > 1 && currnetText[currnetText.Length - 2] == ' ' && currnetText[currnetText.Length - 1] == 'g')
                                    {
                                        var strTj = currnetText.Remove(currnetText.Length - 3, 3).Split(' ');
                                        try
                                        {
                                            color.Clear();
                                            for (int s = 0; s < strTj.Length; s++)
                                            {
                                                color.Add(double.Parse(strTj[s], System.Globalization.CultureInfo.InvariantCulture));
                                            }
                                        }
                                        catch
                                        {

                                        }
                                    }
                                    // Example: '/F1 12 Tf' sets font F1 and size 12; both carry
                                    // into later blocks until the next Tf.
                                    if (currnetText.Length > 1 && currnetText[currnetText.Length - 2] == 'T' && currnetText[currnetText.Length - 1] == 'f')
                                    {
                                        firstFontName = currnetText.Split(' ')[0].Remove(0, 1);
                                        firstFontSize = float.Parse(currnetText.Split(' ')[1], System.Globalization.CultureInfo.InvariantCulture);
                                    }
                                    switch (currnetText)
                                    {
                                        // ET is handled before the collection step and BT after
                                        // it, so neither operator line enters listToText.
                                        case "ET":
                                            List<StiPdfImportTextElement> lst = StiPdfTextParser.TextParser(doc, listToText, firstFontName, firstFontSize, color);
                                            foreach (var item3 in lst)
                                            {
                                                newPage.TextCollection.Add(item3);
                                            }
                                            isCanParse = false;
                                            listToText.Clear();
                                            break;
                                        default:
                                            break;
                                    }
                                    if (isCanParse)
                                    {
                                        listToText.Add(currnetText);

                                    }
                                    switch (currnetText)
                                    {
                                        case "BT":
                                            isCanParse = true;
                                            break;
                                        default: break;
                                    }

                                }
                            }

                            doc.Pages.Add(newPage);
                            break;
                    }
                }
            }
            // Field pass: each non-page object is placed on the page found by ParentPageIndex and
            // routed to a parser by field type and flags. Tests run in order and each match ends
            // with continue, so the first match wins.
            foreach (var item in objForAF)
            {
                if (item != null)
                {
                    int index = 0;
                    // Makes sure a page exists even for files without Page objects, so
                    // doc.Pages[index] can be used.
                    if (doc.Pages.Count == 0)
                    {
                        StiPdfImportPage pag = new StiPdfImportPage();
                        doc.Pages.Add(pag);
                    }
                    switch (item.Type)
                    {
                        case "Page":
                            break;
                        default:
                            // Page objects keep index 0; other objects ask ParentPageIndex for
                            // their page.
                            index = StiPdfImportUtils.ParentPageIndex(doc, item);
                            break;
                    }

                    // A text field without K becomes a plain text box; these tests treat a missing
                    // key as null.
                    if (item.Type == "Annot" && item.Properties["FT"] as string == "Tx" && item.Properties["K"] == null)
                    {
                        StiPdfImportTextBoxElement textBox = StiPdfTextBoxParser.TextBoxParser(doc, objForAF, item);

                        doc.Pages[index].Elements.Add(textBox);
                        continue;
                    }

                    // With K, the referenced object's JS text is cut at the first backslash and
                    // its first character dropped to get a function name. Example:
                    // '(AFNumber_Keystroke\...' gives AFNumber_Keystroke. Number and date or time
                    // names have parsers; other names add nothing. Without K but with C, a number
                    // box is made.
                    if (item.Type == "Annot" && item.Properties["FT"] as string == "Tx" && (item.Properties["K"] != null || item.Properties["C"] != null))
                    {
                        if (!string.IsNullOrEmpty(item.Properties["K"] as string))
                        {
                            var beanID = item.Properties["K"] as string;
                            int id = int.Parse(beanID.Split(' ')[0]);
                            var bean = StiPdfImportUtils.GetObjById(objForAF, id);
                            var onlyType = (bean.Properties["JS"] as string).Split('\\')[0].Remove(0, 1);
                            switch (onlyType)
                            {
                                case "AFNumber_Keystroke":
                                    StiPdfImportNumberBoxElement numberTextBox = StiPdfNumberBoxParser.NumberBoxParser(doc, objForAF, item);
                                    doc.Pages[index].Elements.Add(numberTextBox);
                                    break;
                                case "AFDate_KeystrokeEx":
                                case "AFTime_Keystroke":
                                    StiPdfImportDateTimeBoxElement dateAndTime = StiPdfDateTimeBoxParser.DateTimeBoxParser(doc, objForAF, item);
                                    doc.Pages[index].Elements.Add(dateAndTime);
                                    break;
                            }
                        }
                        else if (!string.IsNullOrEmpty(item.Properties["C"] as string))
                        {
                            StiPdfImportNumberBoxElement numberTextBox = StiPdfNumberBoxParser.NumberBoxParser(doc, objForAF, item);
                            doc.Pages[index].Elements.Add(numberTextBox);
                        }
                        continue;
                    }

                    // Choice fields are routed by bits of Ff: 131072 is 1<<17, 262144 is 1<<18,
                    // 65536*32 is 2097152, 1<<21. Example: Ff 2097152 gives a list box, 131072 or
                    // 393216 a drop-down, and 0 a list box.
                    if (item.Type == "Annot" && item.Properties["FT"] as string == "Ch")
                    {
                        int extractedInt = 0;
                        if (!string.IsNullOrEmpty(item.Properties["Ff"] as string))
                        {
                            extractedInt = int.Parse(item.Properties["Ff"] as string);
                        }
                        if ((extractedInt & 131072) == 0 && (extractedInt & (65536 * 32)) != 0)
                        {
                            StiPdfImportListBoxElement listBox = StiPdfListBoxParser.ListBoxParser(doc, item);

                            doc.Pages[index].Elements.Add(listBox);
                            continue;
                        }
                        // With bit 17 set, bit 18 does not change the result: both branches build
                        // the same drop-down.
                        if ((extractedInt & 131072) != 0 && (extractedInt & 262144) != 0)
                        {
                            StiPdfImportDropDownBoxElement dropDownBox = StiPdfDropDownBoxParser.DropDownBoxParser(doc, objForAF, item);

                            doc.Pages[index].Elements.Add(dropDownBox);
                            continue;
                        }
                        if ((extractedInt & 131072) != 0)
                        {
                            StiPdfImportDropDownBoxElement dropDownBox = StiPdfDropDownBoxParser.DropDownBoxParser(doc, objForAF, item);

                            doc.Pages[index].Elements.Add(dropDownBox);
                            continue;
                        }
                        StiPdfImportListBoxElement listBox2 = StiPdfListBoxParser.ListBoxParser(doc, item);

                        doc.Pages[index].Elements.Add(listBox2);
                        continue;
                    }

                    if (item.Properties["FT"] as string == "Btn" && string.IsNullOrEmpty(item.Properties["I"] as string) && item.Properties["Kids"] != null)
                    {
                        int extractedInt2 = 0;
                        if (!string.IsNullOrEmpty(item.Properties["Ff"] as string))
                        {
                            extractedInt2 = int.Parse(item.Properties["Ff"] as string);
                        }
                        if (extractedInt2 >= 49152)
                        {
                            StiPdfImportSingleSelectionElement singleSelection = StiPdfSingleSelectionParser.SingleSelectionParser(doc, objForAF, item);
                            // The page comes from the first kid: Kids loses two leading and three
                            // trailing characters, is cut at the first R, and loses the last two
                            // characters of that piece. Example: '[ 10 0 R 11 0 R ]' gives 10.
                            doc.Pages[
                              StiPdfImportUtils.ParentPageIndex(doc,
                              StiPdfImportUtils.GetObjById(objForAF, int.Parse(
                                  (item.Properties["Kids"] as string).Remove((item.Properties["Kids"] as string).Length - 3, 3).Remove(0, 2).Split('R')[0].Remove(
                                      (item.Properties["Kids"] as string).Remove((item.Properties["Kids"] as string).Length - 3, 3).Remove(0, 2).Split('R')[0].Length - 2, 2)))
                              )
                              ].Elements.Add(singleSelection);

                            continue;
                        }
                        // The writer gives each check box a parent field (name, value) with its one widget (place, state).
                        var checkBoxKids = (item.Properties["Kids"] as string).Remove((item.Properties["Kids"] as string).Length - 3, 3).Remove(0, 2).Split('R');
                        // One piece after the split means one kid: '[ 10 0 R ]' trims to '10 0 '
                        // with no R left. The box is built from the widget, takes font, tooltip,
                        // name and other properties from the parent, and lands on the widget's
                        // page.
                        if (checkBoxKids.Length == 1)
                        {
                            var widget = StiPdfImportUtils.GetObjById(objForAF, int.Parse(checkBoxKids[0].Remove(checkBoxKids[0].Length - 2, 2)));
                            StiPdfImportCheckBoxElement checkBox = StiPdfCheckBoxParser.CheckBoxParser(doc, widget);
                            StiPdfImportUtils.FontFinder(doc, item, checkBox);
                            StiPdfImportUtils.TooltipFinder(item, checkBox);
                            StiPdfImportUtils.NameFinder(item, checkBox);
                            StiPdfImportUtils.PropertyFinder(item, checkBox);
                            doc.Pages[StiPdfImportUtils.ParentPageIndex(doc, widget)].Elements.Add(checkBox);
                            continue;
                        }
                        // Several kids with Ff below 49152 make a multiple-selection group on the
                        // first kid's page.
                        StiPdfImportMultipleSelectionElement multipleSelection = StiPdfMultipleSelectionParser.MultipleSelectionParser(doc, objForAF, item);
                        doc.Pages[
                            StiPdfImportUtils.ParentPageIndex(doc,
                            StiPdfImportUtils.GetObjById(objForAF, int.Parse((item.Properties["Kids"] as string).Remove((item.Properties["Kids"] as string).Length - 3, 3).Remove(0, 2).Split('R')[0].Remove(
                                    (item.Properties["Kids"] as string).Remove((item.Properties["Kids"] as string).Length - 3, 3).Remove(0, 2).Split('R')[0].Length - 2, 2)))
                            )
                           ].Elements.Add(multipleSelection);
                        continue;
                    }

                    if (item.Type == "Annot" && item.Properties["FT"] as string == "Btn" && string.IsNullOrEmpty(item.Properties["I"] as string) && !string.IsNullOrEmpty(item.Properties["Off"] as string) && string.IsNullOrEmpty(item.Properties["Parent"] as string))
                    {
                        int extractedInt2 = 0;
                        if (!string.IsNullOrEmpty(item.Properties["Ff"] as string))
                        {
                            extractedInt2 = int.Parse(item.Properties["Ff"] as string);
                        }
                        if (extractedInt2 >= 49152)
                        {
                            StiPdfImportRadioButtonElement singleSelection = StiPdfRadioButtonParser.RadioButtonParser(doc, item);
                            doc.Pages[index].Elements.Add(singleSelection);
                            continue;
                        }
                        StiPdfImportCheckBoxElement multipleSelection = StiPdfCheckBoxParser.CheckBoxParser(doc, item);
                        doc.Pages[index].Elements.Add(multipleSelection);
                        continue;
                    }

                    if (item.Type == "Annot" && item.Properties["FT"] as string == "Btn" && !string.IsNullOrEmpty(item.Properties["I"] as string))
                    {
                        continue;
                    }

                    // Remaining buttons without Opt or TP become push buttons.
                    if (item.Type == "Annot" && item.Properties["FT"] as string == "Btn" && item.Properties["Opt"] == null && item.Properties["TP"] == null)
                    {
                        StiPdfImportButtonElement button = StiPdfButtonParser.ButtonParser(doc, objForAF, item);
                        doc.Pages[index].Elements.Add(button);
                        continue;
                    }

                    // Signature fields have their own parser.
                    if (item.Type == "Annot" && item.Properties["FT"] as string == "Sig")
                    {
                        StiPdfImportDigitalSignatureElement dig = StiPdfDigitalSignatureParser.DigitalSignatureParser(doc, item);
                        doc.Pages[index].Elements.Add(dig);
                        continue;
                    }

                    // Line annotations have their own parser.
                    if (item.Type == "Annot" && item.Properties["Subtype"] as string == "Line")
                    {
                        StiPdfImportLineElement line = StiPdfLineParser.LineParser(item);
                        doc.Pages[index].Elements.Add(line);
                        continue;
                    }

                    // Reread raw objects become elements only when both a name and a value were
                    // found; others add nothing.
                    if (item.Type == "UnidentifiedElement")
                    {
                        StiPdfImportUnidentifiedElement unElement = new StiPdfImportUnidentifiedElement();
                        unElement.Name = item.Properties["Name"] as string;
                        unElement.Value = item.Properties["Value"] as string;
                        if (!string.IsNullOrEmpty(unElement.Name) && !string.IsNullOrEmpty(unElement.Value))
                        {
                            doc.Pages[index].Elements.Add(unElement);
                        }
                    }
                }

            }
            #endregion


            // Pages now hold content from the page pass plus field elements, which were added only
            // after every page existed.
            return doc;
        }
    }
}
