/*
 * Writes a JavaScript action for one function's code. JSStringToByteDecoder writes the given
 * script string into the dictionary, followed by an end-of-line and /S /JavaScript. The byte count
 * of the returned object is stored in StartByte.
 */
using System.Collections.Generic;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;

namespace Stimulsoft.Form.Pdf.Export.JsLib
{
    internal class StiPdfJSFunctionCode : StiPdfObject
    {
        internal List<byte> Save(string functionCodeString)
        {
            var savedObject = new List<byte>();
            StiPdfUtils.AddStartObject(this.ID, savedObject);
            StiPdfUtils.AddTextLine("<<", savedObject);
            StiPdfUtils.JSStringToByteDecoder(functionCodeString, savedObject);
            StiPdfUtils.AddEndLine(savedObject);
            StiPdfUtils.AddTextLine("/S /JavaScript", savedObject);
            StiPdfUtils.AddTextLine(">>", savedObject);
            StiPdfUtils.AddEndObject(savedObject);
            this.StartByte = savedObject.Count;
            return savedObject;
        }
    }
}
