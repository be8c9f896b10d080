/*
 * Writes the structure tree root object, a dictionary holding only /Type /StructTreeRoot. Save
 * stores the byte length of that output in StartByte for the cross-reference table.
 */
using Stimulsoft.Form.Pdf.Export.Document;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export.Page
{
    internal class StiPdfStuctTreeRoot : StiPdfDocumentObject
    {
        #region Methods
        internal List<byte> Save()
        {
            var data = new List<byte>();

            StiPdfUtils.AddStartObject(ID, data);
            StiPdfUtils.AddStart(data);

            StiPdfUtils.AddTextLine("/Type /StructTreeRoot", data);

            StiPdfUtils.AddEnd(data);

            StiPdfUtils.AddEndObject(data);

            this.StartByte = data.Count;

            return data;
        }
        #endregion

        #region Methods
        internal StiPdfStuctTreeRoot(StiPdfDocument document) : base(document)
        {
        }
        #endregion
    }
}
