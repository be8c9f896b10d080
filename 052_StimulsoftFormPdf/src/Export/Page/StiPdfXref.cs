/*
 * Writes the cross-reference table, trailer and end-of-file marker. Object offsets are rebuilt by
 * adding up the byte lengths each object's Save stored in StartByte, in Document.PdfObjects order,
 * starting from a fixed 17. Those objects must therefore be saved and listed in file order before
 * this runs, and the final running total becomes the startxref value.
 */
using Stimulsoft.Form.Pdf.Export.Document;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System;
using System.Collections.Generic;
using System.Text;

namespace Stimulsoft.Form.Pdf.Export.Page
{
    internal class StiPdfXref : StiPdfDocumentObject
    {
        #region Methods
        internal List<byte> Save()
        {
            string globalId = this.Document.GlobalID.ToString();
             var data = new List<byte>();

            int totalByte = 17;
            var randomString = Guid.NewGuid().ToString().Replace("-", "").ToUpper();

            StiPdfUtils.AddTextLine("xref", data);
            // A single subsection starting at object 0 with GlobalID entries; the same value is
            // written as the trailer's /Size.
            StiPdfUtils.AddTextLine("0 " + globalId, data);
            StiPdfUtils.AddTextLine("0000000000 65535 f", data);
            StiPdfUtils.AddTextLine("0000000017 00000 n", data);

            // Each object except the last adds its length and writes the resulting offset of the
            // next object, zero-padded to ten digits. The last object only adds its length, so the
            // total ends at this table; e.g. lengths 100, 50 and 30 give entries 17, 117 and 167
            // and a startxref of 197.
            for (int index = 0; index < this.Document.PdfObjects.Count; index++)
            {
                if (index < this.Document.PdfObjects.Count - 1)
                {
                    // A StartByte with exactly ten decimal digits replaces the running total
                    // instead of being added to it, and is written unpadded.
                    if (this.Document.PdfObjects[index].StartByte.ToString().Length == 10)
                    {
                        totalByte = this.Document.PdfObjects[index].StartByte;
                        StiPdfUtils.AddTextLine($"{totalByte} 00000 n", data);
                        continue;
                    }

                    totalByte += this.Document.PdfObjects[index].StartByte;
                    StiPdfUtils.AddTextLine(totalByte.ToString().PadLeft(10 , '0') + " 00000 n", data);
                    continue;
                }
                totalByte += this.Document.PdfObjects[index].StartByte;
            }

            StiPdfUtils.AddTextLine("trailer", data);
            StiPdfUtils.AddTextLine("<<", data);
            // The same random 32-character uppercase hex string is used for both parts of the file
            // identifier.
            StiPdfUtils.AddTextLine($"/ID [ <{randomString}> <{randomString}> ]", data);
            StiPdfUtils.AddTextLine($"/Info {this.Document.Requisites.ID} 0 R", data);
            StiPdfUtils.AddTextLine($"/Root {this.Document.Catalog.ID} 0 R", data);
            StiPdfUtils.AddTextLine("/Size " + globalId, data);
            StiPdfUtils.AddTextLine(">>", data);
            StiPdfUtils.AddTextLine("startxref", data);
            StiPdfUtils.AddTextLine($"{totalByte}", data);

            // %%EOF is appended without a trailing line ending.
            data.AddRange(Encoding.UTF8.GetBytes("%%EOF"));
            return data;
        }
        #endregion

        #region Methods
        internal StiPdfXref(StiPdfDocument document) : base(document)
        {
        }
        #endregion
    }
}
