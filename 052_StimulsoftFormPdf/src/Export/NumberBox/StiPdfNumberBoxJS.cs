/*
 * Writes a JavaScript action dictionary that the annotation's /AA /C entry references. The script
 * itself lives in a separate stream object pointed to by /JS. When IsJS is false, the dictionary
 * is written empty.
 */
using System.Collections.Generic;
using Stimulsoft.Form.Pdf.Export.Object;
using static Stimulsoft.Form.Pdf.Export.Utils.StiPdfUtils;

namespace Stimulsoft.Form.Pdf.Export.NumberBox
{
    internal class StiPdfNumberBoxJS : StiPdfObject
    {
        internal List<byte> Save(StiPdfNumberBox numberBox)
        {
            var span = new List<byte>();

            AddStartObject(ID, span);
            AddTextLine("<<", span);
            if (numberBox.IsJS)
            {
                AddTextLine($"/JS {numberBox.NumberBoxJSCode.ID} 0 R", span);
                AddTextLine($"/S /JavaScript", span); //JavaScript	
            }
            AddTextLine(">>", span);

            AddEndObject(span);

            StartByte = span.Count;
            return span;
        }
    }
}
