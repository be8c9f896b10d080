/*
 * Prints a report as plain text to a dot-matrix printer. The static entry points either build an
 * instance that carries the escape-code options and call Print, or return the text directly. Print
 * clamps the requested pages to the rendered page count, optionally shows the print dialog,
 * converts the chosen pages to text, and sends that text raw to the chosen printer in the caller's
 * encoding.
 */
#region Using directives
using System;
using System.Text;
using System.Drawing.Printing;
using System.Windows.Forms;

using Stimulsoft.Report;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Export;

#endregion

namespace Stimulsoft.Report.Print
{
	public class StiDotMatrixPrintProvider
	{
        #region Fields
        /// <summary>
        /// Escape-code options read by Print when it builds the text; in this code they are set
        /// only by PrintToDotMatrixPrinter.
        /// </summary>
        private bool useEscapeCodes;
        private string escapeCodesCollectionName;
        #endregion

        #region Methods

        /// <summary>
        /// Prints the report's text to a dot-matrix printer, with the escape codes of the named collection where they are used.
        /// </summary>
        public static void PrintToDotMatrixPrinter(StiReport report, string printerName, Encoding encoding, bool drawBorder, StiTxtBorderType borderType, bool killSpaceLines, bool killSpaceGraphLines, bool putFeedPageCode, bool cutLongLines, float zoomX, float zoomY, int fromPage, int toPage, bool useEscapeCodes, string escapeCodesCollectionName)
        {
            new StiDotMatrixPrintProvider { useEscapeCodes = useEscapeCodes, escapeCodesCollectionName = escapeCodesCollectionName }
                .Print(report, printerName, encoding, drawBorder, borderType, killSpaceLines, killSpaceGraphLines, putFeedPageCode, cutLongLines, zoomX, zoomY, fromPage, toPage);
        }

        /// <summary>
        /// Returns the report's text for a dot-matrix printer, with the escape codes of the named collection where they are used.
        /// </summary>
        public static string GetReportForDotMatrixReport(StiReport report, Encoding encoding, bool drawBorder, StiTxtBorderType borderType, bool killSpaceLines, bool killSpaceGraphLines, bool putFeedPageCode, bool cutLongLines, float zoomX, float zoomY, StiPagesRange pagesRange, bool useEscapeCodes, string escapeCodesCollectionName)
        {
            var text = report.GetReportForDotMatrixReport(encoding, drawBorder, borderType, killSpaceLines, killSpaceGraphLines, putFeedPageCode, cutLongLines, zoomX, zoomY, pagesRange);
            // With escape codes on, the named collection is looked up and applied to the whole
            // text; otherwise the text is returned as is.
            return useEscapeCodes ? StiEscapeCodesCollection.GetEscapeCodesCollection(escapeCodesCollectionName).Apply(text) : text;
        }

        public virtual void Print(StiReport report, string printerName, Encoding encoding, bool drawBorder, StiTxtBorderType borderType, bool killSpaceLines, bool killSpaceGraphLines, bool putFeedPageCode, bool cutLongLines, float zoomX, float zoomY, int fromPage, int toPage)
        {
            using (PrintDocument printDoc = new PrintDocument())
            {
                // A null or empty name keeps the printer already set in the default
                // PrinterSettings.
                if (printerName != null && printerName.Length > 0) printDoc.PrinterSettings.PrinterName = printerName;

                // Clamping example with 5 rendered pages: from 0 and to 0 become 1 to 5, and from
                // 2 and to 12 become 2 to 5. A report with no rendered pages is treated as having
                // one.
                int maximumPageCount = report.GetTotalRenderedPageCount();
                if (maximumPageCount < 1) maximumPageCount = 1;
                if (toPage == -1 || toPage == 0) toPage = maximumPageCount;
                if (fromPage < 1) fromPage = 1;
                if (toPage < 1) toPage = 1;
                fromPage = Math.Min(fromPage, maximumPageCount);
                toPage = Math.Min(toPage, maximumPageCount);

                printDoc.PrinterSettings.FromPage = fromPage;
                printDoc.PrinterSettings.ToPage = toPage;

                // Starts as OK so that printing goes ahead when no dialog is shown.
                DialogResult res = DialogResult.OK;
                if (report.PrinterSettings.ShowDialog)
                {
                    using (PrintDialog printDialog = new PrintDialog())
                    {
                        printDialog.AllowPrintToFile = false;
                        printDialog.AllowSomePages = true;
                        printDialog.AllowSelection = true;
                        printDialog.Document = printDoc;
                        printDialog.Document.DocumentName = report.ReportAlias;
                        // The dialog works on printDoc's PrinterSettings, so the printer and page
                        // range chosen there are the ones read below.
                        res = printDialog.ShowDialog();
                    }
                }
                if (res == DialogResult.OK)
                {
                    // The range is given as text such as 2-5. The text is built with a null
                    // encoding; the caller's encoding is passed only to the raw send.
                    string rep = GetReportForDotMatrixReport(report, null, drawBorder, borderType, killSpaceLines, killSpaceGraphLines, putFeedPageCode, cutLongLines, zoomX, zoomY, 
                        new StiPagesRange(StiRangeType.Pages, string.Format("{0}-{1}", printDoc.PrinterSettings.FromPage, printDoc.PrinterSettings.ToPage), 0), useEscapeCodes, escapeCodesCollectionName);
                        
                    // Uses the printer name from the settings, which the dialog may have changed,
                    // and the report alias as the job name.
                    StiRawPrinterHelper.SendStringToPrinter(printDoc.PrinterSettings.PrinterName, report.ReportAlias, rep, encoding);
                }
            }
        }

        #endregion
    }
}
