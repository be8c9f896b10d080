/*
 * Shows the options dialog for exporting to a spreadsheet and hands the chosen values back through
 * read-only properties. The constructor localizes the controls and restores the last-used options
 * from StiSettings, keyed by the window Name. CheckState turns the type combo index into
 * ExportFormat on load and on every type change. The caller must set ExportService before OK is
 * pressed, because OK asks it for the output Stream. Closing the window writes the options back so
 * that the next instance starts from them.
 */
using System;
using Stimulsoft.Report.SL.Helpers;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.SL;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.SL.Export;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.Export.SL
{
    [System.ComponentModel.DesignTimeVisibleAttribute(false)]
	public partial class StiExcelSetupForm : StiWindow, IStiExportForm
    {
        #region fields
        /// <summary>
        /// Holds Excel until CheckState first runs, and then follows the type combo.
        /// </summary>
        StiExportFormat exportFormat = StiExportFormat.Excel;
        private StiExportService exportService;
        /// <summary>
        /// Stays null until OK gets a stream from the export service, so callers should read Stream
        /// only after a true DialogResult.
        /// </summary>
        private Stream stream;
        internal StiToolTipService tooltipService;
        #endregion

        #region IStiExportForm
        public StiExportFormat ExportFormat
        {
            get
            {
                return this.exportFormat;
            }
            set
            {
                this.exportFormat = value;
            }
        }

        public StiExportService ExportService
        {
            get
            {
                return this.exportService;
            }
            set
            {
                this.exportService = value;
            }
        }

        public Stream Stream
        {
            get
            {
                return this.stream;
            }
        }

        public StiPagesRange PagesRange
        {
            get
            {
                // Each read builds a fresh range from the embedded page-range control's current
                // state.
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
        #endregion

        public bool UseOnePageHeaderAndFooter
        {
            get
            {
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
                // If the selected item's text is not an integer, TryParse leaves quality at 0, so
                // 0 is returned.
                int quality;
                // The quality comes from the selected item's text, not its index; for example, an
                // item showing "75" yields 75, returned as 75f.
                Int32.TryParse(((StiComboBoxItem)this.comboBoxImageQuality.SelectedItem).Content.ToString(), out quality);
                return quality;
            }
        }

        public StiExcelSetupForm()
        {
            InitializeComponent();
            // In the designer, the method stops after InitializeComponent, so no handlers,
            // tooltips, localization or saved settings are applied.
            if (StiApplicationHelper.IsInDesignMode) return; 
            this.HasHelpButton = true;
            this.HelpButtonClick += new EventHandler(this.ThisHelpButtonClick);
            this.Loaded += new RoutedEventHandler(this.Window_Loaded);
            this.comboBoxType.SelectionChanged += new SelectionChangedEventHandler(this.ComboBoxType_SelectionChanged);
            this.Unloaded += new RoutedEventHandler(this.thisUnloaded);
            this.tooltipService = new StiToolTipService();
            // Registers the OK button as the window's accept control.
            this.AcceptControl = buttonOk;

            // Runs before the settings are restored, so labels and tooltips are in place whatever
            // values are loaded.
            this.Localize(); 

            // Each saved option falls back to the control's current value, so on first use the
            // markup defaults stay in effect.
            this.comboBoxType.SelectedIndex = StiSettings.GetInt(this.Name, "Type", this.comboBoxType.SelectedIndex);
            this.checkBoxUseOnePageHeaderAndFooter.IsChecked = StiSettings.GetBool(this.Name, "UseOnePageHeaderAndFooter", this.checkBoxUseOnePageHeaderAndFooter.IsChecked);
            this.checkBoxExportDataOnly.IsChecked = StiSettings.GetBool(this.Name, "ExportDataOnly", this.checkBoxExportDataOnly.IsChecked);
            this.checkBoxExportObjectFormatting.IsChecked = StiSettings.GetBool(this.Name, "ExportObjectFormatting", this.checkBoxExportObjectFormatting.IsChecked);
            this.checkBoxExportEachPageToSheet.IsChecked = StiSettings.GetBool(this.Name, "ExportEachPageToSheet", this.checkBoxExportEachPageToSheet.IsChecked);
            this.checkBoxExportPageBreaks.IsChecked = StiSettings.GetBool(this.Name, "ExportPageBreaks", this.checkBoxExportPageBreaks.IsChecked);
            // The expander states are saved negated, and the default and the result are both
            // negated here to match. For example, an expanded section is saved as false, read back
            // as false and negated to expanded again.
            this.expanderExportSettings.IsExpanded = !StiSettings.GetBool(this.Name, "ExportSettings", !this.expanderExportSettings.IsExpanded);
            this.pagesRange.expander.IsExpanded = !StiSettings.GetBool(this.Name, "PagesRanges", !this.pagesRange.expander.IsExpanded);
            // The resolution is saved as the selected item's string form, and that string is
            // assigned straight back as SelectedItem.
            this.comboBoxImageResolution.SelectedItem = StiSettings.GetStr(this.Name, "ImageResolution", this.comboBoxImageResolution.SelectedItem.ToString());
        }
        
        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.CheckState();
        }

        #region Methods.override
        private void Localize()
        {
            // Builds a title such as "format - title" from two localized strings, dropping any
            // "..." from the first and turning each "&" in the second into "_".
            this.Title = string.Format("{0} - {1}", StiLocalization.Get("Export", "ExportTypeExcelFile").Replace("...", string.Empty), StiLocalization.Get("Export", "title").Replace("&", "_"));
            this.checkBoxUseOnePageHeaderAndFooter.Content = StiLocalization.Get("Export", "UseOnePageHeaderAndFooter");
            this.checkBoxExportDataOnly.Content = StiLocalization.Get("Export", "ExportDataOnly");
            this.checkBoxExportObjectFormatting.Content = StiLocalization.Get("Export", "ExportObjectFormatting");
            this.checkBoxExportEachPageToSheet.Content = StiLocalization.Get("Export", "ExportEachPageToSheet");
            this.checkBoxExportPageBreaks.Content = StiLocalization.Get("Export", "ExportPageBreaks");

            this.expanderExportSettings.Header = StiLocalization.Get("Export", "Settings");

            this.labelImageQuality.Text = StiLocalization.Get("Export", "ImageQuality");
            this.labelImageResolution.Text = StiLocalization.Get("Export", "ImageResolution");
            this.labelType.Text = StiLocalization.Get("Export", "Type");

            // The label tooltips come from the "HelpViewer" section, unlike the visible texts,
            // which come from "Export".
            this.labelImageResolution.ToolTipText = StiLocalization.Get("HelpViewer", "ImageResolution");
            this.labelImageQuality.ToolTipText = StiLocalization.Get("HelpViewer", "ImageQuality");
            this.labelType.ToolTipText = StiLocalization.Get("HelpViewer", "TypeExport");
            this.checkBoxExportDataOnly.ToolTipText = StiLocalization.Get("HelpViewer", "ExportDataOnly");
            this.checkBoxExportObjectFormatting.ToolTipText = StiLocalization.Get("HelpViewer", "ExportObjectFormatting");
            this.checkBoxUseOnePageHeaderAndFooter.ToolTipText = StiLocalization.Get("HelpViewer", "UseOnePageHeaderAndFooter");
            this.checkBoxExportEachPageToSheet.ToolTipText = StiLocalization.Get("HelpViewer", "ExportEachPageToSheet");
            this.checkBoxExportPageBreaks.ToolTipText = StiLocalization.Get("HelpViewer", "ExportPageBreaks");

            this.buttonOk.Content = StiLocalization.GetEx("Buttons", "Ok");
            this.buttonCancel.Content = StiLocalization.GetEx("Buttons", "Cancel");
        }

        private void CheckState()
        {
            // Index 2 (ExcelXml) hides the Excel-specific settings panel; indexes 0 and 1 show it.
            this.panelExcelSettings.Visibility = this.comboBoxType.SelectedIndex == 2
                ? System.Windows.Visibility.Collapsed
                : System.Windows.Visibility.Visible;

            // Any index outside 0 to 2, such as -1 with nothing selected, leaves ExportFormat as
            // it was.
            switch (this.comboBoxType.SelectedIndex)
            {
                case 0: this.ExportFormat = StiExportFormat.Excel2007; break;
                case 1: this.ExportFormat = StiExportFormat.Excel; break;
                case 2: this.ExportFormat = StiExportFormat.ExcelXml; break;
            }
        }
        #endregion.override

        #region Handlers
        private void ComboBoxType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.CheckState();
        }

        private void thisUnloaded(object sender, RoutedEventArgs e)
        {
            // Releases the tooltip service created in the constructor once the window leaves the
            // visual tree.
            this.tooltipService.Clean();
        }

        private void ThisHelpButtonClick(object sender, EventArgs e)
        {
            Stimulsoft.Report.SL.HelpOnline.StiHelpProvider.ShowHelpViewer("user-manual/exports_spreadsheets.htm");
        }

        private void ButtonOkClick(object sender, RoutedEventArgs e)
        {
            // Asks the caller's export service for the destination stream; if ExportService was
            // never set, this line fails.
            this.stream = this.exportService.GetFileStream();
            // With no stream, the window closes without setting DialogResult to true, so the
            // export does not go ahead.
            if (this.stream == null)
            {
                this.Close();
                return;
            }
            this.DialogResult = true;
        }

        private void ButtonCancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void WindowClosed(object sender, EventArgs e)
        {
            // Saves the same keys the constructor reads, including the negated expander states,
            // and Save then persists them in one step.
            StiSettings.Set(this.Name, "Type", this.comboBoxType.SelectedIndex);
            StiSettings.Set(this.Name, "ExportDataOnly", this.checkBoxExportDataOnly.IsChecked);
            StiSettings.Set(this.Name, "ExportObjectFormatting", this.checkBoxExportObjectFormatting.IsChecked);
            StiSettings.Set(this.Name, "UseOnePageHeaderAndFooter", this.checkBoxUseOnePageHeaderAndFooter.IsChecked);
            StiSettings.Set(this.Name, "ExportEachPageToSheet", this.checkBoxExportEachPageToSheet.IsChecked);
            StiSettings.Set(this.Name, "ExportPageBreaks", this.checkBoxExportPageBreaks.IsChecked);
            StiSettings.Set(this.Name, "ExportSettings",!this.expanderExportSettings.IsExpanded);
            StiSettings.Set(this.Name, "PagesRanges",!this.pagesRange.expander.IsExpanded);
            StiSettings.Set(this.Name, "ImageResolution",this.comboBoxImageResolution.SelectedItem.ToString());
            StiSettings.Save();
        }

        private void ChildWindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marks the key as handled so Escape goes no further once it has closed the
                // window.
                e.Handled = true;
                this.Close();
            }
        }

        private void CheckBoxExportDataOnlyCheckedChanged(StiToggleButtonBase sender, EventArgs e)
        {
            // The two options exclude each other: object formatting can be changed only in
            // data-only mode, and the one-page header and footer only outside it. The other box
            // keeps its checked value while disabled.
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
        #endregion.
    }
}
