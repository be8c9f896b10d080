/*
 * Writes a number box's script text as a PDF stream object, which the JavaScript action references
 * by ID. The script is buffered first so that /Length can state its byte count ahead of the data.
 * A null or empty script yields a zero-length stream.
 */
using System.Collections.Generic;
using Stimulsoft.Form.Pdf.Export.Object;
using static Stimulsoft.Form.Pdf.Export.Utils.StiPdfUtils;

namespace Stimulsoft.Form.Pdf.Export.NumberBox
{
    internal class StiPdfNumberBoxJSCode : StiPdfObject
    {
        internal List<byte> Save(StiPdfNumberBox numberBox)
        {
            var spanStream = new List<byte>();
            var span = new List<byte>();

            if (!string.IsNullOrEmpty(numberBox.JSCodeString))
                AddTextLine(numberBox.JSCodeString, spanStream);

            AddStartObject(ID, span);
            AddTextLine("<<", span);
            AddTextLine($"/Length {spanStream.Count}", span);
            AddTextLine(">>", span);
            AddTextLine("stream", span);

            span.AddRange(spanStream);

            // This newline puts endstream on its own line and is not counted in /Length.
            AddTextLine("", span);
            AddTextLine("endstream", span);

            AddEndObject(span);

            StartByte = span.Count;
            return span;
        }
    }
}
