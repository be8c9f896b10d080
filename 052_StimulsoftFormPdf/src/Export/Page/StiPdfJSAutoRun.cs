using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export.Page
{
    internal class StiPdfJSAutoRun : StiPdfObject
    {
        /// <summary>
        /// An action dictionary that runs JSCodeString as JavaScript.
        /// </summary>
        internal List<byte> Save(string JSCodeString)
        {
            var data = new List<byte>();

            StiPdfUtils.AddStartObject(ID, data);
            StiPdfUtils.AddTextLine("<<", data);

            // The script is encoded into the literal string begun by "/JS (", which
            // StringToByteEncoder writes along with the code.
            StiPdfUtils.StringToByteEncoder("/JS (", JSCodeString, data);
            StiPdfUtils.AddEndLine(data);

            StiPdfUtils.AddTextLine("/S /JavaScript", data);
            StiPdfUtils.AddTextLine(">>", data);

            StiPdfUtils.AddEndObject(data);
            StartByte = data.Count;
            return data;
        }
    }
}
