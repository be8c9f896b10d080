using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export.TextBox
{
    /// <summary>
    /// Writes a JavaScript action that the annotation refers to through its `/AA` `/C` entry. When
    /// `IsJS` is false the dictionary is written empty, with no script and no `/S` type.
    /// </summary>
    internal class StiPdfTextBoxJS : StiPdfObject
    {
        internal List<byte> Save(StiPdfTextBox textBox)
        {
            var data = new List<byte>();
            StiPdfUtils.AddStartObject(this.ID, data);

            StiPdfUtils.AddTextLine("<<", data);
            if (textBox.IsJS)
            {
                // The script text from `JSCodeString` is handed to `JSStringToByteDecoder` for
                // writing into this dictionary.
                StiPdfUtils.JSStringToByteDecoder(textBox.JSCodeString, data);
                StiPdfUtils.AddEndLine(data);
                StiPdfUtils.AddTextLine("/S /JavaScript", data);
            }
            StiPdfUtils.AddTextLine(">>", data);

            StiPdfUtils.AddEndObject(data);
            this.StartByte = data.Count;
            return data;
        }
    }
}
