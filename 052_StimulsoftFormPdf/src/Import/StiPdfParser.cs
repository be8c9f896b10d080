/*
 * Turns the bytes of a PDF file into a StiPdfImportDocument holding pages, rectangles, lines,
 * images, text and form fields, using byte and text pattern scans. Parse runs in fixed stages. A
 * first byte pass records startxref offsets and object-stream Size and Index values. A second pass
 * cuts out each stream, inflates it and splits object streams into separate objects, and
 * StiPdfImportUtils builds StiPdfImportObject entries from the pieces. The objects are then
 * deduplicated by ID and their content lines sorted into numbered property keys. Pages are built
 * from those keys by index, and each form field goes to a matching element parser.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace Stimulsoft.Form.Pdf.Import
{
    /// <summary>
    /// Holds only static entry points. No state survives between calls, because every list, flag
    /// and counter is a local of Parse.
    /// </summary>
    public class StiPdfParser
    {
        /// <summary>
        /// Reads the whole file into memory and hands the bytes to Parse. I/O errors such as a
        /// missing file or a locked file come straight from File.ReadAllBytes and reach the caller
        /// unchanged.
        /// </summary>
        public static StiPdfImportDocument PdfParser(string path)
        {
            var pdfBytes = File.ReadAllBytes(path);
            // The returned document also keeps the original byte array in PdfBytes, so the file is
            // held in memory for as long as the result is.
            return Parse(pdfBytes);
        }

        /// <summary>
        /// Does all the work in one method, in stages whose order matters: later stages read the
        /// lists, flags and property keys that earlier ones fill. Nothing is caught at this level.
        /// Many steps use int.Parse, decimal.Parse or direct indexing, so input laid out
        /// differently from what a step expects ends the call with an exception rather than a
        /// partial document.
        /// </summary>
        public static StiPdfImportDocument Parse(byte[] pdfBytes)
        {
            #region Init
            // The one result object. Stages add stream bytes, fonts, the standard character table
            // and pages to it, and it is returned at the end.
            var importDoc = new StiPdfImportDocument();
            // Every parsed object of the file. After the merge and the null sweep, the
            // classification, page and field stages all read from this list.
            var pdfObjs = new List<StiPdfImportObject>();
            // Indexes into pdfObjs of entries that a later entry with the same ID replaces. It is
            // filled and consumed by the deduplication step after extra xref sections are merged.
            var idsToRemove = new List<int>();
            // Raw bytes of the stream being read, from the word stream up to just before
            // endstream. They are trimmed and decoded at endstream and then cleared for the next
            // stream.
            var bytesWithStreamTag = new List<byte>();
            // Token arrays of ordinary streams, one array per stream, in file order.
            var onlyStreams = new List<string[]>();
            // Token arrays of streams marked as object streams, plus, when the file has object
            // streams, ordinary streams whose first token ends in obj.
            var onlyStreamsFromObjStm = new List<string[]>();
            // Token arrays of ordinary streams that were not moved to the object-stream list;
            // filled only when the file contains ObjStm.
            var objStreamElementsCollection = new List<string[]>();
            var stringElements = new List<string>();
            // One list of string elements per extra xref section, produced by PdfDocumentPreparer
            // from the bytes that follow each startxref offset.
            var changedObjectStreams = new List<List<string>>();
            // Receives the lines between each q and the following Q of every content object. It is
            // declared here, outside the per-object loop, so it grows across all objects.
            var splittedObjSream = new List<List<string>>();
            // The non-null objects whose Type is not ObjStm. It is built just before the page
            // stage and is the list that both the page and field stages walk.
            var additionalObjects = new List<StiPdfImportObject>();
            // Objects built from the extra xref sections before they are appended to pdfObjs.
            var pdfObjsTmp = new List<StiPdfImportObject>();
            // Size values read from dictionaries that follow a DecodeParms keyword. Only the last
            // one is used, to cap the objects taken from each extra xref section.
            var addtnlObjSizeCollection = new List<int>();
            // Byte offsets written after each startxref keyword. An offset is kept only when it
            // parses as an integer that lies inside the file.
            var startXrefPos = new List<int>();
            // Parsed Index arrays of the same dictionaries, one list of integers per dictionary.
            var xrefCollection = new List<List<int>>();
            var additionalBytes = new List<byte>();
            // One byte copy per startxref offset, each running from that offset to the end of the
            // file.
            var additionalBytesCollection = new List<List<byte>>();
            // Digits of the number after startxref, gathered one byte at a time while
            // isStartXrefPos is true.
            var startXrefbuffer = new List<byte>();
            // Bytes between Index[ and the closing ] of the dictionary being read.
            var objStreamHeaderBuffer = new List<byte>();
            // The whole dictionary text that follows a DecodeParms keyword, up to the next endob.
            var objStreamHeaderBuffer2 = new List<byte>();
            // Digits between Size and the next slash of the dictionary being read.
            var objStreamHeaderBuffer3 = new List<byte>();
            // Passed to every ObjectCreator call; the same instance is shared by all of them.
            var additionalObj = new StiPdfImportObject();
            // Ensures the standard character name table is loaded only once per Parse call, on the
            // first Page object reached.
            bool isStandartFontChharCollectionAdd = true;
            // Set when the stream just opened is directly preceded by ObjStm>>. Its contents are
            // then split into objects and routed to onlyStreamsFromObjStm. It is reset at that
            // stream's endstream.
            bool streamObjStmIsHere = false;
            // This flag and needStartXrefPos stay false in this method. They are only passed, by
            // value, to PdfDocumentPreparer.
            bool needObjStmToAdd = false;
            // Together with needStartXref this gates byte capture. Capture runs from a stream
            // keyword, where this becomes true and needStartXref false, until endstream flips
            // both.
            bool isStreamTagHere = false;
            bool needStartXrefPos = false;
            // True while the bytes of the offset after startxref are being collected. It is
            // cleared at the CR of the following CR LF.
            bool isStartXrefPos = false;
            // True from just after a DecodeParms keyword until the next endob, while the
            // dictionary bytes are collected into objStreamHeaderBuffer2.
            bool needdObjStreamHeader2 = false;
            // Flags for the inner scans of a collected dictionary: inside the Size number, and
            // inside the Index array. They are declared here, so they are not reset between
            // dictionaries.
            bool isObjStreamHeader = false;
            bool isObjStreamHeader3 = false;
            bool needStartXref = false;
            // Passed unchanged to every ObjectCreator call.
            bool isXref = false;
            // Passed as 0 to every PdfDocumentPreparer call. The increments in the page stage
            // happen after those calls, so the calls never see them.
            var pageCounter = 0;
            // Passed as 0 to both PdfDocumentPreparer calls.
            var addtnlObjStreamMainCounter = 0;
            // The whole file decoded as UTF-8 for the line-based preparer. Invalid UTF-8 bytes
            // inside binary streams become replacement characters here, so the stream stage below
            // reads pdfBytes directly instead.
            var text = Encoding.UTF8.GetString(pdfBytes);
            // Turns CR LF and lone CR into LF before splitting, so all three line-ending styles
            // give the same lines. For example, a\r\nb\rc\nd becomes the four lines a, b, c and d.
            var textArr = text.Replace("\r\n", "\r").Replace("\r", "\n").Split('\n');
            importDoc.PdfBytes = pdfBytes;
            #endregion


            #region Итерация по Байтовому массиву
            // First pass over every byte. Three independent scanners share the index: an ObjStm
            // detector, a startxref offset reader and a DecodeParms dictionary reader. Each keeps
            // its own flags and buffers across iterations, and within one iteration their order
            // decides which bytes land in which buffer.
            for (int i = 0; i < pdfBytes.Length; i++)
            {
                #region Нахождение объектного потока
                // Looks five bytes ahead. The bound i + 5 < Length - 1 stops the scan six
                // positions before the end, so an ObjStm whose final m is the last byte of the
                // file is not seen.
                if (i + 5 < pdfBytes.Length - 1)
                {
                    var simbol = pdfBytes[i];
                    if (simbol == Convert.ToByte('O'))
                    {
                        simbol = pdfBytes[i + 1];
                        if (simbol == Convert.ToByte('b'))
                        {
                            simbol = pdfBytes[i + 2];
                            if (simbol == Convert.ToByte('j'))
                            {
                                simbol = pdfBytes[i + 3];
                                if (simbol == Convert.ToByte('S'))
                                {
                                    simbol = pdfBytes[i + 4];
                                    if (simbol == Convert.ToByte('t'))
                                    {
                                        simbol = pdfBytes[i + 5];
                                        if (simbol == Convert.ToByte('m'))
                                        {
                                            // Set once and never cleared. It tells the stream
                                            // stage and the stream sorting step that object
                                            // streams occur somewhere in the file, whether or not
                                            // a given stream is one.
                                            importDoc.isObjStreamHere = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }


                #endregion

                #region Поиск позиции startxref в файле
                // Runs before the byte is appended below, so the CR that ends the offset is tested
                // first and never enters the buffer. Only a CR followed by LF ends the capture;
                // with other line endings the capture continues.
                if (isStartXrefPos)
                {
                    var simbol = pdfBytes[i];
                    if (simbol == Convert.ToByte('\r') && i + 1 < pdfBytes.Length)
                    {
                        simbol = pdfBytes[i + 1];
                        if (simbol == Convert.ToByte('\n'))
                        {
                            // Capture ends here whether or not the number parses, and the buffer
                            // is cleared for the next startxref.
                            isStartXrefPos = false;
                            var startXrefBuffStr = Encoding.Default.GetString(startXrefbuffer.ToArray());
                            // An offset that does not parse, is negative, or points past the end
                            // of the file is dropped without error. For example,
                            // startxref\r\n1234\r\n in a 5000-byte file adds 1234.
                            if (int.TryParse(startXrefBuffStr, out var xrefOffset) && xrefOffset >= 0 && xrefOffset < pdfBytes.Length)
                            {
                                startXrefPos.Add(xrefOffset);
                            }
                            startXrefbuffer.Clear();
                        }
                    }
                }
                // Appends the current byte while capture is on. Because the CR LF test ran first,
                // the buffer holds only what lies between the CR LF after startxref and the next
                // CR LF.
                if (isStartXrefPos)
                {
                    startXrefbuffer.Add(pdfBytes[i]);
                }

                // Looks back over the last eleven bytes for startxref followed by CR LF. The match
                // completes on the LF, and capture starts with the next byte, because the capture
                // checks above have already run for this index.
                if (i > 9)
                {
                    var simbol = pdfBytes[i - 10];
                    if (simbol == Convert.ToByte('s'))
                    {
                        simbol = pdfBytes[i - 9];
                        if (simbol == Convert.ToByte('t'))
                        {
                            simbol = pdfBytes[i - 8];
                            if (simbol == Convert.ToByte('a'))
                            {
                                simbol = pdfBytes[i - 7];
                                if (simbol == Convert.ToByte('r'))
                                {
                                    simbol = pdfBytes[i - 6];
                                    if (simbol == Convert.ToByte('t'))
                                    {
                                        simbol = pdfBytes[i - 5];
                                        if (simbol == Convert.ToByte('x'))
                                        {
                                            simbol = pdfBytes[i - 4];
                                            if (simbol == Convert.ToByte('r'))
                                            {
                                                simbol = pdfBytes[i - 3];
                                                if (simbol == Convert.ToByte('e'))
                                                {
                                                    simbol = pdfBytes[i - 2];
                                                    if (simbol == Convert.ToByte('f'))
                                                    {
                                                        simbol = pdfBytes[i - 1];
                                                        if (simbol == Convert.ToByte('\r'))
                                                        {
                                                            simbol = pdfBytes[i];
                                                            if (simbol == Convert.ToByte('\n'))
                                                            {
                                                                isStartXrefPos = true;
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

                #region Первое вхождение ObjStm

                // Runs before the append at the bottom of this region, so the e of endob is not in
                // the dictionary buffer. Once endob is seen, the buffer is scanned twice: first
                // for Size, then for Index.
                if (needdObjStreamHeader2)
                {
                    var simbol = pdfBytes[i];
                    // The i + 4 bound keeps the four look-ahead reads inside the array.
                    if (simbol == Convert.ToByte('e') && i + 4 < pdfBytes.Length)
                    {
                        simbol = pdfBytes[i + 1];
                        if (simbol == Convert.ToByte('n'))
                        {
                            simbol = pdfBytes[i + 2];
                            if (simbol == Convert.ToByte('d'))
                            {
                                simbol = pdfBytes[i + 3];
                                if (simbol == Convert.ToByte('o'))
                                {
                                    simbol = pdfBytes[i + 4];
                                    if (simbol == Convert.ToByte('b'))
                                    {
                                        // Capture stops here. The buffer is parsed now and cleared
                                        // at the end of this block.
                                        needdObjStreamHeader2 = false;
                                        // Size scan. The terminator test comes before the append,
                                        // and the Size detector comes last, so after Size and a
                                        // space the bytes up to the next slash are collected. For
                                        // /Size 12/Index[0 12], the buffer holds 12.
                                        for (int j = 0; j < objStreamHeaderBuffer2.Count; j++)
                                        {
                                            if (isObjStreamHeader)
                                            {
                                                simbol = objStreamHeaderBuffer2[j];
                                                if (simbol == Convert.ToByte('/'))
                                                {
                                                    isObjStreamHeader = false;
                                                    var header = Encoding.Default.GetString(objStreamHeaderBuffer3.ToArray());
                                                    // int.Parse accepts an integer with optional
                                                    // surrounding white space, so 12 followed by a space
                                                    // before the slash still parses. Other text throws,
                                                    // and nothing inside Parse catches it.
                                                    addtnlObjSizeCollection.Add(int.Parse(header));
                                                    objStreamHeaderBuffer3.Clear();
                                                }
                                            }
                                            if (isObjStreamHeader)
                                            {
                                                objStreamHeaderBuffer3.Add(objStreamHeaderBuffer2[j]);
                                            }
                                            // Detects Size followed by a space ending at j.
                                            // Collection begins with the next byte, because the
                                            // append for this j has already been decided.
                                            if (j > 3)
                                            {
                                                simbol = objStreamHeaderBuffer2[j - 4];
                                                if (simbol == Convert.ToByte('S'))
                                                {
                                                    simbol = objStreamHeaderBuffer2[j - 3];
                                                    if (simbol == Convert.ToByte('i'))
                                                    {
                                                        simbol = objStreamHeaderBuffer2[j - 2];
                                                        if (simbol == Convert.ToByte('z'))
                                                        {
                                                            simbol = objStreamHeaderBuffer2[j - 1];
                                                            if (simbol == Convert.ToByte('e'))
                                                            {
                                                                simbol = objStreamHeaderBuffer2[j];
                                                                if (simbol == Convert.ToByte(' '))
                                                                {
                                                                    isObjStreamHeader = true;

                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Index scan with the same pattern: after Index[ the bytes
                                        // up to ] are collected and split on single spaces.
                                        // /Index[0 12 40 3] yields the list 0, 12, 40, 3. Two
                                        // spaces in a row give an empty part, which int.Parse
                                        // rejects.
                                        for (int j = 0; j < objStreamHeaderBuffer2.Count; j++)
                                        {
                                            if (isObjStreamHeader3)
                                            {
                                                simbol = objStreamHeaderBuffer2[j];
                                                if (simbol == Convert.ToByte(']'))
                                                {
                                                    isObjStreamHeader3 = false;
                                                    var tempList = new List<int>();
                                                    String header = Encoding.Default.GetString(objStreamHeaderBuffer.ToArray());
                                                    string[] subs = header.Split(' ');
                                                    foreach (String sub in subs)
                                                    {
                                                        tempList.Add(int.Parse(sub));
                                                    }
                                                    xrefCollection.Add(tempList);
                                                    objStreamHeaderBuffer.Clear();
                                                }
                                            }
                                            if (isObjStreamHeader3)
                                            {
                                                objStreamHeaderBuffer.Add(objStreamHeaderBuffer2[j]);
                                            }

                                            // Matches Index[ with no space before the bracket. A
                                            // dictionary written as /Index [0 12] does not start
                                            // collection.
                                            if (j > 4)
                                            {
                                                simbol = objStreamHeaderBuffer2[j - 5];
                                                if (simbol == Convert.ToByte('I'))
                                                {
                                                    simbol = objStreamHeaderBuffer2[j - 4];
                                                    if (simbol == Convert.ToByte('n'))
                                                    {
                                                        simbol = objStreamHeaderBuffer2[j - 3];
                                                        if (simbol == Convert.ToByte('d'))
                                                        {
                                                            simbol = objStreamHeaderBuffer2[j - 2];
                                                            if (simbol == Convert.ToByte('e'))
                                                            {
                                                                simbol = objStreamHeaderBuffer2[j - 1];
                                                                if (simbol == Convert.ToByte('x'))
                                                                {
                                                                    simbol = objStreamHeaderBuffer2[j];
                                                                    if (simbol == Convert.ToByte('['))
                                                                    {
                                                                        isObjStreamHeader3 = true;

                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Clears only the dictionary buffer. The Size and Index
                                        // flags keep whatever value the scans left.
                                        objStreamHeaderBuffer2.Clear();
                                    }
                                }
                            }
                        }
                    }
                }
                // Collects the dictionary byte by byte. The DecodeParms detector below sets the
                // flag after this append, so the final s of DecodeParms is not included.
                if (needdObjStreamHeader2)
                {
                    objStreamHeaderBuffer2.Add(pdfBytes[i]);
                }
                #endregion

                #region Первое вхождение стрима
                // Matches DecodeParms ending at i. Dictionary capture starts with the next byte,
                // since the append above has already run for this index.
                if (i > 9)
                {
                    var simbol = pdfBytes[i - 10];
                    if (simbol == Convert.ToByte('D'))
                    {
                        simbol = pdfBytes[i - 9];
                        if (simbol == Convert.ToByte('e'))
                        {
                            simbol = pdfBytes[i - 8];
                            if (simbol == Convert.ToByte('c'))
                            {
                                simbol = pdfBytes[i - 7];
                                if (simbol == Convert.ToByte('o'))
                                {
                                    simbol = pdfBytes[i - 6];
                                    if (simbol == Convert.ToByte('d'))
                                    {
                                        simbol = pdfBytes[i - 5];
                                        if (simbol == Convert.ToByte('e'))
                                        {
                                            simbol = pdfBytes[i - 4];
                                            if (simbol == Convert.ToByte('P'))
                                            {
                                                simbol = pdfBytes[i - 3];
                                                if (simbol == Convert.ToByte('a'))
                                                {
                                                    simbol = pdfBytes[i - 2];
                                                    if (simbol == Convert.ToByte('r'))
                                                    {
                                                        simbol = pdfBytes[i - 1];
                                                        if (simbol == Convert.ToByte('m'))
                                                        {
                                                            simbol = pdfBytes[i];
                                                            if (simbol == Convert.ToByte('s'))
                                                            {
                                                                needdObjStreamHeader2 = true;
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
            #endregion

            #region Формирование массива байт для суб объекта
            // Only when the file has two or more startxref offsets is a copy made of the bytes
            // from each offset to the end. With offsets 100 and 5000 in a 6000-byte file, the
            // copies are 5900 and 1000 bytes long. A single startxref leaves the collection empty,
            // which turns off the later merge and deduplication.
            if (startXrefPos.Count > 1)
            {
                foreach (var values in startXrefPos)
                {
                    // A new list per offset, so each copy in additionalBytesCollection is
                    // separate.
                    additionalBytes = new List<byte>();
                    for (int i = values; i < pdfBytes.Length; i++)
                    {
                        additionalBytes.Add(pdfBytes[i]);
                    }
                    additionalBytesCollection.Add(additionalBytes);
                }
            }
            #endregion

            #region Итерация по Байтовому массиву
            // Second pass. It cuts out each stream's bytes between stream and endstream, turns
            // them into text and token arrays, and records the raw bytes in
            // importDoc.streamsInBytes.
            for (int i = 0; i < pdfBytes.Length; i++)
            {
                #region Первое вхождение стрима
                if (i > 0)
                {
                    // Matches stream at i to i + 5, with the same end-of-array bound as the ObjStm
                    // scan.
                    if (i + 5 < pdfBytes.Length - 1)
                    {
                        var smbl = pdfBytes[i];
                        if (smbl == Convert.ToByte('s'))
                        {
                            smbl = pdfBytes[i + 1];
                            if (smbl == Convert.ToByte('t'))
                            {
                                smbl = pdfBytes[i + 2];
                                if (smbl == Convert.ToByte('r'))
                                {
                                    smbl = pdfBytes[i + 3];
                                    if (smbl == Convert.ToByte('e'))
                                    {
                                        smbl = pdfBytes[i + 4];
                                        if (smbl == Convert.ToByte('a'))
                                        {
                                            smbl = pdfBytes[i + 5];
                                            if (smbl == Convert.ToByte('m'))
                                            {
                                                smbl = pdfBytes[i - 1];

                                                // Byte 100 is ASCII d. Skipping it stops the stream
                                                // at the end of endstream from reopening capture.
                                                if (smbl != 100)
                                                {
                                                    // Capture starts with this byte, so the buffer
                                                    // begins with the six letters of stream; they are
                                                    // cut off at endstream. Any earlier capture still
                                                    // open is simply continued.
                                                    isStreamTagHere = true;
                                                    needStartXref = false;
                                                    // Marks an object stream when the eight bytes before
                                                    // the keyword are ObjStm>>. This happens only when
                                                    // the dictionary ends with ObjStm and the closing >>
                                                    // is followed by stream with no line break in
                                                    // between.
                                                    if (i > 7)
                                                    {
                                                        smbl = pdfBytes[i - 8];
                                                        if (smbl == Convert.ToByte('O'))
                                                        {
                                                            smbl = pdfBytes[i - 7];
                                                            if (smbl == Convert.ToByte('b'))
                                                            {
                                                                smbl = pdfBytes[i - 6];
                                                                if (smbl == Convert.ToByte('j'))
                                                                {
                                                                    smbl = pdfBytes[i - 5];
                                                                    if (smbl == Convert.ToByte('S'))
                                                                    {
                                                                        smbl = pdfBytes[i - 4];
                                                                        if (smbl == Convert.ToByte('t'))
                                                                        {
                                                                            smbl = pdfBytes[i - 3];
                                                                            if (smbl == Convert.ToByte('m'))
                                                                            {
                                                                                smbl = pdfBytes[i - 2];
                                                                                if (smbl == Convert.ToByte('>'))
                                                                                {
                                                                                    smbl = pdfBytes[i - 1];
                                                                                    if (smbl == Convert.ToByte('>'))
                                                                                    {
                                                                                        streamObjStmIsHere = true;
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

                }


                // Matches endstream at i to i + 8. The i + 8 < Length - 1 bound keeps the
                // look-ahead inside the array.
                if (i + 8 < pdfBytes.Length - 1)
                {
                    var smbl = pdfBytes[i];
                    if (smbl == Convert.ToByte('e'))
                    {
                        smbl = pdfBytes[i + 1];
                        if (smbl == Convert.ToByte('n'))
                        {
                            smbl = pdfBytes[i + 2];
                            if (smbl == Convert.ToByte('d'))
                            {
                                smbl = pdfBytes[i + 3];
                                if (smbl == Convert.ToByte('s'))
                                {
                                    smbl = pdfBytes[i + 4];
                                    if (smbl == Convert.ToByte('t'))
                                    {
                                        smbl = pdfBytes[i + 5];
                                        if (smbl == Convert.ToByte('r'))
                                        {
                                            smbl = pdfBytes[i + 6];
                                            if (smbl == Convert.ToByte('e'))
                                            {
                                                smbl = pdfBytes[i + 7];
                                                if (smbl == Convert.ToByte('a'))
                                                {
                                                    smbl = pdfBytes[i + 8];
                                                    if (smbl == Convert.ToByte('m'))
                                                    {
                                                        var stringElementsTempo = new List<string>();
                                                        var stringElementsTempo1 = new List<string>();
                                                        var streamStringElements = new List<string>();
                                                        // Used below to split off the object-stream header
                                                        // only once per stream.
                                                        bool isFirstWordhere = true;
                                                        // Stops capture before the byte append at the end of
                                                        // the loop body, so no byte of endstream enters the
                                                        // buffer. needStartXref stays true until the next
                                                        // stream keyword.
                                                        isStreamTagHere = false;
                                                        needStartXref = true;

                                                        // Removes the leading keyword and its end-of-line:
                                                        // eight bytes when stream is followed by CR LF,
                                                        // otherwise seven, which covers a single LF. For
                                                        // stream\r\nABC\r\n, 13 bytes, this leaves ABC\r\n.
                                                        if (bytesWithStreamTag.Count > 7)
                                                        {
                                                            if (bytesWithStreamTag[6] == Convert.ToByte('\r'))
                                                            {
                                                                if (bytesWithStreamTag[7] == Convert.ToByte('\n'))
                                                                {
                                                                    bytesWithStreamTag.RemoveRange(0, 8);
                                                                }
                                                                else { bytesWithStreamTag.RemoveRange(0, 7); }

                                                            }
                                                            else { bytesWithStreamTag.RemoveRange(0, 7); }
                                                        }
                                                        else if (bytesWithStreamTag.Count > 6)
                                                        {
                                                            bytesWithStreamTag.RemoveRange(0, 7);
                                                        }

                                                        // Removes the end-of-line before endstream: two
                                                        // bytes for CR LF, otherwise one. Continuing the
                                                        // example, ABC\r\n becomes ABC.
                                                        if (bytesWithStreamTag.Count > 1)
                                                        {
                                                            if (bytesWithStreamTag[bytesWithStreamTag.Count - 2] == Convert.ToByte('\r'))
                                                            {
                                                                if (bytesWithStreamTag[bytesWithStreamTag.Count - 1] == Convert.ToByte('\n'))
                                                                {
                                                                    bytesWithStreamTag.RemoveRange(bytesWithStreamTag.Count - 2, 2);
                                                                }
                                                                else
                                                                {
                                                                    bytesWithStreamTag.RemoveRange(bytesWithStreamTag.Count - 1, 1);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                bytesWithStreamTag.RemoveRange(bytesWithStreamTag.Count - 1, 1);
                                                            }
                                                        }
                                                        else if (bytesWithStreamTag.Count > 0)
                                                        {
                                                            bytesWithStreamTag.RemoveRange(bytesWithStreamTag.Count - 1, 1);
                                                        }

                                                        string stringTag;

                                                        // Decompress is tried first. Any exception falls
                                                        // back to reading the bytes as text with
                                                        // Encoding.Default, so uncompressed streams and
                                                        // streams that fail to inflate still yield a string.
                                                        try
                                                        {
                                                            stringTag = StiPdfImportUtils.Decompress(bytesWithStreamTag.ToArray());
                                                        }
                                                        catch
                                                        {
                                                            stringTag = Encoding.Default.GetString(bytesWithStreamTag.ToArray());
                                                        }
                                                        // Object streams begin with a header of
                                                        // object-number and offset pairs, followed by the
                                                        // objects. This block splits off the header and
                                                        // rebuilds each object as text of the form N 0 obj
                                                        // ... endobj, so it can be tokenized like a
                                                        // top-level object.
                                                        if (importDoc.isObjStreamHere && streamObjStmIsHere)
                                                        {
                                                            var stringTagTemp = new StringBuilder();
                                                            var currIndex = 0;
                                                            var decompIsTrue = false;
                                                            // Collects characters until the first << or [
                                                            // appears. The test runs before the append, so the
                                                            // opening character stays out of the header. Only
                                                            // the first match counts, because isFirstWordhere
                                                            // turns off after it.
                                                            for (int j = 0; j < stringTag.Length; j++)
                                                            {
                                                                if (stringTag.Length > 0 && j < stringTag.Length - 1 && stringTag[j] == '<' && stringTag[j + 1] == '<')
                                                                {
                                                                    decompIsTrue = true;
                                                                }
                                                                else if (stringTag[j] == '[')
                                                                {
                                                                    decompIsTrue = true;
                                                                }
                                                                if (isFirstWordhere && decompIsTrue)
                                                                {
                                                                    // The header is split on single spaces, and
                                                                    // currIndex becomes the header length, so the
                                                                    // objects can be cut from the rest.
                                                                    var stringTagArray = stringTagTemp.ToString().Split(' ');
                                                                    foreach (var values in stringTagArray)
                                                                    {
                                                                        stringElementsTempo.Add(values);
                                                                        currIndex = stringTagTemp.Length;
                                                                    }

                                                                    stringTagTemp.Clear();
                                                                    isFirstWordhere = false;
                                                                    decompIsTrue = false;
                                                                }
                                                                stringTagTemp.Append(stringTag[j]);

                                                            }
                                                            // The offsets in the header count from the start of
                                                            // this remaining text.
                                                            var newStringTag = stringTag.Remove(0, currIndex);
                                                            // Walks the header two tokens at a time. While a
                                                            // later pair exists, an object spans from its offset
                                                            // to the next pair's offset, and the last pair runs
                                                            // to the end. With header 10 0 11 25 and body B,
                                                            // this yields 10 0 obj plus B[0..25) plus endobj,
                                                            // and 11 0 obj plus B[25..] plus endobj.
                                                            for (int j = 0; j < stringElementsTempo.Count; j += 2)
                                                            {
                                                                var newStringTag1 = "";
                                                                // A trailing space in the header adds an empty last
                                                                // token. The count test then still routes the final
                                                                // real pair to the to-the-end branch, and the empty
                                                                // token pairs with nothing.
                                                                if (stringElementsTempo.Count > 2 && j < stringElementsTempo.Count - 3)
                                                                {
                                                                    try
                                                                    {
                                                                        // Parse or Substring failures for one pair are
                                                                        // swallowed. That object is left out and the
                                                                        // remaining pairs are still built.
                                                                        newStringTag1 = stringElementsTempo[j] + " 0 obj" + newStringTag.Substring(int.Parse(stringElementsTempo[j + 1]), int.Parse(stringElementsTempo[j + 3]) - int.Parse(stringElementsTempo[j + 1])) + " endobj";
                                                                        stringElementsTempo1.Add(newStringTag1);
                                                                    }
                                                                    catch
                                                                    {
                                                                    }

                                                                }
                                                                else if (stringElementsTempo.Count > 0 && j < stringElementsTempo.Count - 1)
                                                                {
                                                                    try
                                                                    {
                                                                        newStringTag1 = stringElementsTempo[j] + " 0 obj" + newStringTag.Substring(int.Parse(stringElementsTempo[j + 1])) + " endobj";
                                                                        stringElementsTempo1.Add(newStringTag1);
                                                                    }
                                                                    catch
                                                                    {
                                                                    }
                                                                }

                                                            }

                                                        }
                                                        // When the stream was split into objects, each
                                                        // rebuilt object is tokenized separately into the
                                                        // same list. Otherwise the whole decoded stream is
                                                        // tokenized at once.
                                                        if (stringElementsTempo1.Count > 0)
                                                        {
                                                            foreach (var values in stringElementsTempo1)
                                                            {
                                                                StiPdfImportUtils.StringParser(values, streamStringElements);
                                                            }

                                                        }
                                                        else
                                                        {
                                                            StiPdfImportUtils.StringParser(stringTag, streamStringElements);
                                                        }

                                                        // Routes the tokens by the kind detected at the
                                                        // stream keyword and resets the flag for the next
                                                        // stream.
                                                        if (streamObjStmIsHere)
                                                        {
                                                            streamObjStmIsHere = false;
                                                            onlyStreamsFromObjStm.Add(streamStringElements.ToArray());
                                                        }
                                                        else
                                                        {
                                                            onlyStreams.Add(streamStringElements.ToArray());
                                                        }

                                                        // The trimmed but still undecoded bytes are kept on
                                                        // the document, one array per non-empty stream, in
                                                        // file order.
                                                        if (bytesWithStreamTag.Count > 0)
                                                        {
                                                            importDoc.streamsInBytes.Add(bytesWithStreamTag.ToArray());
                                                        }
                                                        // Clearing here makes the next stream start from an
                                                        // empty buffer.
                                                        bytesWithStreamTag.Clear();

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

                // Byte capture for the current stream. It runs after both keyword checks for this
                // index, which decides whether the keyword bytes themselves are included.
                if (isStreamTagHere && !needStartXref)
                {
                    bytesWithStreamTag.Add(pdfBytes[i]);
                }
                #endregion


            }
            #endregion


            #region Формирование строк по объектам потоков
            {
                // When object streams exist, an ordinary stream whose first token ends in obj is
                // also treated as holding objects and added to onlyStreamsFromObjStm, and the rest
                // go to objStreamElementsCollection. In both cases the arrays also stay in
                // onlyStreams.
                if (importDoc.isObjStreamHere)
                {
                    foreach (var values in onlyStreams)
                    {
                        // The length test guards Substring. A first token of one or two characters
                        // always goes to objStreamElementsCollection.
                        if (values[0].Length > 2)
                        {
                            var lastTreeBytesFromName = values[0].Substring(values[0].Length - 3);
                            if (lastTreeBytesFromName == "obj")
                            {
                                onlyStreamsFromObjStm.Add(values);
                                continue;
                            }
                        }
                        objStreamElementsCollection.Add(values);
                    }

                }
                // Main preparation pass over the file's lines. stringElements receives its output
                // and is the input to the ObjectCreator call below. The bools and counters are
                // passed by value, so nothing the call does to them is seen here.
                StiPdfImportUtils.PdfDocumentPreparer(importDoc, textArr, needObjStmToAdd, pageCounter, objStreamElementsCollection, stringElements, onlyStreams, needStartXrefPos, onlyStreamsFromObjStm, addtnlObjStreamMainCounter);
                // Each extra xref section is prepared on its own. Its bytes are decoded with
                // Encoding.Default, split into lines the same way as textArr, and given a fresh
                // output list, while the shared stream collections are passed again.
                if (additionalBytesCollection.Count > 0)
                {
                    foreach (var values in additionalBytesCollection)
                    {
                        var tempString = Encoding.Default.GetString(values.ToArray());
                        var textArrEx = tempString.Replace("\r\n", "\r").Replace("\r", "\n").Split('\n');
                        var tempStringElements = new List<string>();
                        StiPdfImportUtils.PdfDocumentPreparer(importDoc, textArrEx, needObjStmToAdd, pageCounter, objStreamElementsCollection, tempStringElements, onlyStreams, needStartXrefPos, onlyStreamsFromObjStm, addtnlObjStreamMainCounter);
                        changedObjectStreams.Add(tempStringElements);
                    }
                }
                // Builds the objects of the main pass into pdfObjs. The later stages read only
                // pdfObjs and the lists derived from it.
                StiPdfImportUtils.ObjectCreator(stringElements, isXref, additionalObj, pdfObjs);

                // Merges objects from the extra xref sections, then keeps only the last object for
                // each ID.
                if (additionalBytesCollection.Count > 0)
                {

                    // pdfObjsTmp is declared outside this loop and not cleared inside it, so each
                    // pass appends everything the list holds at that point. The ID sweep below
                    // drops earlier entries that share an ID.
                    foreach (var values in changedObjectStreams)
                    {
                        StiPdfImportUtils.ObjectCreator(values, isXref, additionalObj, pdfObjsTmp);
                        // Caps the list at the last Size value read in the first pass. With a Size
                        // of 12 and 15 objects, entries 12 to 14 are removed.
                        if (addtnlObjSizeCollection.Count > 0 && addtnlObjSizeCollection[addtnlObjSizeCollection.Count - 1] < pdfObjsTmp.Count)
                        {
                            pdfObjsTmp.RemoveRange(addtnlObjSizeCollection[addtnlObjSizeCollection.Count - 1], pdfObjsTmp.Count - addtnlObjSizeCollection[addtnlObjSizeCollection.Count - 1]);
                        }
                        foreach (var values2 in pdfObjsTmp)
                        {
                            pdfObjs.Add(values2);
                        }
                    }
                    // Pairwise scan: index v is marked when any later entry has the same ID. So
                    // for every ID only the last occurrence survives, and objects from later
                    // sections replace earlier ones. IDs 3, 5, 3, 3 mark indexes 0 and 2 and leave
                    // 5, 3.
                    for (int v = 0; v < pdfObjs.Count - 1; v++)
                    {
                        for (int c = v + 1; c < pdfObjs.Count; c++)
                        {
                            // Null entries are never compared; they are dropped by the sweep after
                            // this block.
                            if (!(pdfObjs[v] == null || pdfObjs[c] == null))
                            {
                                if (pdfObjs[v].ID == pdfObjs[c].ID)
                                {
                                    var tmp = pdfObjs[c];

                                    bool isTrue = true;
                                    // A v can match several later entries, so this check keeps it
                                    // from being listed twice.
                                    foreach (var value in idsToRemove)
                                    {
                                        if (value == v)
                                        {
                                            isTrue = false;
                                        }
                                    }
                                    if (isTrue)
                                    {
                                        idsToRemove.Add(v);
                                    }


                                }
                            }
                        }
                    }
                    // Sorted, then removed from the highest index down, so each RemoveAt leaves
                    // the lower indexes it still needs unchanged.
                    idsToRemove.Sort();
                    if (idsToRemove.Count > 0)
                    {
                        for (int v = idsToRemove.Count - 1; v >= 0; v--)
                        {
                            pdfObjs.RemoveAt(idsToRemove[v]);
                        }
                        idsToRemove.Clear();
                    }
                }

                // Drops null entries. The rest of the method then walks a list with only real
                // objects, though it keeps its own null checks.
                var pdfObjsTemp = new List<StiPdfImportObject>();
                foreach (var items in pdfObjs)
                {
                    if (items != null)
                    {
                        pdfObjsTemp.Add(items);
                    }
                }
                pdfObjs.Clear();
                pdfObjs = pdfObjsTemp;
                // Classification stage. Each object's content lines are matched by their trailing
                // operator and copied into Properties under numbered keys such as colorRectangle0,
                // text3 or mainColor1. The page stage reads those keys back in index order and
                // stops at the first missing index, so each counter must advance only when its key
                // is written.
                foreach (var obj in pdfObjs)
                {
                    // One counter per key family: j pathTransparency, l transparency, m
                    // surfaceTransparency, me watermark, ma extra Type values, x color, w
                    // colorSurface, q both rectangle kinds, r textRectangle, h textPosition, h1
                    // textGraficsState, j1 text, t pathConstructionM, u mainColor, e
                    // pathConstructionL, y1 pathPainting.
                    int j = 0, l = 0, m = 0, me = 0, ma = 0, x = 0, w = 0, q = 0, r = 0, h = 0, h1 = 0, j1 = 0, t = 0, u = 0, e = 0, y1 = 0;
                    // The last stroke color seen outside a text block. It is repeated under a new
                    // mainColor key for each later move-to that has no RG line just before it.
                    var mainColor = "";
                    // True between BT and ET. Do, rg and RG lines are handled differently inside
                    // text.
                    bool isText = false;
                    bool needDictionaryFonts = false;
                    // True after a cm line until the next Q. While it is set, re f rectangles are
                    // mapped through the combined matrix.
                    bool isStandartPath = false;
                    // Asks for matrix to be rebuilt from the cm lines collected so far. It is set
                    // on every cm line and cleared once the rebuild runs on the next line that is
                    // not cm.
                    bool isWatermarkCtm = true;
                    // The cm lines seen since the last Q, in order.
                    var stringElementsTempo = new List<string>();
                    List<string> tempo1;
                    List<String> placeForTempo = new List<String>();
                    var matrix = new Matrix();
                    char simbol;
                    if (obj != null)
                    {
                        // Copies the lines between each q and its first following Q into
                        // splittedObjSream. The order of the three checks leaves the q and Q lines
                        // out, and a nested q does not start a new group.
                        foreach (var values in obj.StringLines)
                        {
                            if (values == "Q")
                            {
                                tempo1 = new List<string>();
                                needDictionaryFonts = false;
                                foreach (var s in placeForTempo)
                                {
                                    tempo1.Add(s);
                                }
                                splittedObjSream.Add(tempo1);
                                placeForTempo.Clear();
                            }
                            if (needDictionaryFonts)
                            {
                                placeForTempo.Add(values);
                            }
                            if (values == "q")
                            {
                                needDictionaryFonts = true;
                            }
                        }
                        // Main classification loop. The branches below are tried in order and the
                        // first matching suffix wins, so a line ending in re S is never treated as
                        // a generic S painting line, and l S joins the l entries.
                        for (int i = 0; i < obj.StringLines.Count; i++)
                        {

                            int lengthi = obj.StringLines[i].Length;
                            // Rebuilds the current transform on the first line after a run of cm
                            // lines. Each cm line with exactly seven tokens becomes a Matrix, and
                            // the matrices are multiplied in order. Matrix.Multiply prepends by
                            // default, so with lines m0 then m1 the result maps a point through m1
                            // first and m0 after, as nested cm operators do.
                            if ((isStandartPath && lengthi > 1) && isWatermarkCtm && lengthi > 1 && obj.StringLines[i].Substring(lengthi - 2) != "cm")
                            {
                                var tempoList = new List<Matrix>();
                                foreach (var stringLines in stringElementsTempo)
                                {
                                    var strArr = stringLines.Split(' ');
                                    var floatsList = new List<float>();
                                    if (strArr.Length == 7)
                                    {
                                        for (int k1 = 0; k1 < strArr.Length - 1; k1++)
                                        {
                                            // Lines with any other token count are skipped. A
                                            // token that is not a number makes float.Parse throw.
                                            floatsList.Add(float.Parse(strArr[k1], CultureInfo.InvariantCulture));
                                        }
                                        var matrixTemp = new Matrix(floatsList[0], floatsList[1], floatsList[2], floatsList[3], floatsList[4], floatsList[5]);
                                        tempoList.Add(matrixTemp);
                                    }
                                }
                                if (tempoList.Count > 0)
                                {
                                    matrix = tempoList[0];
                                    for (int k = 1; k < tempoList.Count; k++)
                                    {
                                        matrix.Multiply(tempoList[k]);

                                    }
                                }
                                // Cleared after the rebuild, so later lines in the same region
                                // reuse the matrix until another cm line arrives.
                                isWatermarkCtm = false;
                            }
                            // Q ends the transformed region. The collected cm lines are dropped
                            // and matrix is set to null until another cm line rebuilds it.
                            if (isStandartPath)
                            {
                                if (obj.StringLines[i] == "Q")
                                {
                                    isStandartPath = false;
                                    stringElementsTempo.Clear();
                                    matrix = null;
                                }
                            }
                            // Dictionary entries: a line that starts with a slash and whose last
                            // two characters are not gs. The key runs from after the slash to the
                            // first space, and the rest is the value.
                            if (lengthi > 1 && obj.StringLines[i][0] == '/' && obj.StringLines[i].Substring(lengthi - 2) != "gs")
                            {
                                // Outside BT and ET, a /Name Do line draws an external object. The
                                // line before it is stored as watermarkSize and this line as
                                // watermarkName, and the rest of this iteration is skipped. The
                                // page stage reads fields 0, 3, 4 and 5 of that earlier line.
                                if (!isText && lengthi > 1 && obj.StringLines[i].Substring(lengthi - 2) == "Do")
                                {
                                    obj.Properties[$"watermarkSize{me}"] = obj.StringLines[i - 1];
                                    obj.Properties[$"watermarkName{me}"] = obj.StringLines[i];
                                    me++;
                                    continue;
                                }

                                // Finds the first space after the slash; with none, the key is
                                // everything after the slash. /Type /Page gives key Type and value
                                // /Page, while /Kids gives key Kids and an empty value.
                                var spaceIndex = obj.StringLines[i].IndexOf(" ", 1);
                                if (spaceIndex == -1)
                                {
                                    spaceIndex = lengthi - 1;
                                }
                                var key = "";
                                var value = "";
                                var simbol1 = obj.StringLines[i][spaceIndex];
                                if (simbol1 == ' ')
                                {
                                    key = obj.StringLines[i].Substring(1, spaceIndex - 1);
                                }
                                else
                                {
                                    key = obj.StringLines[i].Substring(1, spaceIndex);
                                }


                                if (spaceIndex < lengthi - 1)
                                {
                                    value = obj.StringLines[i].Substring(spaceIndex + 1);
                                }
                                // For Length only the first token is kept, so both 120 0 R and 120
                                // give 120.
                                if (key == "Length")
                                {
                                    var tempLength = value.Split(' ')[0];
                                    if (tempLength != null)
                                        value = tempLength;

                                }
                                // Drops a leading slash, or a leading space and slash, from name
                                // values, so /Page becomes Page. The goto skips the second test
                                // once the first has stripped a slash.
                                if (value.Length > 0)
                                {
                                    simbol1 = value[0];
                                    if (simbol1.ToString() == "/")
                                    {
                                        value = value.Substring(1);
                                        goto Here;
                                    }
                                }
                                if (value.Length > 1)
                                {
                                    simbol1 = value[0];
                                    if (simbol1.ToString() == " ")
                                    {
                                        simbol1 = value[1];
                                        if (simbol1.ToString() == "/")
                                        {
                                            value = value.Substring(2);
                                        }
                                    }
                                }
                            Here:;

                                // The first Type sets obj.Type, and a Type of Page always
                                // overrides it, so an object that lists Page after another type is
                                // still classed as a Page. Other later Type values are kept as
                                // type0, type1 and so on.
                                if (key == "Type" && string.IsNullOrEmpty(obj.Type))
                                {
                                    obj.Type = value;
                                }
                                else if (key == "Type" && !string.IsNullOrEmpty(obj.Type) && value != "Page")
                                {
                                    obj.Properties[$"type{ma}"] = value;
                                    ma++;
                                }
                                else if (key == "Type" && value == "Page")
                                {
                                    obj.Type = value;
                                }
                                else
                                {
                                    // A V value ending in R is an indirect reference. It is stored
                                    // as V1 instead of V, and the jump to Here2 skips the rest of
                                    // this line.
                                    if (key == "V" && value.Length > 1)
                                    {
                                        simbol1 = value[value.Length - 1];
                                        if (simbol1.ToString() == "R")
                                        {
                                            key = "V1";
                                            obj.Properties[key] = value;
                                            goto Here2;
                                        }
                                    }
                                    // When the value is a lone [ and the line has just two
                                    // space-separated parts, the array body is taken from the next
                                    // line. For example, /Kids [ followed by 3 0 R 4 0 R ] stores
                                    // the second line under Kids.
                                    if (value == "[" && obj.StringLines[i].Split(' ').Length == 2 && i + 1 < obj.StringLines.Count)
                                    {
                                        obj.Properties[key] = obj.StringLines[i + 1];
                                    }
                                    else
                                    {
                                        // A repeated key overwrites the earlier value, so the last
                                        // occurrence in the object wins.
                                        obj.Properties[key] = value;
                                    }
                                }

                            }
                            else if (lengthi > 1 && obj.StringLines[i][0] == '/' && obj.StringLines[i].Substring(lengthi - 2) == "gs")
                            {
                                var key = obj.StringLines[i];
                                if (key.Length > 0)
                                {
                                    simbol = key[0];
                                    if (simbol.ToString() == "/")
                                    {
                                        key = key.Substring(1);
                                    }
                                }
                                // key still ends in space, g and s here, so key[Length - 4] is the
                                // last character of the name. /AP gs gives AP gs, where that
                                // character is P.
                                if (key.Length > 4)
                                {
                                    simbol = key[key.Length - 4];
                                    if (simbol.ToString() == "P")
                                    {
                                        obj.Properties[$"pathTransparency{j}"] = key;
                                        j++;
                                        goto Here2;
                                    }
                                }
                                if (obj.StringLines[i - 1].Length > 1 && obj.StringLines[i + 1].Length > 3 && obj.StringLines[i - 1].Substring(obj.StringLines[i - 1].Length - 2) == "RG" && obj.StringLines[i + 1].Substring(obj.StringLines[i + 1].Length - 4) != "re S")
                                {
                                    obj.Properties[$"pathTransparency{j}"] = key;
                                    j++;
                                }
                                else if (i > 1 && obj.StringLines[i - 2] != "2 J")
                                {
                                    if (obj.StringLines[i - 1].Length > 1 && obj.StringLines[i + 1].Length > 3 && obj.StringLines[i - 1].Substring(obj.StringLines[i - 1].Length - 2) == "rg" && obj.StringLines[i + 1].Substring(obj.StringLines[i + 1].Length - 4) == "re f")
                                    {
                                        obj.Properties[$"surfaceTransparency{m}"] = key;
                                        m++;
                                    }
                                    else
                                    {
                                        obj.Properties[$"transparency{l}"] = key;
                                        l++;
                                    }
                                }
                            }
                            else if (lengthi > 3 && obj.StringLines[i].Substring(lengthi - 4) == "re S")
                            {
                                var key = obj.StringLines[i];
                                obj.Properties[$"rectangleBorderConstruction{q}"] = key;
                                q++;
                            }
                            else if (lengthi > 3 && obj.StringLines[i].Substring(lengthi - 4) == "re f")
                            {
                                var key = obj.StringLines[i];
                                if (key.Length > 0 && key.ToString() != "2 J")
                                {
                                    if (isStandartPath)
                                    {
                                        var simbols = key.Split(' ');
                                        var floatSimbols = new List<float>();
                                        if (simbols.Length > 1)
                                        {
                                            // Parses every token except the trailing re and f, so
                                            // a line of four numbers gives x, y, width and height
                                            // in that order.
                                            for (int k1 = 0; k1 < simbols.Length - 2; k1++)
                                            {
                                                floatSimbols.Add(float.Parse(simbols[k1], CultureInfo.InvariantCulture));
                                            }
                                        }
                                        // The current culture is switched to en-US while the
                                        // result is formatted, so the numbers use a dot as decimal
                                        // separator, which the invariant-culture parse in the page
                                        // stage accepts. The previous culture is put back
                                        // afterwards.
                                        CultureInfo current = Thread.CurrentThread.CurrentCulture;
                                        Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);
                                        var pts = new PointF[4];
                                        pts[0] = new PointF(floatSimbols[0], floatSimbols[1]);
                                        pts[1] = new PointF(floatSimbols[0] + floatSimbols[2], floatSimbols[1]);
                                        pts[2] = new PointF(floatSimbols[0] + floatSimbols[2], floatSimbols[1] + floatSimbols[3]);
                                        pts[3] = new PointF(floatSimbols[0], floatSimbols[1] + floatSimbols[3]);
                                        matrix.TransformPoints(pts);
                                        var x1 = pts[0].X;
                                        var y2 = pts[0].Y;
                                        var w1 = Math.Abs(pts[1].X - pts[0].X);
                                        var h2 = Math.Abs(pts[2].Y - pts[0].Y);
                                        var z1 = $"{x1} {y2 - h2} {w1} {h2} re f";
                                        obj.Properties[$"colorRectangle{q}"] = z1;
                                        Thread.CurrentThread.CurrentCulture = current;
                                    }
                                    else
                                    {
                                        // Outside a cm region no transform applies, and the page
                                        // stage parses the original four numbers directly.
                                        obj.Properties[$"colorRectangle{q}"] = key;
                                    }

                                    q++;
                                }

                            }
                            else if (lengthi > 5 && obj.StringLines[i].Substring(lengthi - 6) == "re W n")
                            {
                                var key = obj.StringLines[i];
                                obj.Properties[$"textRectangle{r}"] = key;
                                r++;
                            }
                            else if (lengthi > 1 && obj.StringLines[i].Substring(lengthi - 2) == "Td")
                            {
                                var key = obj.StringLines[i];
                                obj.Properties[$"textPosition{h}"] = key;
                                h++;
                            }
                            else if (lengthi > 0 && obj.StringLines[i][lengthi - 1] == 'w')
                            {
                                var key = obj.StringLines[i];
                                if (key.Length > 0 && key.ToString() != " ")
                                {
                                    obj.Properties[$"textGraficsState{h1}"] = key;
                                    h1++;
                                }
                            }
                            else if (lengthi > 1 && obj.StringLines[i].Substring(lengthi - 2) == "Tj")
                            {
                                var key = obj.StringLines[i];
                                obj.Properties[$"text{j1}"] = key;
                                j1++;
                            }
                            else if (lengthi > 1 && obj.StringLines[i].Substring(lengthi - 2) == " m")
                            {
                                var key = obj.StringLines[i];
                                obj.Properties[$"pathConstructionM{t}"] = key;
                                t++;
                                if (i > 1 && obj.StringLines[i - 1].Length > 1 && obj.StringLines[i - 2].Length > 1 && obj.StringLines[i - 1].Substring(obj.StringLines[i - 1].Length - 2) != "RG" && obj.StringLines[i - 2].Substring(obj.StringLines[i - 2].Length - 2) != "RG")
                                {
                                    if (!string.IsNullOrEmpty(mainColor))
                                    {
                                        obj.Properties[$"mainColor{u}"] = mainColor;
                                        u++;
                                    }
                                }
                            }
                            else if (lengthi > 1 && obj.StringLines[i].Substring(lengthi - 2) == " l")
                            {
                                var key = obj.StringLines[i];
                                obj.Properties[$"pathConstructionL{e}"] = key;
                                e++;
                            }
                            else if (lengthi > 3 && obj.StringLines[i].Substring(lengthi - 4) == " l S")
                            {
                                var key = obj.StringLines[i];
                                obj.Properties[$"pathConstructionL{e}"] = key;
                                e++;
                            }
                            else if (lengthi > 1 && obj.StringLines[i].Substring(lengthi - 2) == "cm")
                            {

                                var key = obj.StringLines[i];
                                isStandartPath = true;
                                stringElementsTempo.Add(key);
                                isWatermarkCtm = true;

                            }
                            else if (lengthi > 0 && obj.StringLines[i][lengthi - 1] == 'S')
                            {
                                var key = obj.StringLines[i];
                                obj.Properties[$"pathPainting{y1}"] = key;
                                y1++;
                            }
                            else if (lengthi > 1)
                            {
                                var value = obj.StringLines[i];
                                if (value == "BT")
                                {
                                    isText = true;
                                }
                                // A fill color outside text is a surface color when the next line
                                // is re f or re S, or gs followed by re f; otherwise it is a
                                // general color. Lines that begin with q or Q, and the line right
                                // after 2 J, are not recorded.
                                if (!isText && obj.StringLines[i].Substring(obj.StringLines[i].Length - 2) == "rg")
                                {
                                    var key = obj.StringLines[i];
                                    if (key.Length > 0)
                                    {
                                        simbol = key[0];
                                        if (simbol.ToString() != "q")
                                        {
                                            simbol = key[0];
                                            if (simbol.ToString() != "Q")
                                            {
                                                if (i > 0 && obj.StringLines[i - 1] != "2 J")
                                                {
                                                    if (obj.StringLines[i + 1].Length > 1 && obj.StringLines[i + 2].Length > 3 && obj.StringLines[i + 1].Substring(obj.StringLines[i + 1].Length - 2) == "gs" && obj.StringLines[i + 2].Substring(obj.StringLines[i + 2].Length - 4) == "re f")
                                                    {
                                                        obj.Properties[$"colorSurface{w}"] = key;
                                                        w++;
                                                    }
                                                    else if (obj.StringLines[i + 1].Length > 3 && obj.StringLines[i + 1].Substring(obj.StringLines[i + 1].Length - 4) == "re f")
                                                    {
                                                        obj.Properties[$"colorSurface{w}"] = key;
                                                        w++;
                                                    }
                                                    else if (obj.StringLines[i + 1].Length > 3 && obj.StringLines[i + 1].Substring(obj.StringLines[i + 1].Length - 4) == "re S")
                                                    {
                                                        obj.Properties[$"colorSurface{w}"] = key;
                                                        w++;
                                                    }
                                                    else
                                                    {
                                                        obj.Properties[$"color{x}"] = key;
                                                        x++;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (!isText && obj.StringLines[i].Substring(obj.StringLines[i].Length - 2) == "RG")
                                {
                                    var key = obj.StringLines[i];
                                    if (obj.StringLines[i + 1].Length > 3 && obj.StringLines[i + 1].Substring(obj.StringLines[i + 1].Length - 4) == "re S")
                                    {
                                        obj.Properties[$"colorSurface{w}"] = key;
                                        w++;
                                    }
                                    else if (key.Length > 0)
                                    {
                                        simbol = key[0];
                                        if (simbol.ToString() != "q")
                                        {
                                            simbol = key[0];
                                            if (simbol.ToString() != "Q")
                                            {
                                                mainColor = key;
                                                obj.Properties[$"mainColor{u}"] = key;
                                                u++;
                                            }
                                        }
                                    }
                                }
                                // ET ends the text block. It is tested after the color checks, so
                                // the ET line itself is handled with isText still true.
                                value = obj.StringLines[i];
                                if (value == "ET")
                                {
                                    isText = false;
                                }
                            }
                        // Jump target that skips the remaining branches for the current line.
                        Here2:;
                        }



                    }
                    if (obj != null)
                    {
                        // Objects with no recognized entries are treated as form fields or field
                        // appearances. Each raw line is split on slashes and scanned for fonts and
                        // for DA, V, T and N entries.
                        if (obj.Properties.Count == 0)
                        {
                            obj.Type = "UnidentifiedElement";
                            foreach (var values in obj.StringLines)
                            {
                                bool istrueForTree = false;
                                var stringBuild = new StringBuilder();
                                bool isFirstWord = true;
                                // A line such as /DA(/Helv 9 Tf 0 g)/T(Name)/V(abc)>> splits into
                                // the parts between slashes, and each part is then read by its
                                // leading characters.
                                var stringArr = values.Split('/');
                                if (stringArr.Length > 0)
                                {
                                    // Declared per line and not cleared between parts. Fonts found
                                    // in one part are therefore seen again in later iterations and
                                    // removed as already known.
                                    var fontsIndexCollection = new List<string>();
                                    for (int index = 0; index < stringArr.Length; index++)
                                    {
                                        // From Font<< onwards, every part is taken up to and
                                        // including the first one that ends in >. /Font<</F1 5 0
                                        // R/F2 6 0 R>> yields F1 5 0 R and F2 6 0 R>>.
                                        if (stringArr[index] == "Font<<")
                                        {
                                            bool needToTake = true;
                                            for (int c = index + 1; c < stringArr.Length; c++)
                                            {
                                                if (stringArr[c].Length > 0 && stringArr[c][stringArr[c].Length - 1] == '>' && needToTake)
                                                {
                                                    fontsIndexCollection.Add(stringArr[c]);
                                                    needToTake = false;
                                                }
                                                else if ((stringArr[c] != null && needToTake))
                                                {
                                                    fontsIndexCollection.Add(stringArr[c]);
                                                }
                                            }
                                        }
                                        // Drops candidates whose name, their first space-separated
                                        // token, already matches a font in importDoc.Fonts, so
                                        // each resource name is added once per document. Removal
                                        // runs from the highest index down.
                                        var indexListToRemove = new List<int>();
                                        if (fontsIndexCollection.Count > 0)
                                        {

                                            for (int d = 0; d < fontsIndexCollection.Count; d++)
                                            {
                                                for (int z = 0; z < importDoc.Fonts.Count; z++)
                                                {
                                                    if (fontsIndexCollection[d].Split(' ')[0] == importDoc.Fonts[z].Name)
                                                    {
                                                        indexListToRemove.Add(d);
                                                    }
                                                }
                                            }
                                            indexListToRemove.Sort();

                                        }
                                        if (indexListToRemove.Count > 0)
                                        {
                                            for (int i = indexListToRemove.Count - 1; i >= 0; i--)
                                            {
                                                fontsIndexCollection.RemoveAt(indexListToRemove[i]);
                                            }

                                        }
                                        if (fontsIndexCollection.Count > 0)
                                        {
                                            foreach (var fnts in fontsIndexCollection)
                                            {
                                                // Builds a font from one resource entry: its name is
                                                // the first token and its font object's ID the
                                                // second. The font dictionary is read from that
                                                // object's second line, split on slashes.
                                                var newFont = new StiPdfImportFont();
                                                newFont.Name = fnts.Split(' ')[0];
                                                int tempIndex = int.Parse(fnts.Split(' ')[1]);
                                                StiPdfImportObject tempoObj = StiPdfImportUtils.GetObjById(pdfObjs, tempIndex);
                                                var tempoStringWithFont = tempoObj.StringLines[1].Split('/');
                                                var fontFamilyName = "";
                                                for (int k = 0; k < tempoStringWithFont.Length; k++)
                                                {
                                                    if (tempoStringWithFont[k] == "BaseFont")
                                                    {
                                                        // A BaseFont value with a plus sign keeps the part
                                                        // after the first plus, so ABCDEF+Arial gives Arial.
                                                        // Without a plus, the family name stays empty.
                                                        if (tempoStringWithFont[k + 1].Split('+').Length > 1)
                                                        {
                                                            fontFamilyName = tempoStringWithFont[k + 1].Split('+')[1];
                                                        }
                                                    }
                                                    // A ToUnicode entry marks the font as Unicode and
                                                    // reads the referenced stream through
                                                    // ChangedStreamStringFinder. Each line that starts
                                                    // with < and, once angle brackets and line breaks
                                                    // are removed, has exactly two space-separated parts
                                                    // becomes a mapping, so <0003> <0020> maps 0003 to
                                                    // 0020. Lines with three parts are skipped, as is
                                                    // the source FFFF, and any exception from Add is
                                                    // ignored.
                                                    if (tempoStringWithFont[k].Split(' ')[0] == "ToUnicode")
                                                    {
                                                        int toUnicode = int.Parse(tempoStringWithFont[k].Split(' ')[1]);
                                                        newFont.IsUnicode = true;
                                                        var unicodeBytesToGet = StiPdfImportUtils.ChangedStreamStringFinder(pdfBytes, toUnicode);
                                                        foreach (var values3 in unicodeBytesToGet)
                                                        {
                                                            if (!string.IsNullOrEmpty(values3))
                                                            {
                                                                simbol = values3[0];
                                                                if (simbol == '<')
                                                                {
                                                                    string ffStr = values3.Replace("<", "").Replace(">", "").Replace("\n", "\r").Replace("\r", "");
                                                                    string[] temparrr = ffStr.Split(' ');
                                                                    if (temparrr.Length == 2)
                                                                    {
                                                                        if (temparrr[0] != "FFFF")
                                                                        {
                                                                            try
                                                                            {
                                                                                newFont.CharEncodingCollection.Add(temparrr[0], temparrr[1]);
                                                                            }
                                                                            catch { }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // A font without ToUnicode gets a code-to-name table
                                                // from the Differences array of its Encoding object.
                                                if (!newFont.IsUnicode)
                                                {
                                                    for (int c = 0; c < tempoStringWithFont.Length; c++)
                                                    {
                                                        if (tempoStringWithFont[c].Split(' ').Length > 1)
                                                        {
                                                            if (tempoStringWithFont[c].Split(' ')[0] == "Encoding")
                                                            {
                                                                int encodingIndex = int.Parse(tempoStringWithFont[c].Split(' ')[1]);
                                                                StiPdfImportObject objEncoding = StiPdfImportUtils.GetObjById(pdfObjs, encodingIndex);
                                                                // When the encoding object has no Differences text
                                                                // yet, it is rebuilt from the raw lines and stored
                                                                // in Properties, so other fonts that share the
                                                                // object reuse it. For the line
                                                                // /Type/Encoding/Differences[ 32/space/A]>> the text
                                                                // becomes 32 /space/A.
                                                                if (string.IsNullOrEmpty(objEncoding.Properties["Differences"] as string))
                                                                {
                                                                    var diffBuld = new StringBuilder();
                                                                    foreach (var val in objEncoding.StringLines)
                                                                    {
                                                                        var stringSplited = val.Split('/');
                                                                        var needDiff = false;
                                                                        if (stringSplited.Length > 1)
                                                                        {
                                                                            foreach (var sub in stringSplited)
                                                                            {
                                                                                var temp = sub.Split('[');
                                                                                if (sub.Split(']').Length > 1 && sub.Split(']')[1] == ">>")
                                                                                {
                                                                                    needDiff = false;
                                                                                    diffBuld.Append("/" + sub.Split(']')[0]);
                                                                                }
                                                                                if (needDiff)
                                                                                {
                                                                                    diffBuld.Append("/" + sub);
                                                                                }

                                                                                if (sub.Split('[').Length > 1 && sub.Split('[')[0] == "Differences")
                                                                                {
                                                                                    needDiff = true;
                                                                                    diffBuld.Append(sub.Split('[')[1].Remove(0, 1) + " ");
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                    objEncoding.Properties["Differences"] = diffBuld.ToString();
                                                                }
                                                                // The first token is the start code when it is an
                                                                // integer; otherwise the second token is used. The
                                                                // second token, minus its first and last characters,
                                                                // is split on slashes, and the names are mapped to
                                                                // consecutive codes from the start code. Adds that
                                                                // throw are ignored.
                                                                var splitDifferences = (objEncoding.Properties["Differences"] as string).Split(' ');
                                                                var difValStart = 0;
                                                                if (int.TryParse(splitDifferences[0], out difValStart))
                                                                {
                                                                    difValStart = int.Parse(splitDifferences[0]);
                                                                }
                                                                else
                                                                {
                                                                    difValStart = int.Parse(splitDifferences[1]);
                                                                }
                                                                var codesArrray = splitDifferences[1].Remove(splitDifferences[1].Length - 1, 1).Remove(0, 1).Split('/');
                                                                newFont.IsWinAnsi = true;
                                                                for (int b = 0; b < codesArrray.Length; b++)
                                                                {
                                                                    try
                                                                    {
                                                                        newFont.CharEncodingCollection.Add(difValStart + b, codesArrray[b]);
                                                                    }
                                                                    catch { }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // FontFamily throws for a name it cannot resolve,
                                                // including an empty one. In that case a 9 point
                                                // Arial is used instead.
                                                try
                                                {
                                                    newFont.PdfFont = new Font(new FontFamily(fontFamilyName), 9f, FontStyle.Regular, GraphicsUnit.Point);
                                                }
                                                catch
                                                {
                                                    newFont.PdfFont = new Font(new FontFamily("Arial"), 9f, FontStyle.Regular, GraphicsUnit.Point);
                                                }
                                                // Every font built here is added to the document, so
                                                // later lines and objects see it and skip its name.
                                                importDoc.Fonts.Add(newFont);
                                            }
                                        }
                                    }
                                    for (int c = 0; c < stringArr.Length; c++)
                                    {
                                        if (c + 2 < stringArr.Length)
                                        {
                                            if (stringArr[c] == "Font<<")
                                            {

                                                var arrr = stringArr[c + 2].Split(' ');
                                                string strr = "";
                                                for (int ii = 0; ii < arrr.Length - 3; ii++)
                                                {
                                                    strr += ii;
                                                }
                                                arrr = strr.Split('+');
                                                if (arrr.Length > 0)
                                                {
                                                    strr = arrr[arrr.Length - 1];
                                                }
                                                obj.Properties["FontName"] = strr;

                                            }
                                        }
                                        // DA: when the part itself ends in ), it is stored whole;
                                        // otherwise the first token of the next part is stored.
                                        // /DA(/Helv 9 Tf 0 g) gives the parts DA( and Helv 9 Tf 0
                                        // g), so DA becomes Helv, the name later matched against
                                        // importDoc.Fonts.
                                        if (stringArr[c].Length > 1)
                                        {
                                            if (stringArr[c][0] == 'D' && stringArr[c][1] == 'A')
                                            {
                                                if (stringArr[c][stringArr[c].Length - 1] == ')')
                                                {
                                                    obj.Properties["DA"] = stringArr[c];
                                                }
                                                else
                                                {
                                                    if (c + 1 < stringArr.Length)
                                                    {
                                                        obj.Properties["DA"] = stringArr[c + 1].Split(' ')[0];
                                                    }
                                                }

                                            }
                                        }
                                        // V( values. A part ending in > holds the whole value.
                                        // With a NUL as fifth character, the first four and last
                                        // three characters are cut and NULs removed, so
                                        // V(ab\0A\0B)>> gives AB; otherwise two and three are cut,
                                        // so V(abc)>> gives abc. Once collection has begun, the
                                        // istrueForTree clause sends every later part of the line
                                        // here.
                                        if ((stringArr[c].Length > 1 && stringArr[c][0] == 'V' && stringArr[c][1] == '(') || istrueForTree)
                                        {
                                            if (stringArr[c][stringArr[c].Length - 1] == '>' && !istrueForTree)
                                            {
                                                var stringVariable = stringArr[c];
                                                if (stringArr[c].Length > 4 && stringArr[c][4] == '\0')
                                                {
                                                    stringVariable = stringArr[c].Remove(stringArr[c].Length - 3, 3).Remove(0, 4).Replace("\0", "");
                                                }
                                                else if (stringArr[c].Length > 2 && stringArr[c][stringArr[c].Length - 1] == '>')
                                                {
                                                    stringVariable = stringArr[c].Remove(stringArr[c].Length - 3, 3).Remove(0, 2).Replace("\0", "");
                                                }
                                                else
                                                {
                                                    stringVariable = stringArr[c].Remove(0, 2).Replace("\0", "");
                                                }
                                                obj.Properties["Value"] = stringVariable;
                                            }
                                            else if (stringArr[c][stringArr[c].Length - 1] == '>' & istrueForTree)
                                            {
                                                stringBuild.Append("/");
                                                stringBuild.Append($"{stringArr[c]}");
                                                var strBuild = new StringBuilder();
                                                var tempStr = stringBuild.ToString();
                                                for (int kk = 0; kk < tempStr.Length; kk++)
                                                {
                                                    var symbol1 = tempStr[kk];
                                                    strBuild.Append(symbol1);
                                                }
                                                var stringVariable = strBuild.ToString();
                                                if (stringVariable.Length > 4 && stringVariable[4] == '\0')
                                                {
                                                    stringVariable = stringVariable.Remove(stringVariable.Length - 3, 3).Remove(0, 4).Replace("\0", "");
                                                }
                                                else if (stringVariable.Length > 2 && stringVariable[stringVariable.Length - 1] == '>')
                                                {
                                                    stringVariable = stringVariable.Remove(stringVariable.Length - 3, 3).Remove(0, 2).Replace("\0", "");
                                                }
                                                else
                                                {
                                                    stringVariable = stringVariable.Remove(0, 2).Replace("\0", "");
                                                }
                                                obj.Properties["Value"] = stringVariable;
                                                istrueForTree = false;
                                                stringBuild.Clear();
                                            }
                                            else
                                            {
                                                istrueForTree = true;
                                                if (isFirstWord)
                                                {
                                                    stringBuild.Append($"{stringArr[c]}");
                                                    isFirstWord = false;
                                                }
                                                else
                                                {

                                                    stringBuild.Append("/");
                                                    stringBuild.Append(stringArr[c]);
                                                }
                                            }

                                        }
                                        else if ((stringArr[c].Length > 2 && stringArr[c][0] == 'V' && stringArr[c][2] == '(') || istrueForTree)
                                        {
                                            if (stringArr[c][stringArr[c].Length - 2] == ')' && !istrueForTree)
                                            {
                                                var stringVariable = stringArr[c];
                                                if (stringArr[c].Length > 4 && stringArr[c][4] == '\0')
                                                {
                                                    stringVariable = stringArr[c].Remove(stringArr[c].Length - 3, 3).Remove(0, 4).Replace("\0", "");
                                                }
                                                else if (stringArr[c].Length > 2 && stringArr[c][stringArr[c].Length - 1] == '>')
                                                {
                                                    stringVariable = stringArr[c].Remove(stringArr[c].Length - 3, 3).Remove(0, 2).Replace("\0", "");
                                                }
                                                else
                                                {
                                                    stringVariable = stringArr[c].Remove(stringArr[c].Length - 2, 2).Remove(0, 3).Replace("\0", "");
                                                }
                                                obj.Properties["Value"] = stringVariable;
                                            }
                                            else if (stringArr[c][stringArr[c].Length - 1] == '>' & istrueForTree)
                                            {
                                                stringBuild.Append("/");
                                                stringBuild.Append($"{stringArr[c]}");
                                                var strBuild = new StringBuilder();
                                                var tempStr = stringBuild.ToString();
                                                for (int kk = 0; kk < tempStr.Length; kk++)
                                                {
                                                    var symbol1 = tempStr[kk];
                                                    strBuild.Append(symbol1);
                                                }
                                                var stringVariable = strBuild.ToString();
                                                if (stringVariable.Length > 4 && stringVariable[4] == '\0')
                                                {
                                                    stringVariable = stringVariable.Remove(stringVariable.Length - 3, 3).Remove(0, 4).Replace("\0", "");
                                                }
                                                else if (stringVariable.Length > 2 && stringVariable[stringVariable.Length - 1] == '>')
                                                {
                                                    stringVariable = stringVariable.Remove(stringVariable.Length - 3, 3).Remove(0, 2).Replace("\0", "");
                                                }
                                                else
                                                {
                                                    stringVariable = stringVariable.Remove(0, 2).Replace("\0", "");
                                                }
                                                obj.Properties["Value"] = stringVariable;
                                                istrueForTree = false;
                                                stringBuild.Clear();
                                            }
                                            else
                                            {
                                                istrueForTree = true;
                                                if (isFirstWord)
                                                {
                                                    stringBuild.Append($"{stringArr[c]}");
                                                    isFirstWord = false;
                                                }
                                                else
                                                {

                                                    stringBuild.Append("/");
                                                    stringBuild.Append(stringArr[c]);
                                                }
                                            }

                                        }
                                        // A lone V part takes its value from the next part, with a
                                        // trailing >> dropped, so /V/Yes>> gives Yes. A next part
                                        // that does not end in > leaves Value unchanged.
                                        if (c + 1 < stringArr.Length)
                                        {
                                            if (stringArr[c].Length == 1 && stringArr[c][0] == 'V')
                                            {

                                                var strVariable = stringArr[c + 1];
                                                simbol = strVariable[strVariable.Length - 1];
                                                if (simbol == '>')
                                                {
                                                    if (strVariable.Length > 4 && strVariable[4] == '\0')
                                                    {
                                                        strVariable = strVariable.Remove(strVariable.Length - 3, 3).Remove(0, 4).Replace("\0", "");
                                                    }
                                                    else if (strVariable.Length > 2 && strVariable[strVariable.Length - 1] == '>')
                                                    {
                                                        strVariable = strVariable.Remove(strVariable.Length - 2, 2).Replace("\0", "");
                                                    }
                                                    else
                                                    {
                                                        strVariable = strVariable.Replace("\0", "");
                                                    }
                                                    obj.Properties["Value"] = strVariable;
                                                }
                                            }
                                        }
                                        // T( parts give the field name with the closing
                                        // parenthesis dropped, so T(Name) gives Name. With a NUL
                                        // as fifth character, the first four characters are cut
                                        // instead and NULs removed.
                                        if ((stringArr[c].Length > 1 && stringArr[c][0] == 'T' && stringArr[c][1] == '('))
                                        {

                                            var strName = stringArr[c];
                                            if (stringArr[c].Length > 4 && stringArr[c][4] == '\0')
                                            {
                                                strName = stringArr[c].Remove(stringArr[c].Length - 1, 1).Remove(0, 4).Replace("\0", "");
                                            }
                                            else
                                            {
                                                strName = stringArr[c].Remove(stringArr[c].Length - 1, 1).Remove(0, 2).Replace("\0", "");
                                            }
                                            obj.Properties["Name"] = strName;
                                        }
                                        // The variant for T with one character before the
                                        // parenthesis. It tests the sixth character for NUL to
                                        // choose how much to cut.
                                        if ((stringArr[c].Length > 2 && stringArr[c][0] == 'T' && stringArr[c][2] == '('))
                                        {

                                            var strName = stringArr[c];
                                            if (stringArr[c].Length > 4 && stringArr[c][5] == '\0')
                                            {
                                                strName = stringArr[c].Remove(stringArr[c].Length - 2, 2).Remove(0, 5).Replace("\0", "");
                                            }
                                            else
                                            {
                                                strName = stringArr[c].Remove(stringArr[c].Length - 1, 1).Remove(0, 2).Replace("\0", "");
                                            }
                                            obj.Properties["Name"] = strName;
                                        }
                                    }
                                    // Appearance pass. A part with more than three space-separated
                                    // tokens that starts with N, such as N 15 0 R>>, names the
                                    // appearance object. Its fonts are collected like the field's
                                    // own, and the text it shows becomes the field Value.
                                    for (int c = 0; c < stringArr.Length; c++)
                                    {
                                        if (stringArr[c].Split(' ').Length > 3)
                                        {
                                            if (stringArr[c].Split(' ')[0] == "N")
                                            {
                                                obj.Properties["N"] = stringArr[c].Split(' ')[1];
                                                int nId = int.Parse(obj.Properties["N"] as string);
                                                StiPdfImportObject nObj = StiPdfImportUtils.GetObjById(pdfObjs, nId);
                                                // Cleared so that only fonts listed in the
                                                // appearance object are considered in this pass.
                                                fontsIndexCollection.Clear();
                                                // The same font collection as above, run over the
                                                // appearance object's lines, with the same rules for
                                                // names already known, ToUnicode, Differences and
                                                // the Arial fallback.
                                                foreach (var values2 in nObj.StringLines)
                                                {
                                                    var stringArr0 = values2.Split('/');
                                                    if (stringArr0.Length != 0)
                                                    {
                                                        for (int c0 = 0; c0 < stringArr0.Length; c0++)
                                                        {
                                                            if (stringArr0[c0] == "Font<<")
                                                            {
                                                                bool needToTake = true;
                                                                for (int c1 = c0 + 1; c1 < stringArr0.Length; c1++)
                                                                {
                                                                    if (stringArr0[c1].Length > 0 && stringArr0[c1][stringArr0[c1].Length - 1] == '>' && needToTake)
                                                                    {
                                                                        fontsIndexCollection.Add(stringArr0[c1]);
                                                                        needToTake = false;
                                                                    }
                                                                    else if ((stringArr0[c1] != null && needToTake))
                                                                    {
                                                                        fontsIndexCollection.Add(stringArr0[c1]);
                                                                    }
                                                                }
                                                            }
                                                            var indexListToRemove = new List<int>();
                                                            if (fontsIndexCollection.Count > 0)
                                                            {

                                                                for (int d = 0; d < fontsIndexCollection.Count; d++)
                                                                {
                                                                    for (int z = 0; z < importDoc.Fonts.Count; z++)
                                                                    {
                                                                        if (fontsIndexCollection[d].Split(' ')[0] == importDoc.Fonts[z].Name)
                                                                        {
                                                                            indexListToRemove.Add(d);
                                                                        }
                                                                    }
                                                                }
                                                                indexListToRemove.Sort();

                                                            }
                                                            if (indexListToRemove.Count > 0)
                                                            {
                                                                for (int i = indexListToRemove.Count - 1; i >= 0; i--)
                                                                {
                                                                    fontsIndexCollection.RemoveAt(indexListToRemove[i]);
                                                                }

                                                            }
                                                            if (fontsIndexCollection.Count > 0)
                                                            {
                                                                foreach (var fnts in fontsIndexCollection)
                                                                {
                                                                    var newFont = new StiPdfImportFont();
                                                                    newFont.Name = fnts.Split(' ')[0];
                                                                    int tempIndex = int.Parse(fnts.Split(' ')[1]);
                                                                    StiPdfImportObject tempoObj = StiPdfImportUtils.GetObjById(pdfObjs, tempIndex);
                                                                    var tempoStringWithFont = tempoObj.StringLines[1].Split('/');
                                                                    var fontFamilyName = "";
                                                                    for (int k = 0; k < tempoStringWithFont.Length; k++)
                                                                    {
                                                                        if (tempoStringWithFont[k] == "BaseFont")
                                                                        {
                                                                            if (tempoStringWithFont[k + 1].Split('+').Length > 1)
                                                                            {
                                                                                fontFamilyName = tempoStringWithFont[k + 1].Split('+')[1];
                                                                            }
                                                                        }
                                                                        if (tempoStringWithFont[k].Split(' ')[0] == "ToUnicode")
                                                                        {
                                                                            int toUnicode = int.Parse(tempoStringWithFont[k].Split(' ')[1]);
                                                                            newFont.IsUnicode = true;
                                                                            var unicodeBytesToGet = StiPdfImportUtils.ChangedStreamStringFinder(pdfBytes, toUnicode);
                                                                            foreach (var values3 in unicodeBytesToGet)
                                                                            {
                                                                                if (!string.IsNullOrEmpty(values3))
                                                                                {
                                                                                    simbol = values3[0];
                                                                                    if (simbol == '<')
                                                                                    {
                                                                                        string ffStr = values3.Replace("<", "").Replace(">", "").Replace("\n", "\r").Replace("\r", "");
                                                                                        string[] temparrr = ffStr.Split(' ');
                                                                                        if (temparrr.Length == 2)
                                                                                        {
                                                                                            if (temparrr[0] != "FFFF")
                                                                                            {
                                                                                                try
                                                                                                {
                                                                                                    newFont.CharEncodingCollection.Add(temparrr[0], temparrr[1]);
                                                                                                }
                                                                                                catch { }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                    if (!newFont.IsUnicode)
                                                                    {
                                                                        for (int c2 = 0; c2 < tempoStringWithFont.Length; c2++)
                                                                        {
                                                                            if (tempoStringWithFont[c2].Split(' ').Length > 1)
                                                                            {
                                                                                if (tempoStringWithFont[c2].Split(' ')[0] == "Encoding")
                                                                                {
                                                                                    int encodingIndex = int.Parse(tempoStringWithFont[c2].Split(' ')[1]);
                                                                                    StiPdfImportObject objEncoding = StiPdfImportUtils.GetObjById(pdfObjs, encodingIndex);
                                                                                    if (string.IsNullOrEmpty(objEncoding.Properties["Differences"] as string))
                                                                                    {
                                                                                        var diffBuld = new StringBuilder();
                                                                                        foreach (var val in objEncoding.StringLines)
                                                                                        {
                                                                                            var stringSplited = val.Split('/');
                                                                                            var needDiff = false;
                                                                                            if (stringSplited.Length > 1)
                                                                                            {
                                                                                                foreach (var sub in stringSplited)
                                                                                                {
                                                                                                    var temp = sub.Split('[');
                                                                                                    if (sub.Split(']').Length > 1 && sub.Split(']')[1] == ">>")
                                                                                                    {
                                                                                                        needDiff = false;
                                                                                                        diffBuld.Append("/" + sub.Split(']')[0]);
                                                                                                    }
                                                                                                    if (needDiff)
                                                                                                    {
                                                                                                        diffBuld.Append("/" + sub);
                                                                                                    }

                                                                                                    if (sub.Split('[').Length > 1 && sub.Split('[')[0] == "Differences")
                                                                                                    {
                                                                                                        needDiff = true;
                                                                                                        diffBuld.Append(sub.Split('[')[1].Remove(0, 1) + " ");
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                        objEncoding.Properties["Differences"] = diffBuld.ToString();
                                                                                    }
                                                                                    var splitDifferences = (objEncoding.Properties["Differences"] as string).Split(' ');
                                                                                    var difValStart = 0;
                                                                                    if (int.TryParse(splitDifferences[0], out difValStart))
                                                                                    {
                                                                                        difValStart = int.Parse(splitDifferences[0]);
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        difValStart = int.Parse(splitDifferences[1]);
                                                                                    }
                                                                                    var codesArrray = splitDifferences[1].Remove(splitDifferences[1].Length - 1, 1).Remove(0, 1).Split('/');
                                                                                    newFont.IsWinAnsi = true;
                                                                                    for (int b = 0; b < codesArrray.Length; b++)
                                                                                    {
                                                                                        try
                                                                                        {
                                                                                            newFont.CharEncodingCollection.Add(difValStart + b, codesArrray[b]);
                                                                                        }
                                                                                        catch { }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                    try
                                                                    {
                                                                        newFont.PdfFont = new Font(new FontFamily(fontFamilyName), 9f, FontStyle.Regular, GraphicsUnit.Point);
                                                                    }
                                                                    catch
                                                                    {
                                                                        newFont.PdfFont = new Font(new FontFamily("Arial"), 9f, FontStyle.Regular, GraphicsUnit.Point);
                                                                    }
                                                                    importDoc.Fonts.Add(newFont);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // Finds the bytes N 0 obj in the file. When they are
                                                // present, it reads the appearance stream text
                                                // through ChangedStreamStringFinder.
                                                int lastNid = nId;
                                                string forBytesCompare = $"{lastNid} 0 obj";
                                                var byteToComprare = Encoding.ASCII.GetBytes(forBytesCompare);
                                                string str = "";
                                                var mainSymbolCollection = new StringBuilder();
                                                var currentLocationTF = StiPdfImportUtils.IndexOfSerchigBytes(pdfBytes, byteToComprare);
                                                if (currentLocationTF != -1)
                                                {
                                                    if (currentLocationTF < pdfBytes.Length)
                                                    {
                                                        var SymbolCollection = StiPdfImportUtils.ChangedStreamStringFinder(pdfBytes, lastNid);
                                                        var kidfList = "";
                                                        var stringForCompareList = new List<string>();
                                                        // Font choice: the font named by DA. If that leaves
                                                        // a font with no PdfFont, the last font whose name
                                                        // is a non-empty property of the appearance object
                                                        // is used.
                                                        var tempFont = new StiPdfImportFont();
                                                        foreach (var values2 in importDoc.Fonts)
                                                        {
                                                            if (values2.Name == obj.Properties["DA"] as string)
                                                            {
                                                                tempFont = values2;
                                                            }
                                                        }
                                                        if (tempFont.PdfFont == null)
                                                        {
                                                            foreach (var values2 in importDoc.Fonts)
                                                            {
                                                                if (!string.IsNullOrEmpty(nObj.Properties[values2.Name] as string))
                                                                {
                                                                    tempFont = values2;
                                                                }
                                                            }
                                                        }
                                                        // Collects text from Tj lines. A literal string, as
                                                        // in (abc) Tj, is copied as abc after NULs are
                                                        // removed. Any other operand, such as <0041> Tj,
                                                        // loses its first character and the trailing space
                                                        // and Tj, and is passed to TextConverter as 0041>
                                                        // with the chosen font.
                                                        for (int ind = 0; ind < SymbolCollection.Length; ind++)
                                                        {
                                                            var value = SymbolCollection[ind];
                                                            if (value.Length > 1)
                                                            {
                                                                if (value[value.Length - 2] == 'T' && value[value.Length - 1] == 'j')
                                                                {
                                                                    if (value[value.Length - 3] == ' ' && value[value.Length - 4] == ')')
                                                                    {
                                                                        str = value.Remove(value.Length - 4, 4).Replace("\0", "").Remove(0, 1);
                                                                        mainSymbolCollection.Append(str ?? "");
                                                                        stringForCompareList.Add(str);
                                                                    }
                                                                    else
                                                                    {
                                                                        str = value.Remove(value.Length - 3, 3).Replace("\0", "").Remove(0, 1);
                                                                        mainSymbolCollection.Append(StiPdfImportUtils.TextConverter(importDoc, str, tempFont) ?? "");
                                                                        stringForCompareList.Add(str);
                                                                    }
                                                                    if (value[value.Length - 3] == ' ' && value[value.Length - 4] == '>')
                                                                    {
                                                                        kidfList += value.Remove(value.Length - 4, 4).Remove(0, 1);
                                                                    }

                                                                }
                                                            }
                                                        }
                                                        // Value is replaced only when at least one Tj line
                                                        // was found, so a value read from V above survives
                                                        // an appearance without text.
                                                        if (stringForCompareList.Count != 0)
                                                        {
                                                            obj.Properties["Value"] = mainSymbolCollection.ToString();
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
                // Object streams themselves are left out. Every later stage works on
                // additionalObjects.
                foreach (var obj in pdfObjs)
                {
                    if (obj != null)
                    {
                        if (obj.Type != "ObjStm")
                        {
                            additionalObjects.Add(obj);
                        }
                    }
                }

                // Page stage. Each Page object becomes a StiPdfImportPage filled from the numbered
                // keys that the classification stage wrote on its content object.
                foreach (var obj in additionalObjects)
                {
                    if (obj != null)
                    {
                        switch (obj.Type)
                        {
                            case "Page":
                                {
                                    // Each counter walks one key family from 0 until the first
                                    // missing index.
                                    int counterWatermarks = 0, counterRedact = 0, counterPath = 0;
                                    // Font and size come from the last Tf line and carry from one
                                    // BT block to the next within this page; the size is 9 points
                                    // until a Tf is seen.
                                    float textSize = 9f;
                                    var textFont = "";
                                    var pageDic = new StiPdfImportPage();
                                    // MediaBox is split on single spaces and elements 3 and 4 are
                                    // taken. A value written as [ 0 0 612 792 ] gives a width of
                                    // 612 and a height of 792.
                                    var xArray = (obj.Properties["MediaBox"] as string).Split(' ');
                                    var width = xArray[3];
                                    var height = xArray[4];
                                    pageDic.Width = decimal.Parse(width.ToString(), CultureInfo.InvariantCulture);
                                    pageDic.Height = decimal.Parse(height.ToString(), CultureInfo.InvariantCulture);
                                    // The first token of Annots is the ID of an object whose
                                    // second line lists the annotation references. For a line [ 7
                                    // 0 R 8 0 R ], the first two characters are cut, the rest is
                                    // split at R, and each piece but the last loses its last two
                                    // characters, giving 7 and 8. int.Parse accepts the leftover
                                    // spaces.
                                    if (!string.IsNullOrEmpty(obj.Properties["Annots"] as string))
                                    {
                                        var annIndex = int.Parse((obj.Properties["Annots"] as string).Split(' ')[0]);
                                        StiPdfImportObject annotsObj = StiPdfImportUtils.GetObjById(additionalObjects, annIndex);
                                        if (!string.IsNullOrEmpty(annotsObj.StringLines[1]))
                                        {
                                            var childrenArray = annotsObj.StringLines[1].Remove(0, 2).Split('R');
                                            for (int n = 0; n < childrenArray.Length - 1; n++)
                                            {
                                                pageDic.ElementsIndexCollection.Add(int.Parse(childrenArray[n].Remove(childrenArray[n].Length - 2, 2)));
                                            }
                                        }

                                    }




                                    // Fills importDoc.StandardCharCollection once per call from
                                    // StandardFontCharsNames. Each entry's first four characters
                                    // are the value and the rest the key, and entries whose Add
                                    // throws are skipped.
                                    if (isStandartFontChharCollectionAdd)
                                    {
                                        for (int z = 0; z < StiPdfImportUtils.StandardFontCharsNames.Length; z++)
                                        {
                                            try
                                            {
                                                importDoc.StandardCharCollection.Add(StiPdfImportUtils.StandardFontCharsNames[z].Substring(4), StiPdfImportUtils.StandardFontCharsNames[z].Substring(0, 4));
                                            }
                                            catch { }
                                        }
                                        isStandartFontChharCollectionAdd = false;
                                    }
                                    StiPdfImportUtils.FontCollector(importDoc, additionalObjects, obj);
                                    // Only the first object referenced by Contents is read. A
                                    // leading [ token is skipped, so [ 12 0 R 13 0 R ] and 12 0 R
                                    // both use object 12.
                                    var array = obj.Properties["Contents"] as string;
                                    if (array != null)
                                    {
                                        var strArr = array.Split(' ');
                                        int z = 0;
                                        if (strArr[0] == "[")
                                        {
                                            z = 1;
                                        }
                                        int index = int.Parse(strArr[z]);
                                        StiPdfImportObject innerObj = StiPdfImportUtils.GetObjById(additionalObjects, index);
                                        var textText = new List<string>();
                                        var strNumbers = new List<double>();
                                        // Rectangles are read by one shared index, because the
                                        // classification stage numbered stroked and filled
                                        // rectangles with one counter. colorRectangle gives a
                                        // filled surface and rectangleBorderConstruction a
                                        // bordered one; the loop ends at the first index with
                                        // neither.
                                        while (!string.IsNullOrEmpty(innerObj.Properties[$"colorRectangle{counterRedact}"] as string) || !string.IsNullOrEmpty(innerObj.Properties[$"rectangleBorderConstruction{counterRedact}"] as string))
                                        {

                                            if (!string.IsNullOrEmpty(innerObj.Properties[$"colorRectangle{counterRedact}"] as string))
                                            {
                                                var coordinates = new StiPdfImportColorSurfaceElement();
                                                var arr = (innerObj.Properties[$"colorRectangle{counterRedact}"] as string).Split(' ');
                                                coordinates.Geometry.X = decimal.Parse(arr[0].ToString(), CultureInfo.InvariantCulture);
                                                coordinates.Geometry.Y = decimal.Parse(arr[1].ToString(), CultureInfo.InvariantCulture);
                                                coordinates.Geometry.Width = decimal.Parse(arr[2].ToString(), CultureInfo.InvariantCulture);
                                                coordinates.Geometry.Height = decimal.Parse(arr[3].ToString(), CultureInfo.InvariantCulture);
                                                // The fill color uses the colorSurface key with the
                                                // same index, minus its trailing space and rg, so 1
                                                // 0 0 rg gives 1, 0, 0. A surfaceTransparency entry
                                                // at that index is placed before the components.
                                                if (!string.IsNullOrEmpty(innerObj.Properties[$"colorSurface{counterRedact}"] as string))
                                                {
                                                    var arrColorBackground = (innerObj.Properties[$"colorSurface{counterRedact}"] as string).Remove((innerObj.Properties[$"colorSurface{counterRedact}"] as string).Length - 3, 3).Split(' ');
                                                    if (!string.IsNullOrEmpty(innerObj.Properties[$"surfaceTransparency{counterRedact}"] as string))
                                                    {
                                                        var transparency = 0.0;
                                                        try
                                                        {
                                                            // The transparency key loses its first two and last
                                                            // four characters, and the rest is parsed as a
                                                            // decimal integer, or as hexadecimal if that throws.
                                                            // A key ab80G gs gives 80.
                                                            transparency = int.Parse((innerObj.Properties[$"surfaceTransparency{counterRedact}"] as string).Remove((innerObj.Properties[$"surfaceTransparency{counterRedact}"] as string).Length - 4, 4).Remove(0, 2), CultureInfo.InvariantCulture);
                                                        }
                                                        catch
                                                        {
                                                            transparency = int.Parse((innerObj.Properties[$"surfaceTransparency{counterRedact}"] as string).Remove((innerObj.Properties[$"surfaceTransparency{counterRedact}"] as string).Length - 4, 4).Remove(0, 2), NumberStyles.HexNumber);
                                                        }
                                                        coordinates.ARGBBackground.Add(transparency);
                                                    }
                                                    for (int n = 0; n < arrColorBackground.Length; n++)
                                                    {
                                                        coordinates.ARGBBackground.Add(double.Parse(arrColorBackground[n], CultureInfo.InvariantCulture));
                                                    }
                                                }
                                                pageDic.ColorSurfaceCollection.Add(coordinates);
                                                counterRedact++;
                                            }
                                            else if (!string.IsNullOrEmpty(innerObj.Properties[$"rectangleBorderConstruction{counterRedact}"] as string))
                                            {
                                                var coordinates = new StiPdfImportColorSurfaceElement();
                                                var arr = (innerObj.Properties[$"rectangleBorderConstruction{counterRedact}"] as string).Split(' ');
                                                coordinates.Geometry.X = decimal.Parse(arr[0].ToString(), CultureInfo.InvariantCulture);
                                                coordinates.Geometry.Y = decimal.Parse(arr[1].ToString(), CultureInfo.InvariantCulture);
                                                coordinates.Geometry.Width = decimal.Parse(arr[2].ToString(), CultureInfo.InvariantCulture);
                                                coordinates.Geometry.Height = decimal.Parse(arr[3].ToString(), CultureInfo.InvariantCulture);
                                                // Bordered rectangles put the color components in
                                                // ARGBBorderColor, while a transparency value still
                                                // goes to ARGBBackground.
                                                coordinates.NeedBorder = true;
                                                if (!string.IsNullOrEmpty(innerObj.Properties[$"colorSurface{counterRedact}"] as string))
                                                {
                                                    var arrColorBackground = (innerObj.Properties[$"colorSurface{counterRedact}"] as string).Remove((innerObj.Properties[$"colorSurface{counterRedact}"] as string).Length - 3, 3).Split(' ');
                                                    if (!string.IsNullOrEmpty(innerObj.Properties[$"surfaceTransparency{counterRedact}"] as string))
                                                    {
                                                        var transparency = 0.0;
                                                        try
                                                        {
                                                            transparency = int.Parse((innerObj.Properties[$"surfaceTransparency{counterRedact}"] as string).Remove((innerObj.Properties[$"surfaceTransparency{counterRedact}"] as string).Length - 4, 4).Remove(0, 2), CultureInfo.InvariantCulture);
                                                        }
                                                        catch
                                                        {
                                                            transparency = int.Parse((innerObj.Properties[$"surfaceTransparency{counterRedact}"] as string).Remove((innerObj.Properties[$"surfaceTransparency{counterRedact}"] as string).Length - 4, 4).Remove(0, 2), NumberStyles.HexNumber);
                                                        }
                                                        coordinates.ARGBBackground.Add(transparency);
                                                    }
                                                    for (int n = 0; n < arrColorBackground.Length; n++)
                                                    {
                                                        coordinates.ARGBBorderColor.Add(double.Parse(arrColorBackground[n], CultureInfo.InvariantCulture));
                                                    }
                                                }
                                                pageDic.ColorSurfaceCollection.Add(coordinates);
                                                counterRedact++;
                                            }
                                        }

                                        // Image placements. The stored line a 0 0 d x y cm gives
                                        // width a, height d, and position x, y. The name loses its
                                        // slash, and the page's own property of that name supplies
                                        // the object ID: a page entry /Im1 12 0 R, stored as Im1 =
                                        // 12 0 R, gives 12.
                                        while (!string.IsNullOrEmpty(innerObj.Properties[$"watermarkSize{counterWatermarks}"] as string))
                                        {
                                            var coordinates = new StiPdfImportWatermarkElement();
                                            var arr = (innerObj.Properties[$"watermarkSize{counterWatermarks}"] as string).Split(' ');
                                            coordinates.Geometry.X = decimal.Parse(arr[4].ToString(), CultureInfo.InvariantCulture);
                                            coordinates.Geometry.Y = decimal.Parse(arr[5].ToString(), CultureInfo.InvariantCulture);
                                            coordinates.Geometry.Width = decimal.Parse(arr[0].ToString(), CultureInfo.InvariantCulture);
                                            coordinates.Geometry.Height = decimal.Parse(arr[3].ToString(), CultureInfo.InvariantCulture);
                                            coordinates.WatermarkName = ((innerObj.Properties[$"watermarkName{counterWatermarks}"] as string).Split(' ')[0]).Remove(0, 1);
                                            coordinates.WatermarkID = int.Parse(obj.Properties[coordinates.WatermarkName].ToString().Split(' ')[0]);
                                            var resultWaterMark = StiPdfImportWatermarkParser.WatermarkParser(importDoc, additionalObjects, coordinates);
                                            // An image whose width and height equal the page size,
                                            // truncated to integers, becomes page background. 612
                                            // 0 0 792 0 0 cm on a 612 by 792 page is such a case.
                                            // Any other image becomes a positioned element.
                                            if (coordinates.Geometry.Width == (int)pageDic.Width && coordinates.Geometry.Height == (int)pageDic.Height)
                                            {
                                                foreach (var value in resultWaterMark.ImageBytes)
                                                {
                                                    pageDic.BackgroundImage.Add(value);
                                                }

                                            }
                                            else
                                            {
                                                resultWaterMark.Geometry.X = coordinates.Geometry.X;
                                                resultWaterMark.Geometry.Y = coordinates.Geometry.Y;
                                                resultWaterMark.Geometry.Width = coordinates.Geometry.Width;
                                                resultWaterMark.Geometry.Height = coordinates.Geometry.Height;
                                                pageDic.Elements.Add(resultWaterMark);
                                            }
                                            counterWatermarks++;
                                        }

                                        string lastPathWidth = null;
                                        // Path segments. pathConstructionM and pathConstructionL
                                        // with the same index are paired, and the loop stops when
                                        // either is missing.
                                        while (!string.IsNullOrEmpty(innerObj.Properties[$"pathConstructionM{counterPath}"] as string) && !string.IsNullOrEmpty(innerObj.Properties[$"pathConstructionL{counterPath}"] as string))
                                        {
                                            var pathM = (innerObj.Properties[$"pathConstructionM{counterPath}"] as string).Split(' ');
                                            var pathL = (innerObj.Properties[$"pathConstructionL{counterPath}"] as string).Split(' ');
                                            // Line width is taken from the "w" entry with the same
                                            // index, or the last one read when there are fewer widths than segments.
                                            var pathWidth = innerObj.Properties[$"textGraficsState{counterPath}"] as string ?? lastPathWidth;
                                            lastPathWidth = pathWidth;
                                            // Only the first token of the width line, such as 0.5
                                            // from 0.5 w, is used below.
                                            var pathTransparency = pathWidth.Split(' ');
                                            // Equal y values make a horizontal line, stored as a
                                            // rectangle: x and y from the move-to, width as the x
                                            // difference, and height as the line width. 10 100 m,
                                            // 200 100 l and 0.5 w give x 10, y 100, width 190 and
                                            // height 0.5, and a line drawn leftwards gets a
                                            // negative width.
                                            if (decimal.Parse(pathM[1].ToString(), CultureInfo.InvariantCulture) == decimal.Parse(pathL[1].ToString(), CultureInfo.InvariantCulture))
                                            {
                                                var resultPathToAdd = new StiPdfImportPathElement();

                                                // The color comes from mainColor at the same index,
                                                // minus its trailing space and RG. It is preceded by
                                                // an alpha taken from pathTransparency, which loses
                                                // its first two and last four characters, or 255
                                                // when there is none.
                                                if (!string.IsNullOrEmpty(innerObj.Properties[$"mainColor{counterPath}"] as string))
                                                {
                                                    var arrColor = (innerObj.Properties[$"mainColor{counterPath}"] as string).Remove((innerObj.Properties[$"mainColor{counterPath}"] as string).Length - 3, 3).Split(' ');
                                                    if (!string.IsNullOrEmpty(innerObj.Properties[$"pathTransparency{counterPath}"] as string))
                                                    {
                                                        resultPathToAdd.ARGBBackground.Add(double.Parse((innerObj.Properties[$"pathTransparency{counterPath}"] as string).Remove((innerObj.Properties[$"pathTransparency{counterPath}"] as string).Length - 4, 4).Remove(0, 2)));
                                                    }
                                                    else
                                                    {
                                                        resultPathToAdd.ARGBBackground.Add(255);
                                                    }
                                                    for (int n = 0; n < arrColor.Length; n++)
                                                    {
                                                        resultPathToAdd.ARGBBackground.Add(double.Parse(arrColor[n], CultureInfo.InvariantCulture));
                                                    }
                                                }

                                                resultPathToAdd.Geometry.X = decimal.Parse(pathM[0].ToString(), CultureInfo.InvariantCulture);
                                                resultPathToAdd.Geometry.Y = decimal.Parse(pathM[1].ToString(), CultureInfo.InvariantCulture);
                                                resultPathToAdd.Geometry.Width = decimal.Parse(pathL[0].ToString(), CultureInfo.InvariantCulture) - decimal.Parse(pathM[0].ToString(), CultureInfo.InvariantCulture);
                                                resultPathToAdd.Geometry.Height = decimal.Parse(pathTransparency[0].ToString(), CultureInfo.InvariantCulture);
                                                pageDic.Elements.Add(resultPathToAdd);
                                            }
                                            else
                                            {
                                                // Any other segment is kept as two points with
                                                // coordinates truncated to integers, so 10.7 20.2 m
                                                // becomes the point 10, 20.
                                                var resultPathToAdd = new StiPdfImportNotGorizontalPathElement();
                                                if (!string.IsNullOrEmpty(innerObj.Properties[$"mainColor{counterPath}"] as string))
                                                {
                                                    var arrColor = (innerObj.Properties[$"mainColor{counterPath}"] as string).Remove((innerObj.Properties[$"mainColor{counterPath}"] as string).Length - 3, 3).Split(' ');
                                                    if (!string.IsNullOrEmpty(innerObj.Properties[$"pathTransparency{counterPath}"] as string))
                                                    {
                                                        resultPathToAdd.ARGBBackground.Add(double.Parse((innerObj.Properties[$"pathTransparency{counterPath}"] as string).Remove((innerObj.Properties[$"pathTransparency{counterPath}"] as string).Length - 4, 4).Remove(0, 2)));
                                                    }
                                                    else
                                                    {
                                                        resultPathToAdd.ARGBBackground.Add(255);
                                                    }
                                                    for (int n = 0; n < arrColor.Length; n++)
                                                    {
                                                        resultPathToAdd.ARGBBackground.Add(double.Parse(arrColor[n], CultureInfo.InvariantCulture));
                                                    }
                                                }
                                                var point1 = new Point((int)decimal.Parse(pathM[0].ToString(), CultureInfo.InvariantCulture), (int)decimal.Parse(pathM[1].ToString(), CultureInfo.InvariantCulture));
                                                var point2 = new Point((int)decimal.Parse(pathL[0].ToString(), CultureInfo.InvariantCulture), (int)decimal.Parse(pathL[1].ToString(), CultureInfo.InvariantCulture));
                                                resultPathToAdd.PointCollection.Add(point1);
                                                resultPathToAdd.PointCollection.Add(point2);
                                                pageDic.Elements.Add(resultPathToAdd);
                                            }
                                            counterPath++;
                                        }
                                        // Text blocks. The lines between BT and ET are collected
                                        // and passed to StiPdfTextParser.TextParser with the font,
                                        // size and fill color current at ET. The ET test comes
                                        // before the append and the BT test after it, so neither
                                        // keyword is passed on.
                                        bool forOneText = false;
                                        for (int kb = 0; kb < innerObj.StringLines.Count; kb++)
                                        {
                                            // A fill color, x y z rg, replaces the color numbers.
                                            // strNumbers is cleared first, so a value that fails
                                            // to parse leaves only the components before it.
                                            if (innerObj.StringLines[kb].Length > 1 && innerObj.StringLines[kb][innerObj.StringLines[kb].Length - 2] == 'r' && innerObj.StringLines[kb][innerObj.StringLines[kb].Length - 1] == 'g')
                                            {
                                                var arrr = innerObj.StringLines[kb].Remove(innerObj.StringLines[kb].Length - 3, 3).Split(' ');
                                                try
                                                {
                                                    strNumbers.Clear();
                                                    for (int ic = 0; ic < arrr.Length; ic++)
                                                    {
                                                        strNumbers.Add(double.Parse(arrr[ic], CultureInfo.InvariantCulture));
                                                    }
                                                }
                                                catch { }

                                            }
                                            // A gray fill such as 0.5 g gives a single number.
                                            if (innerObj.StringLines[kb].Length > 1 && innerObj.StringLines[kb][innerObj.StringLines[kb].Length - 2] == ' ' && innerObj.StringLines[kb][innerObj.StringLines[kb].Length - 1] == 'g')
                                            {
                                                var arrr = innerObj.StringLines[kb].Remove(innerObj.StringLines[kb].Length - 3, 3).Split(' ');
                                                try
                                                {
                                                    strNumbers.Clear();
                                                    for (int ic = 0; ic < arrr.Length; ic++)
                                                    {
                                                        strNumbers.Add(double.Parse(arrr[ic], CultureInfo.InvariantCulture));
                                                    }
                                                }
                                                catch { }

                                            }
                                            // A Tf line such as /F1 12 Tf sets the font name F1
                                            // and the size 12.
                                            if (innerObj.StringLines[kb].Length > 1 && innerObj.StringLines[kb][innerObj.StringLines[kb].Length - 2] == 'T' && innerObj.StringLines[kb][innerObj.StringLines[kb].Length - 1] == 'f')
                                            {
                                                textFont = innerObj.StringLines[kb].Split(' ')[0].Remove(0, 1);
                                                textSize = float.Parse(innerObj.StringLines[kb].Split(' ')[1], CultureInfo.InvariantCulture);
                                            }

                                            if (innerObj.StringLines[kb] == "ET")
                                            {
                                                var textElements = StiPdfTextParser.TextParser(importDoc, textText, textFont, textSize, strNumbers);
                                                foreach (var item in textElements)
                                                {
                                                    pageDic.TextCollection.Add(item);
                                                }
                                                forOneText = false;
                                                textText.Clear();
                                            }

                                            if (forOneText)
                                            {
                                                textText.Add(innerObj.StringLines[kb]);
                                            }

                                            if (innerObj.StringLines[kb] == "BT")
                                            {
                                                forOneText = true;
                                            }
                                        }
                                    }

                                    // Pages are appended in the order their Page objects appear in
                                    // additionalObjects, and field elements later find them by
                                    // index.
                                    importDoc.Pages.Add(pageDic);
                                    pageCounter++;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
                // Field stage. Each object passes through a chain of checks, and the first handler
                // that matches adds one element and moves on to the next object with continue.
                foreach (var addObj in additionalObjects)
                {
                    if (addObj != null)
                    {
                        var currIndex = 0;
                        StiPdfImportPage newPageToAdd;
                        // Makes sure Pages[0] exists, so elements still have a page when the file
                        // yields no Page object.
                        if (importDoc.Pages.Count == 0)
                        {
                            newPageToAdd = new StiPdfImportPage();
                            importDoc.Pages.Add(newPageToAdd);
                        }
                        // The target page comes from ParentPageIndex; Page objects keep index 0.
                        if (addObj.Type != "Page")
                        {
                            currIndex = StiPdfImportUtils.ParentPageIndex(importDoc, addObj);
                        }
                        switch (addObj.Type)
                        {
                            // Text fields with no K entry become text boxes and end handling of
                            // the object.
                            case "Annot":
                                {
                                    switch (addObj.Properties["FT"] as string)
                                    {
                                        case "Tx":
                                            {
                                                if (addObj.Properties["K"] == null)
                                                {
                                                    var textBox = StiPdfTextBoxParser.TextBoxParser(importDoc, additionalObjects, addObj);
                                                    importDoc.Pages[currIndex].Elements.Add(textBox);
                                                    continue;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }
                                        default:
                                            break;
                                    }
                                }
                                break;
                            default:
                                break;
                        }

                        switch (addObj.Type)
                        {
                            case "Annot":
                                {
                                    switch (addObj.Properties["FT"] as string)
                                    {
                                        // Text fields with K go to NumberBox. There, a non-empty K
                                        // is an object reference whose JS string, cut at the first
                                        // backslash and stripped of its first character, selects
                                        // the element: (AFNumber_Keystroke\(2... gives
                                        // AFNumber_Keystroke. Any other script adds nothing and
                                        // ends handling of the object.
                                        case "Tx":
                                            {
                                                if (addObj.Properties["K"] != null)
                                                {
                                                    goto NumberBox;


                                                }
                                                else if (!string.IsNullOrEmpty(addObj.Properties["C"] as string))
                                                {
                                                    var numberBoxNotListed = StiPdfNumberBoxParser.NumberBoxParser(importDoc, additionalObjects, addObj);
                                                    importDoc.Pages[currIndex].Elements.Add(numberBoxNotListed);
                                                    continue;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            NumberBox:;
                                                if (!string.IsNullOrEmpty(addObj.Properties["K"] as string))
                                                {
                                                    var jsObjReffence = (addObj.Properties["K"] as string);
                                                    var id = int.Parse(jsObjReffence.Split(' ')[0]);
                                                    var fromanotherObj = StiPdfImportUtils.GetObjById(additionalObjects, id);
                                                    var jsFunction = (fromanotherObj.Properties["JS"] as string).Split('\\')[0].Remove(0, 1);
                                                    switch (jsFunction)
                                                    {
                                                        case "AFNumber_Keystroke":
                                                            {
                                                                var numberBox = StiPdfNumberBoxParser.NumberBoxParser(importDoc, additionalObjects, addObj);
                                                                importDoc.Pages[currIndex].Elements.Add(numberBox);
                                                                continue;
                                                            }
                                                        // Date and time scripts both go to the date-time box
                                                        // parser.
                                                        case "AFDate_KeystrokeEx":
                                                            {
                                                                var dateTimeBox = StiPdfDateTimeBoxParser.DateTimeBoxParser(importDoc, additionalObjects, addObj);
                                                                importDoc.Pages[currIndex].Elements.Add(dateTimeBox);
                                                                continue;
                                                            }
                                                        case "AFTime_Keystroke":
                                                            {
                                                                var dateTimeBox = StiPdfDateTimeBoxParser.DateTimeBoxParser(importDoc, additionalObjects, addObj);
                                                                importDoc.Pages[currIndex].Elements.Add(dateTimeBox);
                                                                continue;
                                                            }
                                                        default:
                                                            continue;
                                                    }
                                                }
                                                // When K is set but empty, a non-empty C still gives
                                                // a number box. Either way, handling of the object
                                                // ends here.
                                                if (!string.IsNullOrEmpty(addObj.Properties["C"] as string))
                                                {
                                                    var numberBoxWithoutScript = StiPdfNumberBoxParser.NumberBoxParser(importDoc, additionalObjects, addObj);
                                                    importDoc.Pages[currIndex].Elements.Add(numberBoxWithoutScript);
                                                }
                                                continue;
                                            }
                                        // Choice fields are split by the whole Ff value, not by
                                        // single bits. 2097152 or more gives a list box, 131072 up
                                        // to 2097151 a drop-down, and anything lower, including a
                                        // missing Ff read as 0, a single-selection list box.
                                        case "Ch":
                                            {
                                                var setIsList = 0;
                                                if (!string.IsNullOrEmpty(addObj.Properties["Ff"] as string))
                                                {
                                                    setIsList = int.Parse(addObj.Properties["Ff"] as string);
                                                }
                                                if (setIsList >= 1 << 21)
                                                {
                                                    var listBox = StiPdfListBoxParser.ListBoxParser(importDoc, addObj);
                                                    importDoc.Pages[currIndex].Elements.Add(listBox);
                                                    continue;
                                                }
                                                else if (setIsList < 1 << 21 && setIsList >= 1 << 18)
                                                {
                                                    var comboBox = StiPdfDropDownBoxParser.DropDownBoxParser(importDoc, additionalObjects, addObj);
                                                    importDoc.Pages[currIndex].Elements.Add(comboBox);
                                                    continue;
                                                }
                                                else if (setIsList < 1 << 18 && setIsList >= 1 << 17)
                                                {
                                                    var comboBoxNotEdit = StiPdfDropDownBoxParser.DropDownBoxParser(importDoc, additionalObjects, addObj);
                                                    importDoc.Pages[currIndex].Elements.Add(comboBoxNotEdit);
                                                    continue;
                                                }
                                                else if (setIsList >= 1 << 17)
                                                {
                                                    continue;
                                                }
                                                var listBoxSingle = StiPdfListBoxParser.ListBoxParser(importDoc, addObj);
                                                importDoc.Pages[currIndex].Elements.Add(listBoxSingle);
                                                continue;
                                            }
                                        default:
                                            break;
                                    }
                                }
                                break;
                            default:
                                break;
                        }

                        switch (addObj.Properties["FT"] as string)
                        {
                            case "Btn":
                                {
                                    if (string.IsNullOrEmpty(addObj.Properties["I"] as string))
                                    {

                                        if (addObj.Properties["Kids"] != null)
                                        {
                                            var kidsNumber = 0;
                                            if (!string.IsNullOrEmpty(addObj.Properties["Ff"] as string))
                                            {
                                                kidsNumber = int.Parse(addObj.Properties["Ff"] as string);
                                            }
                                            if (kidsNumber >= (1 << 15) + (1 << 14))
                                            {
                                                var radioButton = StiPdfSingleSelectionParser.SingleSelectionParser(importDoc, additionalObjects, addObj);
                                                // The page is that of the first kid. Kids loses its
                                                // last three and first two characters and is split
                                                // at R, and the first piece loses its last two
                                                // characters, so [ 20 0 R 21 0 R ] gives object 20.
                                                importDoc.Pages[StiPdfImportUtils.ParentPageIndex(importDoc, StiPdfImportUtils.GetObjById(additionalObjects, int.Parse((addObj.Properties["Kids"] as string).Remove((addObj.Properties["Kids"] as string).Length - 3, 3).Remove(0, 2).Split('R')[0].Remove((addObj.Properties["Kids"] as string).Remove((addObj.Properties["Kids"] as string).Length - 3, 3).Remove(0, 2).Split('R')[0].Length - 2, 2))))].Elements.Add(radioButton);
                                                continue;
                                            }
                                            else
                                            {
                                                var listBoxWithCheckBoxes = StiPdfMultipleSelectionParser.MultipleSelectionParser(importDoc, additionalObjects, addObj);
                                                importDoc.Pages[StiPdfImportUtils.ParentPageIndex(importDoc, StiPdfImportUtils.GetObjById(additionalObjects, int.Parse((addObj.Properties["Kids"] as string).Remove((addObj.Properties["Kids"] as string).Length - 3, 3).Remove(0, 2).Split('R')[0].Remove((addObj.Properties["Kids"] as string).Remove((addObj.Properties["Kids"] as string).Length - 3, 3).Remove(0, 2).Split('R')[0].Length - 2, 2))))].Elements.Add(listBoxWithCheckBoxes);
                                                continue;
                                            }

                                        }
                                    }
                                    break;
                                }
                            default:
                                break;
                        }

                        switch (addObj.Type)
                        {
                            case "Annot":
                                {
                                    // Stand-alone buttons. An Annot with no Parent and an Off
                                    // entry becomes a radio button when Ff is 49152 or more, and a
                                    // check box otherwise.
                                    if (string.IsNullOrEmpty(addObj.Properties["Parent"] as string) && !string.IsNullOrEmpty(addObj.Properties["Off"] as string))
                                    {
                                        switch (addObj.Properties["FT"] as string)
                                        {
                                            case "Btn":
                                                {
                                                    if (string.IsNullOrEmpty(addObj.Properties["I"] as string))
                                                    {
                                                        var kidsNumber = 0;
                                                        if (!string.IsNullOrEmpty(addObj.Properties["Ff"] as string))
                                                        {
                                                            kidsNumber = int.Parse(addObj.Properties["Ff"] as string);
                                                        }
                                                        if (kidsNumber >= (1 << 15) + (1 << 14))
                                                        {
                                                            var radioButton = StiPdfRadioButtonParser.RadioButtonParser(importDoc, addObj);
                                                            importDoc.Pages[currIndex].Elements.Add(radioButton);
                                                            continue;
                                                        }
                                                        else
                                                        {
                                                            var checkBox = StiPdfCheckBoxParser.CheckBoxParser(importDoc, addObj);
                                                            importDoc.Pages[currIndex].Elements.Add(checkBox);
                                                            continue;
                                                        }

                                                    }
                                                    break;
                                                }
                                            default:
                                                break;
                                        }
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                        switch (addObj.Type)
                        {
                            case "Annot":
                                {
                                    switch (addObj.Properties["FT"] as string)
                                    {
                                        case "Btn":
                                            {
                                                if (!string.IsNullOrEmpty(addObj.Properties["I"] as string))
                                                {
                                                    continue;
                                                }
                                                break;
                                            }
                                        default:
                                            break;
                                    }
                                }
                                break;
                            default:
                                break;
                        }

                        switch (addObj.Type)
                        {
                            case "Annot":
                                {
                                    switch (addObj.Properties["FT"] as string)
                                    {
                                        case "Btn":
                                            {
                                                // Remaining buttons with neither Opt nor TP become
                                                // push buttons.
                                                if (addObj.Properties["Opt"] == null && addObj.Properties["TP"] == null)
                                                {
                                                    var button = StiPdfButtonParser.ButtonParser(importDoc, additionalObjects, addObj);
                                                    importDoc.Pages[currIndex].Elements.Add(button);
                                                    continue;
                                                }
                                                break;
                                            }
                                        default:
                                            break;
                                    }
                                }
                                break;
                            default:
                                break;
                        }

                        switch (addObj.Type)
                        {
                            case "Annot":
                                {
                                    switch (addObj.Properties["FT"] as string)
                                    {
                                        // Signature fields, chosen by FT.
                                        case "Sig":
                                            {
                                                var sig = StiPdfDigitalSignatureParser.DigitalSignatureParser(importDoc, addObj);
                                                importDoc.Pages[currIndex].Elements.Add(sig);
                                                continue;
                                            }
                                        default:
                                            break;
                                    }
                                }
                                break;
                            default:
                                break;
                        }

                        switch (addObj.Type)
                        {
                            case "Annot":
                                {
                                    switch (addObj.Properties["Subtype"] as string)
                                    {
                                        // Line annotations, chosen by Subtype rather than by FT.
                                        case "Line":
                                            {
                                                var line = StiPdfLineParser.LineParser(addObj);
                                                importDoc.Pages[currIndex].Elements.Add(line);
                                                continue;
                                            }
                                        default:
                                            break;
                                    }
                                }
                                break;
                            default:
                                break;
                        }

                        // Objects classed as UnidentifiedElement become elements only when both a
                        // Name and a Value were extracted.
                        if (addObj.Type == "UnidentifiedElement")
                        {
                            var unid = new StiPdfImportUnidentifiedElement();
                            unid.Name = addObj.Properties["Name"] as string;
                            unid.Value = addObj.Properties["Value"] as string;
                            if (!string.IsNullOrEmpty(unid.Name) && !string.IsNullOrEmpty(unid.Value))
                            {
                                importDoc.Pages[currIndex].Elements.Add(unid);
                            }
                        }



                    }


                }


            }
            #endregion

            // Returns the same document object that every stage filled: PdfBytes, streamsInBytes,
            // Fonts, StandardCharCollection and Pages.
            return importDoc;
        }


    }
}
