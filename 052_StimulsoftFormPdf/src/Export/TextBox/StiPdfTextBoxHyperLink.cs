/*
 * Writes a URI action dictionary whose address is the text box's `HyperLinkString` placed between
 * parentheses. The annotation refers to it through its `/AA` `/D` entry.
 */
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export.TextBox
{
    internal class StiPdfTextBoxHyperLink : StiPdfObject
    {
        internal List<byte> Save(StiPdfTextBox textBox)
        {
            var data = new List<byte>();
            StiPdfUtils.AddStartObject(this.ID, data);

            StiPdfUtils.AddTextLine("<<", data);
            StiPdfUtils.AddTextLine("/S /URI", data);
            StiPdfUtils.AddTextLine("/URI (" + textBox.HyperLinkString + ")", data);
            StiPdfUtils.AddTextLine(">>", data);

            StiPdfUtils.AddEndObject(data);
            this.StartByte = data.Count;
            return data;
        }
    }
}
