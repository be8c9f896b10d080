using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export.Button
{
    /// <summary>
    /// JavaScript action with the script inline; JSCodeString is written between parentheses,
    /// with backslashes and parentheses escaped.
    /// </summary>
    internal class StiPdfButtonJSCode : StiPdfObject
    {
        internal List<byte> Save(StiPdfButton button)
        {            
            List<byte> pageData = new List<byte>();

            StiPdfUtils.AddStartObject(this.ID, pageData);
            StiPdfUtils.AddTextLine("<<", pageData);
            StiPdfUtils.AddTextLine("/JS (" + (button.JSCodeString ?? "").Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ")", pageData);
            StiPdfUtils.AddTextLine("/S /JavaScript", pageData);
            StiPdfUtils.AddTextLine(">>", pageData);
            StiPdfUtils.AddEndObject(pageData);

            this.StartByte = pageData.Count;
            return pageData;
        }
    }
}
