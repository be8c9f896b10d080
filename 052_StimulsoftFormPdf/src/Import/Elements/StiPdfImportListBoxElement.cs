/*
 * A list box element. SelectedItems holds the selected item indices, starts empty, and is the
 * value the helper stores for this field.
 */
using Stimulsoft.Form.Pdf.Import.Elements.Base;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Import.Elements
{
    internal class StiPdfImportListBoxElement : StiPdfImportOptionsElement
    {
        #region inner fields (internal)
        internal List<int> SelectedItems { get; set; } = new List<int>();
        internal bool IsMultipleSelection { get; set; }
        #endregion inner fields (internal)
    }
}
