/*
 * Writes a dictionary whose only entry, /JavaScript, references page.Document.JSNames. Like the
 * other writers here, it returns the bytes and stores their count in StartByte.
 */
using System.Collections.Generic;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;

namespace Stimulsoft.Form.Pdf.Export.JS
{
    internal class StiPdfJSNamesLink : StiPdfObject
    {
        internal List<byte> Save(StiPdfPage page)
        {
            var savedObject = new List<byte>();
            StiPdfUtils.AddStartObject(this.ID, savedObject);
            StiPdfUtils.AddTextLine("<<", savedObject);
            StiPdfUtils.AddTextLine($"/JavaScript {page.Document.JSNames.ID} 0 R", savedObject);
            StiPdfUtils.AddTextLine(">>", savedObject);
            StiPdfUtils.AddEndObject(savedObject);
            this.StartByte = savedObject.Count;
            return savedObject;
        }
    }
}
