/*
 * A check box element; isChecked is the value the helper stores under the field's name.
 */
using Stimulsoft.Form.Pdf.Import.Elements.Base;

namespace Stimulsoft.Form.Pdf.Import.Elements
{
    internal class StiPdfImportCheckBoxElement : StiPdfImportElement
    {
        #region inner fields (internal)
        internal bool isChecked { get; set; }
        #endregion inner fields (internal)
    }
}
