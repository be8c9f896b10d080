/*
 * Writes the JavaScript action that serves as the button's default /A action and as the /Next step
 * after a submit. The script text comes from the button's JSCodeString.
 */
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export.Button
{
    /// <summary>
    /// JavaScript action with the script inline; JSCodeString is written as an escaped string.
    /// </summary>
    internal class StiPdfButtonJSCode : StiPdfObject
    {
        internal List<byte> Save(StiPdfButton button)
        {            
            List<byte> pageData = new List<byte>();

            StiPdfUtils.AddStartObject(this.ID, pageData);
            StiPdfUtils.AddTextLine("<<", pageData);
            StiPdfUtils.JSStringToByteDecoder(button.JSCodeString, pageData);
            StiPdfUtils.AddEndLine(pageData);
            StiPdfUtils.AddTextLine("/S /JavaScript", pageData);
            StiPdfUtils.AddTextLine(">>", pageData);
            StiPdfUtils.AddEndObject(pageData);

            // StartByte is set to the byte length of this object.
            this.StartByte = pageData.Count;
            return pageData;
        }
    }
}
