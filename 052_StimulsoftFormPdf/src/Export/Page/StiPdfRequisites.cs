/*
 * Writes the document information dictionary, taking the creation and modification dates, creator,
 * producer, subject and title from the StiPdfDocument, and records the output length in StartByte.
 * StiPdfXref points the trailer's /Info entry at this object's ID.
 */
using Stimulsoft.Form.Pdf.Export.Document;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export.Page
{
    internal class StiPdfRequisites : StiPdfDocumentObject
    {
        #region Methods
        internal List<byte> Save()
        {
            var data = new List<byte>();

            StiPdfUtils.AddStartObject(ID, data);
            StiPdfUtils.AddStart(data);

            // Each value is placed between parentheses as a PDF literal string, exactly as the
            // document holds it.
            StiPdfUtils.AddTextLine("/CreationDate (" + this.Document.CreateDate + ")", data);
            StiPdfUtils.AddTextLine("/Creator (" + this.Document.Creator + ")", data);
            StiPdfUtils.AddTextLine("/ModDate (" + this.Document.ModDate + ")", data);
            StiPdfUtils.AddTextLine("/Producer (" + this.Document.Producer + ")", data);
            StiPdfUtils.AddTextLine("/Subject (" + this.Document.Subject + ")", data);
            StiPdfUtils.AddTextLine("/Title (" + this.Document.Title + ")", data);

            StiPdfUtils.AddEnd(data);

            StiPdfUtils.AddEndObject(data);

            this.StartByte = data.Count;

            return data;
        }
        #endregion

        #region Methods
        internal StiPdfRequisites(StiPdfDocument document) : base(document)
        {
        }
        #endregion
    }
}
