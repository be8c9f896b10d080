/*
 * A fallback element whose Value string the helper stores under the element's name.
 */
using Stimulsoft.Form.Pdf.Import.Elements.Base;

namespace Stimulsoft.Form.Pdf.Import.Elements
{
    internal class StiPdfImportUnidentifiedElement : StiPdfImportElement
    {
        #region inner fields (internal)
        internal string Value { get; set; }
        #endregion inner fields (internal)
    }
}
