/*
 * Shows the CSV export options in a dialog and exposes them through read-only properties that read
 * the controls directly. The constructor localizes the texts and seeds the separator from the
 * current culture's list separator. It then fills a fixed list of encoding names and overwrites
 * the expander states, separator and skip-headers flag with values stored in StiSettings under the
 * window's Name. On close, the expander states, separator, encoding index and skip-headers flag
 * are written back and saved for the next instance. Only the OK button sets DialogResult to true;
 * Cancel and Escape just close the window.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Dictionary;
using System;
using Stimulsoft.Report;
using System.Text;
using System.Windows.Resources;
using System.Xml.XPath;
using System.Windows.Browser;

namespace Stimulsoft.Report.Export.SL.Net
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiCsvExportSetupWindow : StiWindow
    {
        #region Properties
        /// <summary>
        /// Delegates to the embedded page-range control, which builds the range from its current
        /// inputs each time this is read.
        /// </summary>
        internal StiPagesRange PagesRange
        {
            get
            {
                return this.pagesRange.GetPagesRange();
            }
        }

        /// <summary>
        /// Gets or sets a current page number.
        /// </summary>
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
        /// Gets encoding name of the text contained in the exported file.
        /// </summary>
        public string Encoding
        {
            get
            {
                // The items are plain strings, so ToString gives the name itself, for example
                // "UTF8"; the constructor selects index 0, so the initial value is "Default".
                return this.comboBoxEncoding.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// Gets a values separator.
        /// </summary>
        public string Separator
        {
            get
            {
                return this.textBoxSeparator.Text;
            }
        }

        /// <summary>
        /// Gets a value that determines whether to skip exporting column headers.
        /// </summary>
        public bool SkipColumnHeaders
        {
            get
            {
                return this.checkBoxSkipColumnHeaders.IsChecked;
            }
        }

        /// <summary>
        /// Gets mode of data export.
        /// </summary>
        public int DataExportMode
        {
            get
            {
                // Returns the raw selected index of the combo box rather than a named mode, so
                // callers must interpret the number.
                return this.cbDataExportMode.SelectedIndex;
            }
        }
        #endregion

        #region events
        private void ThisHelpButtonClick(object sender, EventArgs e)
        {
            Stimulsoft.Report.SL.HelpOnline.StiHelpProvider.ShowHelpViewer("user-manual/exports_data_csv.htm");
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            // The caller can tell an accepted dialog from a cancelled one only through this flag,
            // because Cancel and Escape close without setting it.
            this.DialogResult = true;
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // The inverse of IsExpanded is stored, so the saved flag means "collapsed"; the
            // constructor applies the same inversion when reading it back.
            StiSettings.Set(this.Name, "ExportSettings", !this.expanderExportSettings.IsExpanded);
            StiSettings.Set(this.Name, "PagesRanges", !this.pagesRange.expander.IsExpanded);

            StiSettings.Set(this.Name, "Separator", this.textBoxSeparator.Text);
            StiSettings.Set(this.Name, "Encoding", this.comboBoxEncoding.SelectedIndex);
            StiSettings.Set(this.Name, "SkipColumnHeaders", this.checkBoxSkipColumnHeaders.IsChecked);

            // All the Set calls above only stage values, and this call persists them together.
            StiSettings.Save();
        }

        private void ChildWindow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key handled keeps Escape from travelling further before the window
                // closes.
                e.Handled = true;
                this.Close();
            }
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("Export", "title");
            this.expanderExportSettings.Header = StiLocalization.Get("Export", "Settings");
            this.checkBoxSkipColumnHeaders.Content = StiLocalization.Get("Export", "SkipColumnHeaders");
            this.labelEncoding.Text = StiLocalization.Get("Export", "Encoding");
            this.labelSeparator.Text = StiLocalization.Get("Export", "Separator");
            this.labelDataExportMode.Text = StiLocalization.Get("Export", "BandsFilter");
            
            this.labelEncoding.ToolTipText = StiLocalization.Get("HelpViewer", "EncodingData");
            this.labelSeparator.ToolTipText = StiLocalization.Get("HelpViewer", "Separator");
            this.labelDataExportMode.ToolTipText = StiLocalization.Get("HelpViewer", "ExportMode");
            this.checkBoxSkipColumnHeaders.ToolTipText = StiLocalization.Get("HelpViewer", "SkipColumnHeaders");

            this.buttonOk.Content = StiLocalization.GetEx("Buttons", "Ok");
            this.buttonCancel.Content = StiLocalization.GetEx("Buttons", "Cancel");
        }
        #endregion

        #region ctor
        public StiCsvExportSetupWindow()
        {
            this.InitializeComponent();
            // In the designer the method stops right after building the controls, so no settings
            // are read and no localization runs.
            if (StiApplicationHelper.IsInDesignMode) return;

            this.HasHelpButton = true;
            this.HelpButtonClick += new EventHandler(ThisHelpButtonClick);
            this.AcceptControl = this.buttonOk;
            this.Localize();

            //Separator
            this.textBoxSeparator.Text = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;

            //Encoding
            comboBoxEncoding.Items.Clear();
            // The order matters: index 0 is "Default", and the Encoding property returns the name
            // at the selected position.
            comboBoxEncoding.ItemsSource = new string[] { "Default", "ASCII", "BigEndianUnicode", "Unicode", "UTF7", "UTF8" };
            this.comboBoxEncoding.SelectedIndex = 0;
            
            // The default passed is the current collapsed state, so with no stored entry the
            // markup state survives: expanded gives a default of false, GetBool returns false, and
            // the negation gives expanded again. A stored true gives collapsed.
            this.expanderExportSettings.IsExpanded = !StiSettings.GetBool(this.Name, "ExportSettings", !this.expanderExportSettings.IsExpanded);
            this.pagesRange.expander.IsExpanded = !StiSettings.GetBool(this.Name, "PagesRanges", !this.pagesRange.expander.IsExpanded);

            // A stored separator replaces the culture list separator set above, which is used only
            // when nothing is stored.
            this.textBoxSeparator.Text = StiSettings.GetStr(this.Name, "Separator", this.textBoxSeparator.Text);
            this.checkBoxSkipColumnHeaders.IsChecked = StiSettings.GetBool(this.Name, "SkipColumnHeaders", this.checkBoxSkipColumnHeaders.IsChecked);
        }
        #endregion
    }
}
