#region Using directives
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
#endregion

namespace Stimulsoft.Report.Print
{
    /// <summary>
    /// Prints the rendered pages of a report through the framework's PrintDocument: each page is
    /// drawn by the Gdi painters on the printer graphics, on paper of the size of the page.
    /// </summary>
    public class StiPrintProvider
    {
        #region Properties.Static
        /// <summary>
        /// Gets or sets whether the print dialog is the extended (Windows XP style) one. That dialog
        /// blocks the viewer while it is open, so the viewer opens it asynchronously.
        /// </summary>
        public static bool UseEXDialog { get; set; }
        #endregion

        #region Fields
        private StiReport report;
        private int pageIndex;
        private int lastPageIndex;
        #endregion

        #region Methods
        /// <summary>
        /// Prints the report with the printer settings of the report; with showPrintDialog the user
        /// chooses the printer, the pages and the copies first. A report not yet rendered is
        /// rendered first.
        /// </summary>
        public void Print(StiReport report, bool showPrintDialog)
        {
            this.report = report;
            if (!report.IsRendered) report.Render(false);

            var settings = report.PrinterSettings;
            var pageCount = report.RenderedPages.Count;

            using (var document = new PrintDocument())
            {
                document.DocumentName = report.ReportAlias;
                if (!string.IsNullOrEmpty(settings.PrinterName)) document.PrinterSettings.PrinterName = settings.PrinterName;
                document.PrinterSettings.Copies = (short)Math.Max(1, settings.Copies);
                document.PrinterSettings.Collate = settings.Collate;
                if (settings.Duplex != Duplex.Default) document.PrinterSettings.Duplex = settings.Duplex;
                document.PrinterSettings.MinimumPage = 1;
                document.PrinterSettings.MaximumPage = Math.Max(1, pageCount);
                document.PrinterSettings.FromPage = 1;
                document.PrinterSettings.ToPage = Math.Max(1, pageCount);

                settings.PrintDialogResult = DialogResult.None;
                if (showPrintDialog)
                {
                    using (var dialog = new PrintDialog())
                    {
                        dialog.Document = document;
                        dialog.AllowSomePages = true;
                        dialog.AllowCurrentPage = false;
                        dialog.UseEXDialog = UseEXDialog || settings.PrintDialogType == StiPrintDialogType.Extended;

                        settings.PrintDialogResult = dialog.ShowDialog();
                        if (settings.PrintDialogResult != DialogResult.OK) return;
                    }
                }

                // Only "some pages" narrows the range; the dialog keeps FromPage and ToPage from 1.
                var fromPage = 1;
                var toPage = pageCount;
                if (document.PrinterSettings.PrintRange == PrintRange.SomePages)
                {
                    fromPage = Math.Max(1, document.PrinterSettings.FromPage);
                    toPage = Math.Min(pageCount, document.PrinterSettings.ToPage);
                }
                if (fromPage > toPage) return;

                pageIndex = fromPage - 1;
                lastPageIndex = toPage - 1;

                document.QueryPageSettings += OnQueryPageSettings;
                document.PrintPage += OnPrintPage;

                report.IsPrinting = true;
                try
                {
                    Print(document);
                }
                finally
                {
                    report.IsPrinting = false;
                }
            }

            report.InvokePrinted();
        }

        /// <summary>
        /// Sends the document to the printer.
        /// </summary>
        protected virtual void Print(PrintDocument document)
        {
            document.Print();
        }

        /// <summary>
        /// Returns the paper for the page: the paper of the printer of the same kind when the
        /// printer has it, else paper of the size of the page.
        /// </summary>
        private static PaperSize GetPaperSize(StiPage page, PrinterSettings printerSettings, out bool landscape)
        {
            landscape = false;
            if (page.PaperSize != PaperKind.Custom && printerSettings.IsValid)
            {
                foreach (PaperSize paperSize in printerSettings.PaperSizes)
                {
                    if (paperSize.Kind == page.PaperSize)
                    {
                        landscape = page.Orientation == StiPageOrientation.Landscape;
                        return paperSize;
                    }
                }
            }

            var unit = page.Unit;
            return new PaperSize("Custom",
                (int)Math.Round(unit.ConvertToHInches(page.PageWidth)),
                (int)Math.Round(unit.ConvertToHInches(page.PageHeight)));
        }
        #endregion

        #region Handlers
        private void OnQueryPageSettings(object sender, QueryPageSettingsEventArgs e)
        {
            var page = report.RenderedPages[pageIndex];

            e.PageSettings.PaperSize = GetPaperSize(page, e.PageSettings.PrinterSettings, out var landscape);
            e.PageSettings.Landscape = landscape;
        }

        private void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            var page = report.RenderedPages[pageIndex];
            report.CurrentPrintPage = pageIndex;
            report.PageNumber = pageIndex + 1;

            // The page belongs to the report that rendered it (the compiled report, if any): it is
            // painted as printed (no page background) at zoom 1, where the painters draw a hundredth
            // of an inch a unit, the unit of the printer graphics.
            var pageReport = page.Report ?? report;
            var isPrinting = pageReport.IsPrinting;
            var zoom = page.Zoom;
            pageReport.IsPrinting = true;
            page.Zoom = 1;

            // The printer graphics starts at the printable area; the page is drawn from the paper corner.
            var g = e.Graphics;
            var state = g.Save();
            try
            {
                g.PageUnit = System.Drawing.GraphicsUnit.Display;
                g.TranslateTransform(-e.PageSettings.HardMarginX, -e.PageSettings.HardMarginY);
                page.Paint(new StiPaintEventArgs(g, RectangleD.Empty));
            }
            finally
            {
                g.Restore(state);
                page.Zoom = zoom;
                pageReport.IsPrinting = isPrinting;
            }

            pageIndex++;
            e.HasMorePages = pageIndex <= lastPageIndex;
        }
        #endregion
    }
}
