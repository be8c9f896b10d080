using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Export.Page
{
    /// <summary>
    /// Base for anything drawn into a page content stream.
    /// </summary>
    internal abstract class StiPdfDraw
    {
        internal int DrawingOrder { get; set; }

        internal abstract void SaveToPageContent(StiPdfPage page, List<byte> data);
    }
}
