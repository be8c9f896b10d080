/*
 * Static text with a position, geometry, foreground colour and font, which starts as Segoe UI 9
 * point regular. It does not inherit the shared element base, so it has no name or state flags.
 */
using Stimulsoft.Form.Pdf.Import.Utils;
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Form.Pdf.Import.Elements
{
    internal class StiPdfImportTextElement
    {
        #region inner fields (internal)
        internal string Text { get; set; }
        internal StiPdfImportTextPosition TextPosition = new StiPdfImportTextPosition();
        internal StiPdfImportGeometry Geometry = new StiPdfImportGeometry();
        internal List<double> ARGBForeground = new List<double>();
        internal Font Font = new Font(new FontFamily("Segoe UI"), 9, FontStyle.Regular, GraphicsUnit.Point);
        #endregion inner fields (internal)
    }
}
