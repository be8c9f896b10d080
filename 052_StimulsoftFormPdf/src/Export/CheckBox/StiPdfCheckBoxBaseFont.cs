/*
 * Writes a Type1 font dictionary for the standard Helvetica font under the resource name /Helv,
 * with an /Encoding entry that points to the document's Encoding object by ID, and returns the
 * bytes of the whole object.
 */
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using Stimulsoft.Form.Pdf.Export.Document;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export.CheckBox
{
    internal class StiPdfCheckBoxBaseFont : StiPdfDocumentObject
    {
        #region Methods
        internal List<byte> Save()
        {
            //writing main information about fonts in document
            var bytes = new List<byte>();
            StiPdfUtils.AddStartObject(ID, bytes);
            StiPdfUtils.AddTextLine("<<", bytes);
            StiPdfUtils.AddTextLine("/Type /Font", bytes);
            StiPdfUtils.AddTextLine("/BaseFont /Helvetica", bytes);
            // Relies on the Document given to the constructor, whose Encoding object supplies the
            // referenced ID.
            StiPdfUtils.AddTextLine($"/Encoding {this.Document.Encoding.ID} 0 R", bytes);
            StiPdfUtils.AddTextLine("/Name /Helv", bytes);
            StiPdfUtils.AddTextLine("/Subtype /Type1", bytes);
            StiPdfUtils.AddTextLine(">>", bytes);
            StiPdfUtils.AddEndObject(bytes);
            //writing main information about fonts in document

            //geting number of start byte in this.ID
            this.StartByte = bytes.Count;
            return bytes;
        }
        #endregion

        #region ctor
        internal StiPdfCheckBoxBaseFont(StiPdfDocument document) : base(document)
        {
        }
        #endregion
    }
}
