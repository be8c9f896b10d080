/*
 * Writes a minimal structure tree root object holding only its type entry, and records the
 * object's byte length in StartByte for the xref offsets.
 */
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export
{
    internal class StiPdfStuctTreeRoot : StiPdfDocumentObject
    {
        internal List<byte> Save()
        {
            var data = new List<byte>();

            StiPdfUtils.AddStartObject(this.ID, data);
            StiPdfUtils.AddStart(data);
            StiPdfUtils.AddTextLine("/Type /StructTreeRoot", data);
            StiPdfUtils.AddEnd(data);
            StiPdfUtils.AddEndObject(data);

            this.StartByte = data.Count;
            return data;
        }

        internal StiPdfStuctTreeRoot(StiPdfDocument document) : base(document)
        {
        }
    }
}
