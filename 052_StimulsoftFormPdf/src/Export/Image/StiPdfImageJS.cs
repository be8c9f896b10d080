/*
 * Writes a JavaScript action whose script calls event.target.buttonImportIcon(). The parentheses
 * are backslash-escaped because the script sits inside a PDF literal string.
 */
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export.Image
{
    internal class StiPdfImageJS : StiPdfObject
    {
        internal List<byte> Save()
        {
            var startData = new List<byte>();
            StiPdfUtils.AddStartObject(ID, startData);
            StiPdfUtils.AddTextLine("<<", startData);
            StiPdfUtils.AddTextLine("/JS (event.target.buttonImportIcon\\(\\);)", startData);
            StiPdfUtils.AddTextLine("/S /JavaScript", startData);
            StiPdfUtils.AddTextLine(">>", startData);
            StiPdfUtils.AddEndObject(startData);
            StartByte = startData.Count;
            return startData;
        }
    }
}
