/*
 * Dialog window that collects Excel export options and hands them to the caller through properties
 * that read the controls directly. The constructor restores each option from StiSettings under a
 * section keyed by the window's Name, using the control's XAML state as the default, then applies
 * localized captions. Setting DialogResult on Ok closes the modal window. On any close, including
 * cancel, the Closed handler writes the same options back. Expander states are stored inverted, so
 * the saved flag means collapsed and both reading and writing negate it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Report.Export.Wpf
{
    /// <summary>
    /// Interaction logic for StiExcelExportSetupForm.xaml
    /// </summary>
    public partial class StiExcelExportSetupForm : StiWindow
    {
        #region Properties.SpecField
        /// <summary>
        /// Chooses the help link in the constructor: Excel picks the basic Excel page, and any
        /// other value picks the 2007–2010 page.
        /// </summary>
        public StiExportFormat ExportFormat { get; private set; } = StiExportFormat.Excel;
        #endregion

        #region Properties
        /// <summary>
        /// Builds a new page range from the embedded pages-range control each time it is read.
        /// </summary>
        public StiPagesRange PagesRange => this.pagesRange.GetPagesRange();

        /// <summary>
        /// A null (indeterminate) check state counts as false here, as in the other check-box
        /// properties.
        /// </summary>
        public bool OpenAfterExport => this.checkBoxOpenAfterExport.IsChecked.GetValueOrDefault();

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

        public bool OpenAfterExportVisible
        {
            get
            {
                return this.checkBoxOpenAfterExport.Visibility == Visibility.Visible;
            }
            // Hiding uses Visibility.Hidden, so the check box keeps its layout space. The getter
            // returns false for Hidden and Collapsed alike.
            set
            {
                this.checkBoxOpenAfterExport.Visibility = value
                    ? Visibility.Visible
                    : Visibility.Hidden;
            }
        }

        public bool OpenAfterExportEnabled
        {
            get
            {
                return this.checkBoxOpenAfterExport.IsEnabled;
            }

            set
            {
                this.checkBoxOpenAfterExport.IsEnabled = value;
            }
        }

        public bool UseOnePageHeaderAndFooter => this.checkBoxUseOnePageHeaderAndFooter.IsChecked.GetValueOrDefault();

        public bool ExportDataOnly => this.checkBoxExportDataOnly.IsChecked.GetValueOrDefault();

        public bool ExportObjectFormatting => this.checkBoxExportObjectFormatting.IsChecked.GetValueOrDefault();

        public bool ExportEachPageToSheet => this.checkBoxExportEachPageToSheet.IsChecked.GetValueOrDefault();

        public bool ExportPageBreaks => this.checkBoxExportPageBreaks.IsChecked.GetValueOrDefault();

        /// <summary>
        /// Parses the displayed item text after removing the percent sign and trimming spaces, e.g.
        /// "150%" gives 150. Text that is not a number makes float.Parse throw.
        /// </summary>
        public float Resolution => float.Parse(this.comboBoxImageResolution.SelectionBoxItem.ToString().Replace("%", "").Trim());

        /// <summary>
        /// Scales the slider value by one hundredth, e.g. 75 gives 0.75.
        /// </summary>
        public float ImageQuality => (float)this.sliderImageQuality.Value / 100.0f;
        #endregion

        #region Methods
        /// <summary>
        /// WPF marks access keys with an underscore, so each localized &amp; is turned into _. The
        /// resolution label also drops its colon.
        /// </summary>
        private void Localize()
        {
            this.checkBoxOpenAfterExport.Content = StiLocalization.Get("Export", "OpenAfterExport").Replace("&", "_");
            this.checkBoxUseOnePageHeaderAndFooter.Content = StiLocalization.Get("Export", "UseOnePageHeaderAndFooter").Replace("&", "_");
            this.checkBoxExportDataOnly.Content = StiLocalization.Get("Export", "ExportDataOnly").Replace("&", "_");
            this.checkBoxExportObjectFormatting.Content = StiLocalization.Get("Export", "ExportObjectFormatting").Replace("&", "_");
            this.checkBoxExportEachPageToSheet.Content = StiLocalization.Get("Export", "ExportEachPageToSheet").Replace("&", "_");
            this.checkBoxExportPageBreaks.Content = StiLocalization.Get("Export", "ExportPageBreaks").Replace("&", "_");
            this.expanderExportSettings.Header = StiLocalization.Get("Export", "Settings").Replace("&", "_");
            this.groupBoxImageQuality.Header = StiLocalization.Get("Export", "ImageQuality").Replace("&", "_");
            this.labelImageResolution.Text = StiLocalization.Get("Export", "ImageResolution").Replace("&", "_").Replace(":", "");
            this.Title = StiLocalization.Get("Export", "title").Replace("&", "_");
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Setting DialogResult closes a window shown with ShowDialog and returns true to the
        /// caller. The Closed handler then saves the options.
        /// </summary>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.DialogResult = true;
        }

        /// <summary>
        /// Runs on every close, Ok or not, so the last control states are remembered even when the
        /// export is cancelled. Expanders are saved as not-expanded to match the negated reads in
        /// the constructor.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            StiSettings.Load();
            StiSettings.Set(this.Name, "OpenAfterExport", this.checkBoxOpenAfterExport.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "ExportDataOnly", this.checkBoxExportDataOnly.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "ExportObjectFormatting", this.checkBoxExportObjectFormatting.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "UseOnePageHeaderAndFooter", this.checkBoxUseOnePageHeaderAndFooter.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "ExportEachPageToSheet", this.checkBoxExportEachPageToSheet.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "ExportPageBreaks", this.checkBoxExportPageBreaks.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "ExportSettings", !this.expanderExportSettings.IsExpanded);
            StiSettings.Set(this.Name, "PagesRanges", !this.pagesRange.expander.IsExpanded);
            StiSettings.Set(this.Name, "ImageResolution", this.comboBoxImageResolution.SelectedIndex, false);
            StiSettings.Set(this.Name, "ImageQuality", (int)this.sliderImageQuality.Value, false);
            StiSettings.Save();
        }

        /// <summary>
        /// Reads the current check state instead of the event kind, so the same logic serves
        /// checking and unchecking. Data-only enables object formatting and disables the one-page
        /// header and footer option, and clearing it reverses both.
        /// </summary>
        private void CheckBoxExportDataOnly_Checked(object sender, RoutedEventArgs e)
        {
            if (this.checkBoxExportDataOnly.IsChecked.GetValueOrDefault())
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
        #endregion

        #region Constructors
        public StiExcelExportSetupForm()
        {
            this.InitializeComponent();

            // In the XAML designer the help link, settings and localization are skipped.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.HelpUrl = this.ExportFormat == StiExportFormat.Excel
                ? StiHelpProvider.Viewer.ExportsSpreadSheetsExcel
                : StiHelpProvider.Viewer.ExportsSpreadSheetsExcel20072010;

            this.Icon = StiAppIconHelper.Get();
            // The name keys the settings section, so it must be set before any StiSettings read
            // below.
            this.Name = StiWindowHelper.GetName(this);

            StiSettings.Load();
            // Each read passes the control's current XAML value as the default, so a missing
            // setting leaves the control as designed.
            this.checkBoxOpenAfterExport.IsChecked = StiSettings.GetBool(this.Name, "OpenAfterExport", this.checkBoxOpenAfterExport.IsChecked.GetValueOrDefault());
            this.checkBoxUseOnePageHeaderAndFooter.IsChecked = StiSettings.GetBool(this.Name, "UseOnePageHeaderAndFooter", this.checkBoxUseOnePageHeaderAndFooter.IsChecked.GetValueOrDefault());
            this.checkBoxExportDataOnly.IsChecked = StiSettings.GetBool(this.Name, "ExportDataOnly", this.checkBoxExportDataOnly.IsChecked.GetValueOrDefault());
            this.checkBoxExportObjectFormatting.IsChecked = StiSettings.GetBool(this.Name, "ExportObjectFormatting", this.checkBoxExportObjectFormatting.IsChecked.GetValueOrDefault());
            this.checkBoxExportEachPageToSheet.IsChecked = StiSettings.GetBool(this.Name, "ExportEachPageToSheet", this.checkBoxExportEachPageToSheet.IsChecked.GetValueOrDefault());
            this.checkBoxExportPageBreaks.IsChecked = StiSettings.GetBool(this.Name, "ExportPageBreaks", this.checkBoxExportPageBreaks.IsChecked.GetValueOrDefault());
            // The stored flag means collapsed, hence the negation on both the default and the
            // result. For example, a saved true collapses the expander.
            this.expanderExportSettings.IsExpanded = !StiSettings.GetBool(this.Name, "ExportSettings", !this.expanderExportSettings.IsExpanded);
            this.pagesRange.expander.IsExpanded = !StiSettings.GetBool(this.Name, "PagesRanges", !this.pagesRange.expander.IsExpanded);
            this.comboBoxImageResolution.SelectedIndex = StiSettings.GetInt(this.Name, "ImageResolution", this.comboBoxImageResolution.SelectedIndex, false);
            this.sliderImageQuality.Value = (double)StiSettings.GetInt(this.Name, "ImageQuality", (int)this.sliderImageQuality.Value, false);

            // Localize only sets captions, so running it after the settings reads does not change
            // the restored states.
            this.Localize();
        }
        #endregion
    }
}
