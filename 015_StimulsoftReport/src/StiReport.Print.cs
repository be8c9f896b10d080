using System;
using Stimulsoft.Report.Print;

namespace Stimulsoft.Report
{
    /// <summary>
    /// Printing of the rendered pages through the framework's PrintDocument.
    /// </summary>
    public partial class StiReport
    {
        #region Methods.Print
        /// <summary>
        /// Prints the report; the print dialog is shown when the printer settings of the report ask
        /// for it. A report not yet rendered is rendered first.
        /// </summary>
        public void Print()
        {
            Print(PrinterSettings.ShowDialog);
        }

        /// <summary>
        /// Prints the report, with or without the print dialog. A report not yet rendered is
        /// rendered first.
        /// </summary>
        public void Print(bool showPrintDialog)
        {
            new StiPrintProvider().Print(this, showPrintDialog);
        }

        /// <summary>
        /// Returns the index of the rendered page that holds the printed page of the number (1-based;
        /// a page split into segments counts each segment, see GetPageNumber), with the column and
        /// row of the segment; a number past the last gives the last page.
        /// </summary>
        public int GetPageIndex(int pageNumber, out int widthSegment, out int heightSegment)
        {
            widthSegment = 0;
            heightSegment = 0;

            var number = 1;
            for (var index = 0; index < RenderedPages.Count; index++)
            {
                var page = RenderedPages[index];
                var perWidth = Math.Max(1, page.SegmentPerWidth);
                var count = perWidth * Math.Max(1, page.SegmentPerHeight);
                if (pageNumber < number + count)
                {
                    var segment = Math.Max(0, pageNumber - number);
                    widthSegment = segment % perWidth;
                    heightSegment = segment / perWidth;
                    return index;
                }
                number += count;
            }
            return RenderedPages.Count - 1;
        }
        #endregion
    }
}
