/*
 * Writes a JavaScript action (/S /JavaScript) with no inline code. Its /JS entry references
 * page.Document.JSStreamThird by number, so that object's ID must already be assigned. The byte
 * count of the written object goes into StartByte.
 */
using System.Collections.Generic;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Utils;

namespace Stimulsoft.Form.Pdf.Export.JS
{
    internal class StiPdfJSStreamThirdLink : StiPdfObject
    {
        #region Methods
        internal List<byte> Save(StiPdfPage page)
        {
            var savedObject = new List<byte>();
            StiPdfUtils.AddStartObject(this.ID, savedObject);
            StiPdfUtils.AddTextLine("<<", savedObject);
            StiPdfUtils.AddTextLine($"/JS {page.Document.JSStreamThird.ID} 0 R", savedObject);
            StiPdfUtils.AddTextLine("/S /JavaScript", savedObject);
            StiPdfUtils.AddTextLine(">>", savedObject);
            StiPdfUtils.AddEndObject(savedObject);
            this.StartByte = savedObject.Count;
            return savedObject;
        }
        #endregion
    }
}
