/*
 * Holds a PDF text field: its value, its password and multi-line flags, and a maximum length with
 * a flag telling whether one was given.
 */
using Stimulsoft.Form.Export.Import_Pdf.Elements;
using Stimulsoft.Form.Export.Import_Pdf.Fonts;
using Stimulsoft.Form.Export.Import_Pdf.ImportUtils;

namespace Stimulsoft.Form.Export.Import_Pdf.TextBox
{
    internal class StiPdfImportTextBoxElement : StiPdfImportElement
    {
        internal string Text { get; set; }
        internal bool IsPassword { get; set; }
        internal bool IsMultiLine { get; set; }
        internal bool IsMaxLength { get; set; }
        internal int MaxLengthCount { get; set; }
    }
}
