/*
 * A single radio button; IsChecked is the value the helper stores for it.
 */
using Stimulsoft.Form.Pdf.Import.Elements.Base;

namespace Stimulsoft.Form.Pdf.Import.Elements
{
    internal class StiPdfImportRadioButtonElement : StiPdfImportElement
    {
        #region inner fields (internal)
        internal bool IsChecked { get; set; }
        #endregion inner fields (internal)
    }
}
