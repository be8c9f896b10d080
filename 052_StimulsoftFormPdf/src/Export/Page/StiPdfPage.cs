using Stimulsoft.Form.Pdf.Export.Document;
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Form.Pdf.Export.Page
{
    /// <summary>
    /// A page of the PDF being written: its size and background in points, the drawings placed on
    /// it, and the objects that write it (its dictionary, its content stream, its list of
    /// annotations and its auto-run script).
    /// </summary>
    internal class StiPdfPage
    {
        #region Properties
        internal StiPdfDocument Document { get; set; }

        internal decimal Width { get; set; }

        internal decimal Height { get; set; }

        /// <summary>
        /// The page less its left and right (top and bottom) margins, where the elements stand.
        /// </summary>
        internal decimal WidthForText { get; set; }

        internal decimal HeightForText { get; set; }

        internal Color BackgroundColor { get; set; } = Color.Transparent;

        /// <summary>
        /// The drawings in the order they were arranged; the document sorts them by DrawingOrder
        /// before it writes the page.
        /// </summary>
        internal List<StiPdfDraw> ObjectDrawings { get; set; } = new List<StiPdfDraw>();

        internal StiPdfMedia Media { get; set; }

        internal StiPdfContents Contents { get; set; }

        internal StiPdfLink Link { get; set; }

        internal StiPdfJSAutoRun JSAutoRun { get; set; }
        #endregion

        #region Constructors
        internal StiPdfPage(StiPdfDocument document)
        {
            Document = document;
        }
        #endregion
    }
}
