/*
 * Holds the parse state of one imported PDF: its raw bytes, pages, fonts, decoded streams and a
 * standard character table.
 */
using Stimulsoft.Form.Pdf.Import.Elements;
using Stimulsoft.Form.Pdf.Import.Fonts;
using System.Collections;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Import.Document
{
    public class StiPdfImportDocument
    {
        #region inner fields (internal)
        internal StiPdfImportFont PreviusFont { get; set; }
        internal byte[] PdfBytes { get; set; }
        internal List<StiPdfImportPage> Pages = new List<StiPdfImportPage>();
        internal List<StiPdfImportFont> Fonts = new List<StiPdfImportFont>();
        internal List<byte[]> streamsInBytes = new List<byte[]>();
        internal Hashtable StandardCharCollection = new Hashtable();
        /// <summary>
        /// The date box parser reads this flag to decide whether field values come from raw lines
        /// or from properties.
        /// </summary>
        internal bool isObjStreamHere = false;
        #endregion inner fields (internal)
    }
}
