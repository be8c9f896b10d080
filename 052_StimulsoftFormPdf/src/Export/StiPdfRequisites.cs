/*
 * Writes the PDF document information dictionary, taking its creation and modification dates,
 * creator, producer, subject and title from the owning document. Each value is inserted as-is
 * between parentheses as a PDF literal string.
 */
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export
{
    internal class StiPdfRequisites : StiPdfDocumentObject
    {
        internal List<byte> Save()
        {
            var data = new List<byte>();

            StiPdfUtils.AddStartObject(this.ID, data);
            StiPdfUtils.AddStart(data);

            StiPdfUtils.AddTextLine("/CreationDate (" + this.Document.CreateDate + ")", data);
            StiPdfUtils.AddTextLine("/Creator (" + this.Document.Creator + ")", data);
            StiPdfUtils.AddTextLine("/ModDate (" + this.Document.ModDate + ")", data);
            StiPdfUtils.AddTextLine("/Producer (" + this.Document.Producer + ")", data);
            StiPdfUtils.AddTextLine("/Subject (" + this.Document.Subject + ")", data);
            StiPdfUtils.AddTextLine("/Title (" + this.Document.Title + ")", data);

            StiPdfUtils.AddEnd(data);
            StiPdfUtils.AddEndObject(data);

            // StartByte is set to this object's byte length. The xref writer adds these lengths
            // together to work out offsets.
            this.StartByte = data.Count;
            return data;
        }

        internal StiPdfRequisites(StiPdfDocument document) : base(document)
        {
        }
    }
}
