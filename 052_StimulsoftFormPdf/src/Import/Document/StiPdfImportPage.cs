using Stimulsoft.Form.Pdf.Import.Elements;
using Stimulsoft.Form.Pdf.Import.Elements.Base;
using System.Collections.Generic;

namespace Stimulsoft.Form.Pdf.Import.Document
{
    /// <summary>
    /// One page of an imported PDF: its size in points, the elements read from it (fields, lines,
    /// images), the coloured surfaces and texts drawn on it, and the picture of a watermark that
    /// covers the whole page.
    /// </summary>
    internal class StiPdfImportPage
    {
        internal decimal Width { get; set; }

        internal decimal Height { get; set; }

        internal decimal Padding { get; set; } = 0;

        internal List<StiPdfImportElement> Elements { get; set; } = new List<StiPdfImportElement>();

        /// <summary>
        /// IDs of the objects placed on this page, matched by ParentPageIndex.
        /// </summary>
        internal List<int> ElementsIndexCollection { get; set; } = new List<int>();

        internal List<StiPdfImportColorSurfaceElement> ColorSurfaceCollection { get; set; } = new List<StiPdfImportColorSurfaceElement>();

        internal List<StiPdfImportTextElement> TextCollection { get; set; } = new List<StiPdfImportTextElement>();

        /// <summary>
        /// The bytes of the picture of a watermark as large as the page; empty when there is none.
        /// </summary>
        internal List<byte> BackgroundImage { get; set; } = new List<byte>();
    }
}
