/*
 * Reads a PDF's raw bytes and builds an import document of pages, background surfaces, lines,
 * text, images and form-field elements. A first byte scan notes whether object streams exist and
 * gathers the numbers after each startxref line and inside DecodeParms spans. A second scan
 * collects each stream body between "stream" and "endstream", inflates it and, for object streams,
 * cuts it into separate "N 0 obj ... endobj" texts. StiPdfImportUtils turns those texts and the
 * raw file lines into StiPdfImportObject instances; repeated IDs are dropped and each object's
 * lines are sorted into numbered property keys such as colorRectangle0 or text0. Page objects then
 * become StiPdfImportPage instances, and a last pass sends annotation objects to the matching
 * field parser and puts each result on the page found for it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using Stimulsoft.Form.Export.Import.Pdf;
using Stimulsoft.Form.Export.Import.Pdf.Elements;
using Stimulsoft.Form.Export.Import.Pdf.Fonts;
using Stimulsoft.Form.Export.Import.Pdf.ImportUtils;
using Stimulsoft.Form.Export.Import.Pdf.Watermark;
using Stimulsoft.Form.Export.Import.Pdf.Text;

namespace Stimulsoft.Form.Pdf.Import.ParsePdf
{
    /// <summary>
    /// Has no fields; every call to the static methods works only on its own local lists, so
    /// separate parses share no state.
    /// </summary>
    public class StiPdfParser
    {
        /// <summary>
        /// Loads the whole file into memory and hands it to Parse; errors from File.ReadAllBytes
        /// reach the caller unchanged.
        /// </summary>
        public static StiPdfImportDocument PdfParser(string path)
        {
            var pdfBytes = File.ReadAllBytes(path);
            return Parse(pdfBytes);
        }

        /// <summary>
        /// Fills one StiPdfImportDocument in fixed stages: byte scans, stream decoding, object
        /// creation, merging with xref-section objects, line classification, page building, and
        /// field building. Many steps call int.Parse, decimal.Parse or index split arrays directly,
        /// so input laid out differently from what these steps read raises an exception out of this
        /// method; only the blocks wrapped in try/catch go on after a failure.
        /// </summary>
        public static StiPdfImportDocument Parse(byte[] pdfBytes)
        {
            #region Variables

            // The result object; helper calls below also add fonts, pages and stream bytes to it,
            // so it is passed to almost every StiPdfImportUtils call.
            var myDoc = new StiPdfImportDocument();
            // Objects built from the main file lines, later joined by the objects built from each
            // xref tail and then cut down to one object per ID.
            var myPdfObjects = new List<StiPdfImportObject>();
            // Indexes into myPdfObjects whose ID appears again at a later index; each index is
            // stored at most once.
            var deleteList = new List<int>();
            // Collects the digit bytes that follow "Size " inside a DecodeParms span until the
            // next '/' ends the value.
            var conversionBytes = new List<byte>();
            // Filled only when the file contains an object stream: decoded stream token arrays
            // whose first token does not end in "obj".
            var rootFirstStringsShort = new List<string[]>();
            // Token arrays of every decoded stream that was not marked as an object stream, in the
            // order the streams appear in the file.
            var rootFirstStrings = new List<string[]>();
            // Token arrays that hold object definitions: decoded object streams, plus any entry of
            // rootFirstStrings whose first token ends in "obj".
            var objStmStrings = new List<string[]>();
            // Line list that PdfDocumentPreparer fills from the main file lines and ObjectCreator
            // then reads to build myPdfObjects.
            var streamStrings = new List<string>();
            // One line list per xref tail, each filled by its own PdfDocumentPreparer call so the
            // tails' objects can be built separately.
            var p_xrefListOfLists = new List<List<string>>();
            var myPdfObjectOfObjStm = new List<StiPdfImportObject>();
            var myPdfObjectsTemp = new List<StiPdfImportObject>();
            // Holds the integer read after each "startxref" line; the values serve as byte offsets
            // into the file when the xref tails are cut out.
            var numberOfLinesOfXref = new List<int>();
            // Holds every Size value found inside DecodeParms spans; only the last one is read, as
            // a cutoff count for xref-tail objects.
            var positionOFByteOfXref = new List<int>();
            // Holds the integers of each "Index[...]" array found inside DecodeParms spans, one
            // list per array.
            var streamPositions = new List<List<int>>();
            var xrefStreamsArrayOfBytes = new List<byte>();
            // Copies of the file from each startxref offset to the end, each later decoded and
            // split into lines as if it were a whole file.
            var xrefStreamsOfBytes = new List<List<byte>>();
            // Bytes of the stream now being collected, starting at the "s" of "stream"; emptied
            // after each "endstream".
            var firstRootBytes = new List<byte>();
            var tempByte = new List<byte>();
            var tempByteId = new List<byte>();

            // A single instance handed to every ObjectCreator call, so whatever ObjectCreator
            // keeps in it carries over between the calls.
            var pdfObject = new StiPdfImportObject();

            // Makes the standard character-name table load once, on the first Page object met,
            // rather than on every page.
            bool firstCreatingOfFontObj = true;
            // first_trailer is true while stream bytes are being collected and second_trailer
            // marks the current stream as an object stream; isTempByte and isTempByteId switch on
            // byte collection after "startxref" and after "DecodeParms". isNumbersOfXref and
            // xrefstm are never set here and reach PdfDocumentPreparer as false.
            bool first_trailer = false, second_trailer = false, isNumbersOfXref = false, xrefstm = false, isTempByte = false, isTempByteId = false, isIndexArray = false, isSizeValue = false;

            // Stays false and goes to each ObjectCreator call as it is.
            bool need_findCM = false;

            // This counter and countOfXrefBytes stay zero here and reach PdfDocumentPreparer as
            // zero.
            int numberOfXrefStreamsInFile = 0;
            int countOfXrefBytes = 0;

            // UTF-8 decoding turns byte sequences that are not valid UTF-8 into replacement
            // characters, so this text is used only to split the file into lines for
            // PdfDocumentPreparer, while all byte-level searches read pdfBytes.
            string pdfBytesToString = Encoding.UTF8.GetString(pdfBytes);
            // "\r\n" is replaced first so one CR LF pair gives one break and not two; after that
            // every CR becomes LF, so files using CR LF, CR or LF all split into the same line
            // list.
            string[] pdfStrings = pdfBytesToString.Replace("\r\n", "\r").Replace("\r", "\n").Split('\n');
            #endregion

            // First pass: each byte position is tested by several independent detectors, some of
            // which look backward, so the order of the checks inside the loop decides which byte
            // is collected.
            for (int j = 0; j < pdfBytes.Length; j++)
            {
                #region Object streams (Zip/Flate/Deflate)
                //Searching ObjStm
                if (j + 5 < pdfBytes.Length - 1)
                {
                    // Any "ObjStm" anywhere in the file sets this flag, whether in a dictionary or
                    // in other content; the guard above stops one byte short of the end, so a
                    // match ending on the last byte is not tested.
                    if ((pdfBytes[j] == 'O') && (pdfBytes[j + 1] == 'b') && (pdfBytes[j + 2] == 'j')
                        && (pdfBytes[j + 3] == 'S') && (pdfBytes[j + 4] == 't') && (pdfBytes[j + 5] == 'm'))
                    {
                        myDoc.isObjStreamHere = true;
                    }
                }

                // While a startxref value is being read, a CR followed by LF ends it and the
                // collected text is parsed; the value must end in CR LF, and int.Parse throws if
                // the bytes are not a plain integer.
                if (isTempByte)
                {
                    if (pdfBytes[j] == '\r' && pdfBytes[(j + 1)] == '\n')
                    {
                        isTempByte = false;
                        string sTemp = System.Text.Encoding.Default.GetString(tempByte.ToArray());
                        numberOfLinesOfXref.Add(int.Parse(sTemp));
                        tempByte.Clear();
                    }
                }
                // This runs after the end check, so the CR that closed the number is not
                // collected. Example: for "startxref\r\n1234\r\n" the LF sets the flag further
                // down, then "1", "2", "3", "4" are collected, and at the next CR "1234" is parsed
                // and stored.
                if (isTempByte)
                {
                    tempByte.Add(pdfBytes[j]);
                }

                if (j > 9)
                {
                    // Matches "startxref" followed by CR LF ending at the current byte; the LF
                    // itself is not collected because collection is checked earlier in the loop.
                    if ((pdfBytes[j - 10] == 's') && (pdfBytes[j - 9] == 't') && (pdfBytes[j - 8] == 'a')
                        && (pdfBytes[j - 7] == 'r') && (pdfBytes[j - 6] == 't') && (pdfBytes[j - 5] == 'x') && (pdfBytes[j - 4] == 'r')
                        && (pdfBytes[j - 3] == 'e') && (pdfBytes[j - 2] == 'f') && (pdfBytes[j - 1] == '\r')
                        && (pdfBytes[j] == '\n'))
                    {
                        isTempByte = true;
                    }
                }

                // While a DecodeParms span is open, "endob" starting at the current byte closes it
                // and the collected bytes are searched twice, once for Size and once for Index.
                if (isTempByteId)
                {
                    if (pdfBytes[j] == 'e' && pdfBytes[(j + 1)] == 'n' && pdfBytes[(j + 2)] == 'd' && pdfBytes[(j + 3)] == 'o' && pdfBytes[(j + 4)] == 'b')
                    {
                        isTempByteId = false;
                        int i = 0;
                        // The first search reads the value after "Size " up to the next '/'.
                        // Example: in "/Size 25/Index[0 25]" the space after Size opens
                        // collection, "2" and "5" are gathered, and the '/' stores 25; the collect
                        // step comes before the "Size " test so the space is not gathered.
                        while (i < tempByteId.Count)
                        {
                            if (isSizeValue)
                            {
                                if (tempByteId[i] == '/')
                                {
                                    isSizeValue = false;
                                    var sTemp = System.Text.Encoding.Default.GetString(conversionBytes.ToArray());
                                    positionOFByteOfXref.Add(int.Parse(sTemp));
                                    conversionBytes.Clear();
                                }
                            }
                            if (isSizeValue)
                            {
                                conversionBytes.Add(tempByteId[i]);
                            }

                            if (i > 3)
                            {
                                if ((tempByteId[i - 4] == 'S') && (tempByteId[i - 3] == 'i') && (tempByteId[i - 2] == 'z') && (tempByteId[i - 1] == 'e')
                                    && (tempByteId[i] == ' '))
                                {
                                    isSizeValue = true;
                                }
                            }

                            i++;
                        }

                        // The second search reads the numbers between "Index[" and "]" and splits
                        // them on single spaces. Example: "Index[0 25 40 3]" stores the list 0,
                        // 25, 40, 3; two spaces in a row would leave an empty entry that int.Parse
                        // rejects.
                        int n = 0;
                        while (n < tempByteId.Count)
                        {
                            if (isIndexArray)
                            {
                                if (tempByteId[n] == ']')
                                {
                                    isIndexArray = false;
                                    var templist = new List<int>();
                                    string sTemp = Encoding.Default.GetString(xrefStreamsArrayOfBytes.ToArray());
                                    string[] sArray = sTemp.Split(' ');
                                    foreach (string s in sArray)
                                    {
                                        templist.Add(int.Parse(s));
                                    }

                                    streamPositions.Add(templist);
                                    xrefStreamsArrayOfBytes.Clear();
                                }
                            }

                            if (isIndexArray)
                            {
                                xrefStreamsArrayOfBytes.Add(tempByteId[n]);
                            }

                            if (n > 4)
                            {
                                if ((tempByteId[n - 5] == 'I') && (tempByteId[n - 4] == 'n') && (tempByteId[n - 3] == 'd') && (tempByteId[n - 2] == 'e')
                                    && (tempByteId[n - 1] == 'x') && (tempByteId[n] == '['))
                                {
                                    isIndexArray = true;
                                }
                            }

                            n++;
                        }

                        // Cleared so the next DecodeParms span starts empty; the flag was switched
                        // off before the add below, so the "e" of "endobj" is not collected.
                        tempByteId.Clear();
                    }
                }

                if (isTempByteId)
                {
                    tempByteId.Add(pdfBytes[j]);
                }

                if (j > 9)
                {
                    // "DecodeParms" ending at the current byte opens collection from the next byte
                    // onward.
                    if ((pdfBytes[j - 10] == 'D') && (pdfBytes[j - 9] == 'e') && (pdfBytes[j - 8] == 'c') && (pdfBytes[j - 7] == 'o') &&
                        (pdfBytes[j - 6] == 'd') && (pdfBytes[j - 5] == 'e') && (pdfBytes[j - 4] == 'P') && (pdfBytes[j - 3] == 'a') &&
                        (pdfBytes[j - 2] == 'r') && (pdfBytes[j - 1] == 'm') && (pdfBytes[j] == 's'))
                    {
                        isTempByteId = true;
                    }
                }
                #endregion
            }

            #region Searching for second xref stream

            // Tail copies are made only when more than one startxref value was read; with a single
            // startxref the extra PdfDocumentPreparer and ObjectCreator passes below are skipped.
            if (numberOfLinesOfXref.Count > 1)
            {
                foreach (int i in numberOfLinesOfXref)
                {
                    // Offsets that fall outside the file are skipped instead of copied.
                    if (i < 0 || i >= pdfBytes.Length)
                        continue;

                    // Copies from the offset to the end of the file. Example: offsets 1000 and
                    // 5000 in a 6000-byte file give tails of 5000 and 1000 bytes.
                    var myQuiery = new List<byte>();
                    var ii = i;
                    while (ii < pdfBytes.Length)
                    {
                        myQuiery.Add(pdfBytes[ii]);
                        ii++;
                    }

                    xrefStreamsOfBytes.Add(myQuiery);
                }
            }

            #endregion

            #region Reading bytes and convert it to string

            // Second pass: gathers each stream body between "stream" and "endstream", decodes it
            // and sorts its tokens into the lists declared above.
            for (int i = 0; i < pdfBytes.Length; i++)
            {
                /*******************************************************************************/
                //Searching "stream" for the first pass through the file
                if (i > 0 && i + 5 < pdfBytes.Length - 1)
                {
                    // A preceding 'd' rules out the "stream" inside "endstream". Collection starts
                    // in this same iteration at the "s", so the keyword and its line ending are
                    // stripped later.
                    if ((pdfBytes[i] == 's') && (pdfBytes[i + 1] == 't') && (pdfBytes[i + 2] == 'r') && (pdfBytes[i + 3] == 'e')
                        && (pdfBytes[i + 4] == 'a') && (pdfBytes[i + 5] == 'm') && pdfBytes[i - 1] != 'd')
                    {
                        first_trailer = true;

                        if (i > 7)
                        {
                            // A stream counts as an object stream only when "ObjStm>>" comes right
                            // before "stream", with no whitespace between.
                            if ((pdfBytes[i - 8] == 'O') && (pdfBytes[i - 7] == 'b') && (pdfBytes[i - 6] == 'j') &&
                            (pdfBytes[i - 5] == 'S') && (pdfBytes[i - 4] == 't') && (pdfBytes[i - 3] == 'm') &&
                            (pdfBytes[i - 2] == '>') && (pdfBytes[i - 1] == '>'))
                            {
                                second_trailer = true;
                            }
                        }
                    }
                }

                if (i + 8 < pdfBytes.Length - 1)
                {
                    // At "endstream" the collected bytes run up to the byte before the "e", since
                    // first_trailer is switched off below before the collect step at the end of
                    // the loop.
                    if ((pdfBytes[i] == 'e') && (pdfBytes[i + 1] == 'n') && (pdfBytes[i + 2] == 'd') && (pdfBytes[i + 3] == 's')
                        && (pdfBytes[i + 4] == 't') && (pdfBytes[i + 5] == 'r') && (pdfBytes[i + 6] == 'e') && (pdfBytes[i + 7] == 'a')
                        && (pdfBytes[i + 8] == 'm'))
                    {
                        // parsabelZerkalo receives the header tokens of an object stream (object
                        // number and offset pairs), bytesInString the rebuilt per-object texts,
                        // and tempOfTwoBytes the tokens that StringParser produces.
                        var parsabelZerkalo = new List<string>();
                        var bytesInString = new List<string>();
                        var tempOfTwoBytes = new List<string>();
                        bool firstTime = true;

                        String tempString = "";

                        first_trailer = false;
                        #region Decompress
                        //Additional decompress to Object streams with Flate/Zip/Deflate
                        if (firstRootBytes.Count > 7 && (firstRootBytes[6] == '\r') && (firstRootBytes[7] == '\n'))
                            firstRootBytes.RemoveRange(0, 8);
                        else if (firstRootBytes.Count > 6)
                            firstRootBytes.RemoveRange(0, 7);

                        // Drops the line ending before "endstream": two bytes if they are CR LF,
                        // otherwise one byte whatever it is.
                        if (firstRootBytes.Count > 1 && (firstRootBytes[firstRootBytes.Count - 2] == '\r') && (firstRootBytes[firstRootBytes.Count - 1] == '\n'))
                            firstRootBytes.RemoveRange(firstRootBytes.Count - 2, 2);
                        else if (firstRootBytes.Count > 0)
                            firstRootBytes.RemoveRange(firstRootBytes.Count - 1, 1);

                        // Any exception from Decompress makes the bytes be read as plain text
                        // instead, which covers streams that are not compressed.
                        try
                        {
                            tempString = StiPdfImportUtils.Decompress(firstRootBytes.ToArray());
                        }
                        catch
                        {
                            tempString = System.Text.Encoding.Default.GetString(firstRootBytes.ToArray());
                        }
                        #endregion

                        // Object-stream handling needs both the file-wide ObjStm flag and the
                        // per-stream marker set by the "ObjStm>>stream" match.
                        if (myDoc.isObjStreamHere && second_trailer)
                        {
                            #region ObjStm Parser

                            var ObjStmString = new StringBuilder();
                            int deletedBytes = 0;
                            bool need_adding = false;

                            // Gathers text until the first "<<" or "[" and treats it as the
                            // header. Example: for "12 0 13 45 <</A 1>>..." the header "12 0 13 45
                            // " splits into "12", "0", "13", "45" and a trailing empty entry, and
                            // deletedBytes becomes 11.
                            for (int z = 0; z < tempString.Length; z++)
                            {
                                if (tempString.Length > 0 && z < tempString.Length - 1 && tempString[z] == '<' && tempString[z + 1] == '<')
                                    need_adding = true;
                                else
                                if (tempString[z] == '[')
                                    need_adding = true;

                                if (firstTime && need_adding)
                                {
                                    var ObjectStmStringSplited = ObjStmString.ToString().Split(' ');
                                    foreach (var obj in ObjectStmStringSplited)
                                    {
                                        parsabelZerkalo.Add(obj);
                                        deletedBytes = ObjStmString.Length;
                                    }

                                    ObjStmString.Clear();
                                    firstTime = false;
                                    need_adding = false;
                                }

                                ObjStmString.Append(tempString[z]);
                            }

                            // Header offsets count from the first character after the header, so
                            // the header is cut off; in the example, object 12 then starts at
                            // index 0.
                            var deleted_from_the_begining = tempString.Remove(0, deletedBytes);

                            // Every pair but the last takes the text from its offset to the next
                            // pair's offset; the last pair takes the rest. Example: object 12 gets
                            // characters 0 to 44 as "12 0 obj<</A 1>> endobj", object 13 gets
                            // everything from 45, and the trailing empty token makes no object. A
                            // bad number or range is caught and that object is skipped.
                            for (int z = 0; z < parsabelZerkalo.Count; z += 2)
                            {
                                string temp_string = "";
                                if (parsabelZerkalo.Count > 2 && z < parsabelZerkalo.Count - 3)
                                {
                                    try
                                    {
                                        temp_string = parsabelZerkalo[z] + " 0 obj" +
                                                 deleted_from_the_begining.Substring(int.Parse(parsabelZerkalo[z + 1]),
                                                 int.Parse(parsabelZerkalo[z + 3]) - int.Parse(parsabelZerkalo[z + 1])) + " endobj";
                                        bytesInString.Add(temp_string);
                                    }
                                    catch
                                    {
                                    }
                                }
                                else
                                if (parsabelZerkalo.Count > 0 && z < parsabelZerkalo.Count - 1)
                                {
                                    try
                                    {
                                        temp_string = parsabelZerkalo[z] + " 0 obj" + deleted_from_the_begining.Substring(int.Parse(parsabelZerkalo[z + 1])) + " endobj";
                                        bytesInString.Add(temp_string);
                                    }
                                    catch
                                    {
                                    }
                                }

                            }
                            #endregion
                        }

                        // Rebuilt objects are parsed one by one into the same token list; a stream
                        // that gave none is parsed whole.
                        if (bytesInString.Count > 0)
                        {
                            foreach (string sst in bytesInString)
                            {
                                StiPdfImportUtils.StringParser(sst, tempOfTwoBytes);
                            }
                        }
                        else
                        {
                            StiPdfImportUtils.StringParser(tempString, tempOfTwoBytes);
                        }


                        // The per-stream marker is cleared here so the next stream is judged on
                        // its own "ObjStm>>stream" match.
                        if (second_trailer)
                        {
                            second_trailer = false;
                            objStmStrings.Add(tempOfTwoBytes.ToArray());
                        }
                        else
                        {
                            rootFirstStrings.Add(tempOfTwoBytes.ToArray());
                        }


                        // Stores the stripped but still undecoded bytes of each non-empty stream,
                        // in file order.
                        if (firstRootBytes.Count > 0)
                        {
                            myDoc.streamsInBytes.Add(firstRootBytes.ToArray());
                        }
                        firstRootBytes.Clear();
                    }
                }
                /************************************************************************************************/

                if (first_trailer)
                {
                    firstRootBytes.Add(pdfBytes[i]);
                }
            }
            #endregion

            // With object streams present, arrays whose first token ends in "obj" are moved to
            // objStmStrings and the rest go to rootFirstStringsShort; without them
            // rootFirstStringsShort stays empty.
            if (myDoc.isObjStreamHere)
            {
                foreach (string[] str in rootFirstStrings)
                {
                    if (str[0].Length > 2)
                    {
                        var testString = str[0].Substring(str[0].Length - 3);
                        if (testString == "obj")
                        {
                            objStmStrings.Add(str);
                            continue;
                        }
                    }
                    rootFirstStringsShort.Add(str);
                }
            }


            #region PdfDocumentPreparer

            // The bool and int arguments are passed by value, so anything the helper does with
            // them is not seen here; streamStrings comes back filled for ObjectCreator.
            StiPdfImportUtils.PdfDocumentPreparer(myDoc, pdfStrings, isNumbersOfXref, countOfXrefBytes, rootFirstStringsShort, streamStrings, rootFirstStrings, xrefstm, objStmStrings, numberOfXrefStreamsInFile);

            // Each tail is decoded and split into lines like the main file and prepared into its
            // own line list, while the collected token lists are shared with the main call.
            if (xrefStreamsOfBytes.Count > 0)
            {
                foreach (List<byte> by in xrefStreamsOfBytes)
                {
                    var temp = Encoding.Default.GetString(by.ToArray());
                    var RootSub = temp.Replace("\r\n", "\r").Replace("\r", "\n").Split('\n');
                    var ListSub = new List<string>();
                    StiPdfImportUtils.PdfDocumentPreparer(myDoc, RootSub, isNumbersOfXref, countOfXrefBytes, rootFirstStringsShort, ListSub, rootFirstStrings, xrefstm, objStmStrings, numberOfXrefStreamsInFile);
                    p_xrefListOfLists.Add(ListSub);
                }
            }
            #endregion

            // Builds the main object list from the prepared lines.
            StiPdfImportUtils.ObjectCreator(streamStrings, need_findCM, pdfObject, myPdfObjects);


            // The tail objects list keeps what earlier tails produced, so the loop can add the
            // same object more than once; the ID pass below leaves one per ID.
            if (xrefStreamsOfBytes.Count > 0)
            {
                foreach (List<string> by in p_xrefListOfLists)
                {
                    StiPdfImportUtils.ObjectCreator(by, need_findCM, pdfObject, myPdfObjectOfObjStm);
                    if (positionOFByteOfXref.Count > 0)
                    {
                        // When the last Size value is a valid index into the tail list, every
                        // object from that index on is removed. Example: Size 20 with 25 objects
                        // keeps indexes 0 to 19.
                        if (positionOFByteOfXref[positionOFByteOfXref.Count - 1] >= 0 && positionOFByteOfXref[positionOFByteOfXref.Count - 1] < myPdfObjectOfObjStm.Count)
                        {
                            myPdfObjectOfObjStm.RemoveRange(positionOFByteOfXref[positionOFByteOfXref.Count - 1], myPdfObjectOfObjStm.Count - positionOFByteOfXref[positionOFByteOfXref.Count - 1]);
                        }
                    }
                    foreach (StiPdfImportObject temp in myPdfObjectOfObjStm)
                    {
                        myPdfObjects.Add(temp);
                    }
                }
                // Marks each index whose ID appears again later, so the last occurrence of each ID
                // survives. Example: IDs 5, 7, 5, 5 mark indexes 0 and 2, and indexes 1 and 3
                // remain; the inner foreach keeps an index from being stored twice.
                for (int i = 0; i < myPdfObjects.Count - 1; i++)
                {
                    int j = i + 1;
                    while (j < myPdfObjects.Count)
                    {
                        if (myPdfObjects[i] != null && myPdfObjects[j] != null && myPdfObjects[i].ID == myPdfObjects[j].ID)
                        {
                            bool less = true;
                            foreach (int number in deleteList)
                            {
                                if (number == i)
                                    less = false;
                            }
                            if (less)
                                deleteList.Add(i);
                        }
                        j++;
                    }
                }
                // Removing from the highest index down keeps the lower stored indexes pointing at
                // the right objects.
                deleteList.Sort();

                if (deleteList.Count > 0)
                {
                    for (int i = deleteList.Count - 1; i >= 0; i--)
                    {
                        myPdfObjects.RemoveAt(deleteList[i]);
                    }
                    deleteList.Clear();
                }
            }

            // Removes nulls so later passes can read every entry.
            List<StiPdfImportObject> NewPdfObject = new List<StiPdfImportObject>();
            foreach (StiPdfImportObject newStreamText in myPdfObjects)
            {
                if (newStreamText != null)
                    NewPdfObject.Add(newStreamText);
            }
            myPdfObjects.Clear();
            myPdfObjects = NewPdfObject;

            // Sorts each object's lines into numbered property keys by their trailing operator;
            // every counter restarts at zero for each object, so keys count from 0 within one
            // object.
            foreach (StiPdfImportObject temp in myPdfObjects)
            {
                #region Watermark & Background collector
                int colorCounter = 0;
                int colorSurfaceCounter = 0;
                int mainColorCounter = 0;
                int pathTransparencyCounter = 0;
                int surfaceTransparencyCounter = 0;
                int transparencyCounter = 0;
                // Shared by colorRectangle and rectangleBorderConstruction, so their keys
                // interleave without gaps: an "re S" line then an "re f" line give
                // rectangleBorderConstruction0 and colorRectangle1, which the page loop relies on
                // when it walks both with one index.
                int rectangleBorderConstructionCounter = 0;
                int textRectangleCounter = 0;
                int textPositionCounter = 0;
                int textGraficsStateCounter = 0;
                int pathConstructionMCounter = 0;
                int textCounter = 0;
                int pathConstructionLCounter = 0;
                int pathPaintingCounter = 0;
                int typecounter = 0;
                int watermarkCounter = 0;

                // Holds either the last transformed "re f" rectangle text or the last RG line; a
                // later " m" line copies it into a mainColor key.
                var signZ = "";

                // cm_is_here means a cm line was seen since the last "Q"; text_rect_yes marks
                // lines between BT and ET; second_cm means the cm list has changed and must be
                // composed again.
                var cm_is_here = false;
                var text_rect_yes = false;
                var second_cm = true;

                // Every cm line since the last "Q", in order; the whole list is composed again
                // each time it grows.
                var Q_Stream_cm_string_Array = new List<string>();

                var watermarkMatrices = new Matrix();

                if (temp != null)
                {
                    for (int i = 0; i < temp.StringLines.Count; i++)
                    {
                        var testStreamsLenght = temp.StringLines[i].Length;
                        // On the first non-cm line after cm lines, each seven-token cm line
                        // becomes a Matrix from its first six numbers, and later ones are
                        // prepended. Example: "1 0 0 1 0 100 cm" then "2 0 0 2 0 0 cm" maps point
                        // (10,10) to (20,20) and then to (20,120).
                        if (((cm_is_here) && (testStreamsLenght > 1))
                          && (second_cm)
                          && (testStreamsLenght > 1) && temp.StringLines[i].Substring(testStreamsLenght - 2) != "cm")
                        {
                            var myWatermarksArrayMatrix = new List<Matrix>();

                            foreach (string ArrString in Q_Stream_cm_string_Array)
                            {
                                var temparray = ArrString.Split(' ');
                                var str_for_Watermarkmatrix_double = new List<float>();
                                if (temparray.Length == 7)
                                {
                                    for (int h = 0; h < temparray.Length - 1; h++)
                                    {
                                        str_for_Watermarkmatrix_double.Add(float.Parse(temparray[h], CultureInfo.InvariantCulture));
                                    }
                                    var watermarkMatrix = new Matrix(str_for_Watermarkmatrix_double[0], str_for_Watermarkmatrix_double[1], str_for_Watermarkmatrix_double[2], str_for_Watermarkmatrix_double[3], str_for_Watermarkmatrix_double[4], str_for_Watermarkmatrix_double[5]);
                                    myWatermarksArrayMatrix.Add(watermarkMatrix);
                                }
                            }

                            if (myWatermarksArrayMatrix.Count > 0)
                            {
                                // The first matrix is changed in place by Multiply, so
                                // watermarkMatrices ends up as the product of the whole list.
                                watermarkMatrices = myWatermarksArrayMatrix[0];
                                for (int x = 1; x < myWatermarksArrayMatrix.Count; x++)
                                {
                                    watermarkMatrices.Multiply(myWatermarksArrayMatrix[x], MatrixOrder.Prepend);
                                }
                            }

                            // Composing happens once per run of consecutive cm lines; the next cm
                            // line turns it on again.
                            second_cm = false;
                        }

                        // "Q" empties the cm list and clears the matrix, and the "re f" branch
                        // stops transforming until another cm line appears.
                        if (cm_is_here && (temp.StringLines[i] == "Q"))
                        {
                            cm_is_here = false;
                            Q_Stream_cm_string_Array.Clear();
                            watermarkMatrices = null;
                        }


                        // Handles "/Key value" lines that are not gs operators. Outside BT/ET, a
                        // "/Name Do" line stores the line before it as watermarkSizeN, which the
                        // page loop reads as a cm line: "100 0 0 50 20 30 cm" then gives width
                        // 100, height 50, X 20 and Y 30.
                        if (temp.StringLines[i].Length > 1 && temp.StringLines[i][0] == '/' && temp.StringLines[i].Substring(testStreamsLenght - 2) != "gs")
                        {
                            if (!text_rect_yes && temp.StringLines[i].Length > 1 && temp.StringLines[i].Substring(testStreamsLenght - 2) == "Do")
                            {
                                temp.Properties[String.Format("watermarkSize{0}", watermarkCounter)] = temp.StringLines[i - 1];
                                temp.Properties[String.Format("watermarkName{0}", watermarkCounter)] = temp.StringLines[i];
                                watermarkCounter++;
                            }
                            else
                            {
                                // Splits at the first space after the slash. Example: "/Type
                                // /Page" gives key "Type" and value "/Page"; "/Kids" with no space
                                // gives key "Kids" and an empty value.
                                var n = temp.StringLines[i].IndexOf(" ", 1);
                                if (n == -1)
                                    n = testStreamsLenght - 1;
                                string part1 = "";
                                string part2 = "";

                                {
                                    var b = temp.StringLines[i][n];
                                    if (b == ' ')
                                    {
                                        part1 = temp.StringLines[i].Substring(1, n - 1);
                                    }
                                    else
                                    {
                                        part1 = temp.StringLines[i].Substring(1, n);
                                    }
                                }

                                if (n < testStreamsLenght - 1)
                                {
                                    part2 = temp.StringLines[i].Substring(n + 1);
                                }

                                // A Length value keeps only its first token, so "120 0 R" becomes
                                // "120".
                                if (part1 == "Length")
                                {
                                    var checkSplit = part2.Split(' ');
                                    if (checkSplit[0] != null)
                                        part2 = checkSplit[0];
                                }

                                // Strips a leading "/" or " /" from the value, so "/Page" is
                                // stored as "Page".
                                if (part2.Length > 0)
                                {
                                    var b = part2[0];
                                    if (b.ToString() == "/")
                                    {
                                        part2 = part2.Substring(1);
                                    }
                                    else
                                    {
                                        if (part2.Length > 1)
                                        {
                                            b = part2[0];
                                            if (b.ToString() == " ")
                                            {
                                                b = part2[1];
                                                if (b.ToString() == "/")
                                                {
                                                    part2 = part2.Substring(2);
                                                }
                                            }
                                        }
                                    }
                                }

                                // The first Type becomes the object's Type and later non-Page
                                // types go to type0, type1 and so on; a Type of Page always
                                // replaces the current Type.
                                if (part1 == "Type" && string.IsNullOrEmpty(temp.Type))
                                {
                                    temp.Type = part2;
                                }
                                else if (part1 == "Type" && !string.IsNullOrEmpty(temp.Type) && (part2 != "Page"))
                                {
                                    temp.Properties[string.Format("type{0}", typecounter)] = part2;
                                    typecounter++;
                                }
                                else if (part1 == "Type" && (part2 == "Page"))
                                {
                                    temp.Type = part2;
                                }
                                else
                                {
                                    // A V value ending in "R", such as "12 0 R", is stored under
                                    // V1 instead of V, and continue skips the plain store below.
                                    if (part1 == "V" && part2.Length > 1)
                                    {
                                        var b = part2[part2.Length - 1];
                                        if (b.ToString() == "R")
                                        {
                                            part1 = "V1";
                                            temp.Properties[part1] = part2;
                                            continue;
                                        }
                                    }
                                    // A key repeated in the same object keeps its last value.
                                    temp.Properties[part1] = part2;
                                }
                            }
                        }
                        else
                        if (temp.StringLines[i].Length > 1 && temp.StringLines[i][0] == '/' && temp.StringLines[i].Substring(testStreamsLenght - 2) == "gs")
                        {
                            string pathTransparency = temp.StringLines[i];
                            if (pathTransparency.Length > 0)
                            {
                                var b = pathTransparency[0];
                                if (b.ToString() == "/")
                                {
                                    pathTransparency = pathTransparency.Substring(1);
                                }
                            }
                            // A name whose last character is "P", just before " gs", is always a
                            // path transparency, whatever its neighbours are.
                            if (pathTransparency.Length > 4)
                            {
                                var b = pathTransparency[pathTransparency.Length - 4];
                                if (b.ToString() == "P")
                                {
                                    temp.Properties[string.Format("pathTransparency{0}", pathTransparencyCounter)] = pathTransparency;
                                    pathTransparencyCounter++;
                                    continue;
                                }
                            }
                            // A stroke colour (RG) before and no "re S" after makes a path
                            // transparency. Otherwise, unless the line two above is "2 J", a fill
                            // colour (rg) before and "re f" after makes a surface transparency,
                            // and anything else a plain transparency.
                            if (temp.StringLines[i - 1].Length > 1 && temp.StringLines[i + 1].Length > 3 && temp.StringLines[i - 1].Substring(temp.StringLines[i - 1].Length - 2) ==
                                "RG" && temp.StringLines[i + 1].Substring(temp.StringLines[i + 1].Length - 4) != "re S")
                            {
                                temp.Properties[string.Format("pathTransparency{0}", pathTransparencyCounter)] = pathTransparency;
                                pathTransparencyCounter++;
                            }
                            else
                            if (i > 1 && temp.StringLines[i - 2] != "2 J")
                            {
                                if (temp.StringLines[i - 1].Length > 1 && temp.StringLines[i + 1].Length > 3 && temp.StringLines[i - 1].Substring(temp.StringLines[i - 1].Length - 2) ==
                                   "rg" && temp.StringLines[i + 1].Substring(temp.StringLines[i + 1].Length - 4) == "re f")
                                {
                                    temp.Properties[string.Format("surfaceTransparency{0}", surfaceTransparencyCounter)] = pathTransparency;
                                    surfaceTransparencyCounter++;
                                }
                                else
                                {
                                    temp.Properties[string.Format("transparency{0}", transparencyCounter)] = pathTransparency;
                                    transparencyCounter++;
                                }
                            }
                        }
                        else if (testStreamsLenght > 3 && temp.StringLines[i].Substring(testStreamsLenght - 4) == "re S")   //rectangleBorderConstructionn
                        {
                            string rectangleBorderConstruction = temp.StringLines[i];
                            temp.Properties[string.Format("rectangleBorderConstruction{0}", rectangleBorderConstructionCounter)] = rectangleBorderConstruction;
                            rectangleBorderConstructionCounter++;
                        }
                        else if (testStreamsLenght > 3 && temp.StringLines[i].Substring(testStreamsLenght - 4) == "re f")  //colorRectangle
                        {
                            string colorRectangle = temp.StringLines[i];
                            if (colorRectangle.Length > 0 && colorRectangle.ToString() != "2 J")
                            {
                                //Special for colorRectangle
                                if (cm_is_here)
                                {
                                    var array_of_numbers_String = colorRectangle.Split(' ');
                                    var array_of_numbers_Double = new List<float>();

                                    if (array_of_numbers_String.Length > 1)
                                    {
                                        // Stops two tokens before the end, so "re" and "f" are not
                                        // parsed as numbers.
                                        for (int w = 0; w < array_of_numbers_String.Length - 2; w++)
                                        {
                                            array_of_numbers_Double.Add(float.Parse(array_of_numbers_String[w], CultureInfo.InvariantCulture));
                                        }
                                    }
                                    // The en-US culture is set only for the String.Format below,
                                    // so the rewritten numbers use '.' as the decimal point; the
                                    // earlier culture is put back afterwards.
                                    var prevThreadCulture = Thread.CurrentThread.CurrentCulture;
                                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

                                    var points = new PointF[] {
                                         new PointF(array_of_numbers_Double[0], array_of_numbers_Double[1]),
                                         new PointF(array_of_numbers_Double[0] + array_of_numbers_Double[2], array_of_numbers_Double[1]),
                                         new PointF(array_of_numbers_Double[0] + array_of_numbers_Double[2],
                                         array_of_numbers_Double[1] + array_of_numbers_Double[3]),
                                         new PointF(array_of_numbers_Double[0], array_of_numbers_Double[1] + array_of_numbers_Double[3])};
                                    // TransformPoints changes the points array, not the matrix, so
                                    // the same composed matrix serves every later rectangle until
                                    // a new cm run or a "Q".
                                    var matrix = watermarkMatrices;
                                    matrix.TransformPoints(points);

                                    var before_x = points[0].X;
                                    var before_y = points[0].Y;
                                    var before_width = Math.Abs(points[1].X - points[0].X);
                                    var before_height = Math.Abs(points[2].Y - points[0].Y);
                                    signZ = String.Format("{0} {1} {2} {3} re f", before_x, before_y - before_height, before_width, before_height);


                                    temp.Properties[string.Format("colorRectangle{0}", rectangleBorderConstructionCounter)] = signZ;

                                    Thread.CurrentThread.CurrentCulture = prevThreadCulture;
                                }
                                else
                                {
                                    temp.Properties[string.Format("colorRectangle{0}", rectangleBorderConstructionCounter)] = colorRectangle;
                                }
                                rectangleBorderConstructionCounter++;
                            }
                        }
                        else if (testStreamsLenght > 5 && temp.StringLines[i].Substring(testStreamsLenght - 6) == "re W n")  //textRectangle
                        {
                            string textRectangle = temp.StringLines[i];
                            temp.Properties[string.Format("textRectangle{0}", textRectangleCounter)] = textRectangle;
                            textRectangleCounter++;
                        }
                        else if (testStreamsLenght > 1 && temp.StringLines[i].Substring(testStreamsLenght - 2) == "Td") //textPosition
                        {
                            string textPosition = temp.StringLines[i];
                            temp.Properties[string.Format("textPosition{0}", textPositionCounter)] = textPosition;
                            textPositionCounter++;
                        }
                        else if (testStreamsLenght > 0 && temp.StringLines[i][testStreamsLenght - 1] == 'w')         //textGraficsState
                        {
                            string textGraficsState = temp.StringLines[i];
                            if (textGraficsState.Length > 0 && textGraficsState != " ")
                            {
                                temp.Properties[string.Format("textGraficsState{0}", textGraficsStateCounter)] = textGraficsState;
                                textGraficsStateCounter++;
                            }
                        }
                        else if (testStreamsLenght > 1 && temp.StringLines[i].Substring(testStreamsLenght - 2) == "Tj") //text
                        {
                            string text = temp.StringLines[i];
                            temp.Properties[string.Format("text{0}", textCounter)] = text;
                            textCounter++;
                        }
                        else if (testStreamsLenght > 1 && temp.StringLines[i].Substring(testStreamsLenght - 2) == " m") //pathContstructionM
                        {
                            string pathContstructionM = temp.StringLines[i];
                            temp.Properties[string.Format("pathConstructionM{0}", pathConstructionMCounter)] = pathContstructionM;
                            pathConstructionMCounter++;

                            if (i > 1 && temp.StringLines[i - 1].Length > 1 && temp.StringLines[i - 2].Length > 1 && temp.StringLines[i - 1].Substring(temp.StringLines[i - 1].Length - 2) !=
                                "RG" && temp.StringLines[i - 2].Substring(temp.StringLines[i - 2].Length - 2) != "RG" && !string.IsNullOrEmpty(signZ))
                            {
                                temp.Properties[string.Format("mainColor{0}", mainColorCounter)] = signZ;
                                mainColorCounter++;
                            }
                        }
                        else if (testStreamsLenght > 1 && temp.StringLines[i].Substring(testStreamsLenght - 2) == " l") //pathConstructionL
                        {
                            string pathContstructionL = temp.StringLines[i];
                            temp.Properties[string.Format("pathConstructionL{0}", pathConstructionLCounter)] = pathContstructionL;
                            pathConstructionLCounter++;
                        }
                        else if (testStreamsLenght > 3 && temp.StringLines[i].Substring(testStreamsLenght - 4) == " l S") //pathContstructionL
                        {
                            string pathContstructionL = temp.StringLines[i];
                            temp.Properties[string.Format("pathConstructionL{0}", pathConstructionLCounter)] = pathContstructionL;
                            pathConstructionLCounter++;
                        }
                        else if (testStreamsLenght > 1 && temp.StringLines[i].Substring(testStreamsLenght - 2) == "cm")
                        {
                            string second_cm_string = temp.StringLines[i];
                            cm_is_here = true;
                            Q_Stream_cm_string_Array.Add(second_cm_string);
                            second_cm = true;
                        }
                        else if (testStreamsLenght > 0 && temp.StringLines[i][testStreamsLenght - 1] == 'S') //pathPainting
                        {
                            string pathPainting = temp.StringLines[i];
                            temp.Properties[string.Format("pathPainting{0}", pathPaintingCounter)] = pathPainting;
                            pathPaintingCounter++;
                        }
                        else if (testStreamsLenght > 1)
                        {
                            var tempi = temp.StringLines[i];
                            if (tempi == "BT")
                                text_rect_yes = true;

                            // An rg line outside text, not starting with q or Q and not right
                            // after "2 J", is a surface colour when the next lines are "gs" then
                            // "re f", or just "re f" or "re S"; otherwise it is a general colour.
                            if (!text_rect_yes && temp.StringLines[i].Substring(temp.StringLines[i].Length - 2) == "rg")   //colorSurface
                            {
                                string colorSurface = temp.StringLines[i];
                                if (colorSurface.Length > 0)
                                {
                                    var p = colorSurface[0];
                                    if (p.ToString() != "q")
                                    {
                                        p = colorSurface[0];
                                        if (p.ToString() != "Q" && i > 0 && temp.StringLines[i - 1] != "2 J")
                                        {
                                            //To determine that the color belongs to the residual area.
                                            if (temp.StringLines[i + 1].Length > 1 && temp.StringLines[i + 2].Length > 3 && temp.StringLines[i + 1].Substring(temp.StringLines[i + 1].Length - 2) ==
                                                "gs" && temp.StringLines[i + 2].Substring(temp.StringLines[i + 2].Length - 4) == "re f")
                                            {
                                                temp.Properties[string.Format("colorSurface{0}", colorSurfaceCounter)] = colorSurface;
                                                colorSurfaceCounter++;
                                            }
                                            else if (temp.StringLines[i + 1].Length > 3 && temp.StringLines[i + 1].Substring(temp.StringLines[i + 1].Length - 4) == "re f")
                                            {
                                                temp.Properties[string.Format("colorSurface{0}", colorSurfaceCounter)] = colorSurface;
                                                colorSurfaceCounter++;
                                            }
                                            else if (temp.StringLines[i + 1].Length > 3 && temp.StringLines[i + 1].Substring(temp.StringLines[i + 1].Length - 4) == "re S")
                                            {
                                                temp.Properties[string.Format("colorSurface{0}", colorSurfaceCounter)] = colorSurface;
                                                colorSurfaceCounter++;
                                            }
                                            else
                                            {
                                                temp.Properties[string.Format("color{0}", colorCounter)] = colorSurface;
                                                colorCounter++;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (!text_rect_yes && temp.StringLines[i].Substring(temp.StringLines[i].Length - 2) == "RG")
                            {
                                string colorSurface = temp.StringLines[i];
                                if (temp.StringLines[i + 1].Length > 3 && temp.StringLines[i + 1].Substring(temp.StringLines[i + 1].Length - 4) == "re S")
                                {
                                    temp.Properties[string.Format("colorSurface{0}", colorSurfaceCounter)] = colorSurface;
                                    colorSurfaceCounter++;
                                }
                                else if (colorSurface.Length > 0)
                                {
                                    var p = colorSurface[0];
                                    if (p.ToString() != "q")
                                    {
                                        p = colorSurface[0];
                                        if (p.ToString() != "Q")
                                        {
                                            signZ = colorSurface;
                                            temp.Properties[string.Format("mainColor{0}", mainColorCounter)] = colorSurface;
                                            mainColorCounter++;
                                        }
                                    }
                                }
                            }

                            // BT is tested before the colour checks and ET after them, so the BT
                            // and ET lines themselves count as inside the text block.
                            var test = temp.StringLines[i];
                            if (test == "ET")
                                text_rect_yes = false;
                        }
                    }
                }
                #endregion
                #region DopInfoCollectorForStructureObject
                // Objects that gained no properties from the scan above get a second scan that
                // splits each line on '/'. Example: "/Font<</F1 5 0 R>>" gives "", "Font<<" and
                // "F1 5 0 R>>".
                if (temp != null && temp.Properties.Count == 0)
                {
                    foreach (var sizeee in temp.StringLines)
                    {
                        bool Value_is_here = false;
                        System.Text.StringBuilder Value_is_here_bytes = new System.Text.StringBuilder();
                        bool First_Time = true;

                        string[] arrays = sizeee.Split('/');
                        if (arrays.Length != 0)
                        {
                            var FontNameFinderPart = new List<string>();
                            for (int i = 0; i < arrays.Length; i++)
                            {
                                // After "Font<<" the segments are gathered up to and including the
                                // first one ending in '>'.
                                if (arrays[i] == "Font<<")
                                {
                                    bool Only_Ones = true;
                                    for (int b = i + 1; b < arrays.Length; b++)
                                    {
                                        if ((arrays[b].Length > 0 && arrays[b][arrays[b].Length - 1] == '>') && Only_Ones)
                                        {
                                            FontNameFinderPart.Add(arrays[b]);
                                            Only_Ones = false;
                                        }
                                        else if (Only_Ones)
                                            FontNameFinderPart.Add(arrays[b]);
                                    }
                                }

                                foreach (var str in FontNameFinderPart)
                                {
                                    // Each entry gives a resource name and an object number; that
                                    // object's second line, split on '/', is searched for BaseFont
                                    // and ToUnicode.
                                    var font = new StiPdfImportFont();
                                    font.Name = str.Split(' ')[0];
                                    var fontId = int.Parse(str.Split(' ')[1]);
                                    var importObject = StiPdfImportUtils.GetObjById(myPdfObjects, fontId);
                                    var ParcingLine = importObject.StringLines[1].Split('/');
                                    var BaseFont = "";

                                    for (int v = 0; v < ParcingLine.Length; v++)
                                    {
                                        // Only a BaseFont with a '+' prefix is read, taking the
                                        // part after the first '+'; otherwise BaseFont stays
                                        // empty, FontFamily throws, and the Arial fallback is
                                        // used.
                                        if (ParcingLine[v] == "BaseFont" && ParcingLine[v + 1].Split('+').Length > 1)
                                        {
                                            BaseFont = ParcingLine[v + 1].Split('+')[1];
                                        }

                                        var NumberOfTheObjectWithUnicodeMaps = 0;
                                        var NameOfTheObjectWithUnicodeMaps = ParcingLine[v].Split(' ');

                                        // The ToUnicode object's lines starting with '<' that hold
                                        // exactly two codes become mappings. Example: "<0003>
                                        // <0020>" maps "0003" to "0020", while a three-code range
                                        // line is skipped; code FFFF is never stored and any
                                        // exception from Add is swallowed.
                                        if (NameOfTheObjectWithUnicodeMaps[0] == "ToUnicode")
                                        {
                                            NumberOfTheObjectWithUnicodeMaps = int.Parse(NameOfTheObjectWithUnicodeMaps[1]);
                                            var importObject2 = StiPdfImportUtils.GetObjById(myPdfObjects, NumberOfTheObjectWithUnicodeMaps);

                                            font.IsUnicode = true;

                                            foreach (var line in importObject2.StringLines)
                                            {
                                                if (!string.IsNullOrEmpty(line))
                                                {
                                                    var b = line[0];
                                                    if (b == '<')
                                                    {
                                                        var line_self = line.Replace("<", "").Replace(">", "");
                                                        string[] codes = line_self.Split(' ');
                                                        if (codes.Length == 2 && codes[0] != "FFFF")
                                                        {
                                                            try
                                                            {
                                                                font.CharEncodingCollection.Add(codes[0], codes[1]);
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

                                    try
                                    {
                                        // Makes a 9-point regular font from BaseFont; a name the
                                        // system font list does not know falls back to Arial.
                                        font.PdfFont = new System.Drawing.Font(new System.Drawing.FontFamily(BaseFont), 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
                                    }
                                    catch
                                    {
                                        font.PdfFont = new System.Drawing.Font(new System.Drawing.FontFamily("Arial"), 9, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
                                    }
                                    myDoc.Fonts.Add(font);
                                }
                                // FontName joins the tokens of segment i+2 except the last three
                                // and keeps the text after its last '+'. Example: "/Font<</F1 5 0
                                // R/F2 6 0 R>>" gives "F2 6 0 R>>" and so "F2".
                                if (i + 2 < arrays.Length && arrays[i] == "Font<<")
                                {
                                    string[] Temp = arrays[i + 2].Split(' ');
                                    var Fontes = "";
                                    for (int j = 0; j < Temp.Length - 3; j++)
                                    {
                                        Fontes = Fontes + Temp[j];
                                    }
                                    Temp = Fontes.Split('+');
                                    if (Temp.Length > 0)
                                    {
                                        Fontes = Temp[Temp.Length - 1];
                                    }
                                    temp.Properties["FontName"] = Fontes;
                                }
                                else if (arrays[i].Length > 1 && arrays[i][0] == 'D' && arrays[i][1] == 'A')
                                {
                                    if (arrays[i][arrays[i].Length - 1] == ')')
                                    {
                                        temp.Properties["DA"] = arrays[i];
                                    }
                                    else if (i + 1 < arrays.Length)
                                    {
                                        temp.Properties["DA"] = arrays[i + 1].Split(' ')[0];
                                    }
                                }
                                // A V( value can itself contain '/', so segments are joined back
                                // with '/' until one ends in '>'. Example: "/V(a/b)>>" gives "V(a"
                                // and "b)>>", stored as "V(a/b)>>"; the join state is reset for
                                // each line, so a value that does not close within its line is not
                                // stored.
                                if ((arrays[i].Length > 1 && arrays[i][0] == 'V' && arrays[i][1] == '(') || (Value_is_here))
                                {
                                    if (arrays[i][arrays[i].Length - 1] == '>' && !Value_is_here)
                                    {
                                        temp.Properties["Value"] = arrays[i];
                                    }
                                    else if (arrays[i][arrays[i].Length - 1] == '>' && Value_is_here)
                                    {
                                        Value_is_here_bytes.Append("/");
                                        Value_is_here_bytes.Append(arrays[i]);

                                        string Value = "";
                                        string strects = Value_is_here_bytes.ToString();
                                        for (int k = 0; k < strects.Length; k++)
                                        {
                                            char b = strects[k];
                                            Value += b;
                                        }
                                        temp.Properties["Value"] = Value;
                                        Value_is_here = false;
                                        Value_is_here_bytes.Clear();
                                    }
                                    else
                                    {
                                        Value_is_here = true;
                                        if (First_Time)
                                        {
                                            Value_is_here_bytes.Append(arrays[i]);
                                            First_Time = false;
                                        }
                                        else
                                        {
                                            Value_is_here_bytes.Append("/");
                                            Value_is_here_bytes.Append(arrays[i]);
                                        }
                                    }
                                }
                                // The whole segment is stored, such as "T(Field1)"; the field pass
                                // later strips the prefix and the closing bracket.
                                if (arrays[i].Length > 1 && arrays[i][0] == 'T' && arrays[i][1] == '(')
                                {
                                    temp.Properties["Name"] = arrays[i];
                                }
                            }
                        }
                    }
                }
                #endregion
            }

            // Object-stream containers and nulls are left out of every later pass.
            foreach (StiPdfImportObject pdfObj in myPdfObjects)
            {
                if (pdfObj != null && pdfObj.Type != "ObjStm")
                    myPdfObjectsTemp.Add(pdfObj);
            }

            // Builds one page per Page object, in the order of this list, so page indexes follow
            // object order.
            foreach (var structureObject in myPdfObjectsTemp)
            {
                if (structureObject != null)
                    switch (structureObject.Type)
                    {
                        case "Page":
                            {
                                var myPage = new StiPdfImportPage();
                                // Tokens 3 and 4 are read as width and height. Example: "[ 0 0 612
                                // 792 ]" gives 612 by 792; a value written without spaces after
                                // "[" puts different text at those positions.
                                var multiShit = structureObject.Properties["MediaBox"] as string;
                                var myShit = multiShit.Split(' ');
                                var sk1 = myShit[3];
                                var sk2 = myShit[4];
                                myPage.Width = decimal.Parse(sk1.ToString(), CultureInfo.InvariantCulture);
                                myPage.Height = decimal.Parse(sk2.ToString(), CultureInfo.InvariantCulture);


                                // Annots is read as a reference whose object holds the array on
                                // its second line. Example: "[ 12 0 R 13 0 R]" drops "[ ", splits
                                // on 'R' into "12 0 ", " 13 0 " and "]", and stores 12 and 13.
                                if (!string.IsNullOrEmpty(structureObject.Properties["Annots"] as string))
                                {
                                    var f = int.Parse((structureObject.Properties["Annots"] as string).Split(' ')[0]);
                                    var Objectoftype = StiPdfImportUtils.GetObjById(myPdfObjectsTemp, f);
                                    if (!string.IsNullOrEmpty(Objectoftype.StringLines[1]))
                                    {
                                        var StringsObject = Objectoftype.StringLines[1].Remove(0, 2).Split('R');
                                        for (int g = 0; g < StringsObject.Length - 1; g++)
                                        {
                                            myPage.ElementsIndexCollection.Add(int.Parse(StringsObject[g].Remove(StringsObject[g].Length - 2, 2)));
                                        }
                                    }
                                }

                                // Each table entry holds a four-character code followed by a name,
                                // stored as name to code; duplicates are swallowed.
                                if (firstCreatingOfFontObj)
                                {
                                    var b = 0;
                                    while (b < StiPdfImportUtils.StandardFontCharsNames.Length)
                                    {
                                        try
                                        {
                                            myDoc.StandartCharCollection.Add(StiPdfImportUtils.StandardFontCharsNames[b].Substring(4), StiPdfImportUtils.StandardFontCharsNames[b].Substring(0, 4));
                                        }
                                        catch
                                        {
                                        }
                                        b++;
                                    }
                                    firstCreatingOfFontObj = false;
                                }

                                StiPdfImportUtils.FontCollector(myDoc, myPdfObjectsTemp, structureObject);


                                // Only the first referenced content stream is read, skipping a
                                // leading "[" token when Contents is an array.
                                var stream = structureObject.Properties["Contents"] as string;
                                if (stream != null)
                                {
                                    string[] cos = stream.Split(' ');
                                    var packCount = 0;
                                    if (cos[0] == "[")
                                    {
                                        packCount = 1;
                                    }

                                    var st = int.Parse(cos[packCount]);
                                    var importObject = StiPdfImportUtils.GetObjById(myPdfObjectsTemp, st);
                                    var text = new List<string>();
                                    var text_on_string_double = new List<double>();

                                    // z walks the rectangle keys, j the watermark keys and q the
                                    // path keys of the content object.
                                    var z = 0;
                                    var j = 0;
                                    var q = 0;

                                    // Text uses 9 points and no font name until a Tf line sets
                                    // them.
                                    var fontSize = 9f;
                                    var fontTextName = "";

                                    var none_empty_linelist = false;

                                    // Walks the shared rectangle index until neither key exists;
                                    // colorSurface and surfaceTransparency are read at that same
                                    // index, so the Nth rectangle takes the Nth surface colour
                                    // even though those keys have their own counters.
                                    while (!string.IsNullOrEmpty(importObject.Properties[String.Format("colorRectangle{0}", z)] as string) ||
                                           !string.IsNullOrEmpty(importObject.Properties[String.Format("rectangleBorderConstruction{0}", z)] as string))
                                    {
                                        if (!string.IsNullOrEmpty(importObject.Properties[String.Format("colorRectangle{0}", z)] as string))
                                        {
                                            var item = new StiPdfImportColorSurfaceElement();
                                            var ColorSurfaceCollection = (importObject.Properties[String.Format("colorRectangle{0}", z)] as string).Split(' ');
                                            item.Geometry.X = decimal.Parse(ColorSurfaceCollection[0].ToString(), CultureInfo.InvariantCulture);
                                            item.Geometry.Y = decimal.Parse(ColorSurfaceCollection[1].ToString(), CultureInfo.InvariantCulture);
                                            item.Geometry.Width = decimal.Parse(ColorSurfaceCollection[2].ToString(), CultureInfo.InvariantCulture);
                                            item.Geometry.Height = decimal.Parse(ColorSurfaceCollection[3].ToString(), CultureInfo.InvariantCulture);

                                            if (!string.IsNullOrEmpty(importObject.Properties[String.Format("colorSurface{0}", z)] as string))
                                            {
                                                // Removes the trailing " rg" and splits the rest.
                                                // Example: "0.5 0.5 1 rg" gives 0.5, 0.5 and 1.
                                                var tempARGB = (importObject.Properties[String.Format("colorSurface{0}", z)] as string).Remove((importObject.Properties[String.Format("colorSurface{0}", z)] as string).Length - 3, 3).Split(' ');

                                                // Removes four characters from the end and two from
                                                // the start and reads the rest as decimal, or as hex
                                                // if that fails. Example: "AB80x gs" gives 80; the
                                                // value goes first, so ARGBBackground holds alpha
                                                // then the colour components.
                                                if (!string.IsNullOrEmpty(importObject.Properties[String.Format("surfaceTransparency{0}", z)] as string))
                                                {
                                                    var tempTransparency = 0.0;
                                                    try
                                                    {
                                                        tempTransparency = int.Parse((importObject.Properties[String.Format("surfaceTransparency{0}", z)] as string).Remove((importObject.Properties[String.Format("surfaceTransparency{0}", z)] as string).Length - 4, 4).Remove(0, 2), CultureInfo.InvariantCulture);
                                                    }
                                                    catch
                                                    {
                                                        tempTransparency = int.Parse((importObject.Properties[String.Format("surfaceTransparency{0}", z)] as string).Remove((importObject.Properties[String.Format("surfaceTransparency{0}", z)] as string).Length - 4, 4).Remove(0, 2), NumberStyles.HexNumber);
                                                    }
                                                    item.ARGBBackground.Add(tempTransparency);
                                                }

                                                for (int i = 0; i < tempARGB.Length; i++)
                                                {
                                                    item.ARGBBackground.Add(double.Parse(tempARGB[i], CultureInfo.InvariantCulture));
                                                }

                                            }
                                            myPage.ColorSurfaceCollection.Add(item);
                                            z++;
                                        }
                                        else if (!string.IsNullOrEmpty(importObject.Properties[String.Format("rectangleBorderConstruction{0}", z)] as string))
                                        {
                                            // Stroked rectangles put their colour in
                                            // ARGBBorderColor, but their transparency still goes
                                            // into ARGBBackground.
                                            var item = new StiPdfImportColorSurfaceElement();
                                            var ColorSurfaceCollection = (importObject.Properties[String.Format("rectangleBorderConstruction{0}", z)] as string).Split(' ');
                                            item.Geometry.X = decimal.Parse(ColorSurfaceCollection[0].ToString(), CultureInfo.InvariantCulture);
                                            item.Geometry.Y = decimal.Parse(ColorSurfaceCollection[1].ToString(), CultureInfo.InvariantCulture);
                                            item.Geometry.Width = decimal.Parse(ColorSurfaceCollection[2].ToString(), CultureInfo.InvariantCulture);
                                            item.Geometry.Height = decimal.Parse(ColorSurfaceCollection[3].ToString(), CultureInfo.InvariantCulture);
                                            item.NeedBorder = true;
                                            if (!string.IsNullOrEmpty(importObject.Properties[String.Format("colorSurface{0}", z)] as string))
                                            {
                                                var tempARGB = (importObject.Properties[String.Format("colorSurface{0}", z)] as string).Remove((importObject.Properties[String.Format("colorSurface{0}", z)] as string).Length - 3, 3).Split(' ');
                                                if (!string.IsNullOrEmpty(importObject.Properties[String.Format("surfaceTransparency{0}", z)] as string))
                                                {
                                                    var tempTransparency = 0.0;
                                                    try
                                                    {
                                                        tempTransparency = int.Parse((importObject.Properties[String.Format("surfaceTransparency{0}", z)] as string).Remove((importObject.Properties[String.Format("surfaceTransparency{0}", z)] as string).Length - 4, 4).Remove(0, 2), CultureInfo.InvariantCulture);
                                                    }
                                                    catch
                                                    {
                                                        tempTransparency = int.Parse((importObject.Properties[String.Format("surfaceTransparency{0}", z)] as string).Remove((importObject.Properties[String.Format("surfaceTransparency{0}", z)] as string).Length - 4, 4).Remove(0, 2), NumberStyles.HexNumber);
                                                    }
                                                    item.ARGBBackground.Add(tempTransparency);
                                                }

                                                for (int i = 0; i < tempARGB.Length; i++)
                                                {
                                                    item.ARGBBorderColor.Add(double.Parse(tempARGB[i], CultureInfo.InvariantCulture));
                                                }
                                            }
                                            myPage.ColorSurfaceCollection.Add(item);
                                            z++;
                                        }
                                    }
                                    // Width, height, X and Y come from tokens 0, 3, 4 and 5 of the
                                    // line before the Do; the image name loses its slash and is
                                    // looked up among the page object's properties to get the
                                    // image's object number.
                                    while (!string.IsNullOrEmpty(importObject.Properties[String.Format("watermarkSize{0}", j)] as string))
                                    {
                                        // WatermarkElement
                                        var iWatermarkElement = new StiPdfImportWatermarkElement();
                                        var WatermarkCollection = (importObject.Properties[String.Format("watermarkSize{0}", j)] as string).Split(' ');
                                        iWatermarkElement.Geometry.X = decimal.Parse(WatermarkCollection[4].ToString(), CultureInfo.InvariantCulture);
                                        iWatermarkElement.Geometry.Y = decimal.Parse(WatermarkCollection[5].ToString(), CultureInfo.InvariantCulture);
                                        iWatermarkElement.Geometry.Width = decimal.Parse(WatermarkCollection[0].ToString(), CultureInfo.InvariantCulture);
                                        iWatermarkElement.Geometry.Height = decimal.Parse(WatermarkCollection[3].ToString(), CultureInfo.InvariantCulture);
                                        iWatermarkElement.WatermarkName = (importObject.Properties[String.Format("watermarkName{0}", j)] as string).Split(' ')[0].Remove(0, 1);
                                        iWatermarkElement.WatermarkID = int.Parse(structureObject.Properties[iWatermarkElement.WatermarkName ?? ""].ToString().Split(' ')[0]);
                                        var WatermarkImageElement = StiPdfImportWatermarkParser.WatermarkParser(myDoc, myPdfObjectsTemp, iWatermarkElement);
                                        // The size is compared with the page size cut down to
                                        // whole numbers, so a 612.5-wide page matches a 612-wide
                                        // image; a full-page image goes to the background bytes,
                                        // and any other becomes a placed element.
                                        if (iWatermarkElement.Geometry.Width == (int)myPage.Width && iWatermarkElement.Geometry.Height == (int)myPage.Height)
                                        {
                                            foreach (var singleByte in WatermarkImageElement.ImageBytes)
                                            {
                                                myPage.BackgroundImage.Add(singleByte);
                                            }
                                        }
                                        else
                                        {
                                            WatermarkImageElement.Geometry.X = iWatermarkElement.Geometry.X;
                                            WatermarkImageElement.Geometry.Y = iWatermarkElement.Geometry.Y;
                                            WatermarkImageElement.Geometry.Width = iWatermarkElement.Geometry.Width;
                                            WatermarkImageElement.Geometry.Height = iWatermarkElement.Geometry.Height;
                                            myPage.Elements.Add(WatermarkImageElement);
                                        }
                                        j++;
                                    }
                                    string lastLineWidth = "1"; // the PDF default line width
                                    // Paths are taken while both the Nth moveto and the Nth lineto
                                    // exist; a missing width at index q reuses the last one read.
                                    while (!string.IsNullOrEmpty(importObject.Properties[String.Format("pathConstructionM{0}", q)] as string) && !string.IsNullOrEmpty(importObject.Properties[String.Format("pathConstructionL{0}", q)] as string))
                                    {
                                        var first_path_construction = (importObject.Properties[String.Format("pathConstructionM{0}", q)] as string).Split(' ');
                                        var second_path_construction = (importObject.Properties[String.Format("pathConstructionL{0}", q)] as string).Split(' ');
                                        var lineWidth = importObject.Properties[String.Format("textGraficsState{0}", q)] as string ?? lastLineWidth;
                                        lastLineWidth = lineWidth;
                                        var textGraficsState = lineWidth.Split(' ');

                                        // Equal y values make a horizontal line whose height is
                                        // the line width. Example: "10 200 m", "110 200 l" and "2
                                        // w" give X 10, Y 200, width 100, height 2.
                                        if (decimal.Parse(first_path_construction[1].ToString(), CultureInfo.InvariantCulture) == decimal.Parse(second_path_construction[1].ToString(), CultureInfo.InvariantCulture))
                                        {
                                            var item = new StiPdfImportPathElement();

                                            if (!string.IsNullOrEmpty(importObject.Properties[String.Format("mainColor{0}", q)] as string))
                                            {
                                                // Removes " RG" for the components; alpha comes from
                                                // the matching path transparency (last four and
                                                // first two characters removed) or is 255 when there
                                                // is none.
                                                var tempARGB = (importObject.Properties[String.Format("mainColor{0}", q)] as string).Remove((importObject.Properties[String.Format("mainColor{0}", q)] as string).Length - 3, 3).Split(' ');

                                                if (!string.IsNullOrEmpty(importObject.Properties[String.Format("pathTransparency{0}", q)] as string))
                                                {
                                                    item.ARGBBackground.Add(double.Parse((importObject.Properties[String.Format("pathTransparency{0}", q)] as string).Remove((importObject.Properties[String.Format("pathTransparency{0}", q)] as string).Length - 4, 4).Remove(0, 2)));
                                                }
                                                else
                                                {
                                                    item.ARGBBackground.Add(255);
                                                }

                                                for (int i = 0; i < tempARGB.Length; i++)
                                                {
                                                    item.ARGBBackground.Add(double.Parse(tempARGB[i], CultureInfo.InvariantCulture));
                                                }
                                            }

                                            item.Geometry.X = decimal.Parse(first_path_construction[0].ToString(), CultureInfo.InvariantCulture);
                                            item.Geometry.Y = decimal.Parse(first_path_construction[1].ToString(), CultureInfo.InvariantCulture);
                                            item.Geometry.Width = decimal.Parse(second_path_construction[0].ToString(), CultureInfo.InvariantCulture) - decimal.Parse(first_path_construction[0].ToString(), CultureInfo.InvariantCulture);
                                            item.Geometry.Height = decimal.Parse(textGraficsState[0].ToString(), CultureInfo.InvariantCulture);
                                            myPage.Elements.Add(item);
                                        }
                                        else
                                        {
                                            var item = new StiPdfImportNotGorizontalPathElement();

                                            if (!string.IsNullOrEmpty(importObject.Properties[String.Format("mainColor{0}", q)] as string))
                                            {
                                                var tempARGB = (importObject.Properties[String.Format("mainColor{0}", q)] as string).Remove((importObject.Properties[String.Format("mainColor{0}", q)] as string).Length - 3, 3).Split(' ');

                                                if (!string.IsNullOrEmpty(importObject.Properties[String.Format("pathTransparency{0}", q)] as string))
                                                {
                                                    item.ARGBBackground.Add(double.Parse((importObject.Properties[String.Format("pathTransparency{0}", q)] as string).Remove((importObject.Properties[String.Format("pathTransparency{0}", q)] as string).Length - 4, 4).Remove(0, 2)));
                                                }
                                                else
                                                {
                                                    item.ARGBBackground.Add(255);
                                                }

                                                for (int i = 0; i < tempARGB.Length; i++)
                                                {
                                                    item.ARGBBackground.Add(double.Parse(tempARGB[i], CultureInfo.InvariantCulture));
                                                }
                                            }
                                            // Lines that are not horizontal keep their two end
                                            // points, cut down to whole numbers.
                                            var tempFionOne = new Point((int)decimal.Parse(first_path_construction[0].ToString(), CultureInfo.InvariantCulture), (int)decimal.Parse(first_path_construction[1].ToString(), CultureInfo.InvariantCulture));
                                            var tempFionSecond = new Point((int)decimal.Parse(second_path_construction[0].ToString(), CultureInfo.InvariantCulture), (int)decimal.Parse(second_path_construction[1].ToString(), CultureInfo.InvariantCulture));
                                            item.PointCollection.Add(tempFionOne);
                                            item.PointCollection.Add(tempFionSecond);
                                            myPage.Elements.Add(item);
                                        }


                                        q++;
                                    }

                                    // Reads the content lines in order so each text block uses the
                                    // colour and font set most recently before its ET.
                                    for (int i = 0; i < importObject.StringLines.Count; i++)
                                    {
                                        var tempLine = importObject.StringLines[i];

                                        // A fill colour ("rg") or grey (" g") line replaces the
                                        // text colour values; a token that fails to parse stops
                                        // the filling and keeps the values read before it.
                                        if (tempLine.Length > 1 && tempLine[tempLine.Length - 2] == 'r' && tempLine[tempLine.Length - 1] == 'g')
                                        {
                                            var tempParseStream = tempLine.Remove(tempLine.Length - 3, 3).Split(' ');
                                            try
                                            {
                                                text_on_string_double.Clear();
                                                for (int h = 0; h < tempParseStream.Length; h++)
                                                {
                                                    text_on_string_double.Add(double.Parse(tempParseStream[h], CultureInfo.InvariantCulture));
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }

                                        if (tempLine.Length > 1 && tempLine[tempLine.Length - 2] == ' ' && tempLine[tempLine.Length - 1] == 'g')
                                        {
                                            var tempParseStream = tempLine.Remove(tempLine.Length - 3, 3).Split(' ');
                                            try
                                            {
                                                text_on_string_double.Clear();
                                                for (int h = 0; h < tempParseStream.Length; h++)
                                                {
                                                    text_on_string_double.Add(double.Parse(tempParseStream[h], CultureInfo.InvariantCulture));
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }

                                        // "/F1 12 Tf" sets font name "F1" and size 12.
                                        if (tempLine.Length > 1 && tempLine[tempLine.Length - 2] == 'T' && tempLine[tempLine.Length - 1] == 'f')
                                        {
                                            fontTextName = tempLine.Split(' ')[0].Remove(0, 1);
                                            fontSize = float.Parse(tempLine.Split(' ')[1], CultureInfo.InvariantCulture);
                                        }

                                        // ET is tested before a line is gathered and BT after, so
                                        // neither keyword reaches the text parser; at ET the
                                        // gathered lines are parsed and the buffer is emptied.
                                        if (tempLine == "ET")
                                        {
                                            var result = StiPdfTextParser.TextParser(myDoc, text, fontTextName, fontSize, text_on_string_double);
                                            foreach (var iTextElement in result)
                                            {
                                                myPage.TextCollection.Add(iTextElement);
                                            }

                                            none_empty_linelist = false;
                                            text.Clear();
                                        }

                                        if (none_empty_linelist)
                                        {
                                            text.Add(tempLine);
                                        }

                                        if (tempLine == "BT")
                                        {
                                            none_empty_linelist = true;
                                        }
                                    }
                                }

                                // The page is added even when it has no Contents.
                                myDoc.Pages.Add(myPage);
                            }
                            break;
                    }
            }

            // Builds form elements in a second pass, once every page exists, so an element can be
            // put on any page.
            foreach (var structureObject in myPdfObjectsTemp)
            {
                if (structureObject != null)
                {
                    var pageID = 0;

                    // Adds a blank page when there is none, so page index 0 is always valid.
                    if (myDoc.Pages.Count == 0)
                    {
                        var newPage = new StiPdfImportPage();
                        myDoc.Pages.Add(newPage);
                    }

                    switch (structureObject.Type)
                    {
                        case "Page":
                            break;
                        default:
                            {
                                // Every object except a Page gets the index of its parent page.
                                pageID = StiPdfImportUtils.ParentPageIndex(myDoc, structureObject);
                                break;
                            }
                    }

                    // A text field without K is a plain text box; with K, the referenced object's
                    // JS is cut at the first backslash and its first character removed. Example:
                    // "(AFNumber_Keystroke\(2..." gives "AFNumber_Keystroke".
                    if (structureObject.Type == "Annot" && (structureObject.Properties["FT"] as string) == "Tx")
                    {
                        if (structureObject.Properties["K"] == null)
                        {
                            var textBoxElement = Stimulsoft.Form.Export.Import.Pdf.TextBox.StiPdfTextBoxParser.TextBoxParser(myDoc, myPdfObjectsTemp, structureObject);
                            myDoc.Pages[pageID].Elements.Add(textBoxElement);
                            continue;
                        }

                        if (!string.IsNullOrEmpty(structureObject.Properties["K"] as string))
                        {
                            var k = structureObject.Properties["K"] as string;
                            var f = int.Parse(k.Split(' ')[0]);
                            var Objectoftype = StiPdfImportUtils.GetObjById(myPdfObjectsTemp, f);
                            var stringAction = (Objectoftype.Properties["JS"] as string).Split('\\')[0].Remove(0, 1);
                            switch (stringAction)
                            {
                                case "AFNumber_Keystroke":
                                    {
                                        var iNumberBoxElement = Stimulsoft.Form.Export.Import.Pdf.NumberBox.StiPdfNumberBoxParser.NumberBoxParser(myDoc, myPdfObjectsTemp, structureObject);
                                        myDoc.Pages[pageID].Elements.Add(iNumberBoxElement);
                                        continue;
                                    }
                                case "AFDate_KeystrokeEx":
                                case "AFTime_Keystroke":
                                    {
                                        var iNumberBoxElement = Stimulsoft.Form.Export.Import.Pdf.NumberBox.StiPdfDateTimeBoxParser.DateTimeBoxParser(myDoc, myPdfObjectsTemp, structureObject);
                                        myDoc.Pages[pageID].Elements.Add(iNumberBoxElement);
                                        continue;
                                    }
                                // Text fields with any other action are not added to any page.
                                default:
                                    continue;
                            }
                        }
                        else
                        {
                            // When K is not a non-empty string, a number box is built only if C
                            // has a value.
                            if (string.IsNullOrEmpty(structureObject.Properties["C"] as string)) continue;
                            var iNumberBoxElement = Stimulsoft.Form.Export.Import.Pdf.NumberBox.StiPdfNumberBoxParser.NumberBoxParser(myDoc, myPdfObjectsTemp, structureObject);
                            myDoc.Pages[pageID].Elements.Add(iNumberBoxElement);
                            continue;
                        }
                    }

                    // Ff is read as an integer, 0 when absent. Bit 131072 clear with bit 2097152
                    // set gives a list box; bit 131072 set gives a drop-down; neither gives a list
                    // box. Example: Ff 393216 sets 131072 and 262144 and gives a drop-down.
                    if (structureObject.Type == "Annot" && (structureObject.Properties["FT"] as string) == "Ch")
                    {
                        int iN = 0;
                        if (!string.IsNullOrEmpty(structureObject.Properties["Ff"] as string))
                            iN = int.Parse(structureObject.Properties["Ff"] as string);
                        if ((iN & 131072) == 0 && (iN & 2097152) != 0)
                        {
                            var iiContentListBoxElement = Stimulsoft.Form.Export.Import.Pdf.ListBox.StiPdfListBoxParser.ListBoxParser(myDoc, structureObject);
                            myDoc.Pages[pageID].Elements.Add(iiContentListBoxElement);
                            continue;
                        }
                        else
                        if ((iN & 131072) != 0 && (iN & 262144) != 0)
                        {
                            var iiContentListBoxElement = Stimulsoft.Form.Export.Import.Pdf.DropDownBox.StiPdfDropDownBoxParser.DropDownBoxParser(myDoc, myPdfObjectsTemp, structureObject);
                            myDoc.Pages[pageID].Elements.Add(iiContentListBoxElement);
                            continue;
                        }
                        else
                        if ((iN & 131072) != 0)
                        {
                            var iiContentListBoxElement = Stimulsoft.Form.Export.Import.Pdf.DropDownBox.StiPdfDropDownBoxParser.DropDownBoxParser(myDoc, myPdfObjectsTemp, structureObject);
                            myDoc.Pages[pageID].Elements.Add(iiContentListBoxElement);
                            continue;
                        }
                        else
                        if ((iN & 131072) != 0)
                        {
                            continue;
                        }
                        else
                        {
                            var iiContentListBoxElement = Stimulsoft.Form.Export.Import.Pdf.ListBox.StiPdfListBoxParser.ListBoxParser(myDoc, structureObject);
                            myDoc.Pages[pageID].Elements.Add(iiContentListBoxElement);
                            continue;
                        }
                    }

                    if ((structureObject.Properties["FT"] as string) == "Btn" && string.IsNullOrEmpty(structureObject.Properties["I"] as string))
                    {
                        var tempObject = structureObject.Properties["Kids"];
                        if (tempObject != null)
                        {
                            int iN = 0;
                            if (!string.IsNullOrEmpty(structureObject.Properties["Ff"] as string))
                                iN = int.Parse(structureObject.Properties["Ff"] as string);

                            if (iN >= 49152)
                            {
                                var iSelectionElement = Stimulsoft.Form.Export.Import.Pdf.SingleSelection.StiPdfSingleSelectionParser.SingleSelectionParser(myDoc, myPdfObjectsTemp, structureObject);
                                // The page comes from the first kid. Example: Kids "[ 12 0 R 13 0
                                // R ]" loses "R ]" and "[ ", splits on 'R' into "12 0 ", drops two
                                // characters and reads 12.
                                myDoc.Pages[StiPdfImportUtils.ParentPageIndex(myDoc, StiPdfImportUtils.GetObjById(myPdfObjectsTemp, int.Parse((structureObject.Properties["Kids"] as string).Remove((structureObject.Properties["Kids"] as string).Length - 3, 3).Remove(0, 2).Split('R')[0].Remove((structureObject.Properties["Kids"] as string).Remove((structureObject.Properties["Kids"] as string).Length - 3, 3).Remove(0, 2).Split('R')[0].Length - 2, 2))))].Elements.Add(iSelectionElement);
                            }
                            else
                            {
                                var iSelectionElement = Stimulsoft.Form.Export.Import.Pdf.MultipleSelection.StiPdfMultipleSelectionParser.MultipleSelectionParser(myDoc, myPdfObjectsTemp, structureObject);
                                myDoc.Pages[StiPdfImportUtils.ParentPageIndex(myDoc, StiPdfImportUtils.GetObjById(myPdfObjectsTemp, int.Parse((structureObject.Properties["Kids"] as string).Remove((structureObject.Properties["Kids"] as string).Length - 3, 3).Remove(0, 2).Split('R')[0].Remove((structureObject.Properties["Kids"] as string).Remove((structureObject.Properties["Kids"] as string).Length - 3, 3).Remove(0, 2).Split('R')[0].Length - 2, 2))))].Elements.Add(iSelectionElement);
                            }
                            continue;
                        }
                    }

                    // A button annotation with no Parent and an Off value is a radio button when
                    // Ff is 49152 or more, otherwise a check box.
                    if (structureObject.Type == "Annot" && string.IsNullOrEmpty(structureObject.Properties["Parent"] as string) && !string.IsNullOrEmpty(structureObject.Properties["Off"] as string))
                    {
                        if ((structureObject.Properties["FT"] as string) == "Btn" && string.IsNullOrEmpty(structureObject.Properties["I"] as string))
                        {
                            int iN = 0;
                            if (!string.IsNullOrEmpty(structureObject.Properties["Ff"] as string))
                                iN = int.Parse(structureObject.Properties["Ff"] as string);

                            if (iN >= 49152)
                            {
                                var iCheckBoxElement = Stimulsoft.Form.Export.Import.Pdf.CheckBox.StiPdfRadioButtonParser.RadioButtonParser(myDoc, structureObject);
                                myDoc.Pages[pageID].Elements.Add(iCheckBoxElement);
                            }
                            else
                            {
                                var iCheckBoxElement = Stimulsoft.Form.Export.Import.Pdf.CheckBox.StiPdfCheckBoxParser.CheckBoxParser(myDoc, structureObject);
                                myDoc.Pages[pageID].Elements.Add(iCheckBoxElement);
                            }
                            continue;
                        }
                    }

                    if (structureObject.Type == "Annot" && (structureObject.Properties["FT"] as string) == "Btn")
                    {
                        if (!string.IsNullOrEmpty(structureObject.Properties["I"] as string))
                        {
                            continue;
                        }
                    }

                    // Button annotations with neither Opt nor TP become push buttons; others fall
                    // through to the later checks.
                    if (structureObject.Type == "Annot" && (structureObject.Properties["FT"] as string) == "Btn")
                    {
                        if (structureObject.Properties["Opt"] == null && structureObject.Properties["TP"] == null)
                        {
                            var iButtonElement = Stimulsoft.Form.Export.Import.Pdf.Button.StiPdfButtonParser.ButtonParser(myDoc, myPdfObjectsTemp, structureObject);
                            myDoc.Pages[pageID].Elements.Add(iButtonElement);
                            continue;
                        }
                    }

                    if (structureObject.Type == "Annot" && (structureObject.Properties["FT"] as string) == "Sig")
                    {
                        var iDigitalSignatureElement = Stimulsoft.Form.Export.Import.Pdf.Digital_Signature.StiPdfDigitalSignatureParser.DigitalSignatureParser(myDoc, structureObject);
                        myDoc.Pages[pageID].Elements.Add(iDigitalSignatureElement);
                        continue;
                    }

                    if (structureObject.Type == "Annot" && (structureObject.Properties["Subtype"] as string) == "Line")
                    {
                        var iLineElement = Stimulsoft.Form.Export.Import.Pdf.TextBox.StiPdfLineParser.LineParser(structureObject);
                        myDoc.Pages[pageID].Elements.Add(iLineElement);
                        continue;
                    }

                    // Objects with two or three properties become generic elements with Name and
                    // Value; with DA, the field font is looked up and fonts are collected into the
                    // document.
                    if (structureObject.Properties.Count == 2 || structureObject.Properties.Count == 3)
                    {
                        var iundefindElement = new StiPdfImportUndefindElement();

                        if (!string.IsNullOrEmpty(structureObject.Properties["DA"] as string))
                        {
                            var imporFont = new StiPdfImportFont();
                            var fontNameForUndefinde = StiPdfImportUtils.FontNameFinder(structureObject);
                            StiPdfImportUtils.FontCollector(myDoc, myPdfObjects, structureObject);

                            foreach (var font in myDoc.Fonts)
                            {
                                if (font.Name == fontNameForUndefinde)
                                {
                                    imporFont = font;
                                }
                            }
                        }

                        if (!string.IsNullOrEmpty(structureObject.Properties["Name"] as string))
                        {
                            // When the fifth character is NUL, four leading characters are dropped
                            // instead of two; the last one is always dropped and NULs removed.
                            // Example: "T(Field1)" gives "Field1".
                            if ((structureObject.Properties["Name"] as string).Length > 4 && (structureObject.Properties["Name"] as string)[4] == 0)
                            {
                                iundefindElement.Name = (structureObject.Properties["Name"] as string).Remove((structureObject.Properties["Name"] as string).Length - 1, 1).Remove(0, 4).Replace("\0", "");

                            }
                            else
                            {
                                iundefindElement.Name = (structureObject.Properties["Name"] as string).Remove((structureObject.Properties["Name"] as string).Length - 1, 1).Remove(0, 2).Replace("\0", "");
                            }
                        }

                        if (!string.IsNullOrEmpty(structureObject.Properties["Value"] as string))
                        {
                            if ((structureObject.Properties["Value"] as string).Length > 4 && (structureObject.Properties["Value"] as string)[4] == 0)
                            {
                                // A value ending in '>' loses three trailing characters and two
                                // leading ones. Example: "V(abc)>>" gives "abc".
                                iundefindElement.Value = (structureObject.Properties["Value"] as string).Remove((structureObject.Properties["Value"] as string).Length - 3, 3).Remove(0, 4).Replace("\0", "");

                            }
                            else
                            if ((structureObject.Properties["Value"] as string).Length > 2 && (structureObject.Properties["Value"] as string)[(structureObject.Properties["Value"] as string).Length - 1] == '>')
                            {
                                iundefindElement.Value = (structureObject.Properties["Value"] as string).Remove((structureObject.Properties["Value"] as string).Length - 3, 3).Remove(0, 2).Replace("\0", "");

                            }
                            else
                            {
                                iundefindElement.Value = (structureObject.Properties["Value"] as string).Remove(0, 2).Replace("\0", "");

                            }
                        }

                        // The element is placed only when both Name and Value are non-empty.
                        if (!string.IsNullOrEmpty(iundefindElement.Name) && !string.IsNullOrEmpty(iundefindElement.Value))
                        {
                            myDoc.Pages[pageID].Elements.Add(iundefindElement);
                        }
                    }
                }
            }

            // The document keeps the pages, fonts, stream bytes and elements gathered by every
            // stage above.
            return myDoc;
        }
    }
}
