/*
 * SelectedItem holds the chosen text, SelectedItemIndex stays -1 when no index is read, and
 * IsTextEditable marks combo boxes that accept typed text.
 */
using Stimulsoft.Form.Pdf.Import.Elements.Base;

namespace Stimulsoft.Form.Pdf.Import.Elements
{
    internal class StiPdfImportDropDownBoxElement : StiPdfImportOptionsElement
    {
        #region inner fields (internal)
        internal string SelectedItem { get; set; }
        internal int SelectedItemIndex { get; set; } = -1;
        internal bool IsTextEditable { get; set; }
        #endregion inner fields (internal)
    }
}
