/*
 * Prints a rendered StiReport along one of two routes. When the report asks for the WPF dialog
 * type and the WPF report assembly is already loaded, a dialog type is created by reflection. Its
 * choices are copied into a System.Drawing PrintDocument: printer, copies, duplex, orientation,
 * pages per sheet and page groups. OnQueryPageSettings and OnPrintPage then pick paper and draw
 * each sheet, using state kept in instance fields. Otherwise a WPF PrintDialog is set up from the
 * report's printer settings, GetRanges splits the page range into runs of equal page format, and
 * each run goes out as its own job through StiWpfDocumentPaginator after SetPrintTicketFromPage
 * fits the ticket to the run's first page. Both routes wrap printing in BeginPrint and StopPrint,
 * which save and restore the report's page counters.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Printing;
using System;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Stimulsoft.Report.Components;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.IO;
using System.Security;
using System.Reflection;
using Stimulsoft.Report.Units;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Print;
using Stimulsoft.Report.Helpers;
using System.Drawing;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.Print
{
	/// <summary>
	/// Print writes per-print state into instance fields, and the PrintDocument event handlers read
	/// it back, so those handlers only see matching values while a Print call on this same instance
	/// is running.
	/// </summary>
	public class StiWpfPrintProvider : IStiWpfPrintProvider
	{
		#region class Range
		/// <summary>
		/// A run of one-based, inclusive page numbers. The fields are public and mutable because
		/// GetRanges trims them in place to the requested range.
		/// </summary>
		public class Range
		{
			/// <summary>
			/// First page number of the run, raised by GetRanges to the global start when the run
			/// begins earlier.
			/// </summary>
			public int fromPage;
			/// <summary>
			/// Last page number of the run, lowered by GetRanges to the global end when the run
			/// ends later.
			/// </summary>
			public int toPage;

			public Range(int fromPage, int toPage)
			{
				this.fromPage = fromPage;
				this.toPage = toPage;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// The short overloads fill in defaults and all end in the six-argument Print. A value of
		/// -1 for fromPage, toPage or copies means not given, and a null ticket or printer name
		/// leaves the choice to the report settings or the dialog.
		/// </summary>
		public void Print()
		{
			Print(true);
		}

		/// <summary>
		/// The printerName argument is only read on the WPF PrintDialog route, and only when the
		/// report's own PrinterName is empty.
		/// </summary>
		public void Print(string printerName)
		{
			Print(true, -1, printerName);
		}

		/// <summary>
		/// Only the WPF PrintDialog route reads the ticket; the reflected dialog route ignores it.
		/// </summary>
		public void Print(PrintTicket printTicket)
		{
			Print(printTicket, true);
		}

		public void Print(bool showPrintDialog)
		{
			Print(null, showPrintDialog);
		}

		/// <summary>
		/// Passes -1 for the range and copies, so the whole rendered range is printed and the copy
		/// count comes from the dialog or the report settings.
		/// </summary>
		public void Print(PrintTicket printTicket, bool showPrintDialog)
		{
			Print(printTicket, showPrintDialog, -1, -1, -1, null);
		}

		public void Print(int copies)
		{
			Print(true, copies);
		}

		public void Print(bool showPrintDialog, int copies)
		{
			Print(showPrintDialog, copies, null);
		}

		public void Print(bool showPrintDialog, int copies, string printerName)
		{
			Print(showPrintDialog, -1, -1, copies, printerName);
		}

		/// <summary>
		/// fromPage and toPage are one-based; a toPage of 0 or -1 means the last page, and both are
		/// clamped to the rendered page count before use.
		/// </summary>
		public void Print(bool showPrintDialog, int fromPage, int toPage, int copies)
		{
			Print(showPrintDialog, fromPage, toPage, copies, null);
		}

		public void Print(bool showPrintDialog, int fromPage, int toPage, int copies, string printerName)
		{
			Print(null, showPrintDialog, fromPage, toPage, copies, printerName);
		}

		/// <summary>
		/// Chooses between the reflected dialog with PrintDocument drawing and the WPF PrintDialog
		/// with paginator jobs. The dialog outcome is written to
		/// report.PrinterSettings.PrintDialogResult, and a refused outcome sets report.IsStopped
		/// instead of printing.
		/// </summary>
		[SecuritySafeCritical]
		public void Print(object printTicketObject, bool showPrintDialog, int fromPage, int toPage, int copies, string printerName)
		{
			#region Check WPF
			// The loaded assemblies are scanned by name rather than referencing the WPF report
			// assembly, so the reflected dialog route is only taken when that assembly is already
			// in the AppDomain.
			var assemblies = AppDomain.CurrentDomain.GetAssemblies();
			var isWpfReport = assemblies.Any(a => a.GetName().Name == "Stimulsoft.Report.Wpf");
			#endregion
			
			// Both the report's dialog type setting and the loaded assembly are required; if
			// either is missing the standard WPF PrintDialog branch further down is used.
			if (report.PrinterSettings.PrintDialogType == StiPrintDialogType.WPF && isWpfReport)
			{
			    // With nothing rendered the call returns before any dialog is shown, so
			    // PrintDialogResult and IsStopped keep their earlier values.
			    if (report.RenderedPages.Count <= 0) return;
			    
			    // Kept in a field because OnPrintPage stops at this count; a count below 1 is
			    // raised to 1 so the clamping below can never yield page 0.
			    this.totalRenderedPageCount = report.GetTotalRenderedPageCount();
			    
			    if (this.totalRenderedPageCount < 1) 
				    this.totalRenderedPageCount = 1;
				    
			    // Clamping with 12 pages: fromPage -1 and toPage -1 become 1 and 12, while
			    // fromPage 20 and toPage 30 both become 12, a one-page print of the last page.
			    if (toPage == -1 || toPage == 0) 
				    toPage = this.totalRenderedPageCount;
				    
			    if (fromPage < 1) 
				    fromPage = 1;
				    
			    if (toPage < 1) 
				    toPage = 1;

			    fromPage = Math.Min(fromPage, this.totalRenderedPageCount);
			    toPage = Math.Min(toPage, this.totalRenderedPageCount);

			    // The dialog type is looked up by its full name and created through its
			    // parameterless constructor; if the type is not found, CreateInstance receives
			    // null and throws.
			    var assemblyWpf = Assembly.Load("Stimulsoft.Report.Wpf");
			    var printTypeDialog = assemblyWpf.GetType("Stimulsoft.Report.Wpf.Print.StiWpfPrintDialog");
			    var printDialog = Activator.CreateInstance(printTypeDialog);
			    // The PrintDocument does the drawing: for each page OnQueryPageSettings sets the
			    // paper, then OnPrintPage draws the sheet.
			    var document = new PrintDocument();
			    document.PrinterSettings.MaximumPage = this.totalRenderedPageCount;
			    document.PrintController = new StandardPrintController();
			    document.PrintPage += OnPrintPage;
			    document.QueryPageSettings += OnQueryPageSettings;

			    // The dialog is set up through reflected property names; a property missing on the
			    // dialog type makes GetProperty return null and the SetValue call throw.
			    printTypeDialog.GetProperty("AllowPrintToFile").SetValue(printDialog, true, null);
			    printTypeDialog.GetProperty("AllowSomePages").SetValue(printDialog, true, null);
			    printTypeDialog.GetProperty("Document").SetValue(printDialog, document, null);
			    printTypeDialog.GetProperty("RenderedReport").SetValue(printDialog, this.report, null);

			    // Reset on every call so dialog-wide overrides from an earlier print do not carry
			    // into this one.
			    this.allPagesPaperSize = null;
			    this.allPagesPaperSource = null;
			    this.isLandscape = false;
					
				System.Drawing.Printing.PaperSize oldPaperSize = null;
				System.Drawing.Printing.PaperSource oldPaperSource = null;
				// The starting paper size and source are only captured when one of the two options
				// needs them. The dialog holds this same document and can change its
				// DefaultPageSettings.
				if (StiOptions.Print.UsePaperSizeAndSourceFromPrintDialogIfTheyChanged || StiOptions.Print.UsePaperSizeAndSourceFromPrintDialogAlways)
				{
					oldPaperSize = document.DefaultPageSettings.PaperSize;
					oldPaperSource = document.DefaultPageSettings.PaperSource;
				}

				// The reflected dialog must be an StiWindow; the cast throws for any other type.
				var window = (StiWindow)printDialog;

				// A dialog is shown only when both the report setting and the argument allow it; a
				// null result from ShowDialog is treated like false, as Cancel.
				if (this.report.PrinterSettings.ShowDialog && showPrintDialog)
				{
				    bool? dialogRes = window.ShowDialog();
					if (dialogRes == null)
						this.report.PrinterSettings.PrintDialogResult = System.Windows.Forms.DialogResult.Cancel;
					else if ((bool)dialogRes)
						this.report.PrinterSettings.PrintDialogResult = System.Windows.Forms.DialogResult.OK;
					else
						this.report.PrinterSettings.PrintDialogResult = System.Windows.Forms.DialogResult.Cancel;
				}
				else
				{
					this.report.PrinterSettings.PrintDialogResult = System.Windows.Forms.DialogResult.None;
				}

			    // These are read after the dialog has closed. OnPrintPage uses correctedPages[i]
			    // as the list of rendered page indexes drawn on the sheet printed for page index
			    // i.
			    var pagesPerSheetProperty = printTypeDialog.GetProperty("PagesPerSheet");
			    this.pagesPerSheet = (int)pagesPerSheetProperty.GetValue(printDialog, null);

			    var correctedPagesProperty = printTypeDialog.GetProperty("CorrectedPages");
			    this.correctedPages = (List<List<int>>)correctedPagesProperty.GetValue(printDialog, null);

			    var printerSettingsProperty = printTypeDialog.GetProperty("PrinterSettings");
			    var printerSettings = printerSettingsProperty.GetValue(printDialog, null);

			    // The dialog's PrinterSettings object is read through reflection on the
			    // System.Drawing PrinterSettings type. Printer name, print-to-file and duplex are
			    // copied onto the document's own settings.
			    Type type = typeof(System.Drawing.Printing.PrinterSettings);
			    PropertyInfo propertyPrinterName = type.GetProperty("PrinterName");
			    object valuePrinterName = propertyPrinterName.GetValue(printerSettings, null);
			    document.PrinterSettings.PrinterName = (string)valuePrinterName;

			    PropertyInfo propertyPrintToFile = type.GetProperty("PrintToFile");
			    object valuePrintToFile = propertyPrintToFile.GetValue(printerSettings, null);
			    document.PrinterSettings.PrintToFile = (bool)valuePrintToFile;

			    PropertyInfo propertyDuplex = type.GetProperty("Duplex");
			    object valueDuplex = propertyDuplex.GetValue(printerSettings, null);
			    document.PrinterSettings.Duplex = (System.Drawing.Printing.Duplex)valueDuplex;

			    PropertyInfo propertyCopies = type.GetProperty("Copies");
			    // Copies and MaximumCopies from the dialog's settings are only read here; further
			    // down they decide whether the requested copy count is written back.
			    int valueCopies = Convert.ToInt32(propertyCopies.GetValue(printerSettings, null));

			    PropertyInfo propertyDefaultPageSettings = type.GetProperty("DefaultPageSettings");
			    object valueDefaultPageSettings = propertyDefaultPageSettings.GetValue(printerSettings, null);

			    Type typePageSettings = typeof(System.Drawing.Printing.PageSettings);
			    PropertyInfo propertyLandscape = typePageSettings.GetProperty("Landscape");
			    object valueLandscape = propertyLandscape.GetValue(valueDefaultPageSettings, null);
			    // Landscape is also kept in isLandscape, because OnQueryPageSettings forces
			    // landscape on every page and OnPrintPage switches to its fit-to-sheet scaling
			    // when the flag is set.
			    document.DefaultPageSettings.Landscape = (bool)valueLandscape;
			    this.isLandscape = (bool)valueLandscape;

			    // PaperKind is optional on the dialog type. When it is present and non-null, every
			    // rendered page's PaperSize is overridden with it later in this method.
			    var propertyPaperKind = printTypeDialog.GetProperty("PaperKind");
			    if (propertyPaperKind != null)
			    {
				    var val = propertyPaperKind.GetValue(printDialog, null);
				    this.paperKind = (System.Drawing.Printing.PaperKind?)val;
			    }

			    PropertyInfo propertyColor = typePageSettings.GetProperty("Color");
			    object valueColor = propertyColor.GetValue(valueDefaultPageSettings, null);
			    document.DefaultPageSettings.Color = (bool)valueColor;

			    PropertyInfo propertyMaximumCopies = type.GetProperty("MaximumCopies");
			    int valueMaximumCopies = Convert.ToInt32(propertyMaximumCopies.GetValue(printerSettings, null));

			    // Example: copies is 3, the dialog shows 1 copy and the printer allows at most 1,
			    // so 3 is written into the dialog's PrinterSettings object.
			    if (copies > 1 && valueCopies == 1 && valueMaximumCopies == 1)
			    {
				    propertyCopies.SetValue(printerSettings, (short)Math.Max(copies, 1), null);
			    }

			    // The job name falls back from ReportAlias to ReportName, and then to a fixed text
			    // when both are empty.
			    string reportAlias = this.report.ReportAlias;
			    if (string.IsNullOrEmpty(reportAlias)) reportAlias = this.report.ReportName;
			    if (string.IsNullOrEmpty(reportAlias)) reportAlias = "Stimulsoft Document";

			    // Printing continues only with OK and at least one page group. Every other
			    // outcome, including None when no dialog was shown, is rewritten to Cancel in the
			    // else branch.
			    if (this.report.PrinterSettings.PrintDialogResult == System.Windows.Forms.DialogResult.OK &&
				    correctedPages.Count > 0 /* Selected Pages exists */)
			    {
				    var propertyDocument = printTypeDialog.GetProperty("Document");
				    var valueDocument = propertyDocument.GetValue(printDialog, null);

				    Type typePrintDocument = typeof(System.Drawing.Printing.PrintDocument);
				    PropertyInfo propertyDocumentName = typePrintDocument.GetProperty("DocumentName");
				    propertyDocumentName.SetValue(valueDocument, reportAlias, null);

				    // FromPage and ToPage from the dialog are stored in the fields here; once
				    // printing starts, the clamped parameter values are assigned to the same
				    // fields.
				    PropertyInfo propertyFromPage = type.GetProperty("FromPage");
				    this.fromPage = (int)propertyFromPage.GetValue(printerSettings, null);

				    PropertyInfo propertyToPage = type.GetProperty("ToPage");
				    this.toPage = (int)propertyToPage.GetValue(printerSettings, null);

				    // With the IfTheyChanged option, the dialog's paper applies to all pages only
				    // when it is a different object from the one captured before the dialog. With
				    // the Always option it applies unconditionally. OnQueryPageSettings applies
				    // these values last, over per-page choices.
				    if (StiOptions.Print.UsePaperSizeAndSourceFromPrintDialogIfTheyChanged && document.DefaultPageSettings.PaperSize != oldPaperSize || StiOptions.Print.UsePaperSizeAndSourceFromPrintDialogAlways)
					    this.allPagesPaperSize = document.DefaultPageSettings.PaperSize;

				    if (StiOptions.Print.UsePaperSizeAndSourceFromPrintDialogIfTheyChanged && document.DefaultPageSettings.PaperSource != oldPaperSource || StiOptions.Print.UsePaperSizeAndSourceFromPrintDialogAlways)
					    this.allPagesPaperSource = document.DefaultPageSettings.PaperSource;
			    }
			    else
			    {
				    this.report.PrinterSettings.PrintDialogResult = System.Windows.Forms.DialogResult.Cancel;
			    }

			    if (this.report.PrinterSettings.PrintDialogResult == System.Windows.Forms.DialogResult.OK ||
			        this.report.PrinterSettings.PrintDialogResult == System.Windows.Forms.DialogResult.None)
			    {
				    // With this option, the final document settings are written back into
				    // report.PrinterSettings after the dialog.
				    if (StiOptions.Print.StorePrinterSettingsInReportAfterPrintDialog)
				    {
					    this.report.PrinterSettings.Collate = document.PrinterSettings.Collate;
					    this.report.PrinterSettings.Copies = document.PrinterSettings.Copies;
					    this.report.PrinterSettings.Duplex = document.PrinterSettings.Duplex;
					    this.report.PrinterSettings.PrinterName = document.PrinterSettings.PrinterName;
				    }

				    this.toPage = toPage;
				    this.fromPage = fromPage;

				    // When more copies are wanted than the printer's MaximumCopies, the document
				    // is printed count times with Copies set to 1. Example: Copies 3 with
				    // MaximumCopies 1 gives three passes through the loop below.
				    int count = 1;
				    int copiesCount = document.PrinterSettings.Copies;
				    if (copiesCount > 1 && document.PrinterSettings.MaximumCopies < copiesCount)
				    {
					    count = copiesCount;
					    document.PrinterSettings.Copies = (short)1;
				    }

				    if (this.paperSize != null && document.PrinterSettings.DefaultPageSettings.PaperSize != this.paperSize)
					    document.PrinterSettings.DefaultPageSettings.PaperSize = this.paperSize;

				    // Each page's own PaperSize is saved in pagesPaperKindCollection, in
				    // RenderedPages order, before being replaced by the dialog's kind. OnPrintPage
				    // puts the saved kind back by page index before drawing that page.
				    if (this.paperKind != null)
				    {
					    foreach (StiPage page in this.report.RenderedPages)
					    {
						    this.pagesPaperKindCollection.Add(page.PaperSize);

						    if (page.PaperSize != this.paperKind.Value)
						    {
							    page.PaperSize = this.paperKind.Value;
						    }
					    }
				    }

				    // Each pass resets the page state through BeginPrint and restores it in
				    // StopPrint, even when document.Print throws.
				    for (int index = 0; index < count; index++)
				    {
						BeginPrint(fromPage, toPage);

						try
						{
							document.Print();
						}
						catch (Exception ex)
						{
							// The exception is logged and rethrown only when
							// StiExceptionProvider.Show returns true; otherwise the loop goes on
							// with the next copy pass.
							ex.Log(this);
							if (StiExceptionProvider.Show(ex))
								throw;
						}
						finally
						{
							StopPrint();
						}

					    // Collect, optionally wait for pending finalizers, then collect again, so
					    // objects released by finalizers in the first pass are also reclaimed
					    // after each pass.
					    GC.Collect();

					    if (StiOptions.Engine.AllowWaitForPendingFinalizers)
						    GC.WaitForPendingFinalizers();
					    GC.Collect();
				    }
			    }
			    else
			    {
				    // A refused dialog marks the report as stopped; OnPrintPage checks this flag
				    // and cancels the document.
				    this.report.IsStopped = true;
			    }
			}
			else
			{
				try
				{
					#region WPF printing
					// Standard WPF PrintDialog route. A PrintTicket passed in as object replaces
					// the dialog's default ticket; any other type is dropped by the as-cast.
					var oldPrintTicket = printTicketObject as PrintTicket;
					System.Windows.Controls.PrintDialog printDialog = new System.Windows.Controls.PrintDialog();
					// Lets the user choose a range, which is read back from PageRange after the
					// dialog.
					printDialog.UserPageRangeEnabled = true;

					if (oldPrintTicket != null)
						printDialog.PrintTicket = oldPrintTicket;

					// Same clamping as the other branch, but into a local count, because this
					// route does not use the OnPrintPage fields.
					int totalRenderedPageCount = report.GetTotalRenderedPageCount();

					if (totalRenderedPageCount < 1) totalRenderedPageCount = 1;

					if (toPage == -1 || toPage == 0) toPage = totalRenderedPageCount;
					if (fromPage < 1) fromPage = 1;
					if (toPage < 1) toPage = 1;

					fromPage = Math.Min(fromPage, totalRenderedPageCount);
					toPage = Math.Min(toPage, totalRenderedPageCount);

					// The dialog's page bounds are the clamped range itself, so the user can only
					// pick pages inside what the caller asked for.
					printDialog.MinPage = (uint)fromPage;
					printDialog.MaxPage = (uint)toPage;

					// A null CopyCount compares false against 1, so only an explicit count of 1 or
					// less is replaced. A positive copies argument wins over
					// report.PrinterSettings.Copies.
					int? copiesCount = printDialog.PrintTicket.CopyCount;
					if (copiesCount <= 1)
					{
						if (copies > 0)
						{
							printDialog.PrintTicket.CopyCount = copies;
						}
						else
						{
							printDialog.PrintTicket.CopyCount = report.PrinterSettings.Copies;
						}
					}

					// Collate and Duplex come from the report settings. Vertical maps to
					// short-edge and Horizontal to long-edge two-sided printing; other Duplex
					// values, such as Default, leave the ticket's duplexing as it is.
					printDialog.PrintTicket.Collation = report.PrinterSettings.Collate ? System.Printing.Collation.Collated : System.Printing.Collation.Uncollated;
					switch (report.PrinterSettings.Duplex)
					{
						case System.Drawing.Printing.Duplex.Vertical:
							printDialog.PrintTicket.Duplexing = System.Printing.Duplexing.TwoSidedShortEdge;
							break;
						case System.Drawing.Printing.Duplex.Horizontal:
							printDialog.PrintTicket.Duplexing = System.Printing.Duplexing.TwoSidedLongEdge;
							break;
						case System.Drawing.Printing.Duplex.Simplex:
							printDialog.PrintTicket.Duplexing = System.Printing.Duplexing.OneSided;
							break;
					}
					// The report's PrinterName takes precedence; the printerName argument is only
					// used when the report's name is empty.
					if (!string.IsNullOrEmpty(this.report.PrinterSettings.PrinterName) || !string.IsNullOrEmpty(printerName))
					{
						PrintServer server = null;
						string serverName = null;
						string queueName = null;

						if (!string.IsNullOrEmpty(report.PrinterSettings.PrinterName))
						{
							queueName = report.PrinterSettings.PrinterName;

							if (report.PrinterSettings.PrinterName.StartsWith("\\\\") && !report.PrinterSettings.PrinterName.Contains("http://"))
							{
								int index = report.PrinterSettings.PrinterName.IndexOf('\\', 2);
								if (index != -1)
								{
									serverName = report.PrinterSettings.PrinterName.Substring(0, index);
									queueName = report.PrinterSettings.PrinterName.Substring(index + 1);
									server = new PrintServer(serverName);
								}
							}

							if (server == null)
								server = new System.Printing.LocalPrintServer();

							// Any exception from creating the server or looking up the queue
							// reaches the outer catch of this branch.
							PrintQueue printQueue = server.GetPrintQueue(queueName);
							printDialog.PrintQueue = printQueue;
						}
						else if (!string.IsNullOrEmpty(printerName))
						{
							// Same split as above, applied to the printerName argument.
							queueName = printerName;

							if (printerName.StartsWith("\\\\") && !printerName.Contains("http://"))
							{
								int index = printerName.IndexOf('\\', 2);
								if (index != -1)
								{
									serverName = printerName.Substring(0, index);
									queueName = printerName.Substring(index + 1);
									server = new PrintServer(serverName);
								}
							}

							if (server == null)
								server = new System.Printing.LocalPrintServer();

							PrintQueue printQueue = server.GetPrintQueue(queueName);
							printDialog.PrintQueue = printQueue;
						}
					}

					// PageRange starts as the clamped range; after the dialog it is read back and
					// may hold the user's choice.
					printDialog.PageRange = new PageRange(fromPage, toPage);

					// Without a dialog the result is None, which still prints with the preset
					// range and queue.
					if (this.report.PrinterSettings.ShowDialog && showPrintDialog)
					{
						bool? result = printDialog.ShowDialog();
						if (result == null)
							this.report.PrinterSettings.PrintDialogResult = System.Windows.Forms.DialogResult.Cancel;
						else if ((bool)result)
							this.report.PrinterSettings.PrintDialogResult = System.Windows.Forms.DialogResult.OK;
						else
							this.report.PrinterSettings.PrintDialogResult = System.Windows.Forms.DialogResult.Cancel;
					}
					else
					{
						this.report.PrinterSettings.PrintDialogResult = System.Windows.Forms.DialogResult.None;
					}

					if (this.report.PrinterSettings.PrintDialogResult == System.Windows.Forms.DialogResult.OK || this.report.PrinterSettings.PrintDialogResult == System.Windows.Forms.DialogResult.None)
					{
						// From here on the range is whatever PageRange holds, so without a dialog
						// it equals the clamped values set above.
						fromPage = printDialog.PageRange.PageFrom;
						toPage = printDialog.PageRange.PageTo;

						try
						{
							BeginPrint(fromPage, toPage);

							// Pages are grouped into runs that share orientation, size and paper
							// kind, and each run becomes a separate job with its own ticket
							// settings.
							List<Range> ranges = StiWpfPrintProvider.GetRanges(report, fromPage, toPage);
							foreach (Range range in ranges)
							{
								// With several jobs, each name gets the run's page numbers,
								// zero-padded by the rendered page count. With 150 pages, run 5 to
								// 12 is named "Alias 005-012"; with 40 pages it is "Alias 05-12".
								string reportAlias = string.IsNullOrEmpty(report.ReportAlias) ? report.ReportName : report.ReportAlias;

								if (ranges.Count > 1)
								{
									if (report.RenderedPages.Count > 99)
										reportAlias = string.Format("{0} {1:D3}-{2:D3}", reportAlias, range.fromPage, range.toPage);
									else if (report.RenderedPages.Count > 9)
										reportAlias = string.Format("{0} {1:D2}-{2:D2}", reportAlias, range.fromPage, range.toPage);
									else
										reportAlias = string.Format("{0} {1}-{2}", reportAlias, range.fromPage, range.toPage);
								}

								int pageWidth = 0;
								int pageHeight = 0;
								// GetPageIndex maps the run's first printed page number to an
								// index in RenderedPages, and that page's format sets the ticket
								// for the whole run.
								int pageIndex = report.GetPageIndex(range.fromPage, out pageWidth, out pageHeight);

								double printableAreaWidth = 0;
								double printableAreaHeight = 0;
								StiWpfPrintProvider.SetPrintTicketFromPage(printDialog, report.RenderedPages[pageIndex], out printableAreaWidth, out printableAreaHeight);

								// The paginator gets the run's page numbers, the printable area
								// computed for its first page and the Progress set up by
								// BeginPrint.
								var doc = new StiWpfDocumentPaginator(this.report, range.fromPage, range.toPage, printableAreaWidth, printableAreaHeight, this.Progress);
								try
								{
									printDialog.PrintDocument(doc, reportAlias);
								}
								catch (FileFormatException ffe)
								{
									// The job is retried only when AllowPrintWithoutFontSubsetting
									// is set. The retry uses a new paginator for the same run and
									// goes through a temporary XPS file.
									if (!StiOptions.Print.AllowPrintWithoutFontSubsetting)
										throw;

									ffe.Log(this);

									var doc2 = new StiWpfDocumentPaginator(this.report, range.fromPage, range.toPage, printableAreaWidth, printableAreaHeight, this.Progress);
									PrintWithoutFontSubsetting(printDialog, doc2, reportAlias);
								}
							}
						}
						finally
						{
							// StopPrint runs once after all runs, even when a job throws, and
							// before the exception reaches the outer catch.
							StopPrint();
						}

						GC.Collect();

						if (StiOptions.Engine.AllowWaitForPendingFinalizers)
							GC.WaitForPendingFinalizers();
						GC.Collect();
					}
					else
					{
						// A refused dialog marks the report stopped and resets PrintDialogResult
						// to None; the other branch leaves Cancel in place instead.
						report.IsStopped = true;
						report.PrinterSettings.PrintDialogResult = System.Windows.Forms.DialogResult.None;
					}
					#endregion
				}
				catch (Exception exc)
				{
					// Exceptions from this route are rethrown only when
					// StiWpfExceptionProvider.Show returns true; otherwise Print returns normally.
					if (Stimulsoft.Report.Wpf.StiWpfExceptionProvider.Show(exc))
						throw;
				}
			}
		}

		/// <summary>
		/// Fallback job route: writes the pages to a temporary XPS file with fonts not subset, then
		/// hands that file to the dialog's queue with the dialog's ticket. A queue must already be
		/// selected, otherwise InvalidOperationException is thrown.
		/// </summary>
		[SecuritySafeCritical]
		private static void PrintWithoutFontSubsetting(System.Windows.Controls.PrintDialog printDialog, System.Windows.Documents.DocumentPaginator document, string name)
		{
			var printQueue = printDialog.PrintQueue;
			if (printQueue == null)
				throw new InvalidOperationException("The print queue is not selected.");

			// The GUID in the name gives each attempt its own file in the temp folder.
			var path = Path.Combine(Path.GetTempPath(), $"Sti{Guid.NewGuid():N}.xps");
			try
			{
				WriteXpsWithoutFontSubsetting(path, document);
				// The file is deleted in finally whether AddJob returns or throws. Errors while
				// deleting are swallowed, so the caller sees the job result or the original
				// exception.
				printQueue.AddJob(name, path, true, printDialog.PrintTicket);
			}
			finally
			{
				try
				{
					if (File.Exists(path))
						File.Delete(path);
				}
				catch
				{
					// ignore
				}
			}
		}

		/// <summary>
		/// Serializes the paginator's pages into an XPS package at path with the font subsetting
		/// policy set to None. The package is closed in finally even when serialization throws.
		/// </summary>
		[SecuritySafeCritical]
		private static void WriteXpsWithoutFontSubsetting(string path, System.Windows.Documents.DocumentPaginator document)
		{
			#region Create and Use XpsDocument
			System.Windows.Xps.Packaging.XpsDocument xpsDoc = null;

			try
			{
				// Fast compression favours speed over package size.
				const System.IO.Packaging.CompressionOption compressionOption = System.IO.Packaging.CompressionOption.Fast;
				xpsDoc = new System.Windows.Xps.Packaging.XpsDocument(path, FileAccess.ReadWrite, compressionOption);

				var xsm = new System.Windows.Xps.Serialization.XpsSerializationManager(new System.Windows.Xps.Serialization.XpsPackagingPolicy(xpsDoc), false);
				xsm.SetFontSubsettingPolicy(System.Windows.Xps.Serialization.FontSubsetterCommitPolicies.None);

				// SaveAsXaml writes the pages through the serialization manager, and Commit
				// flushes them into the package before it is closed.
				xsm.SaveAsXaml(document);
				xsm.Commit();
			}
			finally
			{
				if (xpsDoc != null)
					xpsDoc.Close();
			}
			#endregion
		}

		/// <summary>
		/// Prepares one print pass: clears IsPrinted flags, starts numbering at fromPage, saves the
		/// counters that StopPrint restores and optionally opens a progress window.
		/// </summary>
		private void BeginPrint(int fromPage, int toPage)
		{
			// In cache mode the pages are not walked here, so their IsPrinted flags keep whatever
			// value they had.
			if (!this.report.RenderedPages.CacheMode)
			{
				foreach (StiPage page in this.report.RenderedPages)
				{
					page.IsPrinted = false;
				}
			}
			this.report.PageNumber = fromPage;

			// resPageNumber is saved after PageNumber was set, so StopPrint puts PageNumber back
			// to fromPage, not to its value before the call.
			this.resCurrentPrintPage = this.report.CurrentPrintPage;
			this.resPageNumber = this.report.PageNumber;
			// OnPrintPage and OnQueryPageSettings recompute CurrentPrintPage from PageNumber for
			// every page, so 0 is only a starting value.
			this.report.CurrentPrintPage = 0;

			#region Progress
			if (StiOptions.Wpf.AllowPrintingProgress)
			{
				// The progress object comes from the GUI options for WPF mode; StopPrint closes
				// and clears it.
				this.Progress = StiGuiOptions.GetProgressInformation(Base.StiGuiMode.Wpf);
				this.Progress.Start(StiLocalization.Get("Export", "PrintingReport"));
			}
			#endregion
		}

		/// <summary>
		/// Undoes BeginPrint by restoring the saved counters and closing the progress window. It is
		/// called from finally blocks, so it also runs after a failed print.
		/// </summary>
		private void StopPrint()
		{
			this.report.CurrentPrintPage = this.resCurrentPrintPage;
			this.report.PageNumber = this.resPageNumber;
			if (this.Progress != null)
			{
				this.Progress.Close();
				this.Progress = null;
			}
		}

		/// <summary>
		/// Sets the dialog ticket's media size and orientation from a rendered page and returns the
		/// printable area to lay pages out in. A PaperKind with a known media name is applied
		/// directly; Custom or unmapped kinds go through GetPrintableArea, which searches the
		/// printer's paper list.
		/// </summary>
		[SecuritySafeCritical]
		public static void SetPrintTicketFromPage(System.Windows.Controls.PrintDialog printDialog, StiPage page, out double printableAreaWidth, out double printableAreaHeight)
		{
			double pageWidth = page.Unit.ConvertToHInches(page.PageWidth);
			double pageHeight = page.Unit.ConvertToHInches(page.PageHeight);
			double originalPageWidth = pageWidth;
			double originalPageHeight = pageHeight;
			// A landscape page on a ticket still set to portrait has its dimensions swapped, so
			// 1100 by 850 becomes 850 by 1100 before the paper is chosen.
			if (page.Orientation == StiPageOrientation.Landscape)
			{
				if (printDialog.PrintTicket.PageOrientation == System.Printing.PageOrientation.Portrait)
				{
					pageWidth = pageHeight;
					pageHeight = originalPageWidth;
				}
			}

			var wpfPageOrientation = page.Orientation == StiPageOrientation.Landscape ? PageOrientation.Landscape : PageOrientation.Portrait;
			var pageName = GetPageMediaSizeName(page.PaperSize);
			// For Unknown, GetPrintableArea sets the ticket's media itself. The area it returns is
			// swapped back for a landscape page on a portrait ticket, undoing the earlier swap.
			if (pageName == PageMediaSizeName.Unknown)
			{
				var pageArea = GetPrintableArea(printDialog, pageWidth, pageHeight, wpfPageOrientation);
				printableAreaWidth = pageArea.Width;
				printableAreaHeight = pageArea.Height;
				if (page.Orientation == StiPageOrientation.Landscape)
				{
					if (printDialog.PrintTicket.PageOrientation == PageOrientation.Portrait)
					{
						printableAreaWidth = pageArea.Height;
						printableAreaHeight = pageArea.Width;
					}
				}

				TryValidatePrintTicket(printDialog);

				return;
			}

			// The 0.96 factor scales the page dimensions for PageMediaSize, whose units are 1/96
			// inch; a value of 1000 becomes 960.
			printDialog.PrintTicket.PageMediaSize = new PageMediaSize(pageName, pageWidth * 0.96, pageHeight * 0.96);
			printDialog.PrintTicket.PageOrientation = wpfPageOrientation;

			TryValidatePrintTicket(printDialog);
			// The printable area is read after validation, so it follows the ticket the queue
			// returned.
			printableAreaWidth = printDialog.PrintableAreaWidth;
			printableAreaHeight = printDialog.PrintableAreaHeight;
		}

		/// <summary>
		/// Merges the ticket with the queue's capabilities and keeps the validated result. Without
		/// a queue or ticket nothing happens, and if validation throws, the original ticket is put
		/// back.
		/// </summary>
		[SecuritySafeCritical]
		private static void TryValidatePrintTicket(System.Windows.Controls.PrintDialog printDialog)
		{
			if (printDialog.PrintQueue != null && printDialog.PrintTicket != null)
			{
				var printTicket = printDialog.PrintTicket;
				try
				{
					var result = printDialog.PrintQueue.MergeAndValidatePrintTicket(printTicket, null);
					printDialog.PrintTicket = result.ValidatedPrintTicket;
				}
				catch
				{
					printDialog.PrintTicket = printTicket;
				}
			}
		}

		/// <summary>
		/// Finds printer paper for the page size and sets the ticket from it. An exact width and
		/// height match in either orientation returns the dialog's printable area at once.
		/// Otherwise the closest paper by summed width and height difference is used, and the
		/// returned size depends on UseNewWpfPrintingMethod.
		/// </summary>
		[SecuritySafeCritical]
		private static System.Windows.Size GetPrintableArea(System.Windows.Controls.PrintDialog printDialog, double originalPageWidth, double originalPageHeight, PageOrientation pageOrientation)
		{
			// Rounded to whole numbers because PaperSize dimensions are integers and are compared
			// for equality below.
			int width = (int)Math.Round(originalPageWidth, 0);
			int height = (int)Math.Round(originalPageHeight, 0);
			double distance = double.MaxValue;
			PaperSize paperSize = null;
			PageMediaSizeName pageTypeName = PageMediaSizeName.Unknown;
			// A new PrinterSettings starts on the default printer and is pointed at the dialog's
			// queue by name, so PaperSizes lists that queue's papers.
			PrinterSettings settings = new PrinterSettings();

			if (printDialog.PrintQueue != null)
			{
				if (settings.PrinterName != printDialog.PrintQueue.Name)
				{
					settings.PrinterName = printDialog.PrintQueue.Name;
				}
			}

			if (settings.PaperSizes != null)
			{
				foreach (PaperSize item in settings.PaperSizes)
				{
					// An exact match sets the named media and orientation; for landscape the
					// printable width and height are swapped on return. If reading the printable
					// area throws, the rounded page size is returned instead.
					if (item.Width == width && item.Height == height || item.Height == width && item.Width == height)
					{
						pageTypeName = GetPageMediaSizeName(item.Kind);
						if (printDialog.PrintTicket != null)
						{
							printDialog.PrintTicket.PageMediaSize = new PageMediaSize(pageTypeName, width * 0.96, height * 0.96);
							printDialog.PrintTicket.PageOrientation = pageOrientation;
							try
							{
								if (pageOrientation == PageOrientation.Portrait)
								{
									return new System.Windows.Size(printDialog.PrintableAreaWidth, printDialog.PrintableAreaHeight);
								}
								else
								{
									return new System.Windows.Size(printDialog.PrintableAreaHeight, printDialog.PrintableAreaWidth);
								}
							}
							catch
							{
								return new System.Windows.Size(width, height);
							}
						}
					}

					// Distance example: page 850x1100 against paper 827x1169 gives 23 + 69 = 92.
					// The paper with the smallest sum is kept, and the first one wins on ties
					// because the comparison is strict.
					double currentDestance = Math.Abs(item.Width - width) + Math.Abs(item.Height - height);

					if (currentDestance < distance)
					{
						distance = currentDestance;
						paperSize = item;
					}
				}
			}

			if (printDialog.PrintTicket != null && paperSize != null)
			{
				// New method: the ticket gets a nameless media size of the page's own dimensions,
				// and the rounded page size is returned unchanged.
				if (StiOptions.Wpf.UseNewWpfPrintingMethod)
				{
					printDialog.PrintTicket.PageMediaSize = new PageMediaSize(originalPageWidth * 0.96, originalPageHeight * 0.96);
					printDialog.PrintTicket.PageOrientation = pageOrientation;
					return new System.Windows.Size(width, height);
				}
				else
				{
					// Old method: the nearest paper is set first to read its printable area, and
					// the printable-to-paper ratio of each dimension is taken. The ticket is then
					// switched to the page's own size and the rounded page size is scaled by those
					// ratios; ratios 0.9 and 0.95 turn 1000x1200 into 900x1140.
					pageTypeName = GetPageMediaSizeName(paperSize.Kind);
					printDialog.PrintTicket.PageMediaSize = new PageMediaSize(pageTypeName, paperSize.Width * 0.96, paperSize.Height * 0.96);
					// Paper orientation follows the paper's shape, and a square paper counts as
					// landscape.
					printDialog.PrintTicket.PageOrientation = paperSize.Width < paperSize.Height ? PageOrientation.Portrait : PageOrientation.Landscape;
					double proportionWidth = printDialog.PrintableAreaWidth / paperSize.Width;
					double proportionHeigth = printDialog.PrintableAreaHeight / paperSize.Height;
					printDialog.PrintTicket.PageMediaSize = new PageMediaSize(originalPageWidth * 0.96, originalPageHeight * 0.96);
					printDialog.PrintTicket.PageOrientation = pageOrientation;
					return new System.Windows.Size(width * proportionWidth, height * proportionHeigth);
				}
			}
			else
			{
				// When the printer lists no paper, the ticket gets the page's own dimensions and
				// the rounded page size is returned.
				printDialog.PrintTicket.PageMediaSize = new PageMediaSize(originalPageWidth * 0.96, originalPageHeight * 0.96);
				printDialog.PrintTicket.PageOrientation = pageOrientation;
				return new System.Windows.Size(width, height);
			}
		}

		/// <summary>
		/// Maps System.Drawing paper kinds to PrintTicket media names. Custom and any kind not
		/// listed give Unknown, which makes SetPrintTicketFromPage search the printer's paper list.
		/// B4 and IsoB4 both map to ISOB4.
		/// </summary>
		[SecuritySafeCritical]
		private static PageMediaSizeName GetPageMediaSizeName(System.Drawing.Printing.PaperKind pageKind)
		{
			if (pageKind == System.Drawing.Printing.PaperKind.A2) return PageMediaSizeName.ISOA2;
			if (pageKind == System.Drawing.Printing.PaperKind.A3) return PageMediaSizeName.ISOA3;
			if (pageKind == System.Drawing.Printing.PaperKind.A3Extra) return PageMediaSizeName.ISOA3Extra;
			if (pageKind == System.Drawing.Printing.PaperKind.A3Rotated) return PageMediaSizeName.ISOA3Rotated;
			if (pageKind == System.Drawing.Printing.PaperKind.A4) return PageMediaSizeName.ISOA4;
			if (pageKind == System.Drawing.Printing.PaperKind.A4Extra) return PageMediaSizeName.ISOA4Extra;
			if (pageKind == System.Drawing.Printing.PaperKind.A4Plus) return PageMediaSizeName.OtherMetricA4Plus;
			if (pageKind == System.Drawing.Printing.PaperKind.A4Rotated) return PageMediaSizeName.ISOA4Rotated;
			if (pageKind == System.Drawing.Printing.PaperKind.A5) return PageMediaSizeName.ISOA5;
			if (pageKind == System.Drawing.Printing.PaperKind.A5Extra) return PageMediaSizeName.ISOA5Extra;
			if (pageKind == System.Drawing.Printing.PaperKind.A5Rotated) return PageMediaSizeName.ISOA5Rotated;
			if (pageKind == System.Drawing.Printing.PaperKind.A6) return PageMediaSizeName.ISOA6;
			if (pageKind == System.Drawing.Printing.PaperKind.A6Rotated) return PageMediaSizeName.ISOA6Rotated;
			if (pageKind == System.Drawing.Printing.PaperKind.B4) return PageMediaSizeName.ISOB4;
			if (pageKind == System.Drawing.Printing.PaperKind.B4Envelope) return PageMediaSizeName.ISOB4Envelope;
			if (pageKind == System.Drawing.Printing.PaperKind.B4JisRotated) return PageMediaSizeName.JISB4Rotated;
			if (pageKind == System.Drawing.Printing.PaperKind.B5Envelope) return PageMediaSizeName.ISOB5Envelope;
			if (pageKind == System.Drawing.Printing.PaperKind.B5Extra) return PageMediaSizeName.ISOB5Extra;
			if (pageKind == System.Drawing.Printing.PaperKind.B5JisRotated) return PageMediaSizeName.JISB5Rotated;
			if (pageKind == System.Drawing.Printing.PaperKind.B6Jis) return PageMediaSizeName.JISB6;
			if (pageKind == System.Drawing.Printing.PaperKind.B6JisRotated) return PageMediaSizeName.JISB6Rotated;
			if (pageKind == System.Drawing.Printing.PaperKind.C3Envelope) return PageMediaSizeName.ISOC3Envelope;
			if (pageKind == System.Drawing.Printing.PaperKind.C4Envelope) return PageMediaSizeName.ISOC4Envelope;
			if (pageKind == System.Drawing.Printing.PaperKind.C5Envelope) return PageMediaSizeName.ISOC5Envelope;
			if (pageKind == System.Drawing.Printing.PaperKind.C6Envelope) return PageMediaSizeName.ISOC6Envelope;
			if (pageKind == System.Drawing.Printing.PaperKind.CSheet) return PageMediaSizeName.NorthAmericaArchitectureCSheet;
			if (pageKind == System.Drawing.Printing.PaperKind.Custom) return PageMediaSizeName.Unknown;
			if (pageKind == System.Drawing.Printing.PaperKind.DLEnvelope) return PageMediaSizeName.ISODLEnvelope;
			if (pageKind == System.Drawing.Printing.PaperKind.DSheet) return PageMediaSizeName.NorthAmericaArchitectureDSheet;
			if (pageKind == System.Drawing.Printing.PaperKind.ESheet) return PageMediaSizeName.NorthAmericaArchitectureESheet;
			if (pageKind == System.Drawing.Printing.PaperKind.Executive) return PageMediaSizeName.NorthAmericaExecutive;
			if (pageKind == System.Drawing.Printing.PaperKind.Folio) return PageMediaSizeName.OtherMetricFolio;
			if (pageKind == System.Drawing.Printing.PaperKind.GermanLegalFanfold) return PageMediaSizeName.NorthAmericaGermanLegalFanfold;
			if (pageKind == System.Drawing.Printing.PaperKind.GermanStandardFanfold) return PageMediaSizeName.NorthAmericaGermanStandardFanfold;
			if (pageKind == System.Drawing.Printing.PaperKind.InviteEnvelope) return PageMediaSizeName.OtherMetricInviteEnvelope;
			if (pageKind == System.Drawing.Printing.PaperKind.IsoB4) return PageMediaSizeName.ISOB4;
			if (pageKind == System.Drawing.Printing.PaperKind.ItalyEnvelope) return PageMediaSizeName.OtherMetricItalianEnvelope;
			if (pageKind == System.Drawing.Printing.PaperKind.JapaneseDoublePostcard) return PageMediaSizeName.JapanDoubleHagakiPostcard;
			if (pageKind == System.Drawing.Printing.PaperKind.JapaneseDoublePostcardRotated) return PageMediaSizeName.JapanDoubleHagakiPostcardRotated;
			if (pageKind == System.Drawing.Printing.PaperKind.JapaneseEnvelopeChouNumber3) return PageMediaSizeName.JapanChou3Envelope;
			if (pageKind == System.Drawing.Printing.PaperKind.JapaneseEnvelopeChouNumber3Rotated) return PageMediaSizeName.JapanChou3EnvelopeRotated;
			if (pageKind == System.Drawing.Printing.PaperKind.JapaneseEnvelopeChouNumber4) return PageMediaSizeName.JapanChou4Envelope;
			if (pageKind == System.Drawing.Printing.PaperKind.JapaneseEnvelopeChouNumber4Rotated) return PageMediaSizeName.JapanChou4EnvelopeRotated;
			if (pageKind == System.Drawing.Printing.PaperKind.JapaneseEnvelopeKakuNumber2) return PageMediaSizeName.JapanKaku2Envelope;
			if (pageKind == System.Drawing.Printing.PaperKind.JapaneseEnvelopeKakuNumber2Rotated) return PageMediaSizeName.JapanKaku2EnvelopeRotated;
			if (pageKind == System.Drawing.Printing.PaperKind.JapaneseEnvelopeKakuNumber3) return PageMediaSizeName.JapanKaku3Envelope;
			if (pageKind == System.Drawing.Printing.PaperKind.JapaneseEnvelopeKakuNumber3Rotated) return PageMediaSizeName.JapanKaku3EnvelopeRotated;
			if (pageKind == System.Drawing.Printing.PaperKind.JapaneseEnvelopeYouNumber4) return PageMediaSizeName.JapanYou4Envelope;
			if (pageKind == System.Drawing.Printing.PaperKind.JapaneseEnvelopeYouNumber4Rotated) return PageMediaSizeName.JapanYou4EnvelopeRotated;
			if (pageKind == System.Drawing.Printing.PaperKind.JapanesePostcard) return PageMediaSizeName.JapanHagakiPostcard;
			if (pageKind == System.Drawing.Printing.PaperKind.JapanesePostcardRotated) return PageMediaSizeName.JapanHagakiPostcardRotated;
			if (pageKind == System.Drawing.Printing.PaperKind.Legal) return PageMediaSizeName.NorthAmericaLegal;
			if (pageKind == System.Drawing.Printing.PaperKind.LegalExtra) return PageMediaSizeName.NorthAmericaLegalExtra;
			if (pageKind == System.Drawing.Printing.PaperKind.Letter) return PageMediaSizeName.NorthAmericaLetter;
			if (pageKind == System.Drawing.Printing.PaperKind.LetterExtra) return PageMediaSizeName.NorthAmericaLetterExtra;
			if (pageKind == System.Drawing.Printing.PaperKind.LetterPlus) return PageMediaSizeName.NorthAmericaLetterPlus;
			if (pageKind == System.Drawing.Printing.PaperKind.LetterRotated) return PageMediaSizeName.NorthAmericaLetterRotated;
			if (pageKind == System.Drawing.Printing.PaperKind.MonarchEnvelope) return PageMediaSizeName.NorthAmericaMonarchEnvelope;
			if (pageKind == System.Drawing.Printing.PaperKind.Note) return PageMediaSizeName.NorthAmericaNote;
			if (pageKind == System.Drawing.Printing.PaperKind.Number10Envelope) return PageMediaSizeName.NorthAmericaNumber10Envelope;
			if (pageKind == System.Drawing.Printing.PaperKind.Number11Envelope) return PageMediaSizeName.NorthAmericaNumber11Envelope;
			if (pageKind == System.Drawing.Printing.PaperKind.Number12Envelope) return PageMediaSizeName.NorthAmericaNumber12Envelope;
			if (pageKind == System.Drawing.Printing.PaperKind.Number14Envelope) return PageMediaSizeName.NorthAmericaNumber14Envelope;
			if (pageKind == System.Drawing.Printing.PaperKind.Number9Envelope) return PageMediaSizeName.NorthAmericaNumber9Envelope;
			if (pageKind == System.Drawing.Printing.PaperKind.PersonalEnvelope) return PageMediaSizeName.NorthAmericaPersonalEnvelope;
			if (pageKind == System.Drawing.Printing.PaperKind.Prc16K) return PageMediaSizeName.PRC16K;
			if (pageKind == System.Drawing.Printing.PaperKind.Prc16KRotated) return PageMediaSizeName.PRC16KRotated;
			if (pageKind == System.Drawing.Printing.PaperKind.Prc32K) return PageMediaSizeName.PRC32K;
			if (pageKind == System.Drawing.Printing.PaperKind.Prc32KBig) return PageMediaSizeName.PRC32KBig;
			if (pageKind == System.Drawing.Printing.PaperKind.Prc32KRotated) return PageMediaSizeName.PRC32KRotated;
			if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber1) return PageMediaSizeName.PRC1Envelope;
			if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber10) return PageMediaSizeName.PRC10Envelope;
			if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber10Rotated) return PageMediaSizeName.PRC10EnvelopeRotated;
			if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber1Rotated) return PageMediaSizeName.PRC1EnvelopeRotated;
			if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber2) return PageMediaSizeName.PRC2Envelope;
			if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber2Rotated) return PageMediaSizeName.PRC2EnvelopeRotated;
			if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber3) return PageMediaSizeName.PRC3Envelope;
			if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber3Rotated) return PageMediaSizeName.PRC3EnvelopeRotated;
			if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber4) return PageMediaSizeName.PRC4Envelope;
			if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber4Rotated) return PageMediaSizeName.PRC4EnvelopeRotated;
			if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber5) return PageMediaSizeName.PRC5Envelope;
			if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber5Rotated) return PageMediaSizeName.PRC5EnvelopeRotated;
			if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber6) return PageMediaSizeName.PRC6Envelope;
			if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber6Rotated) return PageMediaSizeName.PRC6EnvelopeRotated;
			if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber7) return PageMediaSizeName.PRC7Envelope;
			if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber7Rotated) return PageMediaSizeName.PRC7EnvelopeRotated;
			if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber8) return PageMediaSizeName.PRC8Envelope;
			if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber8Rotated) return PageMediaSizeName.PRC8EnvelopeRotated;
			if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber9) return PageMediaSizeName.PRC9Envelope;
			if (pageKind == System.Drawing.Printing.PaperKind.PrcEnvelopeNumber9Rotated) return PageMediaSizeName.PRC9EnvelopeRotated;
			if (pageKind == System.Drawing.Printing.PaperKind.Quarto) return PageMediaSizeName.NorthAmericaQuarto;
			if (pageKind == System.Drawing.Printing.PaperKind.Standard10x11) return PageMediaSizeName.NorthAmerica10x11;
			if (pageKind == System.Drawing.Printing.PaperKind.Standard10x14) return PageMediaSizeName.NorthAmerica10x14;
			if (pageKind == System.Drawing.Printing.PaperKind.Standard11x17) return PageMediaSizeName.NorthAmerica11x17;
			if (pageKind == System.Drawing.Printing.PaperKind.Standard9x11) return PageMediaSizeName.NorthAmerica9x11;
			if (pageKind == System.Drawing.Printing.PaperKind.Statement) return PageMediaSizeName.NorthAmericaStatement;
			if (pageKind == System.Drawing.Printing.PaperKind.Tabloid) return PageMediaSizeName.NorthAmericaTabloid;
			if (pageKind == System.Drawing.Printing.PaperKind.TabloidExtra) return PageMediaSizeName.NorthAmericaTabloidExtra;

			return PageMediaSizeName.Unknown;
		}

		/// <summary>
		/// Splits the printed pages into runs of consecutive pages with the same orientation,
		/// width, height and paper kind, then keeps only the parts inside fromPageGlobal to
		/// toPageGlobal. Page numbers count segments: a rendered page with SegmentPerWidth 2 and
		/// SegmentPerHeight 2 takes four numbers.
		/// </summary>
		[SecuritySafeCritical]
		public static List<Range> GetRanges(StiReport report, int fromPageGlobal, int toPageGlobal)
		{
			List<Range> ranges = new List<Range>();

			int currPage = 0;
			int startPage = 1;
			int pageNumber = 1;
			var newList = new List<StiPage>();

			// Each rendered page appears once per segment, so each list position is the printed
			// page number minus one.
			foreach (StiPage page in report.RenderedPages)
			{
				for (int indW = 0; indW < page.SegmentPerWidth; indW++)
				{
					for (int indH = 0; indH < page.SegmentPerHeight; indH++)
					{
						newList.Add(page);
					}
				}
			}

			// currPage indexes the first page of the current run. With formats A, A, B, the third
			// page differs, so Range(1,2) is closed and a new run starts at 3.
			foreach (StiPage nextPage in newList)
			{
				var currentPage = newList[currPage];

				if (currentPage.Orientation != nextPage.Orientation || 
                    currentPage.PageWidth != nextPage.PageWidth || 
                    currentPage.PageHeight != nextPage.PageHeight ||
                    currentPage.PaperSize != nextPage.PaperSize)
				{
					ranges.Add(new Range(startPage, pageNumber - 1));
					startPage = pageNumber;
					currPage = pageNumber - 1;
				}

				pageNumber++;
			}

			// pageNumber always exceeds currPage here, so the last run is always appended. With no
			// pages this gives Range(1,0), which the trimming below removes for any fromPageGlobal
			// of 1 or more.
			if (pageNumber != currPage - 1)
			{
				ranges.Add(new Range(startPage, pageNumber - 1));
			}

			// Runs wholly outside the global range are removed and overlapping runs are trimmed;
			// runs 1-2 and 3-3 with a global range of 2 to 3 become 2-2 and 3-3. index only moves
			// on when nothing was removed.
			int index = 0;
			while (index < ranges.Count)
			{
				var range = ranges[index];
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
					if (range.fromPage < fromPageGlobal) range.fromPage = fromPageGlobal;
					if (range.toPage > toPageGlobal) range.toPage = toPageGlobal;
					
					index++;
				}
			}

			return ranges;
		}

		/// <summary>
		/// Returns the printer's paper whose Kind equals the page's PaperSize. Custom pages, or a
		/// kind the printer does not list, fall through to the dimension-based overload.
		/// </summary>
		object GetPaperSize(StiPage page, System.Drawing.Printing.QueryPageSettingsEventArgs e)
		{
			// Refreshed on every call, so the second overload searches the same printer's list.
			paperSizesStore = e.PageSettings.PrinterSettings.PaperSizes;

			if (page.PaperSize != PaperKind.Custom && paperSizesStore != null)
			{
				foreach (System.Drawing.Printing.PaperSize paperSize in paperSizesStore)
				{
					if (paperSize.Kind == page.PaperSize) return paperSize;
				}
			}

			return GetPaperSize(e, page);
		}

		/// <summary>
		/// Builds paper from the page's rounded dimensions, swapped for landscape pages: a
		/// landscape page 1100 wide and 850 high gives Custom 850x1100. With
		/// FindCustomPaperSizeInStandardPaperSizes, a printer paper of the same dimensions in
		/// either orientation is returned instead.
		/// </summary>
		object GetPaperSize(System.Drawing.Printing.QueryPageSettingsEventArgs e, StiPage page)
		{
			int widthPage = (int)Math.Round(page.Unit.ConvertToHInches(page.PageWidth), 0);
			int heightPage = (int)Math.Round(page.Unit.ConvertToHInches(page.PageHeight), 0);
			int widthPaper = widthPage;
			int heightPaper = heightPage;

			if (page.Orientation == StiPageOrientation.Landscape)
			{
				widthPaper = heightPage;
				heightPaper = widthPage;
			}

			if (StiOptions.Print.FindCustomPaperSizeInStandardPaperSizes && paperSizesStore != null)
			{
				foreach (System.Drawing.Printing.PaperSize paperSize in paperSizesStore)
				{
					if (paperSize.Width == widthPage && paperSize.Height == heightPage || paperSize.Height == widthPage && paperSize.Width == heightPage)
					{
						return paperSize;
					}
				}
			}

			return new System.Drawing.Printing.PaperSize("Custom", widthPaper, heightPaper);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Occurs after getting paper size.
		/// </summary>
		public static event StiQueryPageSettingsEventHandler QueryPageSettings;

		/// <summary>
		/// Raises the static event with the report as sender. Handlers attached there receive every
		/// page queried by any provider and may replace PaperSize and PaperSource in the args,
		/// which OnQueryPageSettings then applies.
		/// </summary>
		private static void InvokeQueryPageSettings(StiReport report, StiQueryPageSettingsEventArgs e)
		{
			QueryPageSettings?.Invoke(report, e);
		}

		/// <summary>
		/// Original PaperSize of each rendered page, in RenderedPages order, saved by Print before
		/// the dialog's paper kind overrides them; OnPrintPage reads it by rendered page index.
		/// </summary>
		List<System.Drawing.Printing.PaperKind> pagesPaperKindCollection = new List<System.Drawing.Printing.PaperKind>();

		/// <summary>
		/// Prints one sheet.
		/// <remarks>Can contain more than one page.</remarks>
		/// </summary>
		void OnPrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			#region Pages cancel?
			// Handles one PrintPage event of the PrintDocument route. A stopped report cancels the
			// rest of the document before anything is drawn.
			if (this.report.IsStopped)
			{
				// Document cancel
				e.Cancel = true;
				return;
			}
			#endregion

			#region Lock page collection
			// report.PageNumber, set by BeginPrint and advanced at the end of this handler, is
			// mapped to a rendered page index and clamped into the RenderedPages bounds. The
			// segment indexes are stored on each page drawn.
			int widthSegment = 0;
			int heightSegment = 0;
			report.CurrentPrintPage = report.GetPageIndex(report.PageNumber, out widthSegment, out heightSegment);

			int pageNum = report.CurrentPrintPage;
			if (pageNum < 0) pageNum = 0;
			if (pageNum >= report.RenderedPages.Count) pageNum = report.RenderedPages.Count - 1;
			#endregion

			#region PrintingPage Event
			// The args carry the one-based page and the current fromPage and toPage; the same
			// object is passed to the PrintedPage event at the end.
			StiPrintPageEventArgs stiEvent = new StiPrintPageEventArgs(pageNum + 1, this.fromPage, this.toPage);

			StiOptions.Engine.GlobalEvents.InvokeReportPrintingPage(this, stiEvent);
			#endregion

			// With no page group for this index the handler returns before drawing, before
			// PageNumber is advanced and before HasMorePages is set.
			if (pageNum >= this.correctedPages.Count) return;

			// Each entry of correctedPages[pageNum] is a rendered page index drawn on this sheet;
			// indexSheet picks its slot in the 1, 2 or 4 page layouts.
			for (int indexSheet = 0; indexSheet < this.correctedPages[pageNum].Count; indexSheet++)
			{
				int realPage = this.correctedPages[pageNum][indexSheet];
				StiPage page = report.RenderedPages[realPage];
				// scale turns the page's units into the margin offset. scale1 is the drawing
				// scale, 0.5 unless a layout below changes it, and the other three hold the
				// landscape fit scales, which are recomputed before use.
				float scale = 1f;
				float scale1 = 0.5f;
				float scale0_76 = 0.76f;
				float scale0_684 = 0.684f;
				float scale0_37 = 0.37f;
				#region Correction PaperTray
				// Undoes Print's paper-kind override for this page before it is drawn.
				if (this.paperKind != null && page.PaperSize != this.pagesPaperKindCollection[realPage])
				{
					page.PaperSize = this.pagesPaperKindCollection[realPage];
				}
				#endregion

				report.RenderedPages.GetPage(page);
				page.CurrentWidthSegment = widthSegment;
				page.CurrentHeightSegment = heightSegment;
				page.IsPrinted = true;

				// The report's zoom is saved, and the page's report, or this report when the page
				// has none, is set to zoom 1 while drawing. The zoom is restored after each page
				// and again after the loop.
				this.zoom = report.Info.Zoom;

				if (page.Report != null)
				{
					page.Report.Info.Zoom = 1;
				}
				else
				{
					report.Info.Zoom = 1;
				}

				report.IsPrinting = true;

				System.Windows.Point margin = new System.Windows.Point(0, 0);

				// Landscape fit for one page per sheet: page plus margins 850x1100 on a 1050x800
				// clip gives delta1 300 and delta2 -200. Height overflows more, so scale is
				// 800/1100, about 0.727, and the horizontal offset is (1050 - 850 × 0.727) / 2,
				// about 216. Portrait single pages keep scale 1 and no offset.
				if (pagesPerSheet == 1)
				{
					if (this.isLandscape)
					{
						float delta1 = (float)(page.Height + page.Margins.Top + page.Margins.Bottom) - e.Graphics.VisibleClipBounds.Height;
						float delta2 = (float)(page.Width + page.Margins.Left + page.Margins.Right) - e.Graphics.VisibleClipBounds.Width;

						if (delta1 > delta2)
						{
							scale0_76 = e.Graphics.VisibleClipBounds.Height / (float)(page.Height + page.Margins.Top + page.Margins.Bottom);
						}
						else
						{
							scale0_76 = e.Graphics.VisibleClipBounds.Width / (float)(page.Width + page.Margins.Left + page.Margins.Right);
						}

						margin = new System.Windows.Point((int)(e.Graphics.VisibleClipBounds.Width - (page.Width + page.Margins.Left + page.Margins.Right) * scale0_76) / 2, 0);
					}
				}
				else if (pagesPerSheet == 2)
				{
					// Two per sheet, landscape: each page gets half the clip width, is scaled to
					// fit whichever dimension overflows more and is centred vertically; slot 0
					// starts at the left edge and slot 1 at half the width.
					if (this.isLandscape)
					{
						float delta1 = (float)(page.Height + page.Margins.Top + page.Margins.Bottom) - e.Graphics.VisibleClipBounds.Height;
						float delta2 = (float)(page.Width + page.Margins.Left + page.Margins.Right) - e.Graphics.VisibleClipBounds.Width / 2;

						if (delta1 > delta2)
						{
							scale0_684 = (float)e.Graphics.VisibleClipBounds.Height / (float)(page.Height + page.Margins.Top + page.Margins.Bottom);
						}
						else
						{
							scale0_684 = (float)e.Graphics.VisibleClipBounds.Width / 2 / (float)(page.Width + page.Margins.Left + page.Margins.Right);
						}

						if (indexSheet == 0)
						{
							margin = new System.Windows.Point(0, (int)((e.Graphics.VisibleClipBounds.Height - (page.Height + page.Margins.Top + page.Margins.Bottom) * scale0_684) / 2));
						}
						else if (indexSheet == 1)
						{
							margin = new System.Windows.Point((int)((float)e.Graphics.VisibleClipBounds.Width / 2), (int)((e.Graphics.VisibleClipBounds.Height - (page.Height + page.Margins.Top + page.Margins.Bottom) * scale0_684) / 2));
						}
					}
					else
					{
						// Two per sheet, portrait: scale1 stays 0.5 and the vertical offset is (H
						// - H × 0.5) / 2, a quarter of the clip height; H 1000 gives 250.
						if (indexSheet == 0)
						{
							margin = new System.Windows.Point(0, (int)((e.Graphics.VisibleClipBounds.Height - e.Graphics.VisibleClipBounds.Height * scale1) / 2));
						}
						else if (indexSheet == 1)
						{
							margin = new System.Windows.Point((int)((float)e.Graphics.VisibleClipBounds.Width / 2), (int)((e.Graphics.VisibleClipBounds.Height - e.Graphics.VisibleClipBounds.Height * scale1) / 2));
						}
					}
				}
				else if (pagesPerSheet == 4)
				{
					// Four per sheet, landscape: each page fits a quarter of the clip and is
					// centred horizontally in its half-width column; slots 0 to 3 fill top-left,
					// top-right, bottom-left and bottom-right.
					if (this.isLandscape)
					{
						float delta1 = (float)(page.Height + page.Margins.Top + page.Margins.Bottom) - (float)e.Graphics.VisibleClipBounds.Height / 2;
						float delta2 = (float)(page.Width + page.Margins.Left + page.Margins.Right) - (float)e.Graphics.VisibleClipBounds.Width / 2;

						if (delta1 > delta2)
						{
							scale0_37 = (float)e.Graphics.VisibleClipBounds.Height / 2 / (float)(page.Height + page.Margins.Top + page.Margins.Bottom);
						}
						else
						{
							scale0_37 = (float)e.Graphics.VisibleClipBounds.Width / 2 / (float)(page.Width + page.Margins.Left + page.Margins.Right);
						}

						if (indexSheet == 0)
						{
							margin = new System.Windows.Point((int)((float)e.Graphics.VisibleClipBounds.Width / 2 - (page.Width + page.Margins.Left + page.Margins.Right) * scale0_37) / 2, 0);
						}
						else if (indexSheet == 1)
						{
							margin = new System.Windows.Point((int)((float)e.Graphics.VisibleClipBounds.Width / 2 + (int)((float)e.Graphics.VisibleClipBounds.Width / 2 - (page.Width + page.Margins.Left + page.Margins.Right) * scale0_37) / 2), 0);
						}
						else if (indexSheet == 2)
						{
							margin = new System.Windows.Point((int)((float)e.Graphics.VisibleClipBounds.Width / 2 - (page.Width + page.Margins.Left + page.Margins.Right) * scale0_37) / 2, (int)((float)e.Graphics.VisibleClipBounds.Height / 2));
						}
						else if (indexSheet == 3)
						{
							margin = new System.Windows.Point((int)((float)e.Graphics.VisibleClipBounds.Width / 2 + (int)((float)e.Graphics.VisibleClipBounds.Width / 2 - (page.Width + page.Margins.Left + page.Margins.Right) * scale0_37) / 2), (int)((float)e.Graphics.VisibleClipBounds.Height / 2));
						}
					}
					else
					{
						// Four per sheet, portrait: scale1 stays 0.5 and the slots are the four
						// quadrants by their top-left corners; slot 0 keeps the zero offset.
						if (indexSheet == 1)
						{
							margin = new System.Windows.Point((int)((float)e.Graphics.VisibleClipBounds.Width / 2), 0);
						}
						else if (indexSheet == 2)
						{
							margin = new System.Windows.Point(0, (int)((float)e.Graphics.VisibleClipBounds.Height / 2));
						}
						else if (indexSheet == 3)
						{
							margin = new System.Windows.Point((int)((float)e.Graphics.VisibleClipBounds.Width / 2), (int)((float)e.Graphics.VisibleClipBounds.Height / 2));
						}
					}
				}

				// In landscape the fit scale of the sheet layout becomes the drawing scale; in
				// portrait only the single-page layout resets it to 1.
				if (isLandscape)
				{
					if (pagesPerSheet == 1)
					{
						scale1 = scale0_76;
					}
					if (pagesPerSheet == 2)
					{
						scale1 = scale0_684;
					}
					else if (pagesPerSheet == 4)
					{
						scale1 = scale0_37;
					}
				}
				else
				{
					if (pagesPerSheet == 1)
					{
						scale1 = 1;
					}
				}
				
				// scale turns one page unit into hundredths of an inch for the margin offset, so 1
				// cm gives 39.37; any other unit keeps 1.
				if (page.Unit == StiUnit.Inches)
				{
					scale = 100;
				}
				else if (page.Unit == StiUnit.Centimeters)
				{
					scale = 39.37f;
				}
				else if (page.Unit == StiUnit.Millimeters)
				{
					scale = 3.937f;
				}

				// The page is scaled, drawn at the slot offset plus its left and top margins, then
				// scaled back by 1/scale1, so the rendered page returns to its size after
				// printing. The Graphics state is saved and restored around the translation.
				page.ResizePage(scale1, scale1);

				page.Width *= scale1;
				page.Height *= scale1;

				var oldBrush = page.Brush;
				// The page is drawn over a transparent brush, and the original brush is put back
				// right after drawing.
				page.Brush = new StiSolidBrush(System.Drawing.Color.Transparent);

				var graphicsState = e.Graphics.Save();
				e.Graphics.TranslateTransform((float)(margin.X + (float)page.Margins.Left * scale), (float)(margin.Y + (float)page.Margins.Top * scale));

				page.Paint(e.Graphics);

				e.Graphics.Restore(graphicsState);

				page.Width /= scale1;
				page.Height /= scale1;

				page.Brush = oldBrush;

				page.ResizePage(1 / scale1, 1 / scale1);

				report.Info.Zoom = this.zoom;
			}

			report.Info.Zoom = this.zoom;
			report.IsPrinting = false;

			// Pages advance upward when toPage is at least fromPage and downward otherwise.
			// HasMorePages turns false past toPage, past the rendered page count or below page 1;
			// fromPage 3 and toPage 5 print PageNumber 3, 4 and 5 and stop after 5.
			if (this.toPage >= this.fromPage)
			{
				report.PageNumber++;
				if (report.PageNumber > this.toPage || report.PageNumber > this.totalRenderedPageCount)
				{
					e.HasMorePages = false;				
				}
				else
				{
					e.HasMorePages = true;
				}
			}
			else
			{
				report.PageNumber--;
				if (report.PageNumber < this.toPage || report.PageNumber < 1)
				{
					e.HasMorePages = false;
				}
				else
				{
					e.HasMorePages = true;
				}
			}

			#region PrintedPage Event
			// Not raised when the handler returned early for a stopped report or a missing page
			// group.
			StiOptions.Engine.GlobalEvents.InvokeReportPrintedPage(this, stiEvent);
			#endregion
		}

		/// <summary>
		/// Occur when query page settings
		/// </summary>
		void OnQueryPageSettings(object sender, System.Drawing.Printing.QueryPageSettingsEventArgs e)
		{
			// Handles one QueryPageSettings event: maps the current PageNumber to a rendered page
			// and sets orientation, paper source and paper size on e.PageSettings. OnPrintPage
			// recomputes the same index afterwards.
			int widthSegment = 0;
			int heightSegment = 0;
			int pageNum = report.GetPageIndex(report.PageNumber, out widthSegment, out heightSegment);

			if (pageNum < 0) pageNum = 0;

			report.CurrentPrintPage = pageNum;
			StiPage page = report.RenderedPages[report.CurrentPrintPage];
			
			report.RenderedPages.GetPage(page);

			// Orientation comes from the page, but isLandscape from the dialog can still force
			// landscape at the end.
			e.PageSettings.Landscape = page.Orientation == StiPageOrientation.Landscape;

			bool customPaperSource = false;
			bool paperSourceMatched = false;

			// The printer's paper sources are cached on first use and kept for later pages and
			// later prints on this instance.
			if (this.paperSourcesStore == null)
			{
				this.paperSourcesStore = e.PageSettings.PrinterSettings.PaperSources;
			}

			#region Setting paperSource
            // The first-page source applies at the first rendered page and wherever a page's Name
            // differs from the previous page's, i.e. at each switch between report pages. A match
            // there also blocks the other-pages source.
            if (page.PaperSourceOfFirstPage != null && page.PaperSourceOfFirstPage.Trim().Length != 0)
            {
				if (report.CurrentPrintPage == 0 || report.RenderedPages[report.CurrentPrintPage].Name != report.RenderedPages[report.CurrentPrintPage- 1].Name)
				{
					foreach (System.Drawing.Printing.PaperSource ps in this.paperSourcesStore)
					{
						if (ps.SourceName == page.PaperSourceOfFirstPage)
						{
							e.PageSettings.PaperSource = ps;
							customPaperSource = true;
							paperSourceMatched = true;
							break;
						}
					}
				}
            }


            // The other-pages source needs a non-null current source and no first-page match;
            // names are compared exactly with SourceName.
            if (page.PaperSourceOfOtherPages != null && 
				page.PaperSourceOfOtherPages.Trim().Length != 0 && 
				e.PageSettings.PaperSource != null && 
				!customPaperSource)
            {
                foreach (System.Drawing.Printing.PaperSource ps in this.paperSourcesStore)
                {
                    if (ps.SourceName == page.PaperSourceOfOtherPages)
                    {
                        e.PageSettings.PaperSource = ps;
						paperSourceMatched = true;
                        break;
                    }
                }
            }

            // The printer's default source is cached once and used whenever neither setting
            // matched, so a source set for an earlier page does not carry over.
            if (this.defaultPaperSource == null)
                this.defaultPaperSource = e.PageSettings.PrinterSettings.DefaultPageSettings.PaperSource;

			if (!paperSourceMatched)
				e.PageSettings.PaperSource = this.defaultPaperSource;
			#endregion

			// The computed paper size and the source left by the previous page's handlers go into
			// the event args. Handlers may replace either, and the returned source is kept in
			// paperSource for the next page.
			var newPaperSize = GetPaperSize(page, e);
			var args = new StiQueryPageSettingsEventArgs(newPaperSize, this.paperSource, e.PageSettings);
			InvokeQueryPageSettings(report, args);

			newPaperSize = args.PaperSize;
			this.paperSource = args.PaperSource;

			if (this.paperSource != null)
			{
				e.PageSettings.PaperSource = this.paperSource;
			}
			if (newPaperSize != null)
			{
				e.PageSettings.PaperSize = (System.Drawing.Printing.PaperSize)newPaperSize;
			}

			#region Check for ignoring paper size/format/etc.
			// Dialog-wide paper and source set by Print override per-page values and handler
			// choices.
			if (this.allPagesPaperSize != null)
			{
				e.PageSettings.PaperSize = this.allPagesPaperSize;
			}
			if (this.allPagesPaperSource != null)
			{
				e.PageSettings.PaperSource = this.allPagesPaperSource;
			}
			#endregion

			if (this.isLandscape)
			{
				e.PageSettings.Landscape = true;
			}
		}
		#endregion

		/// <summary>
		/// Binds the provider to one report; the printing state is filled in by Print.
		/// </summary>
		public StiWpfPrintProvider(StiReport report)
		{
			this.report = report;
		}
		
		#region Fields
		/// <summary>
		/// Values of report.CurrentPrintPage and report.PageNumber saved by BeginPrint and restored
		/// by StopPrint.
		/// </summary>
		private int resCurrentPrintPage = 0;
		private int resPageNumber = 0;
		/// <summary>
		/// Rendered page count at which OnPrintPage stops; only set on the PrintDocument route.
		/// </summary>
		private int totalRenderedPageCount = 0;
		/// <summary>
		/// Read from the reflected dialog; OnPrintPage has layouts for 1, 2 and 4.
		/// </summary>
		private int pagesPerSheet = 0;
		/// <summary>
		/// Report zoom saved by OnPrintPage while each page is drawn at zoom 1.
		/// </summary>
		private double zoom = 0;
		/// <summary>
		/// Range of the current PrintDocument pass; OnPrintPage uses it to choose the direction and
		/// to decide when to stop.
		/// </summary>
		private int fromPage = 0;
		private int toPage = 0;

		/// <summary>
		/// Orientation chosen in the reflected dialog; it forces landscape paper and the
		/// fit-to-sheet scaling.
		/// </summary>
		private bool isLandscape = false;

		private StiReport report;
		private System.Drawing.Printing.PaperSize paperSize = null;
		/// <summary>
		/// Paper kind from the dialog that overrides every page during a PrintDocument pass.
		/// </summary>
		private System.Drawing.Printing.PaperKind? paperKind = null;
		/// <summary>
		/// Dialog-wide paper size applied to all pages, or null to keep per-page choices.
		/// </summary>
		private System.Drawing.Printing.PaperSize allPagesPaperSize = null;
		/// <summary>
		/// Source returned by QueryPageSettings handlers and passed back into the next page's event
		/// args.
		/// </summary>
		private System.Drawing.Printing.PaperSource paperSource = null;
		/// <summary>
		/// Dialog-wide paper source applied to all pages, or null to keep per-page choices.
		/// </summary>
		private System.Drawing.Printing.PaperSource allPagesPaperSource = null;
		/// <summary>
		/// The printer's default source, cached on the first query.
		/// </summary>
		private System.Drawing.Printing.PaperSource defaultPaperSource = null;
		/// <summary>
		/// Per page index, the rendered page indexes drawn on that sheet, as read from the dialog.
		/// </summary>
		private List<List<int>> correctedPages;
		/// <summary>
		/// Printer paper list, refreshed on each GetPaperSize call.
		/// </summary>
		private System.Drawing.Printing.PrinterSettings.PaperSizeCollection paperSizesStore;
		/// <summary>
		/// Printer paper sources, cached on the first OnQueryPageSettings call.
		/// </summary>
		private System.Drawing.Printing.PrinterSettings.PaperSourceCollection paperSourcesStore;
		#endregion

		/// <summary>
		/// Set by BeginPrint when printing progress is enabled, passed to the paginator and closed
		/// by StopPrint.
		/// </summary>
		private IStiProgressInformation Progress { get; set; }
	}
}
