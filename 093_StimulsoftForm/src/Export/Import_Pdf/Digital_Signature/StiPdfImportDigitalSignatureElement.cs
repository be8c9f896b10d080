/*
 * Marks signature fields and adds nothing to the shared element data.
 */
using Stimulsoft.Form.Export.Import_Pdf.Elements;

namespace Stimulsoft.Form.Export.Import_Pdf.Digital_Signature
{
    internal class StiPdfImportDigitalSignatureElement : StiPdfImportElement
    {

    }
}
