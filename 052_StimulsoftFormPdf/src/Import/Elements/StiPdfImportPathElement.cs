/*
 * A path element that adds nothing to the shared base properties.
 */
using Stimulsoft.Form.Pdf.Import.Elements.Base;

namespace Stimulsoft.Form.Pdf.Import.Elements
{
    internal class StiPdfImportPathElement : StiPdfImportElement
    {
    }
}
