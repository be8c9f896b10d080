using System.Drawing.Printing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report
{
    /// <summary>
    /// Changes the size of the pages of a rendered report (the page size window of the viewers).
    /// </summary>
    public static class StiResizeReportHelper
    {
        #region Methods
        /// <summary>
        /// Gives the rendered page at the index (all pages with ProcessAllPages) the paper, orientation,
        /// margins and size. With RescaleContent the components are scaled to the new size of the
        /// page; with RebuildReport the template's pages take the new size and the report is rendered
        /// again.
        /// </summary>
        public static void ResizeReport(StiReport report, StiPageOrientation orientation, PaperKind paperKind,
            StiMargins margins, double pageWidth, double pageHeight, StiResizeReportOptions options, int pageIndex)
        {
            if (report == null)
                return;

            if ((options & StiResizeReportOptions.RebuildReport) > 0)
            {
                var template = report.CompiledReport ?? report;
                foreach (StiPage page in template.Pages)
                {
                    ResizePage(page, orientation, paperKind, margins, pageWidth, pageHeight, false);
                }
                report.Render(false);
                return;
            }

            var rescale = (options & StiResizeReportOptions.RescaleContent) > 0;
            for (var index = 0; index < report.RenderedPages.Count; index++)
            {
                if ((options & StiResizeReportOptions.ProcessAllPages) > 0 || index == pageIndex)
                    ResizePage(report.RenderedPages[index], orientation, paperKind, margins, pageWidth, pageHeight, rescale);
            }
        }

        private static void ResizePage(StiPage page, StiPageOrientation orientation, PaperKind paperKind,
            StiMargins margins, double pageWidth, double pageHeight, bool rescale)
        {
            var oldWidth = page.Width;
            var oldHeight = page.Height;

            page.PaperSize = paperKind;
            page.Orientation = orientation;
            page.PageWidth = pageWidth;
            page.PageHeight = pageHeight;
            if (margins != null)
                page.Margins = margins.Clone() as StiMargins;

            if (!rescale || oldWidth <= 0 || oldHeight <= 0)
                return;

            var scaleX = page.Width / oldWidth;
            var scaleY = page.Height / oldHeight;
            foreach (StiComponent comp in page.Components)
            {
                comp.ClientRectangle = new Stimulsoft.Base.Drawing.RectangleD(comp.Left * scaleX, comp.Top * scaleY, comp.Width * scaleX, comp.Height * scaleY);
            }
        }
        #endregion
    }
}
