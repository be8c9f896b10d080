/*
 * A dialog where the user picks a data export format (CSV, DBF or SYLK) and sets its options
 * before the export runs. Changing the type combo box calls CheckState, which sets ExportFormat
 * and puts the matching setup control into the settings panel. The public properties read their
 * values straight from those three controls. The constructor restores earlier choices from
 * StiSettings, and WindowClosed writes them back. OK asks the export service for a file stream and
 * sets DialogResult to true only when a stream is returned.
 */
using System;
using Stimulsoft.Report.SL.Helpers;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.SL.Export;
using Stimulsoft.Report.SL;
using System.ComponentModel;

namespace Stimulsoft.Report.Export.SL
{
    [DesignTimeVisible(false)]
    public partial class StiDataSetupForm : StiWindow, IStiExportForm
    {
        #region Fields
        /// <summary>
        /// Starts as Excel, which no combo entry produces, so Encoding returns null until
        /// CheckState has picked a format.
        /// </summary>
        private StiExportFormat exportFormat = StiExportFormat.Excel;

        /// <summary>
        /// These three controls are created once and live as long as the form. CheckState only
        /// moves them in and out of the panel, so values typed into one survive a switch to another
        /// format. WindowClosed and the properties read all three whichever one is shown.
        /// </summary>
        internal StiCsvExportSetupControl csvExportSetupControl = new StiCsvExportSetupControl();
        internal StiDbfExportSetupControl dbfExportSetupControl = new StiDbfExportSetupControl();
        internal StiSylkExportSetupControl sylkExportSetupControl = new StiSylkExportSetupControl();

        /// <summary>
        /// Stays null in design mode, because the constructor returns before creating it.
        /// </summary>
        internal StiToolTipService tooltipService;
        #endregion

        #region Properties
        /// <summary>
        /// Specifies a format of exported file.
        /// </summary>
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
        
        private StiExportService exportService;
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

        /// <summary>
        /// Stream of exporting data for saving.
        /// </summary>
        private System.IO.Stream stream;
        /// <summary>
        /// Stays null until ButtonOkClick has stored the export service's stream.
        /// </summary>
        public System.IO.Stream Stream
        {
            get
            {
                return this.stream;
            }
        }

        /// <summary>
        /// Get pages range of the exported file.
        /// </summary>
        public Stimulsoft.Report.Export.StiPagesRange PagesRange
        {
            get
            {
                // Calculated by the page-range control each time it is read, not cached here.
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

        /// <summary>
        /// Separator, SkipColumnHeaders and DataExportMode always come from the CSV control, even
        /// when DBF or SYLK is selected.
        /// </summary>
        public string Separator
        {
            get
            {
                return this.csvExportSetupControl.Separator;
            }
        }

        public bool SkipColumnHeaders
        {
            get
            {
                return this.csvExportSetupControl.SkipColumnHeaders;
            }
        }

        public int DataExportMode
        {
            get
            {
                return this.csvExportSetupControl.DataExportMode;
            }
        }
        /// <summary>
        /// Returns null for any format other than Csv, Dbf, Dif and Sylk.
        /// </summary>
        public Encoding Encoding
        {
            get
            {
                Encoding encoding = null;
                // Dif and Sylk both use the SYLK control's encoding. Any other format, including
                // the initial Excel, falls through and returns null.
                if (this.ExportFormat == StiExportFormat.Csv)
                {
                    encoding = this.csvExportSetupControl.Encoding;
                }
                else if (this.ExportFormat == StiExportFormat.Dbf)
                {
                    encoding = this.dbfExportSetupControl.Encoding;
                }
                else if (this.ExportFormat == StiExportFormat.Dif || this.ExportFormat == StiExportFormat.Sylk)
                {
                    encoding = this.sylkExportSetupControl.Encoding;
                }

                return encoding;
            }
        }
        
        public int EncodingSelectedIndex
        {
            get
            {
                // Always comes from the DBF control, whatever format is selected.
                return this.dbfExportSetupControl.EncodingSelectedIndex;
            }
        }

        public bool ExportDataOnly
        {
            get
            {
                return this.sylkExportSetupControl.ExportDataOnly;
            }
        }

        public bool UseDefaultSystemEncoding
        {
            get
            {
                return this.sylkExportSetupControl.UseDefaultSystemEncoding;
            }
        }
        #endregion

        #region Methods
        private void Localize()
        {
            // Strips "..." from the first localized string and changes any "&" in the second to
            // "_" before joining them with " - ".
            this.Title = string.Format("{0} - {1}",
                StiLocalization.Get("Export", "ExportTypeDataFile").Replace("...", string.Empty),
                StiLocalization.Get("Export", "title").Replace("&", "_"));

            this.expanderExportSettings.Header = StiLocalization.Get("Export", "Settings");
            this.labelType.Text = StiLocalization.Get("Export", "Type");
            this.labelType.ToolTipText = StiLocalization.Get("HelpViewer", "TypeExport");

            this.buttonOk.Content = StiLocalization.GetEx("Buttons", "Ok");
            this.buttonCancel.Content = StiLocalization.GetEx("Buttons", "Cancel");
        }

        private void CheckState()
        {
            // Index 0 is CSV, 1 is DBF and 2 is SYLK. Any other index, such as -1 when nothing is
            // selected, leaves ExportFormat and the panel as they were. Clearing before each Add
            // keeps exactly one setup control in the panel and detaches the previous one first.
            switch (this.comboBoxType.SelectedIndex)
            {
                #region CSV
                case 0:
                    this.ExportFormat = StiExportFormat.Csv;

                    this.stackPanelExportSettings.Children.Clear();
                    this.stackPanelExportSettings.Children.Add(this.csvExportSetupControl);
                    break;
                #endregion

                #region DBF
                case 1:
                    this.ExportFormat = StiExportFormat.Dbf;

                    this.stackPanelExportSettings.Children.Clear();
                    this.stackPanelExportSettings.Children.Add(this.dbfExportSetupControl);
                    break;
                #endregion

                #region Sylk
                case 2:
                    this.ExportFormat = StiExportFormat.Sylk;

                    this.stackPanelExportSettings.Children.Clear();
                    this.stackPanelExportSettings.Children.Add(this.sylkExportSetupControl);
                    break;
                #endregion
            }
        }
        #endregion

        #region Handlers
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
           // Syncs the panel with the restored type even when the restored index equals the
           // default, since SelectionChanged does not fire in that case.
           this.CheckState();
        }

        private void ComboBoxType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.CheckState();
        }

        private void thisUnloaded(object sender, RoutedEventArgs e)
        {
            this.tooltipService.Clean();
        }

        private void ThisHelpButtonClick(object sender, EventArgs e)
        {
            Stimulsoft.Report.SL.HelpOnline.StiHelpProvider.ShowHelpViewer("user-manual/exports_data.htm");
        }

        private void ButtonOkClick(object sender, RoutedEventArgs e)
        {
            // A null stream means there is nowhere to write, so the window closes without
            // DialogResult being set to true.
            this.stream = this.exportService.GetFileStream();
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
            // Runs on every close, whether through OK, Cancel or Escape, so all current choices
            // are saved either way.
            StiSettings.Set(this.Name, "PagesRanges", this.pagesRange.expander.IsExpanded);
            StiSettings.Set(this.Name, "Type", this.comboBoxType.SelectedIndex);
            StiSettings.Set(this.Name, "Separator", this.csvExportSetupControl.textBoxSeparator.Text);

            // Only the active format's encoding index goes under the shared "Encoding" key. The
            // constructor then applies that one index to all three combos. For example, saving DBF
            // index 3 means the CSV and SYLK combos also get index 3 on the next open if they have
            // more than three items.
            if (this.ExportFormat == StiExportFormat.Csv)
            {
                StiSettings.Set(this.Name, "Encoding", this.csvExportSetupControl.comboBoxEncoding.SelectedIndex);
            }
            else if (this.ExportFormat == StiExportFormat.Dbf)
            {
                StiSettings.Set(this.Name, "Encoding", this.dbfExportSetupControl.comboBoxEncoding.SelectedIndex);
            }
            else if (this.ExportFormat == StiExportFormat.Dif || this.ExportFormat == StiExportFormat.Sylk)
            {
                StiSettings.Set(this.Name, "Encoding", this.sylkExportSetupControl.comboBoxEncoding.SelectedIndex);
            }

            // These options come from the CSV and SYLK controls whatever format is active, so
            // edits made before switching format are still stored.
            StiSettings.Set(this.Name, "SkipColumnHeaders", this.csvExportSetupControl.checkBoxSkipColumnHeaders.IsChecked);
            StiSettings.Set(this.Name, "DataExportMode", this.csvExportSetupControl.cbDataExportMode.SelectedIndex);
            StiSettings.Set(this.Name, "ExportDataOnly", this.sylkExportSetupControl.checkBoxExportDataOnly.IsChecked);
            StiSettings.Set(this.Name, "UseDefaultSystemEncoding", this.sylkExportSetupControl.checkBoxUseDefaultSystemEncoding.IsChecked);

            StiSettings.Save();
        }

        private void ChildWindowKeyDown(object sender, KeyEventArgs e)
        {
            #region Esc
            if (e.Key == Key.Escape)
            {
                // Marked handled so the Escape key does not go on to other handlers once the
                // window is closing.
                e.Handled = true;
                this.Close();
            }
            #endregion
        }
        #endregion

        public StiDataSetupForm()
        {
            // Must run first, because every later step uses the named controls it creates.
            this.InitializeComponent();
            // In design mode the form stops here, with no handlers, no tooltip service and no
            // restored settings.
            if (StiApplicationHelper.IsInDesignMode)
            {
                return;
            }

            this.HasHelpButton = true;
            this.HelpButtonClick += new EventHandler(this.ThisHelpButtonClick);
            this.Loaded += new RoutedEventHandler(this.Window_Loaded);
            // Attached before the saved type is restored, so setting SelectedIndex below already
            // calls CheckState whenever the index changes.
            this.comboBoxType.SelectionChanged += new SelectionChangedEventHandler(this.ComboBoxType_SelectionChanged);
            this.Unloaded += new RoutedEventHandler(this.thisUnloaded);

            this.tooltipService = new StiToolTipService();

            this.AcceptControl = this.buttonOk;

            this.Localize();

            // Each setting is read with the control's current value as the default, so a missing
            // key leaves the designer's value in place.
            this.pagesRange.expander.IsExpanded = StiSettings.GetBool(this.Name, "PagesRanges", this.pagesRange.expander.IsExpanded);
            // The stored index is applied only if it is below the item count. A stored 5 with
            // three items is ignored and the default stays.
            int selectedType = StiSettings.GetInt(this.Name, "Type", this.comboBoxType.SelectedIndex);
            if (selectedType < this.comboBoxType.Items.Count)
                this.comboBoxType.SelectedIndex = selectedType;

            this.csvExportSetupControl.textBoxSeparator.Text = StiSettings.GetStr(this.Name, "Separator", this.csvExportSetupControl.textBoxSeparator.Text);
            this.csvExportSetupControl.checkBoxSkipColumnHeaders.IsChecked = StiSettings.GetBool(this.Name, "SkipColumnHeaders", this.csvExportSetupControl.checkBoxSkipColumnHeaders.IsChecked);
            this.csvExportSetupControl.cbDataExportMode.SelectedIndex = StiSettings.GetInt(this.Name, "DataExportMode");
            
            // One stored index serves all three encoding combos, and each combo checks it against
            // its own item count, so a combo with fewer items may keep its default while the
            // others change.
            int selectedEncoding = StiSettings.GetInt(this.Name, "Encoding");
            if (selectedEncoding < this.csvExportSetupControl.comboBoxEncoding.Items.Count)
                this.csvExportSetupControl.comboBoxEncoding.SelectedIndex = selectedEncoding;

            if (selectedEncoding < this.dbfExportSetupControl.comboBoxEncoding.Items.Count)
                this.dbfExportSetupControl.comboBoxEncoding.SelectedIndex = selectedEncoding;

            if (selectedEncoding < this.sylkExportSetupControl.comboBoxEncoding.Items.Count)
                this.sylkExportSetupControl.comboBoxEncoding.SelectedIndex = selectedEncoding;

            // Restores the two SYLK check boxes the same way, falling back to their current state
            // when no value is stored.
            this.sylkExportSetupControl.checkBoxExportDataOnly.IsChecked = StiSettings.GetBool(this.Name, "ExportDataOnly", this.sylkExportSetupControl.checkBoxExportDataOnly.IsChecked);
            this.sylkExportSetupControl.checkBoxUseDefaultSystemEncoding.IsChecked = StiSettings.GetBool(this.Name, "UseDefaultSystemEncoding", this.sylkExportSetupControl.checkBoxUseDefaultSystemEncoding.IsChecked);
        }
    }
}
