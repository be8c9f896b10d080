using Stimulsoft.Form.Pdf.Export.Document;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export.Page
{
    /// <summary>
    /// The array of output intents of the catalog: the sRGB profile of the N3 stream, under the
    /// subtype of the PDF/A part the document follows.
    /// </summary>
    internal class StiPdfOutputIntent : StiPdfDocumentObject
    {
        internal List<byte> Save()
        {
            var data = new List<byte>();

            StiPdfUtils.AddStartObject(ID, data);
            StiPdfUtils.AddTextLine("[ <<", data);
            StiPdfUtils.AddTextLine("/Type /OutputIntent", data);
            StiPdfUtils.AddTextLine("/S /GTS_PDFA1", data);
            StiPdfUtils.AddTextLine("/OutputConditionIdentifier (sRGB IEC61966-2.1)", data);
            StiPdfUtils.AddTextLine("/Info (sRGB IEC61966-2.1)", data);
            StiPdfUtils.AddTextLine($"/DestOutputProfile {Document.N3Stream.ID} 0 R", data);
            StiPdfUtils.AddTextLine(">> ]", data);
            StiPdfUtils.AddEndObject(data);

            StartByte = data.Count;
            return data;
        }

        internal StiPdfOutputIntent(StiPdfDocument document) : base(document)
        {
        }
    }
}
