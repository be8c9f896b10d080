using System.Drawing;

namespace Stimulsoft.Form.Pdf.Export.Utils
{
    /// <summary>
    /// Measures a text in a font, as the PDF writer lays it out.
    /// </summary>
    internal static class StiStringMeasureExt
    {
        internal static SizeF MeasureSize(this string text, Font font)
        {
            return StiPdfUtils.MeasureSize(text, font);
        }
    }
}
