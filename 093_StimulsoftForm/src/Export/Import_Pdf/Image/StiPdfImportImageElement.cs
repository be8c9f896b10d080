/*
 * Extends the shared imported element with the raw bytes of an image.
 */
using Stimulsoft.Form.Export.Import_Pdf.Elements;

namespace Stimulsoft.Form.Export.Import_Pdf.Image
{
    internal class StiPdfImportImageElement: StiPdfImportElement
    {
        internal byte[] ImageBytes { get; set; }
    }
}
