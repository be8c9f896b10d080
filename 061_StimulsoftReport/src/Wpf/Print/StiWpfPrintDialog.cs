/*
 * A WPF print dialog for an already rendered report. When the window loads, Build fills the option
 * lists and groups page indexes into sheets of one, two or four pages. It then previews the
 * current sheet from PNG exports of the report pages. Control texts come from two places: the
 * operating system's print resource files, loaded for a matching culture, and the report library's
 * localization table. The selection handlers keep previewPageIndex, fromPage/toPage and
 * printPagesNumbers in step and redraw the preview. ButtonPrint_Click copies the choices into
 * PrinterSettings and the Document's settings, fills CorrectedPages with the chosen sheets, sets
 * PaperKind and closes with DialogResult true.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Report.Wpf.Print
{
	public partial class StiWpfPrintDialog : Stimulsoft.Controls.Wpf.ControlsV3.StiWindow
	{
		#region PerformOperationOnLocalizationData
        /// <summary>
        /// Win32 import that loads a module by path. Here it is only used to reach the string
        /// resources of the system print .mui files, and a zero handle signals that the file could
        /// not be loaded.
        /// </summary>
        [System.Security.SecurityCritical]
		[System.Runtime.InteropServices.DllImport("kernel32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
		static extern System.IntPtr LoadLibrary(string lpFileName);

        /// <summary>
        /// Win32 import that copies string resource uID of the module into lpBuffer, writing at
        /// most nBufferMax characters including the terminator.
        /// </summary>
        [System.Security.SecurityCritical]
		[System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
		static extern int LoadString(System.IntPtr hInstance, uint uID, System.Text.StringBuilder lpBuffer, int nBufferMax);

        /// <summary>
        /// Win32 import that releases a module handle obtained from LoadLibrary.
        /// </summary>
        [System.Security.SecurityCritical]
		[System.Runtime.InteropServices.DllImport("kernel32.dll", SetLastError = true)]
		private static extern bool FreeLibrary(System.IntPtr hModule);
		
		/// <summary>
		/// Replaces control texts and the option-name fields with strings read from the system's
		/// printui and prntvpt resource files, searching cultures that match the report
		/// localization culture. When no file loads, the English defaults in the fields and the
		/// markup texts stay in place.
		/// </summary>
		[System.Security.SecurityCritical]
        private void UpdateControlTexts()
		{
			// Any exception thrown by the culture lookup, the path building or the control casts
			// is swallowed, so the dialog still opens with whatever texts were set up to that
			// point.
			try
			{
                // The system folder holds one subfolder per culture, each with its .mui resource
                // files, so a culture name picks the folder to look in.
                var winDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.System);
                var currentCulture = System.Globalization.CultureInfo.CurrentCulture.Name;
                // Every culture whose name contains the localization culture name, ignoring case,
                // is a candidate, tried in name order. For example, "de" matches "de", "de-AT",
                // "de-DE" and so on, and "de" is tried first.
                var shortLang = Base.Localization.StiLocalization.CultureName;
                var cults =	System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.AllCultures)
                     .Where(c => c.Name.IndexOf(shortLang, StringComparison.OrdinalIgnoreCase) >= 0)
                     .OrderBy(c => c.Name);

				// Tries each candidate culture in turn. The first printui.dll.mui that loads
				// supplies the title, the label texts and the button texts, and then the loop
				// stops.
				foreach (System.Globalization.CultureInfo cult in cults)
				{
                    var filePath = System.IO.Path.Combine(winDir, cult.Name, "printui.dll.mui");

					System.IntPtr hModule = StiWpfPrintDialog.LoadLibrary(filePath);
					if (hModule != System.IntPtr.Zero)
					{
                        // Each number is a string resource id inside the loaded module, and
                        // CorrectLocalizeText returns the text stored under it.
                        this.Title = CorrectLocalizeText(hModule, 0x3808);
                        ((System.Windows.Controls.TextBlock)this.labelPages).Text = CorrectLocalizeText(hModule, 0x3914);
                        ((System.Windows.Controls.TextBlock)this.labelPrinter).Text = CorrectLocalizeText(hModule, 0x3A04);
                        ((System.Windows.Controls.TextBlock)this.labelDoubleSided).Text = CorrectLocalizeText(hModule, 0x3C19);
                        ((System.Windows.Controls.ContentControl)this.buttonPrint).Content = CorrectLocalizeText(hModule, 0x3A54);
                        // This name is kept in a field rather than a control because
                        // FillComboboxPrinter later appends it as the last printer entry. Build
                        // therefore has to run Localize before the fill methods.
                        this.addPrinter = CorrectLocalizeText(hModule, 0x3B0A);
                        ((System.Windows.Controls.ContentControl)this.buttonCancel).Content = CorrectLocalizeText(hModule, 0x3C75);
                        ((System.Windows.Controls.TextBlock)this.labelPrintToFile).Text = CorrectLocalizeText(hModule, 0x4A3B);

						// The module can be released at once because CorrectLocalizeText has
						// already copied every string into a managed string.
						FreeLibrary(hModule);
						break;
					}
					FreeLibrary(hModule);
				}

				// The second file is searched for independently, so its texts can come from a
				// different matching culture than the first file's.
				foreach (System.Globalization.CultureInfo cult in cults)
				{
                    var filePath = System.IO.Path.Combine(winDir, cult.Name, "prntvpt.dll.mui");

					System.IntPtr hModule = StiWpfPrintDialog.LoadLibrary(filePath);
					if (hModule != System.IntPtr.Zero)
					{
                        ((System.Windows.Controls.TextBlock)this.labelColorMode).Text = CorrectLocalizeText(hModule, 0x4E67);
                        // These fields feed the list items that FillComboBoxColor,
                        // FillComboBoxOrientation and FillcomboBoxDoubleSided add later in Build.
                        this.color = CorrectLocalizeText(hModule, 0x4E68);
                        this.blackAndWhite = CorrectLocalizeText(hModule, 0x4E6A);
                        ((System.Windows.Controls.TextBlock)this.labelOrientation).Text = CorrectLocalizeText(hModule, 0x4E6B);
                        this.landscape = CorrectLocalizeText(hModule, 0x4E6C);
                        this.portrait = CorrectLocalizeText(hModule, 0x4E6D);
                        ((System.Windows.Controls.TextBlock)this.labelPagesPerSheet).Text = CorrectLocalizeText(hModule, 0x4E76);
                        ((System.Windows.Controls.TextBlock)this.labelPaperSize).Text = CorrectLocalizeText(hModule, 0x4EA5);
                        this.duplexSimplex = CorrectLocalizeText(hModule, 0x4E60);
                        this.duplexHorizontal = CorrectLocalizeText(hModule, 0x4E62);
                        this.duplexVertical = CorrectLocalizeText(hModule, 0x4E61);
						
						FreeLibrary(hModule);
						break;
					}
					FreeLibrary(hModule);
				}

			}
			catch
			{
			}
		}

        /// <summary>
        /// Reads one string resource into a 256-character buffer and returns it. Longer strings are
        /// cut to fit the buffer, and the count returned by LoadString is not checked.
        /// </summary>
        [System.Security.SecurityCritical]
        private string CorrectLocalizeText(System.IntPtr hModule, uint stringCode)
		{
			var buffer = new System.Text.StringBuilder(256);
			LoadString(hModule, stringCode, buffer, buffer.Capacity);
			return buffer.ToString();
		}
		#endregion

        /// <summary>
        /// Forces one Render call on the first preview, even when the report already reports itself
        /// as rendered.
        /// </summary>
        private bool isFirstLoading = true;
        /// <summary>
        /// Pixel height given back to an option row when it is shown. Hidden rows get height 0, so
        /// the layout closes the gap.
        /// </summary>
        private int gridRowHeight = 33;
        /// <summary>
        /// Last sheet index the range and subset handlers previewed. It starts at -1 so the first
        /// comparison never matches a real index, and the preview is redrawn only when the index
        /// changes.
        /// </summary>
        private int previousPreviewPageIndex = -1;
        /// <summary>
        /// Pages printed on one sheet: 1, 2 or 4. It chooses which grouping list ButtonPrint_Click
        /// and SetTextBoxPageRangeText use.
        /// </summary>
        private int pagesPersheet = 1;
        /// <summary>
        /// 1-based sheet numbers parsed from a custom range with commas or dashes. For example,
        /// "1,3-5" gives 1, 3, 4, 5.
        /// </summary>
        private List<int> printPagesNumbers = new List<int>();
        /// <summary>
        /// Each inner list holds the 0-based rendered page indexes printed on one sheet, with one
        /// page per sheet.
        /// </summary>
        private List<List<int>> pagesPerSheet = new List<List<int>>();
        /// <summary>
        /// Two-per-sheet grouping. For 5 pages it is [[0,1],[2,3],[4]].
        /// </summary>
        private List<List<int>> pagesTwoPerSheet = new List<List<int>>();
        /// <summary>
        /// Four-per-sheet grouping. For 5 pages it is [[0,1,2,3],[4]].
        /// </summary>
        private List<List<int>> pagesFourPerSheet = new List<List<int>>();
        /// <summary>
        /// Result handed to the caller. ButtonPrint_Click assigns it by reference to one of the
        /// groupings and then filters it in place, so the chosen grouping list itself is changed.
        /// </summary>
        private List<List<int>> correctedPages = new List<List<int>>();
        /// <summary>
        /// Original paper size of each rendered page, by index. The preview writes the chosen paper
        /// into the pages, and this list is used to put the originals back.
        /// </summary>
        private List<System.Drawing.Printing.PaperKind> allPagesPaperKinds = new List<System.Drawing.Printing.PaperKind>();
        /// <summary>
        /// Original orientation of each rendered page, by index. It is restored onto the pages when
        /// the Auto orientation entry is chosen.
        /// </summary>
        private List<Stimulsoft.Report.Components.StiPageOrientation> allPagesOrientations = new List<Stimulsoft.Report.Components.StiPageOrientation>();
        /// <summary>
        /// Localized "Auto" text. Item texts are compared against it to spot the mixed-size or
        /// mixed-orientation entry, so Localize must set it before any fill method runs.
        /// </summary>
        private string paperAutoName = "";
        /// <summary>
        /// The field defaults below are the English texts used when no resource file loads.
        /// </summary>
        private string addPrinter = "Add Printer";
        private string color = "Color";
        private string blackAndWhite = "Black And White";
        private string landscape = "Landscape";
        private string portrait = "Portrait";
        private string duplexSimplex = "Simplex";
        private string duplexHorizontal = "Horizontal";
        private string duplexVertical = "Vertical";

        #region Fields
        StiReport renderedReport = null;
		System.Drawing.Printing.PrinterSettings settings = null;
		System.Drawing.Printing.PrintDocument printDocument = null;
		bool allowCurrentPage = false;
		bool allowPages = false;
		bool allowPrintToFile = false;
		bool allowSelection = false;
		bool printToFile = false;
		bool showHelp = false;
		bool showNetwork = false;
		bool useEXDialog = false;
		/// <summary>
		/// While true, CreatePreview does nothing. Build holds it during filling, so handlers fired
		/// by setting SelectedIndex cannot render before the sheet groupings exist.
		/// </summary>
		bool createPreviewLock = false;
		/// <summary>
		/// 0-based index of the previewed sheet in the current grouping. With one page per sheet it
		/// equals the page index.
		/// </summary>
		int previewPageIndex = 0;
		/// <summary>
		/// Pages-per-sheet list index that was last handled. It starts at 0, matching the list's
		/// first item.
		/// </summary>
		int previewPagePerSheetIndex = 0;
        /// <summary>
        /// 1-based bounds set only when the custom range is a single number, in which case both
        /// hold that number. 0 means unset.
        /// </summary>
        int fromPage = 0;
        int toPage = 0;
        /// <summary>
        /// Printer list index restored after the Add Printer entry is handled.
        /// </summary>
        int lastSelectedPrinterIndex = 0;
        /// <summary>
        /// Paper kind reported through PaperKind. null stands for Auto, meaning the pages keep
        /// their own sizes.
        /// </summary>
        System.Drawing.Printing.PaperKind? finalPaperKind = null;
		#endregion

		#region Properties
		/// <summary>
		/// ButtonPrint_Click fills this with the sheets to print, each a list of 0-based rendered
		/// page indexes. Before that it holds whatever was last assigned, which starts as an empty
		/// list.
		/// </summary>
		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.Description("The collection of pages that contain more than one page.")]
		public List<List<int>> CorrectedPages
		{
			get
			{
				return this.correctedPages;
			}
			set
			{
				this.correctedPages = value;
			}
		}

		/// <summary>
		/// Must be set before the window loads. Build, the fill methods and the Closed handler read
		/// its pages without a null check.
		/// </summary>
		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.Description("The printable report.")]
		public StiReport RenderedReport
		{
			get
			{
				return this.renderedReport;
			}
            set
            {
                this.renderedReport = value;
            }
		}

		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.Description("A value indicating whether the Current Page option button is displayed.")]
		public bool AllowCurrentPage
		{
			get
			{
				return this.allowCurrentPage;
			}
			set
			{
				this.allowCurrentPage = value;
			}
		}

		/// <summary>
		/// When false, CheckPropertiesVisibility hides the pages list, its label and the range
		/// example.
		/// </summary>
		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.Description("A value indicating whether the Pages option button is enabled.")]
		public bool AllowSomePages
		{
			get
			{
				return this.allowPages;
			}
			set
			{
				this.allowPages = value;
			}
		}

        /// <summary>
        /// When false, CheckPropertiesVisibility hides the Print to file check box.
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Description("A value indicating whether the Print to file check box is enabled.")]
		public bool AllowPrintToFile
		{
			get
			{
				return this.allowPrintToFile;
			}
			set
			{
				this.allowPrintToFile = value;
			}
		}

		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.Description("A value indicating whether the Selection option button is enabled.")]
		public bool AllowSelection
		{
			get
			{
				return this.allowSelection;
			}
			set
			{
				this.allowSelection = value;
			}
		}

		/// <summary>
		/// Setting the document also replaces the settings the dialog edits: they become the
		/// document's PrinterSettings, or a new default PrinterSettings when the value is null.
		/// ButtonPrint_Click writes to the Document's settings, so the Document must be set before
		/// Print is clicked.
		/// </summary>
		[System.ComponentModel.DefaultValue(null)]		
        [System.ComponentModel.Description("The value indicating the System.Drawing.Printing.PrintDocument used to obtain System.Drawing.Printing.PrinterSettings.")]
		public System.Drawing.Printing.PrintDocument Document
		{
			get
			{
				return this.printDocument;
			}
			set
			{
                printDocument = value;

                if (printDocument == null)
                    settings = new System.Drawing.Printing.PrinterSettings();
                else
                    settings = printDocument.PrinterSettings;
			}
		}

        /// <summary>
        /// Page defaults taken from the document when one is set, and from the dialog's printer
        /// settings otherwise.
        /// </summary>
        private System.Drawing.Printing.PageSettings PageSettings
        {
            get
            {
                if (this.Document == null)
                    return this.PrinterSettings.DefaultPageSettings;
                
                return this.Document.DefaultPageSettings;
            }
        }

		/// <summary>
		/// The getter creates a default PrinterSettings on first use, so it never returns null.
		/// </summary>
		[System.ComponentModel.DefaultValue(null)]
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.Description("The printer settings the dialog box modifies.")]
		public System.Drawing.Printing.PrinterSettings PrinterSettings
		{
			get
			{
				if(this.settings == null)
					this.settings = new System.Drawing.Printing.PrinterSettings();

				return this.settings;
			}
			set
			{
                // The comparison goes through the getter, so a default instance may be created
                // just to be compared. The check is by reference.
                if (value != this.PrinterSettings)
                {
                    this.settings = value;
                }
			}
		}

		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.Description("A value indicating whether the Print to file check box is selected.")]
		public bool PrintToFile
		{
			get
			{
				return this.printToFile;
			}
			set
			{
				this.printToFile = value;
			}
		}

		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.Description("A value indicating whether the Help button is displayed.")]
		public bool ShowHelp
		{
			get
			{
				return this.showHelp;
			}
			set
			{
				this.showHelp = value;
			}
		}

		[System.ComponentModel.DefaultValue(true)]
		[System.ComponentModel.Description("A value indicating whether the Network button is displayed.")]
		public bool ShowNetwork
		{
			get
			{
				return this.showNetwork;
			}
			set
			{
				this.showNetwork = value;
			}
		}

		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.Description("A value indicating whether the dialog should be shown in the Windows XP style for systems running Windows XP Home Edition, Windows XP Professional, Windows Server 2003 or later.")]
		public bool UseEXDialog
		{
			get
			{
				return this.useEXDialog;
			}
			set
			{
				this.useEXDialog = value;
			}
		}

		[System.ComponentModel.DefaultValue(1)]
		[System.ComponentModel.Description("The value indicating how many pages should be placed on one page.")]
		public int PagesPerSheet
		{
			get
			{
				return this.pagesPersheet;
			}
			set
			{
                this.pagesPersheet = value;
			}
		}

        /// <summary>
        /// Set only by ButtonPrint_Click. It is null for the Auto paper entry, and it keeps its
        /// previous value when no printer paper name matches the selected entry.
        /// </summary>
        [System.ComponentModel.Description("Returns pages paperKind. If report pages paperKind is Auto, return Null.")]
        public System.Drawing.Printing.PaperKind? PaperKind
        {
            get
            {
                return this.finalPaperKind;
            }
            private set 
            { 
                this.finalPaperKind = value; 
            }
        }

		#endregion
        
        /// <summary>
        /// Application.Current.MainWindow must be available here because it becomes the owner.
        /// Building the lists waits for Loaded, when the controls and RenderedReport are in place.
        /// </summary>
        [System.Security.SecurityCritical]
		public StiWpfPrintDialog()
		{
            this.InitializeComponent();
            this.Owner = System.Windows.Application.Current.MainWindow;
            this.Loaded += This_Load;
            this.Closed += StiWpfPrintDialog_Closed;
        }

		#region Handlers
        [System.Security.SecurityCritical]
		void This_Load(object sender, EventArgs e)
		{
			this.Build();
        }

		/// <summary>
		/// Runs on every close, Cancel as well as Print, and puts back the paper sizes the preview
		/// wrote into the pages. It needs allPagesPaperKinds to have one entry per rendered page,
		/// which Build fills.
		/// </summary>
		void StiWpfPrintDialog_Closed(object sender, EventArgs e)
		{
			for (int i = 0; i < this.renderedReport.RenderedPages.Count; i++)
			{
			    if (this.renderedReport.RenderedPages[i].PaperSize != this.allPagesPaperKinds[i])
			    {
				    this.renderedReport.RenderedPages[i].PaperSize = this.allPagesPaperKinds[i];
			    }
			}
		}

		private void ComboBoxPrinter_SelectionChanged(object sender, EventArgs e)
		{
			// Clearing the list while refilling it leaves no selection.
			if (this.comboBoxPrinter.SelectedIndex < 0)
				return;

			// The last item is always the Add Printer entry. Choosing it runs the system
			// add-printer wizard and waits for it to exit, so the refilled list includes any new
			// printer.
			if (this.comboBoxPrinter.SelectedIndex == this.comboBoxPrinter.Items.Count - 1)
			{
				var fileName = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.System), "rundll32.exe");
				var arguments = "printui.dll,PrintUIEntry /il";
				using (var process = System.Diagnostics.Process.Start(fileName, arguments))
				{
					process.WaitForExit();
				}

				this.FillComboboxPrinter();
				this.comboBoxPrinter.SelectedIndex = this.lastSelectedPrinterIndex;
				return;
			}

			this.lastSelectedPrinterIndex = this.comboBoxPrinter.SelectedIndex;
			var printerName = this.comboBoxPrinter.SelectedItem.ToString();
			// Settings for the chosen printer by name. They replace the dialog's settings, and the
			// rows below are shown or hidden to match what that printer supports.
			var printerSettings = new System.Drawing.Printing.PrinterSettings { PrinterName = printerName };

			if (this.settings.IsValid)
			{
				this.PrinterSettings = printerSettings;

				// The color row appears only for color printers. Otherwise it collapses, the list
				// goes back to its first item and color is turned off in the page defaults.
				if (this.PrinterSettings.SupportsColor)
				{
					this.labelColorMode.Visibility = System.Windows.Visibility.Visible;
					this.comboBoxColor.Visibility = System.Windows.Visibility.Visible;
					this.rowColor.Height = new System.Windows.GridLength(this.gridRowHeight);
					this.PrinterSettings.DefaultPageSettings.Color = true;
				}
				else
				{
					this.labelColorMode.Visibility = System.Windows.Visibility.Hidden;
					this.comboBoxColor.Visibility = System.Windows.Visibility.Hidden;
					this.rowColor.Height = new System.Windows.GridLength(0);
					this.comboBoxColor.SelectedIndex = 0;
					this.PrinterSettings.DefaultPageSettings.Color = false;
				}

				// The copies row is always shown, and a printer change resets the count to 1.
				this.labelCopies.Visibility = System.Windows.Visibility.Visible;
				this.numericUpDownCopies.Visibility = System.Windows.Visibility.Visible;
				this.rowCopies.Height = new System.Windows.GridLength(this.gridRowHeight);
				this.numericUpDownCopies.Value = 1;

				// The duplex row appears only when the printer can print both sides. Otherwise the
				// list goes back to its first item and Simplex is forced.
				if (this.PrinterSettings.CanDuplex)
				{
					this.labelDoubleSided.Visibility = System.Windows.Visibility.Visible;
					this.comboBoxDoubleSided.Visibility = System.Windows.Visibility.Visible;
					this.rowDoubleSided.Height = new System.Windows.GridLength(this.gridRowHeight);
				}
				else
				{
					this.labelDoubleSided.Visibility = System.Windows.Visibility.Hidden;
					this.comboBoxDoubleSided.Visibility = System.Windows.Visibility.Hidden;
					this.rowDoubleSided.Height = new System.Windows.GridLength(0);

					if (this.comboBoxDoubleSided.Items.Count > 0)
						this.comboBoxDoubleSided.SelectedIndex = 0;

					this.PrinterSettings.Duplex = System.Drawing.Printing.Duplex.Simplex;
				}
			}
		}

		/// <summary>
		/// Items are, in order: all pages, odd pages, even pages, custom range. A one-page report
		/// has no even pages, so that choice is pushed back to all pages, which runs this handler
		/// again.
		/// </summary>
		private void ComboBoxPages_SelectionChanged(object sender, EventArgs e)
		{
			if (this.renderedReport.RenderedPages.Count == 1 && this.comboBoxPages.SelectedIndex == 2)
				this.comboBoxPages.SelectedIndex = 0;

			// The range and the preview position from an earlier subset are dropped before
			// CheckPageRangeState works out the new ones.
			this.fromPage = 0;
			this.toPage = 0;
			this.previewPageIndex = 0;
			this.CheckPageRangeState();
		}

		/// <summary>
		/// Opens the system printer properties window for the selected printer without waiting for
		/// it to close.
		/// </summary>
		private void ButtonMoreSettings_Click(object sender, EventArgs e)
		{
			var printerName = this.comboBoxPrinter.SelectedItem.ToString();

			// net48's ProcessStartInfo has no ArgumentList: the arguments go in one line, the
			// printer's name quoted.
			var startInfo = new System.Diagnostics.ProcessStartInfo("rundll32.exe",
				"printui.dll,PrintUIEntry /p /n \"" + printerName + "\"");
			System.Diagnostics.Process.Start(startInfo);
		}

		/// <summary>
		/// Turns the dialog choices into printer settings and the list of sheets to print, then
		/// closes the dialog with a true result.
		/// </summary>
		private void ButtonPrint_Click(object sender, EventArgs e)
		{
			// The copy count is rounded and written to both the dialog's settings and the
			// Document's settings. After a printer change these can be different objects.
			this.PrinterSettings.Copies = (short)System.Math.Round((double)this.numericUpDownCopies.Value, 1);
			this.Document.PrinterSettings.Copies = (short)System.Math.Round((double)this.numericUpDownCopies.Value, 1);
			this.PrinterSettings.PrintToFile = this.checkBoxPrintToFile.IsChecked.GetValueOrDefault();
			this.Document.PrinterSettings.PrintToFile = this.checkBoxPrintToFile.IsChecked.GetValueOrDefault();

			// CorrectedPages now refers to the grouping for the current pages-per-sheet value. Any
			// other value leaves CorrectedPages as it was.
			if (this.pagesPersheet == 1)
				this.CorrectedPages = this.pagesPerSheet;
			else if (this.pagesPersheet == 2)
				this.CorrectedPages = this.pagesTwoPerSheet;
			else if (this.pagesPersheet == 4)
				this.CorrectedPages = this.pagesFourPerSheet;

			// Color is written only when the printer supports it. Otherwise the page defaults set
			// by the printer handler stay in place.
			if (this.comboBoxColor.SelectedIndex == 0 && this.PrinterSettings.SupportsColor)
			{
				this.PrinterSettings.DefaultPageSettings.Color = true;
				this.Document.PrinterSettings.DefaultPageSettings.Color = true;
			}
			else if (this.comboBoxColor.SelectedIndex == 1 && this.PrinterSettings.SupportsColor)
			{
				this.PrinterSettings.DefaultPageSettings.Color = false;
				this.Document.PrinterSettings.DefaultPageSettings.Color = false;
			}

			// The last orientation item is Landscape, with or without a leading Auto item. For
			// example, items [Auto, Portrait, Landscape] at index 2 set Landscape.
			if (this.comboBoxOrientation.Items[this.comboBoxOrientation.SelectedIndex].ToString() != this.paperAutoName &&
				this.comboBoxOrientation.SelectedIndex == this.comboBoxOrientation.Items.Count - 1)
			{
				this.PrinterSettings.DefaultPageSettings.Landscape = true;
			}

			if (this.comboBoxPages.SelectedIndex == 0)
			{
				this.allowSelection = false;
				this.PrinterSettings.PrintRange = System.Drawing.Printing.PrintRange.AllPages;
			}
			else if (this.comboBoxPages.SelectedIndex == 1)
			{
				// Keeps the sheets at 1-based odd positions. For example, 5 sheets keep sheets 1,
				// 3 and 5, which are indexes 0, 2 and 4. ToList takes a copy first, because Clear
				// empties the list being filtered.
				if (this.CorrectedPages.Count > 0)
				{
					var oddPages = this.CorrectedPages.Where((value, index) => (index + 1) % 2 == 1).ToList();
					this.CorrectedPages.Clear();
					this.CorrectedPages.AddRange(oddPages);
				}
			}
			else if (this.comboBoxPages.SelectedIndex == 2)
			{
				if (this.CorrectedPages.Count > 0)
				{
					// Keeps the sheets at 1-based even positions. For example, 5 sheets keep
					// sheets 2 and 4.
					var evenPages = this.CorrectedPages.Where((value, index) => (index + 1) % 2 == 0).ToList();
					this.CorrectedPages.Clear();
					this.CorrectedPages.AddRange(evenPages);
				}
			}
			else if (this.comboBoxPages.SelectedIndex == 3)
			{
				// The custom range is marked as a selection print; the chosen sheets are filtered
				// below.
				this.allowSelection = true;
				this.PrinterSettings.PrintRange = System.Drawing.Printing.PrintRange.Selection;
			}

			if (this.comboBoxPages.SelectedIndex == 3)
			{
				// Keeps sheet i when i+1 is listed, looping over the sheets. Listed numbers past
				// the last sheet are ignored, and a repeated number does not repeat a sheet. For
				// example, "2,4" on [[0,1],[2,3],[4]] keeps only [[2,3]].
				if (this.printPagesNumbers.Count > 0)
				{
					var selectedPages = new List<List<int>>();
					for (int i = 0; i < this.CorrectedPages.Count; i++)
					{
						if (this.printPagesNumbers.Contains(i + 1))
							selectedPages.Add(this.CorrectedPages[i]);
					}

					this.CorrectedPages.Clear();
					this.CorrectedPages.AddRange(selectedPages);
				}

				// The print range covers 1 to the number of kept sheets. A single-number custom
				// range then overrides both ends with that number.
				if (this.renderedReport.Pages.Count >= 1)
				{
					this.PrinterSettings.FromPage = 1;
					this.PrinterSettings.ToPage = this.CorrectedPages.Count;
				}

				if (this.fromPage > 0 && this.toPage > 0)
				{
					this.PrinterSettings.FromPage = this.fromPage;
					this.PrinterSettings.ToPage = this.toPage;
				}
			}
			else if (this.renderedReport.Pages.Count >= 1)
			{
				this.PrinterSettings.FromPage = 1;
				this.PrinterSettings.ToPage = this.CorrectedPages.Count;
			}

			// Puts back the original page sizes before printing, because the preview wrote the
			// chosen paper into the pages.
			for (int i = 0; i < this.renderedReport.RenderedPages.Count; i++)
			{
				this.renderedReport.RenderedPages[i].PaperSize = this.allPagesPaperKinds[i];
			}

			// For a named paper, the Kind comes from the printer paper with the same name, and the
			// last match wins. The report's own entry is an enum name, so it may match no printer
			// paper name.
			if (this.comboBoxPaperSize.Items[this.comboBoxPaperSize.SelectedIndex].ToString() == this.paperAutoName)
			{
				this.finalPaperKind = null;
			}
			else
			{
				foreach (System.Drawing.Printing.PaperSize paperSize in this.PrinterSettings.PaperSizes)
				{
					if (paperSize.PaperName == this.comboBoxPaperSize.Items[this.comboBoxPaperSize.SelectedIndex].ToString())
						this.finalPaperKind = paperSize.Kind;
				}
			}

			// Applies the first printer paper whose name matches to both the dialog's defaults and
			// the Document's defaults.
			if (this.comboBoxPaperSize.Items[this.comboBoxPaperSize.SelectedIndex].ToString() != this.paperAutoName)
			{
				foreach (System.Drawing.Printing.PaperSize paperSize in this.PrinterSettings.PaperSizes)
				{
					if (paperSize.PaperName == this.comboBoxPaperSize.Items[this.comboBoxPaperSize.SelectedIndex].ToString())
					{
						this.PrinterSettings.DefaultPageSettings.PaperSize = paperSize;
						this.Document.DefaultPageSettings.PaperSize = paperSize;
						break;
					}
				}
			}

			// Close also raises Closed, which restores the page sizes again.
			this.DialogResult = true;
			this.Close();
		}

		/// <summary>
		/// The index order follows FillcomboBoxDoubleSided: Default, Simplex, Horizontal, Vertical.
		/// </summary>
		private void ComboBoxDoubleSided_SelectionChanged(object sender, EventArgs e)
		{
			if (this.comboBoxDoubleSided.SelectedIndex == 0)
				this.PrinterSettings.Duplex = System.Drawing.Printing.Duplex.Default;
			else if (this.comboBoxDoubleSided.SelectedIndex == 1)
				this.PrinterSettings.Duplex = System.Drawing.Printing.Duplex.Simplex;
			else if (this.comboBoxDoubleSided.SelectedIndex == 2)
				this.PrinterSettings.Duplex = System.Drawing.Printing.Duplex.Horizontal;
			else if (this.comboBoxDoubleSided.SelectedIndex == 3)
				this.PrinterSettings.Duplex = System.Drawing.Printing.Duplex.Vertical;
		}

		/// <summary>
		/// Parses the custom range when the box loses focus. A single number sets fromPage/toPage;
		/// lists and ranges fill printPagesNumbers. Invalid text is replaced with the current
		/// preview sheet number.
		/// </summary>
		private void TextBoxPageRange_LostFocus(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(this.textBoxPageRange.Text))
				return;

			int number;
			// Quick check: once commas and dashes are removed, the rest must parse as an int. For
			// example, "1,3-5" becomes "135" and passes, while "a-b" fails and resets the text.
			if (!int.TryParse(this.textBoxPageRange.Text.Replace(",", "").Replace("-", ""), out number))
			{
				this.textBoxPageRange.Text = (this.previewPageIndex + 1).ToString();
				return;
			}

			// State from the previous range is cleared before the new text is parsed.
			this.printPagesNumbers.Clear();
			this.fromPage = 0;
			this.toPage = 0;

			var text = this.textBoxPageRange.Text;
			var hasComma = text.Contains(",");
			var hasDash = text.Contains("-");

			try
			{
				// Each comma part is either a range or one number. A reversed range such as "5-3"
				// adds nothing.
				if (hasComma && hasDash)
				{
					foreach (var part in text.Split(','))
					{
						if (part.Contains("-"))
						{
							var bounds = part.Split('-');
							var firstPage = int.Parse(bounds[0]);
							var lastPage = int.Parse(bounds[1]);
							if (lastPage >= firstPage)
							{
								foreach (var page in this.FindAllIntValuesInInterval(firstPage, lastPage))
									this.printPagesNumbers.Add(page);
							}
						}
						else
						{
							this.printPagesNumbers.Add(int.Parse(part));
						}
					}
				}
				else if (hasComma && !hasDash)
				{
					foreach (var part in text.Split(','))
						this.printPagesNumbers.Add(int.Parse(part));
				}
				else if (!hasComma && hasDash)
				{
					// With dashes only, text that parses as a whole int is a negative number such
					// as "-3", so it is rejected.
					if (int.TryParse(this.textBoxPageRange.Text, out number))
					{
						this.textBoxPageRange.Text = (this.previewPageIndex + 1).ToString();
						return;
					}

					// Only the first two parts are used. For example, "2-4" adds 2, 3 and 4, and
					// "2-4-6" also adds 2, 3 and 4.
					var bounds = text.Split('-');
					var firstPage = int.Parse(bounds[0]);
					var lastPage = int.Parse(bounds[1]);
					if (lastPage >= firstPage)
					{
						foreach (var page in this.FindAllIntValuesInInterval(firstPage, lastPage))
							this.printPagesNumbers.Add(page);
					}
				}
				else
				{
					// A lone number must lie between 1 and the rendered page count, otherwise it
					// is reset.
					if (int.Parse(this.textBoxPageRange.Text) <= 0 || int.Parse(this.textBoxPageRange.Text) > this.renderedReport.RenderedPages.Count)
					{
						this.textBoxPageRange.Text = (this.previewPageIndex + 1).ToString();
						return;
					}

					this.fromPage = int.Parse(this.textBoxPageRange.Text);
					this.toPage = int.Parse(this.textBoxPageRange.Text);
				}
			}
			catch (FormatException)
			{
				// Empty parts raise this exception. For example, "1,,2" and "3-" both pass the
				// quick check but fail here, and the text is reset.
				this.printPagesNumbers.Clear();
				this.textBoxPageRange.Text = (this.previewPageIndex + 1).ToString();
				return;
			}

			// The preview moves to the first chosen sheet, converted to a 0-based index, and
			// redraws only when that index changed.
			if (this.printPagesNumbers.Count > 0)
				this.previewPageIndex = this.printPagesNumbers[0] - 1;
			else if (this.fromPage > 0)
				this.previewPageIndex = this.fromPage - 1;
			else
				this.previewPageIndex = 0;

			if (this.previewPageIndex == this.previousPreviewPageIndex)
				return;

			this.previousPreviewPageIndex = this.previewPageIndex;
			this.CreatePreview();
		}

		/// <summary>
		/// Auto restores each page's own orientation. Portrait and Landscape are the last two
		/// items, found from the end of the list so they work with or without Auto. They only
		/// change the preview panel's shape and leave the pages as they are.
		/// </summary>
		private void ComboBoxOrientation_SelectionChanged(object sender, EventArgs e)
		{
			if (this.comboBoxOrientation.Items[this.comboBoxOrientation.SelectedIndex].ToString() == this.paperAutoName)
			{
				for (int i = 0; i < this.renderedReport.RenderedPages.Count; i++)
				{
					this.renderedReport.RenderedPages[i].Orientation = this.allPagesOrientations[i];
				}

				this.PanelPreviewPortraitSizeCalculation();
			}
			else if (this.comboBoxOrientation.SelectedIndex == this.comboBoxOrientation.Items.Count - 2)
			{
				this.PanelPreviewPortraitSizeCalculation();
			}
			else if (this.comboBoxOrientation.SelectedIndex == this.comboBoxOrientation.Items.Count - 1)
			{
				this.PanelPreviewLandscapeSizeCalculation();
			}

			this.CreatePreview();
		}

		private void ComboBoxPagesPerSheet_SelectionChanged(object sender, EventArgs e)
		{
			// Choosing the same entry again does nothing.
			if (this.comboBoxPagesPerSheet.SelectedIndex == this.previewPagePerSheetIndex)
				return;

			this.previewPagePerSheetIndex = this.comboBoxPagesPerSheet.SelectedIndex;

			// Index 0, 1 and 2 map to 1, 2 and 4 pages per sheet.
			if (this.comboBoxPagesPerSheet.SelectedIndex == 0)
				this.PagesPerSheet = 1;
			else if (this.comboBoxPagesPerSheet.SelectedIndex == 1)
				this.PagesPerSheet = 2;
			else if (this.comboBoxPagesPerSheet.SelectedIndex == 2)
				this.PagesPerSheet = 4;

			// Switching to all pages runs the pages handler, which resets the range and the
			// preview position for the new grouping.
			if (this.comboBoxPages.SelectedIndex != 0)
				this.comboBoxPages.SelectedIndex = 0;

			this.CheckPreviewPageIndex();

			// The orientation list is empty when the report has no pages, so an index of -1 is
			// skipped.
			if (this.comboBoxOrientation.SelectedIndex >= 0)
			{
				if (this.comboBoxOrientation.Items[this.comboBoxOrientation.SelectedIndex].ToString() == this.paperAutoName)
					this.PanelPreviewPortraitSizeCalculation();
				else if (this.comboBoxOrientation.SelectedIndex == this.comboBoxOrientation.Items.Count - 2)
					this.PanelPreviewPortraitSizeCalculation();
				else if (this.comboBoxOrientation.SelectedIndex == this.comboBoxOrientation.Items.Count - 1)
					this.PanelPreviewLandscapeSizeCalculation();
			}

			this.CreatePreview();
			// The range text is reset to cover every sheet of the new grouping.
			this.SetTextBoxPageRangeText();
		}

		private void ComboBoxColor_SelectionChanged(object sender, EventArgs e)
		{
			this.CreatePreview();
		}

		private void ComboBoxPaperSize_SelectionChanged(object sender, EventArgs e)
		{
			this.CreatePreview();
		}

		/// <summary>
		/// Keeps the copy count between 1 and the current printer's MaximumCopies.
		/// </summary>
		private void NumericUpDownCopies_ValueChanged(object sender, System.Windows.RoutedEventArgs e)
		{
			if (this.numericUpDownCopies.Value > this.PrinterSettings.MaximumCopies)
				this.numericUpDownCopies.Value = this.PrinterSettings.MaximumCopies;

			if (this.numericUpDownCopies.Value < 1)
				this.numericUpDownCopies.Value = 1;
		}
		#endregion
        
        /// <summary>
        /// Order matters here. Localize sets the names the fill methods use. The lock stops the
        /// handlers fired by the fill methods and by SelectedIndex from previewing before
        /// BreakPagesForPreview builds the groupings. The first preview is drawn only after the
        /// lock is released.
        /// </summary>
        [System.Security.SecurityCritical]
		private void Build()
		{
			this.createPreviewLock = true;            		

            this.ShowIcon = false;

			this.Localize();

			this.FillComboboxPrinter();
			this.FillComboboxPages();
			this.FillcomboBoxDoubleSided();
			this.FillComboboxPagesPerSheet();
            this.FillComboBoxOrientation();
            this.FillComboBoxColor();
            this.FillComboBoxPaperSize();

            this.CheckPropertiesVisibility();
						
			// Index 0 equals previewPagePerSheetIndex, so the pages-per-sheet handler returns
			// early.
			this.comboBoxPagesPerSheet.SelectedIndex = 0;
			this.comboBoxColor.SelectedIndex = 0;
			this.comboBoxPaperSize.SelectedIndex = 0;	
			this.PagesPerSheet = 1;
            BreakPagesForPreview();
			this.createPreviewLock = false;
			this.CreatePreview();
            ApplyStyle();

			// The copy limits come from the printer selected at load time. Later printer changes
			// are handled by the clamp in NumericUpDownCopies_ValueChanged.
			this.numericUpDownCopies.Minimum = 1;
			this.numericUpDownCopies.Maximum = this.PrinterSettings.MaximumCopies;

			this.SetTextBoxPageRangeText();
			((System.Windows.UIElement)this.comboBoxPrinter).Focus();
		}

        /// <summary>
        /// Colors the right-hand options panel with the library's dark background and gives the
        /// preview panel a white page background.
        /// </summary>
        private void ApplyStyle()
        {
            #region Style
            this.rightPanel.Background = Stimulsoft.Controls.Wpf.Helpers.StiColorHelper.ToWpfSolidColorBrush(Base.Drawing.StiUX.BackgroundDark);
            this.panelPreview.Background = Stimulsoft.Controls.Wpf.Helpers.StiColorHelper.ToWpfSolidColorBrush(System.Drawing.Color.White);
            #endregion
        }

        /// <summary>
        /// System print texts are loaded first, then the library's localized texts. paperAutoName
        /// is set here for the fill methods that follow.
        /// </summary>
        [System.Security.SecurityCritical]
		private void Localize()
		{
			this.UpdateControlTexts();
            this.labelCopies.Text = Base.Localization.StiLocalization.Get("PropertyMain", "Copies");
            this.labelPageRange.Text = Base.Localization.StiLocalization.Get("Report", "RangePage");
            this.buttonMoreSettings.Content = Base.Localization.StiLocalization.Get("Export", "MoreSettings");
            this.labelPageRangeExample.Text = Base.Localization.StiLocalization.Get("Report", "RangeInfo");
            this.checkBoxPrintToFile.ToolTip = Base.Localization.StiLocalization.Get("Report", "StoresPrintingOutputToAFile");
            this.paperAutoName = Base.Localization.StiLocalization.Get("PropertyMain", "Auto");
		}

		/// <summary>
		/// For a custom range, shows the range rows, focuses the box and fills it with the full
		/// range. For any other choice, collapses those rows, picks the preview sheet for the
		/// subset and redraws only if that sheet changed.
		/// </summary>
		private void CheckPageRangeState()
		{
			if (this.comboBoxPages.SelectedIndex == 3)
			{
				this.labelPageRange.Visibility = System.Windows.Visibility.Visible;
				this.textBoxPageRange.Visibility = System.Windows.Visibility.Visible;
				this.labelPageRangeExample.Visibility = System.Windows.Visibility.Visible;

				this.rowPageRange.Height = new System.Windows.GridLength(this.gridRowHeight);
				this.rowPageRangeExample.Height = new System.Windows.GridLength(this.gridRowHeight);

				((System.Windows.UIElement)this.textBoxPageRange).Focus();
				this.SetTextBoxPageRangeText();
			}
			else
			{
				this.labelPageRange.Visibility = System.Windows.Visibility.Hidden;
				this.textBoxPageRange.Visibility = System.Windows.Visibility.Hidden;
				this.labelPageRangeExample.Visibility = System.Windows.Visibility.Hidden;

				this.rowPageRange.Height = new System.Windows.GridLength(0);
				this.rowPageRangeExample.Height = new System.Windows.GridLength(0);

				this.CheckPreviewPageIndex();

				if (this.previewPageIndex == this.previousPreviewPageIndex)
					return;

				this.previousPreviewPageIndex = this.previewPageIndex;
                this.CreatePreview();
			}
		}

		/// <summary>
		/// Draws the current sheet into the preview panel: one page, two pages side by side, or
		/// four pages in a 2x2 grid. Each page first gets the selected paper size, so its image
		/// reflects that choice. The second color item gives grayscale images.
		/// </summary>
		private void CreatePreview()
		{
			if (this.RenderedReport != null && !this.createPreviewLock)
			{
				// The panel is cleared first, so a sheet index past the end leaves an empty
				// preview.
				this.panelPreview.Content = null;

				if (this.comboBoxPagesPerSheet.SelectedIndex == 0)
				{
                    var grid = new System.Windows.Controls.Grid();

					if (this.previewPageIndex < this.RenderedReport.RenderedPages.Count)
                    {                        
                        SetPagePaperSize(this.previewPageIndex);

						if (this.comboBoxColor.SelectedIndex == 0)
							grid.Children.Add(this.PrepareImageControl(this.previewPageIndex));
						else
							grid.Children.Add(this.PrepareImageControl(this.previewPageIndex, isNeedGrayScale: true));
                    }

                    this.panelPreview.Content = grid;
				}
				else if (this.comboBoxPagesPerSheet.SelectedIndex == 1)
				{
					// For example, 5 pages give 3 two-page sheets, so index 3 returns and leaves
					// the panel empty.
					if (this.previewPageIndex > this.pagesTwoPerSheet.Count - 1)
						return;

					var pageIndexes = this.pagesTwoPerSheet[this.previewPageIndex];

					var grid = new System.Windows.Controls.Grid();
                    grid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
                    grid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());

					for (int i = 0; i < pageIndexes.Count; i++)
					{
						if (pageIndexes[i] < this.RenderedReport.RenderedPages.Count)
						{
							SetPagePaperSize(pageIndexes[i]);

                            // Each page on a multi-page sheet is stamped with its 1-based position
                            // on that sheet.
                            var image = PrepareImageControl(pageIndexes[i], isNeedDrawNumber: true, number: i + 1);
							if (this.comboBoxColor.SelectedIndex == 1)
								image = PrepareImageControl(pageIndexes[i], isNeedGrayScale: true, isNeedDrawNumber: true, number: i + 1);

                            System.Windows.Controls.Grid.SetColumn(image, i);
							grid.Children.Add(image);
						}
					}
					
					this.panelPreview.Content = grid;
				}
				else if (this.comboBoxPagesPerSheet.SelectedIndex == 2)
				{
					if (this.previewPageIndex > this.pagesFourPerSheet.Count - 1)
						return;

					var pageIndexes = this.pagesFourPerSheet[this.previewPageIndex];

					var grid = new System.Windows.Controls.Grid();
                    grid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
                    grid.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition());
                    grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());
                    grid.RowDefinitions.Add(new System.Windows.Controls.RowDefinition());

					for (int i = 0; i < pageIndexes.Count; i++)
					{
                        if (pageIndexes[i] < this.RenderedReport.RenderedPages.Count)
                        {
                            SetPagePaperSize(pageIndexes[i]);

							if (pageIndexes[i] < this.RenderedReport.RenderedPages.Count)
							{
								SetPagePaperSize(pageIndexes[i]);

                                var image = PrepareImageControl(pageIndexes[i], isNeedDrawNumber: true, number: i + 1);
								if (this.comboBoxColor.SelectedIndex == 1)
									image = PrepareImageControl(pageIndexes[i], isNeedGrayScale: true, isNeedDrawNumber: true, number: i + 1);

								// Sheet position i maps to (column, row) as 0→(0,0), 1→(1,0),
								// 2→(0,1), 3→(1,1).
								var column = 0;
								var row = 0;
								if (i == 1)
								{
									column = 1; 
									row = 0;
								}
								else if (i == 2)
								{
									column = 0;
									row = 1;
								}
								else if (i == 3)
								{
									column = 1;
									row = 1;
								}
                                System.Windows.Controls.Grid.SetColumn(image, column);
                                System.Windows.Controls.Grid.SetRow(image, row);

								grid.Children.Add(image);
							}
						}
                    }
					
					this.panelPreview.Content = grid;
				}
			}
		}

		/// <summary>
		/// Hides the options that the Allow properties turn off. Hidden controls keep their space
		/// in the layout.
		/// </summary>
		private void CheckPropertiesVisibility()
		{
			if (!this.allowPages)
			{
				this.comboBoxPages.Visibility = System.Windows.Visibility.Hidden;
				this.labelPages.Visibility = System.Windows.Visibility.Hidden;
				this.labelPageRangeExample.Visibility = System.Windows.Visibility.Hidden;
			}
			if (!this.allowPrintToFile)
			{
				this.checkBoxPrintToFile.Visibility = System.Windows.Visibility.Hidden;
			}
		}

		/// <summary>
		/// Lists the installed printers and then the Add Printer entry, which the printer handler
		/// detects as the last item. The list always has at least one item, so selecting index 0
		/// runs the printer handler for the first entry.
		/// </summary>
		private void FillComboboxPrinter()
		{
			this.comboBoxPrinter.Items.Clear();

            foreach (string printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                this.comboBoxPrinter.Items.Add(printer);
            }

            this.comboBoxPrinter.Items.Add(this.addPrinter);
            
            if (this.comboBoxPrinter.Items.Count > 0)
            {
                this.comboBoxPrinter.SelectedIndex = 0;
            }
		}

		/// <summary>
		/// The item order sets the meaning of indexes 0 to 3 in every pages handler. The list is
		/// not cleared, so this is meant to run once.
		/// </summary>
		private void FillComboboxPages()
		{
			this.comboBoxPages.Items.Add(Base.Localization.StiLocalization.Get("PropertyEnum", "StiPrintOnTypeAllPages"));
			this.comboBoxPages.Items.Add(Base.Localization.StiLocalization.Get("PropertyEnum", "StiPrintOnEvenOddPagesTypePrintOnOddPages"));
			this.comboBoxPages.Items.Add(Base.Localization.StiLocalization.Get("PropertyEnum", "StiPrintOnEvenOddPagesTypePrintOnEvenPages"));
			this.comboBoxPages.Items.Add(Base.Localization.StiLocalization.Get("Report", "CustomRange"));
			this.comboBoxPages.SelectedIndex = 0;
		}

		/// <summary>
		/// The item order sets the Duplex value each index maps to in
		/// ComboBoxDoubleSided_SelectionChanged.
		/// </summary>
		private void FillcomboBoxDoubleSided()
		{
			this.comboBoxDoubleSided.Items.Add(Base.Localization.StiLocalization.Get("PropertyEnum", "DuplexDefault"));
			this.comboBoxDoubleSided.Items.Add(this.duplexSimplex);
			this.comboBoxDoubleSided.Items.Add(this.duplexHorizontal);
			this.comboBoxDoubleSided.Items.Add(this.duplexVertical);
			this.comboBoxDoubleSided.SelectedIndex = 0;
		}

		/// <summary>
		/// Three items that map to 1, 2 and 4 pages per sheet.
		/// </summary>
		private void FillComboboxPagesPerSheet()
		{
			this.comboBoxPagesPerSheet.Items.Clear();

			this.comboBoxPagesPerSheet.Items.Add(Base.Localization.StiLocalization.Get("FormDesigner", "ColumnsOne"));
			this.comboBoxPagesPerSheet.Items.Add(Base.Localization.StiLocalization.Get("FormDesigner", "ColumnsTwo"));
			this.comboBoxPagesPerSheet.Items.Add(Base.Localization.StiLocalization.Get("FormDesigner", "Four"));
		}

		/// <summary>
		/// Collects the distinct page orientations and appends every page's orientation to
		/// allPagesOrientations without clearing it first. Mixed orientations give [Auto, Portrait,
		/// Landscape] with Auto selected. A single orientation gives [Portrait, Landscape] with the
		/// matching item selected.
		/// </summary>
		private void FillComboBoxOrientation()
		{
			this.comboBoxOrientation.Items.Clear();
			var orientations = new List<Stimulsoft.Report.Components.StiPageOrientation>();
            if (this.RenderedReport.RenderedPages.Count > 0)
            {
				foreach (Stimulsoft.Report.Components.StiPage page in this.RenderedReport.RenderedPages)
				{
					if (!orientations.Contains(page.Orientation))
						orientations.Add(page.Orientation);

					this.allPagesOrientations.Add(page.Orientation);
				}

				if (orientations.Count > 1)
					this.comboBoxOrientation.Items.Add(this.paperAutoName);

				this.comboBoxOrientation.Items.Add(this.portrait);
				this.comboBoxOrientation.Items.Add(this.landscape);

				if (orientations.Count == 1)
				{
					var pageOrientation = this.RenderedReport.RenderedPages[0].Orientation;
					if (pageOrientation == Stimulsoft.Report.Components.StiPageOrientation.Portrait)
						this.comboBoxOrientation.SelectedIndex = 0;
					else
						this.comboBoxOrientation.SelectedIndex = 1;
				}
				else
				{
					this.comboBoxOrientation.SelectedIndex = 0;
				}
			}
		}

		private void FillComboBoxColor()
		{
			this.comboBoxColor.Items.Clear();

            this.comboBoxColor.Items.Add(this.color);
            this.comboBoxColor.Items.Add(this.blackAndWhite);
		}

		/// <summary>
		/// The first item is the report's single paper kind written as its enum name, or Auto when
		/// the pages mix sizes. Printer paper names follow, skipping exact duplicates. Every page's
		/// size is appended to allPagesPaperKinds for later restoring.
		/// </summary>
		private void FillComboBoxPaperSize()
		{
			this.comboBoxPaperSize.Items.Clear();
			var paperKinds = new List<System.Drawing.Printing.PaperKind>();
			if (this.RenderedReport.RenderedPages.Count > 0)
            {
				foreach (Stimulsoft.Report.Components.StiPage page in this.RenderedReport.RenderedPages)
				{
					if (!paperKinds.Contains(page.PaperSize))
						paperKinds.Add(page.PaperSize);

					this.allPagesPaperKinds.Add(page.PaperSize);
				}
				
				if (paperKinds.Count == 1)
				{
					var mixedPaperSize = this.RenderedReport.RenderedPages[0].PaperSize.ToString();
					this.comboBoxPaperSize.Items.Add(mixedPaperSize);
				}
				else if (paperKinds.Count > 1)
				{
					this.comboBoxPaperSize.Items.Add(this.paperAutoName);
				}
            }

			System.Drawing.Printing.PrinterSettings.PaperSizeCollection paperSizes = this.PrinterSettings.PaperSizes;
			foreach (System.Drawing.Printing.PaperSize paperSize in paperSizes)
			{
				if (!this.comboBoxPaperSize.Items.Contains(paperSize.PaperName))
					this.comboBoxPaperSize.Items.Add(paperSize.PaperName);
			}
		}

		/// <summary>
		/// Builds the three sheet groupings by appending, so it runs once. For 7 pages: [[0]…[6]],
		/// then [[0,1],[2,3],[4,5],[6]], then [[0,1,2,3],[4,5,6]].
		/// </summary>
		private void BreakPagesForPreview()
		{
			for (int i = 0; i < RenderedReport.RenderedPages.Count; i++)
			{
				List<int> intsList = new List<int>() { i };
				this.pagesPerSheet.Add(intsList);
			}

            for (int i = 0; i < RenderedReport.RenderedPages.Count; i += 2)
			{
				List<int> intsList = new List<int>();
				if (i + 1 < RenderedReport.RenderedPages.Count)
				{
					intsList.Add(i);
					intsList.Add(i + 1);
				}
				else
				{
					intsList.Add(i);
				}
				this.pagesTwoPerSheet.Add(intsList);
			}

			for (int i = 0; i < RenderedReport.RenderedPages.Count; i += 4)
			{
				List<int> intsList = new List<int>();
				if (i + 3 < RenderedReport.RenderedPages.Count)
				{
					intsList.Add(i);
					intsList.Add(i + 1);
					intsList.Add(i + 2);
					intsList.Add(i + 3);
				}
				else if (i + 2 < RenderedReport.RenderedPages.Count)
				{
					intsList.Add(i);
					intsList.Add(i + 1);
					intsList.Add(i + 2);
				}
				else if (i + 1 < RenderedReport.RenderedPages.Count)
				{
					intsList.Add(i);
					intsList.Add(i + 1);
				}
				else
				{
					intsList.Add(i);
				}
				this.pagesFourPerSheet.Add(intsList);
			}
		}

		/// <summary>
		/// Produces the preview image of one page: the report is rendered if needed, exported as
		/// PNG, decoded, optionally turned gray and numbered, then converted to a frozen WPF image.
		/// Any failure returns null, which leaves that image blank.
		/// </summary>
		private System.Windows.Media.Imaging.BitmapImage PrepareImage(int pageIndex, bool isNeedGrayScale = false, bool isNeedDrawNumber = false, int number = 1)
		{
			try
			{
                EnsureReportIsRendered();

				using (System.IO.MemoryStream stream = ExportPageToPngStream(pageIndex))
				{
					using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(stream))
					{
						// The work is done on a copy, so the decoded bitmap and its stream can
						// both be released by the using blocks.
						System.Drawing.Bitmap resultBitmap = (System.Drawing.Bitmap)bitmap.Clone();
						
						try
						{
							if (isNeedGrayScale)
								resultBitmap = ConvertToGrayscaleWithResolution(resultBitmap);

							if (isNeedDrawNumber)
								DrawPageNumberOnImage(resultBitmap, number);

							return CreateBitmapImageFromBitmap(resultBitmap);
						}
						finally
						{
							resultBitmap.Dispose();
						}
					}
				}
			}
			catch
			{
				return null;
			}
		}

        /// <summary>
        /// Renders when the report is not rendered, and always once on the first preview.
        /// </summary>
        private void EnsureReportIsRendered()
        {
		    if (!this.RenderedReport.IsRendered || this.isFirstLoading)
		    {
                this.RenderedReport.Render(false);
				this.isFirstLoading = false;
		    }
        }

        /// <summary>
        /// Exports only the page at the given 0-based rendered index, selected as the current page
        /// of the export range. The stream is rewound so the bitmap is decoded from its start, and
        /// the caller disposes it.
        /// </summary>
        private System.IO.MemoryStream ExportPageToPngStream(int pageIndex)
        {
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
        
            Report.Export.StiPngExportService pngExportService = new Report.Export.StiPngExportService();
            
			Report.Export.StiPngExportSettings pngSettings = new Report.Export.StiPngExportSettings();
            pngSettings.PageRange.RangeType = StiRangeType.CurrentPage;
            pngSettings.PageRange.CurrentPage = pageIndex;
        
            pngExportService.ExportImage(this.RenderedReport, stream, pngSettings);
            stream.Seek(0, System.IO.SeekOrigin.Begin);
        
            return stream;
        }

        /// <summary>
        /// Grayscale conversion that keeps the source's DPI, so the image keeps the same physical
        /// size. The clone outlives the converted bitmap that the using block disposes.
        /// </summary>
        private System.Drawing.Bitmap ConvertToGrayscaleWithResolution(System.Drawing.Bitmap source)
        {
            float horizontalResolution = source.HorizontalResolution;
            float verticalResolution = source.VerticalResolution;

            using (var grayBitmap = Base.Drawing.StiImageUtils.ConvertToGrayscale(source))
            {
                grayBitmap.SetResolution(horizontalResolution, verticalResolution);
                return (System.Drawing.Bitmap)grayBitmap.Clone();
            }
        }

        /// <summary>
        /// Draws the number in 80-point bold blue Arial near the top-left corner, offset by the
        /// scaled I20 value, in the bitmap's own pixels.
        /// </summary>
        private void DrawPageNumberOnImage(System.Drawing.Bitmap image, int number)
        {
            using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(image))
            {
                System.Drawing.Font font = new System.Drawing.Font(new System.Drawing.FontFamily("Arial"), 80, System.Drawing.FontStyle.Bold);
                System.Drawing.Brush brush = System.Drawing.Brushes.Blue;
                var pointHeightWidth = Base.StiScale.I20;
                System.Drawing.PointF point = new System.Drawing.PointF(pointHeightWidth, pointHeightWidth);
                
                graphics.DrawString(number.ToString(), font, brush, point);
            }
        }

        /// <summary>
        /// OnLoad decodes the pixels during EndInit, so the memory stream can be disposed when the
        /// using block ends. Freeze makes the image immutable and usable from other threads.
        /// </summary>
        private System.Windows.Media.Imaging.BitmapImage CreateBitmapImageFromBitmap(System.Drawing.Bitmap bitmap)
        {
            using (System.IO.MemoryStream imageStream = new System.IO.MemoryStream())
            {
                bitmap.Save(imageStream, System.Drawing.Imaging.ImageFormat.Png);
                imageStream.Position = 0;

                var image = new System.Windows.Media.Imaging.BitmapImage();
                image.BeginInit();
                image.StreamSource = imageStream;
                image.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                image.EndInit();
                image.Freeze();
                return image;
            }
        }

        /// <summary>
        /// Equal 15-pixel margins give the preview panel a tall, portrait shape.
        /// </summary>
        private void PanelPreviewPortraitSizeCalculation()
        {
            this.panelPreview.Margin = new System.Windows.Thickness(15, 15, 15, 15);
        }

        /// <summary>
        /// Large top and bottom margins make the preview panel wide and short for landscape.
        /// </summary>
        private void PanelPreviewLandscapeSizeCalculation()
        {
            this.panelPreview.Margin = new System.Windows.Thickness(15, 135, 15, 136);
        }

		/// <summary>
		/// Returns every integer from firstValue to lastValue inclusive. The list is empty when
		/// firstValue is greater than lastValue.
		/// </summary>
		private List<int> FindAllIntValuesInInterval(int firstValue, int lastValue)
		{
			var results = new List<int>();
			
			for (int i = firstValue; i <= lastValue; i++)
				results.Add(i);
			
			return results;
		}

        /// <summary>
        /// Picks the sheet to preview for the current subset: index 0 for all or odd pages and
        /// index 1 for even pages. For a custom range it takes fromPage or the first listed number,
        /// and leaves the index unchanged when neither is set.
        /// </summary>
        private void CheckPreviewPageIndex()
        {
            if (this.comboBoxPages.SelectedIndex == 3)
            {
                if (fromPage > 0)
                    this.previewPageIndex = fromPage;
                else if (printPagesNumbers.Count > 0)
                    this.previewPageIndex = this.printPagesNumbers[0];
            }
            else if (this.comboBoxPages.SelectedIndex == 0 || this.comboBoxPages.SelectedIndex == 1)
            {
                this.previewPageIndex = 0;
            }
            else if (this.comboBoxPages.SelectedIndex == 2)
            {
                this.previewPageIndex = 1;
            }
        }

        /// <summary>
        /// Writes the selected paper into one rendered page so its preview export uses it. Auto
        /// puts back the page's original size. A name with no matching printer paper leaves the
        /// page as it is.
        /// </summary>
        private void SetPagePaperSize(int pageIndex)
        {
			if (this.comboBoxPaperSize.SelectedIndex == -1)
				return;

            if (this.comboBoxPaperSize.Items[this.comboBoxPaperSize.SelectedIndex].ToString() == this.paperAutoName)
            {
                if (this.renderedReport.RenderedPages[pageIndex].PaperSize != this.allPagesPaperKinds[pageIndex])
                {
                    this.renderedReport.RenderedPages[pageIndex].PaperSize = this.allPagesPaperKinds[pageIndex];
                }
            }
            else
            {
                foreach (System.Drawing.Printing.PaperSize paperSize in this.PrinterSettings.PaperSizes)
                {
                    if (paperSize.PaperName == this.comboBoxPaperSize.Items[this.comboBoxPaperSize.SelectedIndex].ToString() &&
                        this.renderedReport.RenderedPages[pageIndex].PaperSize != paperSize.Kind)
                    {
                        this.renderedReport.RenderedPages[pageIndex].PaperSize = paperSize.Kind;
                    }
                }
            }
        }

        /// <summary>
        /// Fills the range box with "1-N", where N is the number of sheets in the current grouping.
        /// For example, 5 pages at two per sheet give "1-3". One page gives "1", and an empty
        /// report leaves the box as it is.
        /// </summary>
        private void SetTextBoxPageRangeText()
        {
            if (this.renderedReport.RenderedPages.Count == 0)
                return;

            if (this.renderedReport.RenderedPages.Count == 1)
            {
                this.textBoxPageRange.Text = "1";
                return;
            }

            var pagesCount = this.renderedReport.RenderedPages.Count;
            if (this.pagesPersheet == 1)
                pagesCount = this.pagesPerSheet.Count;
            else if (this.pagesPersheet == 2)
                pagesCount = this.pagesTwoPerSheet.Count;
            else if (this.pagesPersheet == 4)
                pagesCount = this.pagesFourPerSheet.Count;

            this.textBoxPageRange.Text = $"1-{pagesCount}";
        }

        /// <summary>
        /// Wraps the page image in an Image control with uniform stretch, so it scales to its grid
        /// cell and keeps its aspect ratio. A null image leaves the control blank.
        /// </summary>
        private System.Windows.Controls.Image PrepareImageControl(int previewPageIndex, bool isNeedGrayScale = false, bool isNeedDrawNumber = false, int number = 1)
        {
            var image = new System.Windows.Controls.Image();
            image.Source = PrepareImage(previewPageIndex, isNeedGrayScale, isNeedDrawNumber, number);
            image.Stretch = System.Windows.Media.Stretch.Uniform;
            return image;
        }
    }
}
