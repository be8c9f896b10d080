/*
 * Adds a string item list, starting empty, to the base element for the drop-down and list box
 * elements.
 */
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Import.Elements.Base
{
    internal class StiPdfImportOptionsElement : StiPdfImportElement
    {
        #region inner fields (internal)
        internal List<string> Options { get; set; } = new List<string>();
        #endregion inner fields (internal)
    }
}
