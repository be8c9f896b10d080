/*
 * Collects options for exporting a report to a data file and remembers them between sessions. The
 * constructor restores the chosen type, the pages-range expander and the CSV and DIF/SYLK control
 * values from StiSettings under this window's Name. Window_Closed writes the same keys back and
 * saves. Picking a type in comboBoxType runs CheckState, which sets ExportFormat and swaps the
 * matching settings control into stackPanelExportSettings. Callers read the choices through
 * properties that forward to whichever settings control owns each value; Encoding picks its source
 * by ExportFormat.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report;
using Size = System.Windows.Size;

namespace Stimulsoft.Report.Export.SL.Net
{
	[System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiDataSetupForm : StiWindow
	{
		#region Properties		

		/// <summary>
		/// Starting format, kept only until CheckState maps a selected index from 0 to 4; any other
		/// index leaves it unchanged.
		/// </summary>
		private StiExportFormat exportFormat = (StiExportFormat)29;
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

		/// <summary>
		/// Builds a new range from the pages-range control on each read rather than caching one.
		/// </summary>
		internal StiPagesRange PagesRange
		{
			get
			{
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

		/// <summary>
		/// Created once and kept for the window's life, so values entered in it survive switching
		/// the type away and back. The Separator, SkipColumnHeaders and DataExportMode getters read
		/// it whatever format is selected.
		/// </summary>
		internal StiCsvExportSetupControl csvExportSetupControl = new StiCsvExportSetupControl();
		public string Separator
		{
			get
			{
				return csvExportSetupControl.Separator;
			}
		}

		public bool SkipColumnHeaders
		{
			get
			{
				return csvExportSetupControl.SkipColumnHeaders;
			}
		}

		public int DataExportMode
		{
			get
			{
				return csvExportSetupControl.DataExportMode;
			}
		}

		internal StiDbfExportSetupControl dbfExportSetupControl = new StiDbfExportSetupControl();
        /// <summary>
        /// One instance serves both DIF and SYLK, so those two types share their options.
        /// </summary>
        internal StiDifSylkExportSetupControl difSylkExportSetupControl = new StiDifSylkExportSetupControl();

		public string Encoding
		{
			get
			{
				// The source follows the current format: the CSV control, the DBF control, or the
				// shared DIF/SYLK control for either of those; for Xml, or any other format, the
				// result stays null.
				string result = null;

				if (this.ExportFormat == StiExportFormat.Csv)
					result = csvExportSetupControl.Encoding;

				else if (this.ExportFormat == StiExportFormat.Dbf)
					result = dbfExportSetupControl.Encoding;

				else if (this.ExportFormat == StiExportFormat.Sylk || this.ExportFormat == StiExportFormat.Dif)
					result = difSylkExportSetupControl.Encoding;

				return result;
			}
		}

		public int EncodingSelectedIndex
		{
			get
			{
				// Always read from the DBF control, whatever format is selected.
				return dbfExportSetupControl.EncodingSelectedIndex;
			}
		}

		public bool ExportDataOnly
		{
			get
			{
				// This and UseDefaultSystemEncoding come from the shared DIF/SYLK control
				// regardless of the selected format.
				return this.difSylkExportSetupControl.ExportDataOnly;
			}
		}

		public bool UseDefaultSystemEncoding
		{
			get
			{
				return this.difSylkExportSetupControl.UseDefaultSystemEncoding;
			}
		}
		#endregion

		#region Methods
		private void Localize()
		{
			// The export-type text loses any "..." and every "&" in the title becomes "_", so
			// "E&xport" would show as "E_xport".
			this.Title = string.Format("{0} - {1}",
				Localization.StiLocalization.Get("Export", "ExportTypeDataFile").Replace("...", ""),
				Localization.StiLocalization.Get("Export", "title").Replace("&", "_"));

            this.expanderExportSettings.Header = Localization.StiLocalization.Get("Export", "Settings");
            this.labelType.Text = Localization.StiLocalization.Get("Export", "Type");
            this.labelType.ToolTipText = Localization.StiLocalization.Get("HelpViewer", "TypeExport");
            this.buttonOk.Content = Localization.StiLocalization.GetEx("Buttons", "Ok");
            this.buttonCancel.Content = Localization.StiLocalization.GetEx("Buttons", "Cancel");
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
			string helpUrl = "online/user-manual/exports_web_documents_html.htm";
			Stimulsoft.Report.SL.HelpOnline.StiHelpProvider.ShowHelpViewer(helpUrl);
		}

		private void Windows_Loaded(object sender, RoutedEventArgs routedEventArgs)
		{
			// Needed because restoring an index equal to the XAML default raises no
			// SelectionChanged, which would leave the format unset and the settings panel empty.
			CheckState();			
		}

		private void Window_Closed(object sender, EventArgs e)
		{
			// Each value is stored under this window's Name with the same key the constructor
			// reads; Save persists the whole set, so it must follow the Set calls.
			Report.StiSettings.Set(this.Name, "Type", this.comboBoxType.SelectedIndex);
			Report.StiSettings.Set(this.Name, "PagesRanges", this.pagesRange.expander.IsExpanded);
			Report.StiSettings.Set(this.Name, "Separator", csvExportSetupControl.textBoxSeparator.Text);
			Report.StiSettings.Set(this.Name, "SkipColumnHeaders", csvExportSetupControl.checkBoxSkipColumnHeaders.IsChecked);
			Report.StiSettings.Set(this.Name, "DataExportMode", csvExportSetupControl.cbDataExportMode.SelectedIndex);			            
            Report.StiSettings.Set(this.Name, "ExportDataOnly", difSylkExportSetupControl.checkBoxExportDataOnly.IsChecked);
			Report.StiSettings.Set(this.Name, "UseDefaultSystemEncoding", difSylkExportSetupControl.checkBoxUseDefaultSystemEncoding.IsChecked);

			Report.StiSettings.Save();
		}

		private void buttonOk_Click(object sender, RoutedEventArgs e)
		{
			// Marks the dialog as accepted so the caller knows to read the chosen options; Cancel
			// and Escape only close it.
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

		private void CheckState()
		{
			// Index mapping: 0 Csv, 1 Dbf, 2 Xml with no settings panel, 3 Dif, 4 Sylk. Any other
			// index, such as -1 when nothing is selected, changes neither the format nor the
			// panel.
			switch (this.comboBoxType.SelectedIndex)
			{
				case 0:
					this.ExportFormat = StiExportFormat.Csv;					
					// Clearing first keeps exactly one settings control in the panel; without it,
					// switching from Dif to Sylk would try to add the shared control a second
					// time.
					this.stackPanelExportSettings.Children.Clear();
					this.stackPanelExportSettings.Children.Add(this.csvExportSetupControl);
					break;

				case 1:
					this.ExportFormat = StiExportFormat.Dbf;				
					this.stackPanelExportSettings.Children.Clear();
                    this.stackPanelExportSettings.Children.Add(this.dbfExportSetupControl);
					break;

				case 2:
					this.ExportFormat = StiExportFormat.Xml;					
					this.stackPanelExportSettings.Children.Clear();
					break;

				case 3:
					this.ExportFormat = StiExportFormat.Dif;					
					this.stackPanelExportSettings.Children.Clear();
					this.stackPanelExportSettings.Children.Add(this.difSylkExportSetupControl);
					break;

				case 4:
					this.ExportFormat = StiExportFormat.Sylk;					
					this.stackPanelExportSettings.Children.Clear();
					this.stackPanelExportSettings.Children.Add(this.difSylkExportSetupControl);
					break;
			}
		}
        #endregion

        #region Constructor
        public StiDataSetupForm()
		{
			InitializeComponent();
			// In the designer, stop after loading the XAML so no settings are read and no handlers
			// are attached.
			if (Stimulsoft.Controls.SL.StiApplicationHelper.IsInDesignMode) return;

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
			this.pagesRange.expander.IsExpanded = Report.StiSettings.GetBool(this.Name, "PagesRanges", !this.pagesRange.expander.IsExpanded);
			this.comboBoxType.SelectedIndex = Report.StiSettings.GetInt(this.Name, "Type", this.comboBoxType.SelectedIndex);

			// A missing setting falls back to the control's current value, except DataExportMode,
			// which falls back to index 0.
			csvExportSetupControl.textBoxSeparator.Text = Report.StiSettings.GetStr(this.Name, "Separator", this.csvExportSetupControl.textBoxSeparator.Text);
			csvExportSetupControl.checkBoxSkipColumnHeaders.IsChecked = Report.StiSettings.GetBool(this.Name, "SkipColumnHeaders", this.csvExportSetupControl.checkBoxSkipColumnHeaders.IsChecked);
			csvExportSetupControl.cbDataExportMode.SelectedIndex = Report.StiSettings.GetInt(this.Name, "DataExportMode", 0);
		    difSylkExportSetupControl.checkBoxExportDataOnly.IsChecked = Report.StiSettings.GetBool(this.Name, "ExportDataOnly", this.difSylkExportSetupControl.checkBoxExportDataOnly.IsChecked);
			difSylkExportSetupControl.checkBoxUseDefaultSystemEncoding.IsChecked = Report.StiSettings.GetBool(this.Name, "UseDefaultSystemEncoding", this.difSylkExportSetupControl.checkBoxUseDefaultSystemEncoding.IsChecked);
        }

		#endregion
	}
}
