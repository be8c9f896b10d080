/*
 * Writes an ICCBased color space array that points at the document's N3Stream object;
 * StiPdfImageXObjectSecond names this object CS0 in its resources.
 */
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export.Image
{
    internal class StiPdfImageICCBased : StiPdfObject
    {
        internal List<byte> Save(StiPdfPage page)
        {
            var startData = new List<byte>();
            StiPdfUtils.AddStartObject(ID, startData);
            StiPdfUtils.AddTextLine($"[ /ICCBased {page.Document.N3Stream.ID} 0 R ]", startData);
            StiPdfUtils.AddEndObject(startData);
            StartByte = startData.Count;
            return startData;
        }
    }
}
