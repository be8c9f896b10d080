/*
 * A signature field with only the shared base properties and no value of its own.
 */
using Stimulsoft.Form.Pdf.Import.Elements.Base;

namespace Stimulsoft.Form.Pdf.Import.Elements
{
    internal class StiPdfImportDigitalSignatureElement : StiPdfImportElement
    {
    }
}
