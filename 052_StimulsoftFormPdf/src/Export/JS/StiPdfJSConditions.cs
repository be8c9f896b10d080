/*
 * Writes a JavaScript action whose script clears the value of field Barcode1 when the field exists
 * and the viewer version is above 0 and below 5.
 */
using System.Collections.Generic;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;

namespace Stimulsoft.Form.Pdf.Export.JS
{
    internal class StiPdfJSConditions : StiPdfObject
    {
        internal List<byte> Save()
        {
            var savedObject = new List<byte>();
            StiPdfUtils.AddStartObject(this.ID, savedObject);
            StiPdfUtils.AddTextLine("<<", savedObject);
            // Backslashes escape the parentheses inside this PDF literal string, and \\r\\n stays
            // as PDF escape text for a line break.
            StiPdfUtils.AddTextLine("/JS (if \\(\\(app.viewerVersion < 5\\) && \\(app.viewerVersion > 0\\) && \\(this.getField\\(\"Barcode1\"\\) != null\\)\\)\\r\\n    this.getField\\(\"Barcode1\"\\).value = \"\";\\r\\n)", savedObject);
            StiPdfUtils.AddTextLine("/S /JavaScript", savedObject);
            StiPdfUtils.AddTextLine(">>", savedObject);
            StiPdfUtils.AddEndObject(savedObject);
            this.StartByte = savedObject.Count;
            return savedObject;
        }
    }
}
