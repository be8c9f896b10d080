using Stimulsoft.Form.Pdf.Export.Document;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export.Page
{
    /// <summary>
    /// The optional content group (resource /oc1) that the catalog turns on for printing.
    /// </summary>
    internal class StiPdfOCG : StiPdfDocumentObject
    {
        internal List<byte> Save()
        {
            var data = new List<byte>();

            StiPdfUtils.AddStartObject(ID, data);
            StiPdfUtils.AddStart(data);
            StiPdfUtils.AddTextLine("/Type /OCG", data);
            StiPdfUtils.AddTextLine("/Name (Print)", data);
            StiPdfUtils.AddTextLine("/Usage << /Print << /PrintState /ON >> /View << /ViewState /OFF >> >>", data);
            StiPdfUtils.AddEnd(data);
            StiPdfUtils.AddEndObject(data);

            StartByte = data.Count;
            return data;
        }

        internal StiPdfOCG(StiPdfDocument document) : base(document)
        {
        }
    }
}
