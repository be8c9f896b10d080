/*
 * Writes a JavaScript action that the annotation refers to through its `/AA` `/K` entry.
 */
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export.TextBox
{
    internal class StiPdfTextBoxMask : StiPdfObject
    {
        internal List<byte> Save(StiPdfTextBox textBox)
        {
            var data = new List<byte>();
            StiPdfUtils.AddStartObject(this.ID, data);

            StiPdfUtils.AddTextLine("<<", data);
            // The mask is wrapped as the single argument of `AFSpecial_KeystrokeEx`, so
            // `MaskString` "999-99" gives `AFSpecial_KeystrokeEx("999-99");`.
            StiPdfUtils.JSStringToByteDecoder(@"AFSpecial_KeystrokeEx(""" + textBox.MaskString + @""");", data);
            StiPdfUtils.AddEndLine(data);
            StiPdfUtils.AddTextLine("/S /JavaScript", data);
            StiPdfUtils.AddTextLine(">>", data);

            StiPdfUtils.AddEndObject(data);
            this.StartByte = data.Count;
            return data;
        }
    }
}
