/*
 * Collects Excel export options and remembers them between sessions. The constructor restores the
 * selected type, the option check boxes, both expanders and the image resolution from StiSettings
 * under this window's Name. Window_Closed writes them back and saves. comboBoxType drives
 * CheckState, which sets ExportFormat and hides the Excel-specific panel for the XML type.
 * Separately, the data-only check box enables or disables the two options that depend on it.
 * Callers read the choices through properties that return the check-box states and the parsed
 * image quality.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report;
using Stimulsoft.Report.SL.Helpers;
using Size = System.Windows.Size;

namespace Stimulsoft.Report.Export.SL.Net
{
	[System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiExcelSetupForm : StiWindow
	{
		#region Properties		

		/// <summary>
		/// Default format, kept until CheckState maps a selected index from 0 to 2; other indices
		/// leave it unchanged.
		/// </summary>
		private StiExportFormat exportFormat = StiExportFormat.Excel;
		public StiExportFormat ExportFormat
		{
			get
			{
				return exportFormat;
			}
			set
			{
				exportFormat = value;
			}
		}

		internal StiPagesRange PagesRange
		{
			get
			{
				// Builds a new range from the pages-range control on every read.
				return pagesRange.GetPagesRange();
			}
		}

		public int CurrentPage
		{
			get
			{
				return pagesRange.CurrentPage;
			}
			set
			{
				pagesRange.CurrentPage = value;
			}
		}

		public bool UseOnePageHeaderAndFooter
		{
			get
			{
				// Like the other flag properties, this returns the check box's state directly, so
				// a disabled box still reports whatever it holds.
				return this.checkBoxUseOnePageHeaderAndFooter.IsChecked;
			}
		}

		public bool ExportDataOnly
		{
			get
			{
				return this.checkBoxExportDataOnly.IsChecked;
			}
		}

		public bool ExportObjectFormatting
		{
			get
			{
				return this.checkBoxExportObjectFormatting.IsChecked;
			}
		}

		public bool ExportEachPageToSheet
		{
			get
			{
				return this.checkBoxExportEachPageToSheet.IsChecked;
			}
		}

		public bool ExportPageBreaks
		{
			get
			{
				return this.checkBoxExportPageBreaks.IsChecked;
			}
		}

		public float ImageQuality
		{
			get
			{
				int res;
				// Parses the selected item's text as an integer and widens it to float, so "90"
				// gives 90. Text that is not a whole number, such as "90%", makes TryParse fail
				// and leaves res at 0, so the property returns 0.
				Int32.TryParse(((StiComboBoxItem)this.comboBoxImageQuality.SelectedItem).Content.ToString(), out res);
				return res;
			}
		}
		#endregion

		#region Methods
		private void Localize()
		{
			// The export-type text loses any "..." and every "&" in the title becomes "_".
			this.Title = string.Format("{0} - {1}",
				StiLocalization.Get("Export", "ExportTypeExcelFile").Replace("...", ""),
				StiLocalization.Get("Export", "title").Replace("&", "_"));

			this.checkBoxUseOnePageHeaderAndFooter.Content = StiLocalization.Get("Export", "UseOnePageHeaderAndFooter");
			this.checkBoxExportDataOnly.Content = StiLocalization.Get("Export", "ExportDataOnly");
			this.checkBoxExportObjectFormatting.Content = StiLocalization.Get("Export", "ExportObjectFormatting");
			this.checkBoxExportEachPageToSheet.Content = StiLocalization.Get("Export", "ExportEachPageToSheet");
			this.checkBoxExportPageBreaks.Content = StiLocalization.Get("Export", "ExportPageBreaks");
            this.expanderExportSettings.Header = StiLocalization.Get("Export", "Settings");
			this.labelImageQuality.Text = StiLocalization.Get("Export", "ImageQuality");
			this.labelImageResolution.Text = StiLocalization.Get("Export", "ImageResolution");
			this.buttonOk.Content = StiLocalization.GetEx("Buttons", "Ok");
			this.buttonCancel.Content = StiLocalization.GetEx("Buttons", "Cancel");
			// Tooltip texts come from the "HelpViewer" section, while captions come from "Export".
			this.labelImageResolution.ToolTipText = StiLocalization.Get("HelpViewer", "ImageResolution");
			this.labelImageQuality.ToolTipText = StiLocalization.Get("HelpViewer", "ImageQuality");
			this.labelType.ToolTipText = StiLocalization.Get("HelpViewer", "TypeExport");
			this.checkBoxExportDataOnly.ToolTipText = StiLocalization.Get("HelpViewer", "ExportDataOnly");
			this.checkBoxExportObjectFormatting.ToolTipText = StiLocalization.Get("HelpViewer", "ExportObjectFormatting");
			this.checkBoxUseOnePageHeaderAndFooter.ToolTipText = StiLocalization.Get("HelpViewer", "UseOnePageHeaderAndFooter");
			this.checkBoxExportEachPageToSheet.ToolTipText = StiLocalization.Get("HelpViewer", "ExportEachPageToSheet");
			this.checkBoxExportPageBreaks.ToolTipText = StiLocalization.Get("HelpViewer", "ExportPageBreaks");

		}
		#endregion

		#region Events
        private void thisUnloaded(object sender, RoutedEventArgs e)
        {
            // Releases the tooltip service created in the constructor when the window leaves the
            // visual tree.
            this.tooltipService.Clean();
        }

		private void ComboBoxTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			CheckState();
		}

		private void ThisHelpButtonClick(object sender, EventArgs e)
		{
			string helpUrl = "user-manual/exports_spreadsheets_excel.htm";
			Stimulsoft.Report.SL.HelpOnline.StiHelpProvider.ShowHelpViewer(helpUrl);
		}

		private void Windows_Loaded(object sender, RoutedEventArgs routedEventArgs)
		{
			// Running CheckState on load sets the format and panel visibility even when the
			// restored index matches the XAML default and no SelectionChanged is raised.
			CheckState();			
		}

		private void Window_Closed(object sender, EventArgs e)
		{
			// Keys match those read in the constructor; Save persists the set, so it must follow
			// every Set call.
			Report.StiSettings.Set(this.Name, "Type", this.comboBoxType.SelectedIndex);
			Report.StiSettings.Set(this.Name, "ExportDataOnly", this.checkBoxExportDataOnly.IsChecked);
			Report.StiSettings.Set(this.Name, "ExportObjectFormatting", this.checkBoxExportObjectFormatting.IsChecked);
			Report.StiSettings.Set(this.Name, "UseOnePageHeaderAndFooter", this.checkBoxUseOnePageHeaderAndFooter.IsChecked);
			Report.StiSettings.Set(this.Name, "ExportEachPageToSheet", this.checkBoxExportEachPageToSheet.IsChecked);
			Report.StiSettings.Set(this.Name, "ExportPageBreaks", this.checkBoxExportPageBreaks.IsChecked);
		    Report.StiSettings.Set(this.Name, "ExportSettings", !this.expanderExportSettings.IsExpanded);
		    Report.StiSettings.Set(this.Name, "PagesRanges", !pagesRange.expander.IsExpanded);
            // The resolution is stored as the selected item's text.
            Report.StiSettings.Set(this.Name, "ImageResolution", this.comboBoxImageResolution.SelectedItem.ToString());

			Report.StiSettings.Save();
		}

		private void buttonOk_Click(object sender, RoutedEventArgs e)
		{
			// Marks the dialog as accepted so the caller knows to read the options; Cancel and
			// Escape only close it.
			this.DialogResult = true;
		}

		private void buttonCancel_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		private void ChildWindow_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == System.Windows.Input.Key.Escape)
			{
				// Marking the key handled keeps Escape from reaching further handlers once the
				// window closes.
				e.Handled = true;
				this.Close();
			}
		}

		private void CheckBoxExportDataOnlyCheckedChanged(StiToggleButtonBase sender, EventArgs e)
		{
			// Data-only export and page layout exclude each other here. With data only, object
			// formatting is offered and the one-page header/footer option is disabled; without it,
			// the reverse holds. The disabled box keeps its checked state.
			if (this.checkBoxExportDataOnly.IsChecked)
			{
                this.checkBoxExportObjectFormatting.IsEnabled = true;
                this.checkBoxUseOnePageHeaderAndFooter.IsEnabled = false;
			}
			else
			{
                this.checkBoxExportObjectFormatting.IsEnabled = false;
                this.checkBoxUseOnePageHeaderAndFooter.IsEnabled = true;
			}
		}

		private void CheckState()
		{
			// Index 2 is the XML type and hides panelExcelSettings; every other index, including
			// -1, shows it.
			this.panelExcelSettings.Visibility = this.comboBoxType.SelectedIndex == 2 ? Visibility.Collapsed : Visibility.Visible;

			// Index mapping: 0 Excel2007, 1 Excel, 2 ExcelXml.
			switch (this.comboBoxType.SelectedIndex)
			{
				case 0:
					this.ExportFormat = StiExportFormat.Excel2007;
					break;

				case 1:
					this.ExportFormat = StiExportFormat.Excel;
					break;

				case 2:
					this.ExportFormat = StiExportFormat.ExcelXml;
					break;			
			}
		}
        #endregion

        #region Constructor
        public StiExcelSetupForm()
		{
			InitializeComponent();
			// In the designer, stop after loading the XAML so no settings are read and no handlers
			// are attached.
			if (Stimulsoft.Report.SL.StiApplicationHelper.IsInDesignMode) return;

			this.Loaded += new RoutedEventHandler(Windows_Loaded);

			this.HasHelpButton = true;
			this.HelpButtonClick += new EventHandler(ThisHelpButtonClick);

            this.tooltipService = new StiToolTipService();
            this.Unloaded += new RoutedEventHandler(thisUnloaded);

			this.AcceptControl = this.buttonOk;
			Localize();

			// The handler is attached before the saved index is restored, so a restored index that
			// differs from the default runs CheckState immediately.
			this.comboBoxType.SelectionChanged += new SelectionChangedEventHandler(ComboBoxTypeSelectionChanged);
			this.comboBoxType.SelectedIndex = Report.StiSettings.GetInt(this.Name, "Type", this.comboBoxType.SelectedIndex);
			// Each setting falls back to the control's current state when nothing was stored under
			// its key.
			this.checkBoxExportDataOnly.IsChecked = Report.StiSettings.GetBool(this.Name, "ExportDataOnly", this.checkBoxExportDataOnly.IsChecked);
			this.checkBoxExportObjectFormatting.IsChecked = Report.StiSettings.GetBool(this.Name, "ExportObjectFormatting", this.checkBoxExportObjectFormatting.IsChecked);
			this.checkBoxUseOnePageHeaderAndFooter.IsChecked = Report.StiSettings.GetBool(this.Name, "UseOnePageHeaderAndFooter", this.checkBoxUseOnePageHeaderAndFooter.IsChecked);
			this.checkBoxExportEachPageToSheet.IsChecked = Report.StiSettings.GetBool(this.Name, "ExportEachPageToSheet", this.checkBoxExportEachPageToSheet.IsChecked);
			this.checkBoxExportPageBreaks.IsChecked = Report.StiSettings.GetBool(this.Name, "ExportPageBreaks", this.checkBoxExportPageBreaks.IsChecked);
		    this.expanderExportSettings.IsExpanded = Report.StiSettings.GetBool(this.Name, "ExportSettings", !this.expanderExportSettings.IsExpanded);
		    this.pagesRange.expander.IsExpanded = Report.StiSettings.GetBool(this.Name, "PagesRanges", !pagesRange.expander.IsExpanded);
		    // Unlike the other settings, the fallback passed here is null rather than the current
		    // selection.
		    this.comboBoxImageResolution.SelectedItem = Report.StiSettings.Get(this.Name, "ImageResolution", null);
		}

		#endregion
	}
}
