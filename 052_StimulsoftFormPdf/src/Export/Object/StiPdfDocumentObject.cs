/*
 * Base for PDF objects that keep a reference to their owning StiPdfDocument, which their Save
 * methods read for document data and other objects' IDs.
 */
using Stimulsoft.Form.Pdf.Export.Document;

namespace Stimulsoft.Form.Pdf.Export.Object
{
    internal class StiPdfDocumentObject : StiPdfObject
    {
        #region Properties
        internal StiPdfDocument Document { get; set; }
        #endregion

        #region Methods
        internal StiPdfDocumentObject(StiPdfDocument document)
        {
            this.Document = document;
        }
        #endregion
    }
}
