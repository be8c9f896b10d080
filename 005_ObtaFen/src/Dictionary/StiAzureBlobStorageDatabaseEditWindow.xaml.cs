/*
 * Provides a WPF dialog for editing an Azure Blob Storage connection: it collects the account,
 * container, blob and content type and assembles them into a connection string. The content type
 * decides which option panel is shown (CSV or Excel) and which extra keys the connection string
 * gets. Container and blob lists are fetched on drop-down through a connector built from the
 * current connection string. OK validates the required fields and the connection name before
 * setting DialogResult. All validation messages share one error text block, so later checks can
 * overwrite or hide what earlier ones set.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Help;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace ObtaFen.Dictionary
{
    public sealed partial class StiAzureBlobStorageDatabaseEditWindow : StiWindow
    {
        /// <summary>
        /// Name the connection had when the dialog opened, so keeping it unchanged does not count
        /// as a duplicate in the OK check.
        /// </summary>
        private string originalName;
        /// <summary>
        /// Report whose existing connections are searched for a name clash.
        /// </summary>
        private StiReport report;
        /// <summary>
        /// Whether name and alias matched when the name box took focus, which decides whether the
        /// alias follows the name on losing focus.
        /// </summary>
        private bool isEqualNameAlias;
        private bool panelCsvOptionsShouldBeVisible;
        private bool panelExcelOptionsShouldBeVisible;
        /// <summary>
        /// Built by Localize, which the constructor must call before it fills the delimiter combo
        /// from this array.
        /// </summary>
        private string[] csvDelimiterOptionsNames;
        private string csvCustomDelimiterOptionName;

        /// <summary>
        /// Lines up by index with the first five names from Localize, so combo index i maps to
        /// entry i. The custom option is added after these five names, so its index equals this
        /// array's length.
        /// </summary>
        private readonly string[] csvDelimiters = new string[] { "", "\t", ";", ",", " " };

        public StiAzureBlobStorageDatabaseEditWindow(StiDesignerControl designerControl, StiReport report, string originalName)
        {
            this.InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Icon = StiDesignerIconHelper.Get();

            // A null report falls back to the one open in the designer control.
            this.report = report == null ? designerControl.Report : report;
            this.originalName = originalName;
            this.HelpUrl = StiHelpProvider.Designer.DictionaryConnection;
            // Must run before the loop below, because the delimiter names array is created here.
            this.Localize();

            // The blank first item is the fallback selection used by the BlobContentType setter.
            this.comboBoxBlobContentType.Items.Add(string.Empty);
            this.comboBoxBlobContentType.Items.Add("CSV");
            this.comboBoxBlobContentType.Items.Add("Excel");
            this.comboBoxBlobContentType.Items.Add("JSON");
            this.comboBoxBlobContentType.Items.Add("XML");
            this.comboBoxBlobContentType.SelectedIndex = 0;

            foreach (string name in csvDelimiterOptionsNames)
                this.comboBoxCsvDelimiter.Items.Add(name);

            this.comboBoxCsvDelimiter.Items.Add(this.csvCustomDelimiterOptionName);
            this.comboBoxCsvDelimiter.SelectedIndex = 0;

            this.comboBoxCsvEncoding.ItemsSource = StiCsvHelper.CodePageNames;
        }

        public string ConnectionString
        {
            get
            {
                // Example: account "a", key "k", container "c", blob "b.csv" and type CSV give
                // "AccountKey=k;AccountName=a;ContainerName=c;BlobName=b.csv;BlobContentType=CSV;",
                // followed by the CodePage and Delimiter pairs.
                var stringBuilder = new System.Text.StringBuilder(
                    $"AccountKey={this.AccountKey};AccountName={this.AccountName};" +
                    $"ContainerName={this.ContainerName};BlobName={this.BlobName};BlobContentType={this.BlobContentType};");

                if (this.BlobContentType == "CSV")
                {
                    // The delimiter is wrapped in double quotes, so a value such as ";" or a space
                    // sits inside quotes rather than loose among the separators.
                    stringBuilder.Append($"CodePage={this.CodePage};Delimiter=\"{this.Delimiter}\";");
                }
                else if (this.BlobContentType == "Excel")
                {
                    stringBuilder.Append($"FirstRowIsHeader={this.FirstRowIsHeader};");
                }

                return stringBuilder.ToString();
            }
        }

        public string AccountKey
        {
            get { return this.textBoxAccountKey.Text; }
            set { this.textBoxAccountKey.Text = value; }
        }

        public string AccountName
        {
            get { return this.textBoxAccountName.Text; }
            set { this.textBoxAccountName.Text = value; }
        }

        public string ContainerName
        {
            get { return this.comboBoxContainerName.Text; }
            set { this.comboBoxContainerName.Text = value; }
        }

        public string BlobName
        {
            get { return this.comboBoxBlobName.Text; }
            set { this.comboBoxBlobName.Text = value; }
        }

        /// <summary>
        /// Reads the combo's text, which the content-type switches compare against "CSV" and
        /// "Excel".
        /// </summary>
        public string BlobContentType
        {
            get { return this.comboBoxBlobContentType.Text; }
            set
            {
                if (value == null)
                {
                    this.comboBoxBlobContentType.SelectedIndex = 0;
                    return;
                }

                // Unknown values give -1 from IndexOf, and the blank item at 0 maps to itself, so
                // either case selects the blank item.
                int index = this.comboBoxBlobContentType.Items.IndexOf(value);
                this.comboBoxBlobContentType.SelectedIndex = index > 0 ? index : 0;
            }
        }

        public int CodePage
        {
            // Relies on CodePageCodes lining up by index with CodePageNames, which fill the combo.
            get { return StiCsvHelper.CodePageCodes[this.comboBoxCsvEncoding.SelectedIndex]; }
            set
            {
                // A code page missing from the table gives -1 here, which the next check replaces
                // with the first entry.
                this.comboBoxCsvEncoding.SelectedIndex = Array.FindIndex(StiCsvHelper.CodePageCodes, c => c == value);
                if (this.comboBoxCsvEncoding.SelectedIndex == -1)
                    this.comboBoxCsvEncoding.SelectedIndex = 0;
            }
        }

        public string Delimiter
        {
            get
            {
                // Any index at or past the array length is the custom option, whose text comes
                // from the free-form box.
                if (this.comboBoxCsvDelimiter.SelectedIndex >= this.csvDelimiters.Length)
                    return this.textBoxCsvCustomDelimeter.Text;

                return this.csvDelimiters[this.comboBoxCsvDelimiter.SelectedIndex];
            }
            set
            {
                if (value == null)
                {
                    this.comboBoxCsvDelimiter.SelectedIndex = 0;
                    return;
                }

                // Example: ";" is found at index 2 and selects the semicolon option, while "|" is
                // not found and so selects the custom option at index 5 and puts "|" in the text
                // box.
                int index = Array.FindIndex(this.csvDelimiters, d => d == value);
                if (index == -1)
                {
                    this.comboBoxCsvDelimiter.SelectedIndex = this.csvDelimiters.Length;
                    this.textBoxCsvCustomDelimeter.Text = value;
                    return;
                }

                this.comboBoxCsvDelimiter.SelectedIndex = index;
            }
        }

        public bool FirstRowIsHeader
        {
            // An indeterminate (null) check state reads as false.
            get { return this.checkFirstRowIsHeader.IsChecked.GetValueOrDefault(); }
            set { this.checkFirstRowIsHeader.IsChecked = value; }
        }

        public void Localize()
        {
            // Strips any "&" characters from the localized button captions.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            // Drops the colon from the localized label text.
            this.labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");
            this.labelAccountName.Text = Loc.Get("FormDatabaseEdit", "AccountName");
            this.labelAccountKey.Text = Loc.Get("FormDatabaseEdit", "AccountKey");
            this.labelContainerName.Text = Loc.Get("FormDatabaseEdit", "ContainerName");
            this.labelBlobName.Text = Loc.Get("FormDatabaseEdit", "BlobName");
            this.labelBlobContentType.Text = Loc.Get("FormDatabaseEdit", "BlobContentType");

            this.csvDelimiterOptionsNames = new string[]
            {
                StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorSystem"),
                StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorTab"),
                StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorSemicolon"),
                StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorComma"),
                StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorSpace")
            };
            this.csvCustomDelimiterOptionName = StiLocalization.Get("FormDictionaryDesigner", "CsvSeparatorOther");

            this.checkFirstRowIsHeader.Content = StiLocalization.Get("FormDatabaseEdit", "FirstRowIsHeader");
        }

        private void RedrawContentOptionsPanels()
        {
            this.panelCsvOptions.Visibility = this.panelCsvOptionsShouldBeVisible.ToVisibility();
            this.panelExcelOptions.Visibility = this.panelExcelOptionsShouldBeVisible.ToVisibility();
        }

        /// <summary>
        /// Whitespace-only text counts as empty. On failure it shows the formatted message and
        /// focuses the control. On success it collapses the shared error block, which can hide a
        /// message left by an earlier failing check.
        /// </summary>
        private bool SetContolErrorAndFocusIfEmpty(StiTextBox control, System.Windows.Controls.TextBlock label)
        {
            if (control.Text.Trim().Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), label.Text);
                this.error.Visibility = Visibility.Visible;
                control.Focus();
                return true;
            }

            this.error.Visibility = Visibility.Collapsed;
            return false;
        }

        /// <summary>
        /// Same check as the text-box overload, for combo boxes, where an editable combo's typed
        /// text is what gets tested.
        /// </summary>
        private bool SetContolErrorAndFocusIfEmpty(StiComboBox control, System.Windows.Controls.TextBlock label)
        {
            if (control.Text.Trim().Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), label.Text);
                this.error.Visibility = Visibility.Visible;
                control.Focus();
                return true;
            }

            this.error.Visibility = Visibility.Collapsed;
            return false;
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes so the name box gets initial focus on the first load only.
            this.Loaded -= this.This_Loaded;

            this.textBoxName.Focus();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marks the key handled so Escape is not processed further after the window
                // closes.
                e.Handled = true;
                this.Close();
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // Uses the non-short-circuit "|" so every check runs. The last failing one in this
            // order (account name last) leaves its message and focus.
            bool isError =
                this.SetContolErrorAndFocusIfEmpty(this.comboBoxBlobContentType, this.labelBlobContentType) |
                this.SetContolErrorAndFocusIfEmpty(this.comboBoxBlobName, this.labelBlobName) |
                this.SetContolErrorAndFocusIfEmpty(this.comboBoxContainerName, this.labelContainerName) |
                this.SetContolErrorAndFocusIfEmpty(this.textBoxAccountKey, this.labelAccountKey) |
                this.SetContolErrorAndFocusIfEmpty(this.textBoxAccountName, this.labelAccountName);

            // The "&&" chain tests the custom delimiter only for CSV content when the custom box
            // is visible.
            isError |= this.BlobContentType == "CSV" &&
                this.textBoxCsvCustomDelimeter.Visibility == Visibility.Visible &&
                this.SetContolErrorAndFocusIfEmpty(this.textBoxCsvCustomDelimeter, this.labelCsvDelimiter);

            // A passing check hides the message, so show again the one left by the last failing check.
            if (isError)
                this.error.Visibility = Visibility.Visible;

            // The name checks run after the field checks, so a name error replaces whatever
            // message and focus those checks left.
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.error.Text = StiFieldChecker.NameRequire;
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                isError = true;
            }

            // Searches for a clash only when the name differs from the original, so saving an
            // existing connection under its own name passes.
            if (this.textBoxName.Text != this.originalName &&
                StiNameCreation.IsConnectionNameExists(this.report, this.textBoxName.Text))
            {
                this.error.Text = StiFieldChecker.NameExists(this.textBoxName.Text);
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                isError = true;
            }

            // Setting DialogResult closes the dialog with a true result. On error the window stays
            // open with the message shown.
            if (!isError)
                this.DialogResult = true;
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            this.isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            // The alias follows the name only if they were equal beforehand, so an alias the user
            // set separately is kept.
            if (this.isEqualNameAlias)
                this.textBoxAlias.Text = this.textBoxName.Text;
        }

        private void ComboBoxContainerName_DropDown(object sender, EventArgs e)
        {
            // Clears any message from the OK button before the credential checks run.
            this.error.Visibility = Visibility.Collapsed;

            // "|" runs both checks, and a passing account-name check collapses the error, so the
            // block is made visible again on failure.
            if (this.SetContolErrorAndFocusIfEmpty(this.textBoxAccountKey, this.labelAccountKey) |
                this.SetContolErrorAndFocusIfEmpty(this.textBoxAccountName, this.labelAccountName))
            {
                this.error.Visibility = Visibility.Visible;
                return;
            }

            // Fetches container names live from the service using the account values currently in
            // the form.
            var connector = StiAzureBlobStorageConnector.Get(this.ConnectionString);
            this.comboBoxContainerName.ItemsSource = connector.GetContainerNamesList();
        }

        private void ComboBoxBlobName_DropDown(object sender, EventArgs e)
        {
            this.error.Visibility = Visibility.Collapsed;

            // Listing blobs also requires a container, so all three fields are checked before
            // connecting.
            if (this.SetContolErrorAndFocusIfEmpty(this.textBoxAccountKey, this.labelAccountKey) |
                this.SetContolErrorAndFocusIfEmpty(this.textBoxAccountName, this.labelAccountName) |
                this.SetContolErrorAndFocusIfEmpty(this.comboBoxContainerName, this.labelContainerName))
            {
                this.error.Visibility = Visibility.Visible;
                return;
            }

            var connector = StiAzureBlobStorageConnector.Get(this.ConnectionString);
            this.comboBoxBlobName.ItemsSource = connector.GetBlobNamesList();
        }

        private void ComboBlobContentType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only CSV and Excel have option panels; blank, JSON and XML hide both.
            if (this.BlobContentType == "CSV")
            {
                this.panelCsvOptionsShouldBeVisible = true;
                this.panelExcelOptionsShouldBeVisible = false;
            }
            else if (this.BlobContentType == "Excel")
            {
                this.panelCsvOptionsShouldBeVisible = false;
                this.panelExcelOptionsShouldBeVisible = true;
            }
            else
            {
                this.panelCsvOptionsShouldBeVisible = false;
                this.panelExcelOptionsShouldBeVisible = false;
            }

            this.RedrawContentOptionsPanels();
        }

        private void ComboBoxCsvDelimiter_SelectedIndexChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The custom text box is shown only when the selected item's text equals the localized
            // custom-option name.
            this.textBoxCsvCustomDelimeter.Visibility = this.comboBoxCsvDelimiter.SelectedItem.ToString().Equals(this.csvCustomDelimiterOptionName).ToVisibility();
        }
    }
}
