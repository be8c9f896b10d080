#region Using
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Printing;
using Stimulsoft.Report.Components;

#if CLOUD
#else
using System.Windows.Forms;
#endif
using System.Windows;
using Stimulsoft.Report;
using Stimulsoft.Base.Drawing;
using PrintDialog = System.Windows.Controls.PrintDialog;
#endregion

namespace Stimulsoft.Report.Print
{
	/// <summary>
	/// Class describes the report printing in WPF listings.
	/// </summary>
	public class StiWpfPrintProvider : IStiWpfPrintProvider
	{
		#region class Range
		private class Range
		{
			public int fromPage;
			public int toPage;
			
			public Range(int fromPage, int toPage)
			{
				this.fromPage = fromPage;
				this.toPage = toPage;
			}
		}
		#endregion

		#region Fields
		private int resCurrentPrintPage;
		private int resPageNumber;
		private Stimulsoft.Report.StiReport report;
		#endregion

		#region Methods
        /// <summary>
        /// Starts printing the report.
        /// </summary>
        public void Print()
        {
            Print(true);
        }

        /// <summary>
        /// Starts printing the report.
        /// </summary>
        /// <param name="printerName">Printer name.</param>
        public void Print(string printerName)
        {
            Print(true, -1, printerName);
        }
        

        /// <summary>
        /// Starts printing the report with dialog.
        /// </summary>
        public void Print(PrintTicket printTicket)
        {
            Print(printTicket, true);
        }

        /// <summary>
        /// Starts printing the report with dialog.
        /// </summary>
        /// <param name="showPrintDialog">Determines whether to display print dialog or not.</param>
        public void Print(bool showPrintDialog)
        {
            Print(null, showPrintDialog);
        }

        /// <summary>
        /// Starts printing the report with dialog.
        /// </summary>
        /// <param name="showPrintDialog">Determines whether to display print dialog or not.</param>
        public void Print(PrintTicket printTicket, bool showPrintDialog)
        {
            Print(printTicket, showPrintDialog, -1, -1, -1, null);
        }

        /// <summary>
        /// Starts printing the report with parameters.
        /// </summary>
        /// <param name="copies">Number of copies.</param>
        public void Print(int copies)
        {
            Print(true, copies);
        }

        /// <summary>
        /// Starts printing the report with parameters.
        /// </summary>
        /// <param name="showPrintDialog">Determines whether to display print dialog or not.</param>
        /// <param name="copies">Number of copies.</param>
        public void Print(bool showPrintDialog, int copies)
        {
            Print(showPrintDialog, copies, null);
        }

        /// <summary>
        /// Starts printing the report with parameters.
        /// </summary>
        /// <param name="showPrintDialog">Determines whether to display print dialog or not.</param>
        /// <param name="copies">Number of copies.</param>
        /// <param name="printerName">Printer name.</param>
        public void Print(bool showPrintDialog, int copies, string printerName)
        {
            Print(showPrintDialog, -1, -1, copies, printerName);
        }

        /// <summary>
        /// Starts printing the report with parameters.
        /// </summary>
        /// <param name="showPrintDialog">Determines whether to display print dialog or not.</param>
        /// <param name="fromPage">Initial page for printing.</param>
        /// <param name="toPage">Last page for printing.</param>
        /// <param name="copies">Number of copies.</param>
        public void Print(bool showPrintDialog, int fromPage, int toPage, int copies)
        {
            Print(showPrintDialog, fromPage, toPage, copies, null);
        }

        /// <summary>
        /// Starts printing the report with parameters.
        /// </summary>
        /// <param name="showPrintDialog">Determines whether to display print dialog or not.</param>
        /// <param name="fromPage">Initial page for printing.</param>
        /// <param name="toPage">Last page for printing.</param>
        /// <param name="copies">Number of copies.</param>
        /// <param name="printerName">Printer name.</param>
        public void Print(bool showPrintDialog, int fromPage, int toPage, int copies, string printerName)
        {
            Print(null, showPrintDialog, fromPage, toPage, copies, printerName);
        }

        /// <summary>
        /// Starts printing the report with parameters.
        /// </summary>
        /// <param name="showPrintDialog">Determines whether to display print dialog or not.</param>
        /// <param name="fromPage">Initial page for printing.</param>
        /// <param name="toPage">Last page for printing.</param>
        /// <param name="copies">Number of copies.</param>
        /// <param name="printerName">Printer name.</param>
        public void Print(object printTicketObject, bool showPrintDialog, int fromPage, int toPage, int copies, string printerName)
        {
            var printTicket = printTicketObject as PrintTicket;

            PrintDialog printDialog = new PrintDialog();
            printDialog.UserPageRangeEnabled = true;

            if (printTicket != null)
                printDialog.PrintTicket = printTicket;

            int totalPages = report.GetTotalRenderedPageCount();

            if (totalPages < 1)
                totalPages = 1;

            if ((toPage == -1) || (toPage == 0))
                toPage = totalPages;

            if (fromPage < 1)
                fromPage = 1;

            if (toPage < 1)
                toPage = 1;

            fromPage = Math.Min(fromPage, totalPages);
            toPage = Math.Min(toPage, totalPages);

            printDialog.MinPage = (uint)fromPage;
            printDialog.MaxPage = (uint)toPage;

            if (printDialog.PrintTicket.CopyCount <= 1 && printDialog.PrintTicket.CopyCount != null)
            {
                if (copies > 0)
                    printDialog.PrintTicket.CopyCount = copies;
                else
                    printDialog.PrintTicket.CopyCount = report.PrinterSettings.Copies;
            }

            if (!string.IsNullOrEmpty(report.PrinterSettings.PrinterName) || !string.IsNullOrEmpty(printerName))
            {
                LocalPrintServer localServer = new LocalPrintServer();

                if (!string.IsNullOrEmpty(report.PrinterSettings.PrinterName))
                    printDialog.PrintQueue = localServer.GetPrintQueue(report.PrinterSettings.PrinterName);

                else if (!string.IsNullOrEmpty(printerName))
                    printDialog.PrintQueue = localServer.GetPrintQueue(printerName);
            }
            
            printDialog.PageRange = new PageRange(fromPage, toPage);

            if (report.PrinterSettings.ShowDialog && showPrintDialog != false)
            {
                bool? dialogResult = printDialog.ShowDialog().GetValueOrDefault();
                if (dialogResult == null)
                {
                    report.PrinterSettings.PrintDialogResult = DialogResult.None;
                }
                else
                {
                    if ((bool)dialogResult)
                        report.PrinterSettings.PrintDialogResult = DialogResult.OK;

                    else
                        report.PrinterSettings.PrintDialogResult = DialogResult.Cancel;
                }
            }
            else
                report.PrinterSettings.PrintDialogResult = DialogResult.None;

            if (report.PrinterSettings.PrintDialogResult == DialogResult.OK || report.PrinterSettings.PrintDialogResult == DialogResult.None)
            {
                PageRange pageRange = printDialog.PageRange;
                fromPage = pageRange.PageFrom;
                toPage = printDialog.PageRange.PageTo;

                try
                {
                    BeginPrint(fromPage, toPage);

                    List<Range> ranges = GetRanges(fromPage, toPage);

                    foreach (Range range in ranges)
                    {
                        string printableDocumentName = string.IsNullOrEmpty(report.ReportAlias) ? report.ReportName : report.ReportAlias;

                        if (ranges.Count > 1)
                        {
                            if (report.RenderedPages.Count > 99)
                                printableDocumentName = string.Format("{0} {1:D3}-{2:D3}", printableDocumentName, range.fromPage, range.toPage);

                            else if (report.RenderedPages.Count > 9)
                                printableDocumentName = string.Format("{0} {1:D2}-{2:D2}", printableDocumentName, range.fromPage, range.toPage);

                            else
                                printableDocumentName = string.Format("{0} {1}-{2}", printableDocumentName, range.fromPage, range.toPage);
                        }

                        int localPageNumber = 0;
                        int localSegmentNumber = 0;
                        int index = report.GetPageIndex(range.fromPage, out localPageNumber, out localSegmentNumber);
                        double originalAreaWidth = 0;
                        double originalAreaHeight = 0;
                        SetPrintTicketFromPage(printDialog, report.RenderedPages[index], ref originalAreaWidth, ref originalAreaHeight);

                        StiWpfDocumentPaginator documentPaginator = new StiWpfDocumentPaginator(report, range.fromPage, range.toPage, originalAreaWidth, originalAreaHeight);
                        printDialog.PrintDocument(documentPaginator, printableDocumentName);
                    }
                }
                finally
                {
                    StopPrint();
                }
            }
            else
            {
                report.IsStopped = true;
                report.PrinterSettings.PrintDialogResult = DialogResult.None;
            }
        }

		private void BeginPrint(int fromPage, int toPage)
		{
            if (!report.RenderedPages.CacheMode)
            {
                foreach (Stimulsoft.Report.Components.StiPage page in report.RenderedPages)
                {
                    page.IsPrinted = false;
                }
            }

            report.PageNumber = fromPage;
			resCurrentPrintPage = report.CurrentPrintPage;
			resPageNumber = report.PageNumber;
			report.CurrentPrintPage = 0;
		}

		private void StopPrint()
		{
			report.CurrentPrintPage = resCurrentPrintPage;
			report.PageNumber = resPageNumber;
		}

        private void SetPrintTicketFromPage(
            PrintDialog printDialog, 
            Stimulsoft.Report.Components.StiPage page,
            ref double printableAreaWidth,
            ref double printableAreaHeight)
        {
            double originalPageWidth = page.Unit.ConvertToHInches(page.PageWidth);
            double originalPageHeight = page.Unit.ConvertToHInches(page.PageHeight);

            #region Modify size of page
            double modifiedPageWidth = originalPageWidth;
            double modifiedPageHeight = originalPageHeight;
            if (page.Orientation == StiPageOrientation.Landscape)
            {
                modifiedPageWidth = originalPageHeight;
                modifiedPageHeight = originalPageWidth;
            }
            #endregion

            #region
            PageOrientation pageOrientation = page.Orientation == StiPageOrientation.Portrait ? PageOrientation.Portrait : PageOrientation.Landscape;
            PageMediaSizeName pageMediaSizeName = GetPageMediaSizeName(page.PaperSize);
            if (pageMediaSizeName == PageMediaSizeName.Unknown)
            {
                Size printableArea = GetPrintableArea(printDialog, modifiedPageWidth, modifiedPageHeight, pageOrientation);
                printableAreaWidth = printableArea.Width;
                printableAreaHeight = printableArea.Height;

                if (page.Orientation == StiPageOrientation.Landscape)
                {
                    printableAreaWidth = printableArea.Height;
                    printableAreaHeight = printableArea.Width;
                }
            }
            else
            {
                printDialog.PrintTicket.PageMediaSize = new PageMediaSize(pageMediaSizeName, modifiedPageWidth, modifiedPageHeight);
                printDialog.PrintTicket.PageOrientation = pageOrientation;
                printableAreaWidth = printDialog.PrintableAreaWidth;
                printableAreaHeight = printDialog.PrintableAreaHeight;
            }
            #endregion
        }

        private Size GetPrintableArea(PrintDialog printDialog, double originalPageWidth, double originalPageHeight, PageOrientation pageOrientation)
        {
            int width = (int)Math.Round(originalPageWidth);
            int height = (int)Math.Round(originalPageHeight);

            double bestDelta = double.MaxValue;
            System.Drawing.Printing.PaperSize bestPageSize = null;
            PageMediaSizeName pageMediaSizeName = PageMediaSizeName.Unknown;

            var settings = new System.Drawing.Printing.PrinterSettings();
            if (printDialog != null && printDialog.PrintQueue != null && settings.PrinterName != printDialog.PrintQueue.Name)
            {
                settings.PrinterName = printDialog.PrintQueue.Name;
            }

            if (settings.PaperSizes != null)
            {
                foreach (System.Drawing.Printing.PaperSize pageSize in settings.PaperSizes)
                {
                    if ((pageSize.Width == width && pageSize.Height == height) || (pageSize.Height == width && pageSize.Width == height))
                    {
                        pageMediaSizeName = GetPageMediaSizeName(pageSize.Kind);
                        if (printDialog != null && printDialog.PrintTicket != null)
                        {
                            printDialog.PrintTicket.PageMediaSize = new PageMediaSize(pageMediaSizeName, width, height);
                            printDialog.PrintTicket.PageOrientation = pageOrientation;

                            return pageOrientation == PageOrientation.Portrait ?
                                new Size(printDialog.PrintableAreaWidth, printDialog.PrintableAreaHeight) :
                                new Size(printDialog.PrintableAreaHeight, printDialog.PrintableAreaWidth);
                        }
                    }

                    double delta = Math.Abs(pageSize.Width - width) + Math.Abs(pageSize.Height - height);
                    if (delta < bestDelta)
                    {
                        bestDelta = delta;
                        bestPageSize = pageSize;
                    }
                }
            }

            if (printDialog != null && printDialog.PrintTicket != null && bestPageSize != null)
            {
                pageMediaSizeName = GetPageMediaSizeName(bestPageSize.Kind);
                printDialog.PrintTicket.PageMediaSize = new PageMediaSize(pageMediaSizeName, bestPageSize.Width, bestPageSize.Height);
                printDialog.PrintTicket.PageOrientation = bestPageSize.Width < bestPageSize.Height ? PageOrientation.Portrait : PageOrientation.Landscape;

                double scaleX = printDialog.PrintableAreaWidth / bestPageSize.Width;
                double scaleY = printDialog.PrintableAreaHeight / bestPageSize.Height;

                printDialog.PrintTicket.PageMediaSize = new PageMediaSize(originalPageWidth, originalPageHeight);
                printDialog.PrintTicket.PageOrientation = pageOrientation;

                return new Size(width * scaleX, height * scaleY);
            }

            return new Size(width, height);
        }

        private PageMediaSizeName GetPageMediaSizeName(System.Drawing.Printing.PaperKind pageKind)
        {

            if (pageKind == System.Drawing.Printing.PaperKind.A2)
                return PageMediaSizeName.ISOA2;
            if (pageKind == System.Drawing.Printing.PaperKind.A3)
                return PageMediaSizeName.ISOA3;
            if (pageKind == System.Drawing.Printing.PaperKind.A3Extra)
                return PageMediaSizeName.ISOA3Extra;
            if (pageKind == System.Drawing.Printing.PaperKind.A3Rotated)
                return PageMediaSizeName.ISOA3Rotated;
            if (pageKind == System.Drawing.Printing.PaperKind.A4)
                return PageMediaSizeName.ISOA4;
            if (pageKind == System.Drawing.Printing.PaperKind.A4Extra)
                return PageMediaSizeName.ISOA4Extra;
            if (pageKind == System.Drawing.Printing.PaperKind.A4Plus)
                return PageMediaSizeName.OtherMetricA4Plus;
            if (pageKind == System.Drawing.Printing.PaperKind.A4Rotated)
                return PageMediaSizeName.ISOA4Rotated;
            if (pageKind == System.Drawing.Printing.PaperKind.A5)
                return PageMediaSizeName.ISOA5;
            if (pageKind == System.Drawing.Printing.PaperKind.A5Extra)
                return PageMediaSizeName.ISOA5Extra;
            if (pageKind == System.Drawing.Printing.PaperKind.A5Rotated)
                return PageMediaSizeName.ISOA5Rotated;
            if (pageKind == System.Drawing.Printing.PaperKind.A6)
                return PageMediaSizeName.ISOA6;
            if (pageKind == System.Drawing.Printing.PaperKind.A6Rotated)
                return PageMediaSizeName.ISOA6Rotated;
            if (pageKind == System.Drawing.Printing.PaperKind.B4)
                return PageMediaSizeName.ISOB4;

            if (pageKind == System.Drawing.Printing.PaperKind.B4Envelope)
                return PageMediaSizeName.ISOB4Envelope;

            if (pageKind == System.Drawing.Printing.PaperKind.B4JisRotated)
                return PageMediaSizeName.JISB4Rotated;

            if (pageKind == System.Drawing.Printing.PaperKind.B5Envelope)
                return PageMediaSizeName.ISOB5Envelope;
            if (pageKind == System.Drawing.Printing.PaperKind.B5Extra)
                return PageMediaSizeName.ISOB5Extra;
            if (pageKind == System.Drawing.Printing.PaperKind.B5JisRotated)
                return PageMediaSizeName.JISB5Rotated;

            if (pageKind == System.Drawing.Printing.PaperKind.B6Jis)
                return PageMediaSizeName.JISB6;

            if (pageKind == System.Drawing.Printing.PaperKind.B6JisRotated)
                return PageMediaSizeName.JISB6Rotated;

            if (pageKind == System.Drawing.Printing.PaperKind.C3Envelope)
                return PageMediaSizeName.ISOC3Envelope;
            if (pageKind == System.Drawing.Printing.PaperKind.C4Envelope)
                return PageMediaSizeName.ISOC4Envelope;
            if (pageKind == System.Drawing.Printing.PaperKind.C5Envelope)
                return PageMediaSizeName.ISOC5Envelope;
            if (pageKind == System.Drawing.Printing.PaperKind.C6Envelope)
                return PageMediaSizeName.ISOC6Envelope;
            if (pageKind == System.Drawing.Printing.PaperKind.CSheet)
                return PageMediaSizeName.NorthAmericaArchitectureCSheet;
            if (pageKind == System.Drawing.Printing.PaperKind.Custom)
                return PageMediaSizeName.Unknown;
            if (pageKind == System.Drawing.Printing.PaperKind.DLEnvelope)
                return PageMediaSizeName.ISODLEnvelope;
            if (pageKind == System.Drawing.Printing.PaperKind.DSheet)
                return PageMediaSizeName.NorthAmericaArchitectureDSheet;
            if (pageKind == System.Drawing.Printing.PaperKind.ESheet)
                return PageMediaSizeName.NorthAmericaArchitectureESheet;
            if (pageKind == System.Drawing.Printing.PaperKind.Executive)
                return PageMediaSizeName.NorthAmericaExecutive;
            if (pageKind == System.Drawing.Printing.PaperKind.Folio)
                return PageMediaSizeName.OtherMetricFolio;
            if (pageKind == System.Drawing.Printing.PaperKind.GermanLegalFanfold)
                return PageMediaSizeName.NorthAmericaGermanLegalFanfold;
            if (pageKind == System.Drawing.Printing.PaperKind.GermanStandardFanfold)
                return PageMediaSizeName.NorthAmericaGermanStandardFanfold;
            if (pageKind == System.Drawing.Printing.PaperKind.InviteEnvelope)
                return PageMediaSizeName.OtherMetricInviteEnvelope;
            if (pageKind == System.Drawing.Printing.PaperKind.IsoB4)
                return PageMediaSizeName.ISOB4;
            if (pageKind == System.Drawing.Printing.PaperKind.ItalyEnvelope)
                return PageMediaSizeName.OtherMetricItalianEnvelope;
            if (pageKind == System.Drawing.Printing.PaperKind.JapaneseDoublePostcard)
                return PageMediaSizeName.JapanDoubleHagakiPostcard;
            if (pageKind == System.Drawing.Printing.PaperKind.JapaneseDoublePostcardRotated)
                return PageMediaSizeName.JapanDoubleHagakiPostcardRotated;
            if (pageKind == System.Drawing.Printing.PaperKind.JapaneseEnvelopeChouNumber3)
                return PageMediaSizeName.JapanChou3Envelope;
            if (pageKind == System.Drawing.Printing.PaperKind.JapaneseEnvelopeChouNumber3Rotated)
                return PageMediaSizeName.JapanChou3EnvelopeRotated;
            if (pageKind == System.Drawing.Printing.PaperKind.JapaneseEnvelopeChouNumber4)
                return PageMediaSizeName.JapanChou4Envelope;
            if (pageKind == System.Drawing.Printing.PaperKind.JapaneseEnvelopeChouNumber4Rotated)
                return PageMediaSizeName.JapanChou4EnvelopeRotated;
            if (pageKind == System.Drawing.Printing.PaperKind.JapaneseEnvelopeKakuNumber2)
                return PageMediaSizeName.JapanKaku2Envelope;
            if (pageKind == System.Drawing.Printing.PaperKind.JapaneseEnvelopeKakuNumber2Rotated)
                return PageMediaSizeName.JapanKaku2EnvelopeRotated;
            if (pageKind == System.Drawing.Printing.PaperKind.JapaneseEnvelopeKakuNumber3)
                return PageMediaSizeName.JapanKaku3Envelope;
            if (pageKind == System.Drawing.Printing.PaperKind.JapaneseEnvelopeKakuNumber3Rotated)
                return PageMediaSizeName.JapanKaku3EnvelopeRotated;
            if (pageKind == System.Drawing.Printing.PaperKind.JapaneseEnvelopeYouNumber4)
                return PageMediaSizeName.JapanYou4Envelope;
            if (pageKind == System.Drawing.Printing.PaperKind.JapaneseEnvelopeYouNumber4Rotated)
                return PageMediaSizeName.JapanYou4EnvelopeRotated;
            if (pageKind == System.Drawing.Printing.PaperKind.JapanesePostcard)
                return PageMediaSizeName.JapanHagakiPostcard;
            if (pageKind == System.Drawing.Printing.PaperKind.JapanesePostcardRotated)
                return PageMediaSizeName.JapanHagakiPostcardRotated;
            if (pageKind == System.Drawing.Printing.PaperKind.Legal)
                return PageMediaSizeName.NorthAmericaLegal;
            if (pageKind == System.Drawing.Printing.PaperKind.LegalExtra)
                return PageMediaSizeName.NorthAmericaLegalExtra;
            if (pageKind == System.Drawing.Printing.PaperKind.Letter)
                return PageMediaSizeName.NorthAmericaLetter;
            if (pageKind == System.Drawing.Printing.PaperKind.LetterExtra)
                return PageMediaSizeName.NorthAmericaLetterExtra;
            if (pageKind == System.Drawing.Printing.PaperKind.LetterPlus)
                return PageMediaSizeName.NorthAmericaLetterPlus;
            if (pageKind == System.Drawing.Printing.PaperKind.LetterRotated)
                return PageMediaSizeName.NorthAmericaLetterRotated;
            if (pageKind == System.Drawing.Printing.PaperKind.MonarchEnvelope)
                return PageMediaSizeName.NorthAmericaMonarchEnvelope;
            if (pageKind == System.Drawing.Printing.PaperKind.Note)
                return PageMediaSizeName.NorthAmericaNote;
            if (pageKind == System.Drawing.Printing.PaperKind.Number10Envelope)
                return PageMediaSizeName.NorthAmericaNumber10Envelope;
            if (pageKind == System.Drawing.Printing.PaperKind.Number11Envelope)
                return PageMediaSizeName.NorthAmericaNumber11Envelope;
            if (pageKind == System.Drawing.Printing.PaperKind.Number12Envelope)
                return PageMediaSizeName.NorthAmericaNumber12Envelope;
            if (pageKind == System.Drawing.Printing.PaperKind.Number14Envelope)
                return PageMediaSizeName.NorthAmericaNumber14Envelope;
            if (pageKind == System.Drawing.Printing.PaperKind.Number9Envelope)
                return PageMediaSizeName.NorthAmericaNumber9Envelope;
            if (pageKind == System.Drawing.Printing.PaperKind.PersonalEnvelope)
                return PageMediaSizeName.NorthAmericaPersonalEnvelope;
            if (pageKind == System.Drawing.Printing.PaperKind.Prc16K)
                return PageMediaSizeName.PRC16K;
            if (pageKind == System.Drawing.Printing.PaperKind.Prc16KRotated)
                return PageMediaSizeName.PRC16KRotated;
            if (pageKind == System.Drawing.Printing.PaperKind.Prc32K)
                return PageMediaSizeName.PRC32K;
            if (pageKind == System.Drawing.Printing.PaperKind.Prc32KBig)
                return PageMediaSizeName.PRC32KBig;
            if (pageKind == System.Drawing.Printing.PaperKind.Prc32KRotated)
                return PageMediaSizeName.PRC32KRotated;
            if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber1)
                return PageMediaSizeName.PRC1Envelope;
            if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber10)
                return PageMediaSizeName.PRC10Envelope;
            if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber10Rotated)
                return PageMediaSizeName.PRC10EnvelopeRotated;
            if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber1Rotated)
                return PageMediaSizeName.PRC1EnvelopeRotated;
            if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber2)
                return PageMediaSizeName.PRC2Envelope;
            if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber2Rotated)
                return PageMediaSizeName.PRC2EnvelopeRotated;
            if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber3)
                return PageMediaSizeName.PRC3Envelope;
            if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber3Rotated)
                return PageMediaSizeName.PRC3EnvelopeRotated;
            if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber4)
                return PageMediaSizeName.PRC4Envelope;
            if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber4Rotated)
                return PageMediaSizeName.PRC4EnvelopeRotated;
            if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber5)
                return PageMediaSizeName.PRC5Envelope;
            if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber5Rotated)
                return PageMediaSizeName.PRC5EnvelopeRotated;
            if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber6)
                return PageMediaSizeName.PRC6Envelope;
            if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber6Rotated)
                return PageMediaSizeName.PRC6EnvelopeRotated;
            if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber7)
                return PageMediaSizeName.PRC7Envelope;
            if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber7Rotated)
                return PageMediaSizeName.PRC7EnvelopeRotated;
            if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber8)
                return PageMediaSizeName.PRC8Envelope;
            if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber8Rotated)
                return PageMediaSizeName.PRC8EnvelopeRotated;
            if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber9)
                return PageMediaSizeName.PRC9Envelope;
            if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber9Rotated)
                return PageMediaSizeName.PRC9EnvelopeRotated;
            if (pageKind == System.Drawing.Printing.PaperKind.Quarto)
                return PageMediaSizeName.NorthAmericaQuarto;
            if (pageKind == System.Drawing.Printing.PaperKind.Standard10x11)
                return PageMediaSizeName.NorthAmerica10x11;
            if (pageKind == System.Drawing.Printing.PaperKind.Standard10x14)
                return PageMediaSizeName.NorthAmerica10x14;
            if (pageKind == System.Drawing.Printing.PaperKind.Standard11x17)
                return PageMediaSizeName.NorthAmerica11x17;
            if (pageKind == System.Drawing.Printing.PaperKind.Standard9x11)
                return PageMediaSizeName.NorthAmerica9x11;
            if (pageKind == System.Drawing.Printing.PaperKind.Statement)
                return PageMediaSizeName.NorthAmericaStatement;
            if (pageKind == System.Drawing.Printing.PaperKind.Tabloid)
                return PageMediaSizeName.NorthAmericaTabloid;
            if (pageKind == System.Drawing.Printing.PaperKind.TabloidExtra)
                return PageMediaSizeName.NorthAmericaTabloidExtra;
            return PageMediaSizeName.Unknown;
        }

        private List<Range> GetRanges(int fromPageGlobal, int toPageGlobal)
        {
            var ranges = new List<Range>();
            int currentPageIndex = 0;
            int pageCount = 1;
            int lastRangeIndex = 1;

            var renderedPages = new List<Stimulsoft.Report.Components.StiPage>();
            foreach (Stimulsoft.Report.Components.StiPage page in report.RenderedPages)
            {
                for (int pageX = 0; pageX < page.SegmentPerWidth; pageX++)
                {
                    for (int pageY = 0; pageY < page.SegmentPerHeight; pageY++)
                    {
                        renderedPages.Add(page);
                    }
                }
            }

            foreach (Stimulsoft.Report.Components.StiPage page in renderedPages)
            {
                Stimulsoft.Report.Components.StiPage currentPage = renderedPages[currentPageIndex];
                if (currentPage.Orientation != page.Orientation ||
                    currentPage.PageWidth != page.PageWidth ||
                    currentPage.PageHeight != page.PageHeight ||
                    currentPage.PaperSize != page.PaperSize)
                {
                    ranges.Add(new Range(lastRangeIndex, pageCount - 1));
                    lastRangeIndex = pageCount;
                    currentPageIndex = pageCount - 1;
                }
                pageCount++;
            }

            if (pageCount != currentPageIndex - 1)
            {
                ranges.Add(new Range(lastRangeIndex, pageCount - 1));
            }

            for (int index = 0; index < ranges.Count;)
            {
                Range range = ranges[index];
                if (range.fromPage > toPageGlobal)
                {
                    ranges.RemoveAt(index);
                }
                else if (range.toPage < fromPageGlobal)
                {
                    ranges.RemoveAt(index);
                }
                else
                {
                    if (range.fromPage < fromPageGlobal)
                        range.fromPage = fromPageGlobal;

                    if (range.toPage > toPageGlobal)
                        range.toPage = toPageGlobal;

                    index++;
                }
            }

            return ranges;
        }
		#endregion

		public StiWpfPrintProvider(StiReport report)
		{
			this.report = report;
		}
    }
}
