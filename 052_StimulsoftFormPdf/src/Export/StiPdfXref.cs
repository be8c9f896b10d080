/*
 * Builds the PDF cross-reference table, trailer and end-of-file marker. It derives each object's
 * byte offset by summing the StartByte lengths recorded by the document's objects, starting from a
 * fixed offset of 17 for the first object.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Stimulsoft.Form.Pdf.Export
{
    internal class StiPdfXref : StiPdfDocumentObject
    {
        internal List<byte> Save()
        {
            // GlobalID serves both as the entry count in the xref subsection and as the trailer's
            // /Size.
            var count = this.Document.GlobalID.ToString();

            var data = new List<byte>();

            int startByte = 17;

            var id = Guid.NewGuid().ToString().Replace("-", "").ToUpper();

            StiPdfUtils.AddTextLine("xref", data);
            StiPdfUtils.AddTextLine("0 " + count, data);
            StiPdfUtils.AddTextLine("0000000000 65535 f", data);
            StiPdfUtils.AddTextLine("0000000017 00000 n", data);

            // Each entry adds the previous object's length to get the next offset. With lengths of
            // 100, 50 and 30, the loop writes 117 and 167. The last length brings the running
            // total to 197 without writing an entry, and that total is emitted after startxref as
            // the table's own offset.
            for (int index = 0; index < this.Document.PdfObjects.Count; index++)
            {
                if (index < this.Document.PdfObjects.Count - 1)
                {
                    // A StartByte that is exactly ten digits long is taken as an absolute offset
                    // and written as-is.
                    if (this.Document.PdfObjects[index].StartByte.ToString().Length == 10)
                    {
                        startByte = this.Document.PdfObjects[index].StartByte;
                        StiPdfUtils.AddTextLine($"{startByte} 00000 n", data);
                    }
                    else
                    {
                        startByte += this.Document.PdfObjects[index].StartByte;
                        StiPdfUtils.AddTextLine(startByte.ToString().PadLeft(10, '0') + " 00000 n", data);
                    }
                }
                else
                {
                    startByte += this.Document.PdfObjects[index].StartByte;
                }
            }

            StiPdfUtils.AddTextLine("trailer", data);
            StiPdfUtils.AddTextLine("<<", data);

            // One random GUID, written in uppercase hex without hyphens, fills both halves of the
            // file identifier.
            StiPdfUtils.AddTextLine($"/ID [ <{id}> <{id}> ]", data);
            StiPdfUtils.AddTextLine($"/Info {this.Document.Requisites.ID} 0 R", data);
            StiPdfUtils.AddTextLine($"/Root {this.Document.Catalog.ID} 0 R", data);
            StiPdfUtils.AddTextLine("/Size " + count, data);

            StiPdfUtils.AddTextLine(">>", data);
            StiPdfUtils.AddTextLine("startxref", data);
            StiPdfUtils.AddTextLine($"{startByte}", data);

            // %%EOF is appended without a trailing line break.
            data.AddRange(Encoding.UTF8.GetBytes("%%EOF"));

            return data;
        }

        internal StiPdfXref(StiPdfDocument document) : base(document)
        {
        }
    }
}
