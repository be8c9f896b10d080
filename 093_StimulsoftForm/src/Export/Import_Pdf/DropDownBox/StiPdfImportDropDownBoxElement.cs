/*
 * Adds to the shared element the default choice, the option list as newline-terminated text, and
 * whether the user may type a value of their own.
 */
using Stimulsoft.Form.Export.Import_Pdf.Elements;


namespace Stimulsoft.Form.Export.Import_Pdf.DropDownBox
{
    internal class StiPdfImportDropDownBoxElement : StiPdfImportElement
    {
        internal string SelectedItem { get; set; }

        internal string Options { get; set; }

        internal bool IsTextEditable { get; set; }
    }
}
