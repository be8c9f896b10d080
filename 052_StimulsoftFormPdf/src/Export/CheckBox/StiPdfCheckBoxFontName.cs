using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export.CheckBox
{
    /// <summary>
    /// ZapfDingbats font resource. Its /Name ZaDb must match the font named in every check box /DA
    /// string.
    /// </summary>
    internal class StiPdfCheckBoxFontName : StiPdfObject
    {
        #region Methods
        internal List<byte> Save()
        {
            //writing main information about fonts in document
            var bytes = new List<byte>();
            StiPdfUtils.AddStartObject(ID, bytes);
            StiPdfUtils.AddTextLine("<<", bytes);
            StiPdfUtils.AddTextLine("/Type /Font", bytes);
            StiPdfUtils.AddTextLine("/BaseFont /ZapfDingbats", bytes);
            StiPdfUtils.AddTextLine("/Name /ZaDb", bytes);
            StiPdfUtils.AddTextLine("/Subtype /Type1", bytes);
            StiPdfUtils.AddTextLine(">>", bytes);
            StiPdfUtils.AddEndObject(bytes);
            //writing main information about fonts in document

            //geting number of start byte in this.ID
            this.StartByte = bytes.Count;
            return bytes;
        }
        #endregion
    }
}
