/*
 * Shows the options dialog used before exporting a report to XPS, or to PowerPoint 2007 when
 * ExportFormat is set to anything else. Callers read the page range, current page, image quality
 * and RTF-as-image choice from its properties once it is accepted. The constructor localizes the
 * controls and restores the expander states, the RTF checkbox and the image resolution from
 * StiSettings under the window's Name. Window_Closed writes the same keys back and saves them.
 * ExportFormat only changes the title and the help page.
 */
using Stimulsoft.Report.SL;
using System;
using Stimulsoft.Report.SL.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Controls.SL;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Export.SL.Net
{
	[System.ComponentModel.DesignTimeVisible(false)]
	public partial class StiXpsExportSetupWindow : StiWindow
	{
	    #region Fields
        internal StiToolTipService tooltipService;
        /// <summary>
        /// Defaults to Xps, so the XPS title and help page are used unless ExportFormat is
        /// assigned.
        /// </summary>
        private StiExportFormat exportFormat = StiExportFormat.Xps;
	    #endregion

	    #region Properties
        /// <summary>
        /// Write-only; assign it before the window loads, because the title is built in
        /// Window_Loaded.
        /// </summary>
        public StiExportFormat ExportFormat
        {
            set 
            {
                this.exportFormat = value;
            }
        }

        /// <summary>
        /// Delegates to the pagesRange control, which builds the range from its own inputs.
        /// </summary>
        internal StiPagesRange PagesRange
        {
            get
            {
                return this.pagesRange.GetPagesRange();
            }
        }

        public int CurrentPage
        {
            get
            {
                return this.pagesRange.CurrentPage;
            }
            set
            {
                this.pagesRange.CurrentPage = value;
            }
        }

        public float ImageQuality
        {
            get
            {
                int quality;
                // Parses the selected item's text as an integer: "75" gives 75f, and text that is
                // not an integer leaves TryParse's out value at 0.
                int.TryParse(((StiComboBoxItem)this.comboBoxImageQuality.SelectedItem).Content.ToString(), out quality);
                return quality;
            }
        }

        public bool ExportRtfTextAsImage
        {
            get
            {
                return this.checkBoxExportRtfTextAsImage.IsChecked;
            }
        }
	    #endregion		
        public StiXpsExportSetupWindow()
		{
			InitializeComponent();

            // In design mode the constructor returns before handlers, the tooltip service or saved
            // settings are set up, so tooltipService stays null.
            if (StiApplicationHelper.IsInDesignMode)
                return;

            this.HasHelpButton = true;
            this.HelpButtonClick += new System.EventHandler(this.ThisHelpButtonClick);
            this.Unloaded += new System.Windows.RoutedEventHandler(this.thisUnloaded);
            this.Loaded += new RoutedEventHandler(this.Window_Loaded);

            this.tooltipService = new StiToolTipService();
            this.AcceptControl = this.buttonOk;

            this.Localize();

            // Expander states are stored inverted. The default passed is the inverted current
            // state, so a missing key leaves the XAML state unchanged. For example, expanded true
            // is saved as false, read back as false, and negated to true.
            this.expanderExportSettings.IsExpanded = !StiSettings.GetBool(this.Name, "ExportSettings", !this.expanderExportSettings.IsExpanded);
            this.pagesRange.expander.IsExpanded = !StiSettings.GetBool(this.Name, "PagesRanges", !this.pagesRange.expander.IsExpanded);

            this.checkBoxExportRtfTextAsImage.IsChecked = StiSettings.GetBool(this.Name, "ExportRtfTextAsImage",
                this.checkBoxExportRtfTextAsImage.IsChecked);
            // The default is the current selection's text, so the selection stays as it is when no
            // value was saved.
            this.comboBoxImageResolution.SelectedItem = StiSettings.GetStr(this.Name, "ImageResolution",
                this.comboBoxImageResolution.SelectedItem.ToString());
		}

		private void Localize()
		{
            this.expanderExportSettings.Header = StiLocalization.Get("Export", "Settings");

            this.labelImageQuality.Text = StiLocalization.Get("Export", "ImageQuality");
            this.labelImageResolution.Text = StiLocalization.Get("Export", "ImageResolution");
            this.checkBoxExportRtfTextAsImage.Content = StiLocalization.Get("Export", "ExportRtfTextAsImage");

            this.buttonOk.Content = StiLocalization.GetEx("Buttons", "Ok");
            this.buttonCancel.Content = StiLocalization.GetEx("Buttons", "Cancel");

            // Tooltips reuse the HelpViewer strings rather than the label texts.
            this.labelImageResolution.ToolTipText = StiLocalization.Get("HelpViewer", "ImageResolution");
            this.checkBoxExportRtfTextAsImage.ToolTipText = StiLocalization.Get("HelpViewer", "ExportRtfTextAsImage");
            this.labelImageQuality.ToolTipText = StiLocalization.Get("HelpViewer", "ImageQuality");
		}

        private void thisUnloaded(object sender, RoutedEventArgs e)
        {
            // Releases the tooltip service once the window is unloaded.
            this.tooltipService.Clean();
        }

        private void ThisHelpButtonClick(object sender, EventArgs e)
		{
            // Any format other than Xps opens the PowerPoint help page.
            var url = this.exportFormat == StiExportFormat.Xps
                ? "user-manual/exports_formats_with_fixed_page_layout_xps.htm"
                : "user-manual/exports_formats_with_fixed_page_layout_microsoft_power_point_2007_2010.htm";

            Stimulsoft.Report.SL.HelpOnline.StiHelpProvider.ShowHelpViewer(url);
		}

        private void buttonOk_Click(object sender, RoutedEventArgs e)
		{
			// Setting DialogResult to true marks the dialog as accepted, while Cancel closes it
			// without setting DialogResult.
			this.DialogResult = true;
		}

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Builds "type - title", removing any "..." from the export type name and replacing
            // "&" with "_" in the title string.
            this.Title = this.exportFormat == StiExportFormat.Xps
                ? string.Format("{0} - {1}", StiLocalization.Get("Export", "ExportTypeXpsFile").Replace("...", ""), StiLocalization.Get("Export", "title").Replace("&", "_"))
                : string.Format("{0} - {1}", StiLocalization.Get("Export", "ExportTypePpt2007File").Replace("...", ""), StiLocalization.Get("Export", "title").Replace("&", "_"));
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Writes the same keys and inverted expander values that the constructor reads, then
            // Save persists them.
            StiSettings.Set(this.Name, "ExportSettings", !this.expanderExportSettings.IsExpanded);
            StiSettings.Set(this.Name, "PagesRanges", !this.pagesRange.expander.IsExpanded);
            StiSettings.Set(this.Name, "ExportRtfTextAsImage", this.checkBoxExportRtfTextAsImage.IsChecked);
            StiSettings.Set(this.Name, "ImageResolution", this.comboBoxImageResolution.SelectedItem.ToString());
            StiSettings.Save();
        }

        private void ChildWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // The key is marked handled before closing, so Escape goes no further once the
                // dialog closes.
                e.Handled = true;
                this.Close();
            }
        }
	}
}
