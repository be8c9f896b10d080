/*
 * Containers for an imported PDF: the document holds pages and fonts, and the document object
 * carries a document reference as a StiPdfImportObject, so it can sit among the parsed objects.
 */
using Stimulsoft.Form.Export.Import_Pdf.Fonts;
using System.Collections.Generic;

namespace Stimulsoft.Form.Export.Import_Pdf
{
    public class StiPdfImportDocument
    {
        internal List<StiPdfImportPage> Pages = new List<StiPdfImportPage>();
        internal List<StiPdfImportFont> Fonts
        {
            get;
            set;
        } = new List<StiPdfImportFont>();
    }

    /// <summary>
    /// Special class for storing service information
    /// </summary>
    class StiPdfImportDocumentObject : StiPdfImportObject
    {
        internal StiPdfImportDocument Document { get; set; }

        internal StiPdfImportDocumentObject(StiPdfImportDocument document)
        {
            this.Document = document;
        }
    }
}
