/*
 * Writes a URI action dictionary for the image's link. The link text is put inside a PDF literal
 * string, so backslashes, parentheses, carriage returns and line feeds are escaped first.
 */
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export.Image
{
    internal class StiPdfImageHyperLink : StiPdfObject
    {
        internal List<byte> Save(StiPdfImage image)
        {
            var startData = new List<byte>();
            StiPdfUtils.AddStartObject(ID, startData);
            StiPdfUtils.AddTextLine("<<", startData);
            StiPdfUtils.AddTextLine("/S /URI", startData);
            StiPdfUtils.AddTextLine("/URI (" + EscapeLiteralString(image.HyperLinkString) + ")", startData);
            StiPdfUtils.AddTextLine(">>", startData);
            StiPdfUtils.AddEndObject(startData);
            StartByte = startData.Count;
            return startData;
        }

        private static string EscapeLiteralString(string value)
        {
            // Null or empty input is returned as it is; concatenation then produces an empty "()"
            // URI.
            if (string.IsNullOrEmpty(value))
                return value;

            var sb = new System.Text.StringBuilder(value.Length);
            foreach (var c in value)
            {
                // Characters are handled one at a time, so each is escaped exactly once; "a(b)"
                // becomes a\(b\).
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    case '(': sb.Append("\\("); break;
                    case ')': sb.Append("\\)"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\n': sb.Append("\\n"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }
    }
}
