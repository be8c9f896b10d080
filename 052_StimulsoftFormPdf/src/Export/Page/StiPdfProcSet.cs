/*
 * Writes the procedure-set object, a dictionary holding /ProcSet [ /PDF ], and records its byte
 * length in StartByte; StiPdfPattern refers to this object as its /Resources.
 */
using Stimulsoft.Form.Pdf.Export.Document;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export.Page
{
    internal class StiPdfProcSet : StiPdfDocumentObject
    {
        #region Methods
        internal List<byte> Save()
        {
            var data = new List<byte>();

            StiPdfUtils.AddStartObject(ID, data);

            StiPdfUtils.AddTextLine("<<", data);
            StiPdfUtils.AddTextLine("/ProcSet [ /PDF ]", data);
            StiPdfUtils.AddTextLine(">>", data);

            StiPdfUtils.AddEndObject(data);

            // StartByte receives the total byte count of this object, which StiPdfXref adds up to
            // place the next object.
            this.StartByte = data.Count;

            return data;
        }
        #endregion

        #region Methods
        internal StiPdfProcSet(StiPdfDocument document) : base(document)
        {
        }
        #endregion
    }
}
