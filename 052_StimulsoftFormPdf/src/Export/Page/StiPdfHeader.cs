using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;
using System.Text;

namespace Stimulsoft.Form.Pdf.Export.Page
{
    internal class StiPdfHeader
    {
        internal List<byte> Save()
        {
            var data = new List<byte>();
            // Version line that opens the file.
            string head = "%PDF-1.7";
            // A comment line of bytes above 127, so tools that check for it treat the file as
            // binary.
            byte[] headComment = { 0x25, 0xE2, 0xE3, 0xCF, 0xD3 };
            data.AddRange(Encoding.UTF8.GetBytes(head));
            data.AddRange(StiPdfUtils.EndLine);
            data.AddRange(headComment);
            data.AddRange(StiPdfUtils.EndLine);
            return data;
        }
    }
}
