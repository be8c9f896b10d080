/*
 * Links a font name read from a PDF to the System.Drawing font that the parsers reuse.
 */
using System.Drawing;


namespace Stimulsoft.Form.Export.Import_Pdf.Fonts
{
    internal class StiPdfImportFont
    {
        internal string Name { get; set; }
        internal Font PdfFont { get; set; }
    }
}
