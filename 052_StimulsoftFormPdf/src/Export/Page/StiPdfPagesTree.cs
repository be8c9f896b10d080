using Stimulsoft.Form.Pdf.Export.Document;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Form.Pdf.Export.Page
{
    /// <summary>
    /// The root of the page tree: every page of the document, in order.
    /// </summary>
    internal class StiPdfPagesTree : StiPdfDocumentObject
    {
        internal List<byte> Save()
        {
            var data = new List<byte>();

            StiPdfUtils.AddStartObject(ID, data);
            StiPdfUtils.AddStart(data);
            StiPdfUtils.AddTextLine("/Type /Pages", data);
            StiPdfUtils.AddTextLine($"/Kids [ {string.Concat(Document.Pages.Select(page => $"{page.Media.ID} 0 R "))}]", data);
            StiPdfUtils.AddTextLine($"/Count {Document.Pages.Count}", data);
            StiPdfUtils.AddEnd(data);
            StiPdfUtils.AddEndObject(data);

            StartByte = data.Count;
            return data;
        }

        internal StiPdfPagesTree(StiPdfDocument document) : base(document)
        {
        }
    }
}
