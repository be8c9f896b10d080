/*
 * Writes a reset-form action. With /Flags 1 the /Fields array lists fields to exclude, and because
 * the array is empty, the action resets every field in the form.
 */
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export.Button
{
    internal class StiPdfButtonClearForm : StiPdfObject
    {
        internal List<byte> Save()
        {
            List<byte> pageData = new List<byte>();

            StiPdfUtils.AddStartObject(this.ID, pageData);
            StiPdfUtils.AddTextLine("<<", pageData);
            StiPdfUtils.AddTextLine($"/Fields [ ]", pageData);
            StiPdfUtils.AddTextLine($"/Flags 1", pageData);
            StiPdfUtils.AddTextLine($"/S /ResetForm", pageData);
            StiPdfUtils.AddTextLine(">>", pageData);
            StiPdfUtils.AddEndObject(pageData);

            this.StartByte = pageData.Count;
            return pageData;
        }
    }
}
