/*
 * Holds a button's caption, a URL, and boolean flags for sending or clearing the form and for the
 * submission format: FDF, XFDF, HTML or the whole PDF.
 */
using Stimulsoft.Form.Pdf.Import.Elements.Base;

namespace Stimulsoft.Form.Pdf.Import.Elements
{
    internal class StiPdfImportButtonElement : StiPdfImportElement
    {
        #region inner fields (internal)
        internal string Text { get; set; }
        internal string URL { get; set; }
        internal bool IsSendForm { get; set; }
        internal bool IsClearForm { get; set; }
        internal bool IsSendFDF { get; set; }
        internal bool IsDateStandardFormat { get; set; }
        internal bool IsSendAllPdf { get; set; }
        internal bool IsSendHtml { get; set; }
        internal bool IsSendXFDF { get; set; }
        #endregion inner fields (internal)
    }
}
