/*
 * Builds a digital signature element from a form-field object. It runs only the shared font,
 * geometry, tooltip, name, visibility and property finders, and reads no border, colour or value
 * data, unlike the date and drop-down parsers.
 */
using Stimulsoft.Form.Pdf.Import.Document;
using Stimulsoft.Form.Pdf.Import.Elements;
using Stimulsoft.Form.Pdf.Import.Utils;

namespace Stimulsoft.Form.Pdf.Import.DigitalSignature
{
    internal class StiPdfDigitalSignatureParser
    {
        #region inner methods (internal)
        /// <summary>
        /// The document argument is used only by the font finder; no objects list is needed because
        /// nothing is resolved by reference.
        /// </summary>
        internal static StiPdfImportDigitalSignatureElement DigitalSignatureParser(StiPdfImportDocument document, StiPdfImportObject element)
        {
            var DigitalSignature = new StiPdfImportDigitalSignatureElement();

            StiPdfImportUtils.FontFinder(document, element, DigitalSignature);
            StiPdfImportUtils.GeometryFinder(element, DigitalSignature);
            StiPdfImportUtils.TooltipFinder(element, DigitalSignature);
            StiPdfImportUtils.NameFinder(element, DigitalSignature);
            StiPdfImportUtils.VisibilityFinder(element, DigitalSignature);
            StiPdfImportUtils.PropertyFinder(element, DigitalSignature);

            return DigitalSignature;
        }
        #endregion inner methods (internal)
    }
}
