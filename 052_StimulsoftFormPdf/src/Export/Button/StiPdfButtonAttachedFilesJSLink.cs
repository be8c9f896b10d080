/*
 * Writes a JavaScript action dictionary whose /JS entry references, by object ID, the separate
 * script stream from StiPdfButtonAttachedFilesJSCode. That stream must also be written for the
 * reference to resolve.
 */
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export.Button
{
    internal class StiPdfButtonAttachedFilesJSLink : StiPdfObject
    {
        internal List<byte> Save(StiPdfButton button)
        {
            List<byte> pageData = new List<byte>();

            StiPdfUtils.AddStartObject(this.ID, pageData);
            StiPdfUtils.AddTextLine("<<", pageData);
            StiPdfUtils.AddTextLine($"/JS {button.ButtonAttachedFilesJSCode.ID} 0 R", pageData);
            StiPdfUtils.AddTextLine("/S /JavaScript", pageData);
            StiPdfUtils.AddTextLine(">>", pageData);
            StiPdfUtils.AddEndObject(pageData);

            this.StartByte = pageData.Count;
            return pageData;
        }
    }
}
