/*
 * A text box element: its Text value, password and multi-line flags, and a length limit that
 * applies only when IsMaxLength is set.
 */
using Stimulsoft.Form.Pdf.Import.Elements.Base;

namespace Stimulsoft.Form.Pdf.Import.Elements
{
    internal class StiPdfImportTextBoxElement : StiPdfImportElement
    {
        #region inner fields (internal)
        internal string Text { get; set; }
        internal int MaxLengthCount { get; set; }
        internal bool IsPassword { get; set; }
        internal bool IsMultiLine { get; set; }
        internal bool IsMaxLength { get; set; }
        #endregion inner fields (internal)
    }
}
