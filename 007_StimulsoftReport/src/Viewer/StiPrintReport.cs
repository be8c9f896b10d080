using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using Stimulsoft.Report.SL.VisualComponents.Viewer;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// Prints the rendered pages of a report: the system's print dialog, then each page at its paper size (a page
    /// visual of the viewer, hundredths of an inch at 96 dots an inch), in one print job.
    /// </summary>
    public class StiPrintReport
    {
        #region Fields
        private readonly StiReport report;
        #endregion

        #region Properties
        /// <summary>
        /// The viewer the report is printed from.
        /// </summary>
        public StiSLViewerControl Viewer { get; set; }
        #endregion

        #region Methods
        public void Print()
        {
            if (report == null || report.RenderedPages.Count == 0) return;

            var dialog = new PrintDialog();
            if (dialog.ShowDialog() != true) return;

            var document = new FixedDocument();
            for (int index = 0; index < report.RenderedPages.Count; index++)
            {
                var visual = new StiPageVisual { PageIndex = index, Page = report.RenderedPages[index], Zoom = 0.96 };
                visual.UpdateSize();
                var fixedPage = new FixedPage { Width = visual.Width, Height = visual.Height };
                fixedPage.Children.Add(visual);
                var content = new PageContent();
                ((IAddChild)content).AddChild(fixedPage);
                document.Pages.Add(content);
            }
            dialog.PrintDocument(document.DocumentPaginator, report.ReportAlias);
        }
        #endregion

        public StiPrintReport(StiReport report)
        {
            this.report = report;
        }
    }
}
