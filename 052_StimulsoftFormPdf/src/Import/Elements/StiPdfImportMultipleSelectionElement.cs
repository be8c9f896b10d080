/*
 * A group of check boxes. Options holds each check box and ColumnCount defaults to one column. The
 * helper stores the whole Options list as the field value.
 */
using Stimulsoft.Form.Pdf.Import.Elements.Base;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Import.Elements
{
    internal class StiPdfImportMultipleSelectionElement : StiPdfImportElement
    {
        #region inner fields (internal)
        internal List<StiPdfImportCheckBoxElement> Options = new List<StiPdfImportCheckBoxElement>();
        internal int ColumnCount { get; set; } = 1;
        internal int SelectedCheckBoxIndex { get; set; }
        #endregion inner fields (internal)
    }
}
