/*
 * Holds a PDF list box: its options as one newline-joined string, the selected items, and whether
 * several may be chosen.
 */
using Stimulsoft.Form.Export.Import_Pdf.Elements;
using Stimulsoft.Form.Export.Import_Pdf.Fonts;

namespace Stimulsoft.Form.Export.Import_Pdf.ListBox
{
    internal class StiPdfImportListBoxElement : StiPdfImportElement
    {
        internal string[] SelectedItems { get; set; }
        internal string Options { get; set; }
        internal bool IsMultipleSelection { get; set; }
    }
}
