using System.Windows.Documents;
using System.Windows.Media;
using System.Windows;

using Stimulsoft.Report;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Units;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Print
{
    /// <summary>
    /// Provides the document paginator support to obtain formatted pages of data and the page composition info from the Stimulsoft.Report.StiReport object.
    /// </summary>
    public class StiWpfDocumentPaginator : DocumentPaginator
    {
        #region Variables
        private int fromPage = -1; 
        private int toPage = -1; 
        #endregion

        #region Properties
        private StiReport report;

        /// <summary>
        /// Gets a value indicating whether the Stimulsoft.Report.Print.StiWpfDocumentPaginator.PageCount property is the total number of pages. 
        /// </summary>
        public override bool IsPageCountValid
        {
            // The count is fixed when the paginator is constructed, so it is always final.
            get { return true; }
        }

        private int pageCount;

        /// <summary>
        /// Gets a count of the number of pages that are currently formatted.
        /// </summary>
        public override int PageCount
        {
            get
            {
                return pageCount;
            }
        }

        /// <summary>
        /// Gets the size of the page this Stimulsoft.Report.Print.StiWpfDocumentPaginator produces.
        /// </summary>
        public override Size PageSize
        {
            get { return Size.Empty;}
            set { }
        }

        /// <summary>
        /// Gets the source document of the paginator.
        /// </summary>
        public override IDocumentPaginatorSource Source
        {
            get { return null; }
        }
        #endregion

        #region Methods.override
        private double printableWidth;
        private double printableHeight;

        /// <summary>
        /// Returns the Stimulsoft.Report.Print.StiWpfDocumentPaginator document page for the specified page number.
        /// </summary>
        /// <param name="pageNumber">The zero-based page number of the document page that is needed.</param>
        public override DocumentPage GetPage(int pageNumber)
        {
            // Once the user stops the print in the progress window, the pages left are missing.
            if (progress != null && progress.IsBreaked)
                return DocumentPage.Missing;

            int segmentIndexX;
            int segmentIndexY;

            // The zero-based sheet number is offset by fromPage, and GetPageIndex maps it to a
            // rendered page index plus the horizontal and vertical segment that this sheet shows.
            report.CurrentPrintPage = report.GetPageIndex(pageNumber + fromPage, out segmentIndexX, out segmentIndexY);
            StiPage page = report.RenderedPages[report.CurrentPrintPage];
            // In cache mode the rendered page has to be loaded before it can be painted.
            if (page.Report.RenderedPages.CacheMode) page.Report.RenderedPages.GetPage(page);

            page.CurrentWidthSegment = segmentIndexX;
            page.CurrentHeightSegment = segmentIndexY;
            page.IsPrinted = true;

            var visual = new DrawingVisual();
            DrawingContext dc = visual.RenderOpen();
            double height = page.Unit.ConvertToHInches(page.DisplayRectangle.Width);
            double width = page.Unit.ConvertToHInches(page.DisplayRectangle.Height);
            double left = page.Unit.ConvertToHInches(page.Margins.Left);
            double top = page.Unit.ConvertToHInches(page.Margins.Top);
            double right = page.Unit.ConvertToHInches(page.Margins.Bottom);
            double bottom = page.Unit.ConvertToHInches(page.Margins.Right);
            
            // Clamped to at least 1 so the divisions below never divide by zero when a page has no
            // segment count set.
            int segmentPerWidth = System.Math.Max(page.SegmentPerWidth, 1);
            int segmentPerHeight = System.Math.Max(page.SegmentPerHeight, 1);

            // Only the content area is split among the segments, while each sheet keeps the full
            // margins. For example, a width of 850 with margins of 50 and 50 over 2 segments gives
            // (850 - 100) / 2 + 100 = 475.
            double pageWidthWidthMargins = (height - left - bottom) / segmentPerWidth + left + bottom;
            double pageHeightWidthMargins = (width - top - right) / segmentPerHeight + top + right;

            // Scales one sheet to fill the printable area. A printable width of 800 against 475
            // gives a factor of about 1.68. X and Y are scaled separately, so the aspect ratio is
            // not kept.
            double printableScaleX = printableWidth / pageWidthWidthMargins;
            double printableScaleY = printableHeight / pageHeightWidthMargins;

            
            dc.PushTransform(new ScaleTransform(printableScaleX, printableScaleY));

            if ((page.SegmentPerWidth > 1) || (page.SegmentPerHeight > 1))
            {
                var pageWidth = page.PageWidth - page.Margins.Left - page.Margins.Right;
                var pageHeight = page.PageHeight - page.Margins.Top - page.Margins.Bottom;

                // Offset of the current segment within the page content, in the same units as the
                // drawing.
                var x = page.Unit.ConvertToHInches(page.CurrentWidthSegment * pageWidth);
                var y = page.Unit.ConvertToHInches(page.CurrentHeightSegment * pageHeight);
                
                // Shifts the page so the current segment lands where the first segment would be.
                // The clip then hides every other segment's content.
                dc.PushTransform(new TranslateTransform(-x, -y));
                dc.PushClip(new RectangleGeometry(new Rect(x + left, y + top, page.Unit.ConvertToHInches(pageWidth), page.Unit.ConvertToHInches(pageHeight))));
            }
            
            // The IsPrinting flag is raised only for the duration of Paint, so components can draw
            // differently for print output.
            report.IsPrinting = true;
            var e = new StiPaintEventArgs(dc, RectangleD.Empty);
            page.Paint(e);
            report.IsPrinting = false;

            if ((page.SegmentPerWidth > 1) || (page.SegmentPerHeight > 1))
            {                
                // Pops the clip and the translation pushed above. They must be removed before the
                // scale is popped, because DrawingContext pops in reverse order of the pushes.
                dc.Pop();
                dc.Pop();
            }
            
            dc.Pop();
            dc.Close();

            // Advances once per printed sheet, so a page split into several segments counts once
            // for each sheet.
            report.PageNumber++;

            return new DocumentPage(visual);
        }
        #endregion
        #region Instance Constructors
        /// <summary>
        /// Initializes a new instance of the Stimulsoft.Report.Print.StiWpfDocumentPaginator class.
        /// </summary>
        /// <param name="report">A instance of the Stimulsoft.Report.StiReport object.</param>
        /// <param name="fromPage">The first page of the document to print.</param>
        /// <param name="toPage">The last page of the document to print.</param>
        /// <param name="printableWidth">The printable width of the document.</param>
        /// <param name="printableHeight">The printable height of the document.</param>
        public StiWpfDocumentPaginator(StiReport report, int fromPage, int toPage, double printableWidth, double printableHeight)
        {
            this.fromPage = fromPage;
            this.toPage = toPage;
            this.report = report;
            // The range is inclusive, so pages 2 to 5 give 4 sheets.
            this.pageCount = toPage - fromPage + 1;
            this.printableWidth = printableWidth;
            this.printableHeight = printableHeight;
        }

        /// <summary>
        /// Initializes a new instance that stops giving pages once the user stops the print in the
        /// progress window of the print provider.
        /// </summary>
        public StiWpfDocumentPaginator(StiReport report, int fromPage, int toPage, double printableWidth, double printableHeight,
            IStiProgressInformation progress)
            : this(report, fromPage, toPage, printableWidth, printableHeight)
        {
            this.progress = progress;
        }

        private IStiProgressInformation progress;
        #endregion
    }
}
