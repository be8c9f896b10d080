/*
 * An image element that holds raw image bytes alongside the shared base properties.
 */
using Stimulsoft.Form.Pdf.Import.Elements.Base;

namespace Stimulsoft.Form.Pdf.Import.Elements
{
    internal class StiPdfImportImageElement : StiPdfImportElement
    {
        #region inner fields (internal)
        internal byte[] ImageBytes { get; set; }
        #endregion inner fields (internal)
    }
}
