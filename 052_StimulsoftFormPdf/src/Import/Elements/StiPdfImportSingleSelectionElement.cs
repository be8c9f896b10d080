/*
 * A radio button group. GroupName defaults to "x" and ColumnCount to 1. The helper stores
 * IsSelected as the value, not SelectedRadiobuttonIndex.
 */
using Stimulsoft.Form.Pdf.Import.Elements.Base;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Import.Elements
{
    internal class StiPdfImportSingleSelectionElement : StiPdfImportElement
    {
        #region inner fields (internal)
        internal List<StiPdfImportRadioButtonElement> RadioButtonsCollection = new List<StiPdfImportRadioButtonElement>();
        internal string GroupName { get; set; } = "x";
        internal int ColumnCount { get; set; } = 1;
        internal int SelectedRadiobuttonIndex { get; set; }
        internal bool IsSelected { get; set; }
        #endregion inner fields (internal)
    }
}
