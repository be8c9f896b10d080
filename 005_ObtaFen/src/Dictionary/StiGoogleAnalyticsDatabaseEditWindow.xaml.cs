/*
 * A WPF dialog edits a Google Analytics connection for a report designer. It collects a
 * service-account key, an account, property and view, metrics, dimensions and a date range, and
 * assembles them into one ConnectionString. On load, BuildAsync fetches the metric and dimension
 * catalogues off the UI thread, fills the account list when a key is present, and shows the stored
 * dates. Picking an account loads its properties, and picking a property loads its views; each
 * request is built from the current ConnectionString, so earlier picks feed later ones. Checkbox
 * trees edit the comma-separated Metrics and Dimensions strings, and the lockCheckedNode flag
 * stops programmatic check changes from re-entering the handlers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using ObtaFen.Helpers;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Help;

namespace ObtaFen.Dictionary
{
    public sealed partial class StiGoogleAnalyticsDatabaseEditWindow : StiWindow
    {
        #region Fields

        /// <summary>
        /// Designer whose report is flagged as modified when OK succeeds; ButtonOK_Click
        /// null-checks it before use.
        /// </summary>
        private StiDesignerControl designerControl;
        /// <summary>
        /// Report taken from designerControl in the constructor, used only to test a new connection
        /// name for clashes.
        /// </summary>
        private StiReport report;
        /// <summary>
        /// Name the connection had when the dialog opened; an unchanged name skips the duplicate
        /// check, so editing a connection does not clash with itself.
        /// </summary>
        private string originalName = null;
        /// <summary>
        /// Captured when the name box gains focus; if name and alias matched then, the alias
        /// follows the name when focus leaves.
        /// </summary>
        private bool isEqualNameAlias;
        /// <summary>
        /// Current metric filter text; when it is non-empty the metrics tree shows a flat filtered
        /// list instead of groups.
        /// </summary>
        private string textSearchMetrics = string.Empty;
        private string textSearchDimensions = string.Empty;
        /// <summary>
        /// Catalogue of metrics from the connector: each key is a metric name and each value must
        /// hold "group" and "description" entries, which the tree builder reads by indexer. It
        /// stays null until LoadMetrics completes, and while it is null the tree is left empty.
        /// </summary>
        private List<KeyValuePair<string, Dictionary<string, string>>> metricsInfo = null;
        private List<KeyValuePair<string, Dictionary<string, string>>> dimensionsInfo = null;
        /// <summary>
        /// Raised around every programmatic IsChecked assignment so the CheckedChanged handlers
        /// return at once instead of cascading and rewriting Metrics or Dimensions.
        /// </summary>
        private bool lockCheckedNode;

        #endregion Fields

        #region Properties

        /// <summary>
        /// The key is carried in the connection string as base64 of its UTF-8 text; an empty box
        /// encodes to an empty string, which BuildAsync uses to skip loading accounts.
        /// </summary>
        public string Base64EncodedAuthSecret
        {
            get
            {
                return Convert.ToBase64String(Encoding.UTF8.GetBytes(this.tbServiceAccountKey.Text));
            }
            set
            {
                // Null is read as empty, and text that is not valid base64 clears the box instead
                // of throwing.
                try
                {
                    byte[] data = Convert.FromBase64String(value ?? string.Empty);
                    this.tbServiceAccountKey.Text = Encoding.UTF8.GetString(data);
                }
                catch (FormatException)
                {
                    this.tbServiceAccountKey.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Raw id of the selected account; ComboBoxAccount_SelectionChanged sets it, and later
        /// requests read it through ConnectionString.
        /// </summary>
        public string AccountId
        {
            get;
            set;
        }

        public string PropertyId
        {
            get;
            set;
        }

        public string ViewId
        {
            get;
            set;
        }

        /// <summary>
        /// Holds one of four forms: a yyyy-MM-dd date, "today", "yesterday", or a count followed by
        /// "daysago", such as "7daysago". SetStartDate writes it and BuildStartDate reads it back
        /// into the controls.
        /// </summary>
        public string StartDate
        {
            get;
            set;
        }

        public string EndDate
        {
            get;
            set;
        }

        /// <summary>
        /// Comma-terminated key list in the form AddKeyMetric builds: each key is followed by a
        /// comma, and keys are separated by a space, as in "a, b,".
        /// </summary>
        public string Metrics
        {
            get;
            set;
        }

        public string Dimensions
        {
            get;
            set;
        }

        /// <summary>
        /// Rebuilt on every read, so each connector call sees the current key and selections;
        /// values are inserted unescaped, and a null property becomes an empty value.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return $"Base64EncodedAuthSecret={Base64EncodedAuthSecret};AccountId={AccountId};PropertyId={PropertyId};ViewId={ViewId};Metrics={Metrics};Dimensions={Dimensions};StartDate={StartDate};EndDate={EndDate}";
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Called from the constructor. Both date combos get four entries in fixed order: Today,
        /// Yesterday, N days ago, Custom. SetStartDate and SetEndDate recognise the mode by
        /// comparing the combo text with these same localized strings. The default indices select
        /// Yesterday for the start and Today for the end, matching the values BuildStartDate and
        /// BuildEndDate store when a date is empty.
        /// </summary>
        public void Localize()
        {
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.textBoxFindMetrics.Watermark = StiLocalization.Get("Editor", "TypeToSearch");
            this.labelDescriptionMetrics.Text = Loc.Get("Editor", "BetweenMetrics");
            this.textBoxFindDimensions.Watermark = StiLocalization.Get("Editor", "TypeToSearch");
            this.labelDescriptionDimensions.Text = Loc.Get("Editor", "MaximumDimensions");

            this.labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");
            this.labelServiceAccountKey.Text = "Service Account Key File";
            this.labelStartDate.Text = Loc.GetCleaned("Cloud", "LabelStartDate");
            this.labelEndDate.Text = Loc.GetCleaned("Cloud", "LabelEndDate");
            this.labelAccount.Text = Loc.Get("Cloud", "Account");
            labelProperty.Text = Loc.Get("PropertyMain", "Property");
            this.labelView.Text = Loc.Get("Cloud", "ButtonView");
            this.labelMetrics.Text = Loc.Get("Dashboard", "Metrics");
            this.labelDimensions.Text = Loc.Get("Dashboard", "Dimensions");

            this.comboBoxStartDate.Items.Clear();
            this.comboBoxStartDate.Items.Add(Loc.Get("DatePickerRanges", "Today"));
            this.comboBoxStartDate.Items.Add(Loc.Get("DatePickerRanges", "Yesterday"));
            // The days-ago entry is formatted with a literal "N" so it reads as a label; the
            // actual count lives in the numeric box.
            this.comboBoxStartDate.Items.Add(string.Format(Loc.Get("DatePickerRanges", "DaysAgo"), "N"));
            this.comboBoxStartDate.Items.Add(Loc.Get("FormFormatEditor", "Custom"));
            this.comboBoxStartDate.SelectedIndex = 1;

            this.comboBoxEndDate.Items.Clear();
            this.comboBoxEndDate.Items.Add(Loc.Get("DatePickerRanges", "Today"));
            this.comboBoxEndDate.Items.Add(Loc.Get("DatePickerRanges", "Yesterday"));
            this.comboBoxEndDate.Items.Add(string.Format(Loc.Get("DatePickerRanges", "DaysAgo"), "N"));
            this.comboBoxEndDate.Items.Add(Loc.Get("FormFormatEditor", "Custom"));
            this.comboBoxEndDate.SelectedIndex = 0;
        }

        private void DoScaling()
        {
            this.buttonOpenServiceAccountKeyFile.Content = StiControlsWpfImages.Actions.OpenFile().ToImage();
            this.buttonRemoveServiceAccountKeyFile.Content = StiDesignerWpfImages.Actions.Remove().ToImage();
        }

        /// <summary>
        /// Parses the current Metrics string by splitting on commas, trimming, and dropping empty
        /// pieces, then appends the key only when it is absent, so duplicates are ignored. For
        /// example, Metrics "a," with key "b" becomes "a, b,", and a null or empty Metrics with key
        /// "b" becomes "b,". The tree box header is kept equal to the stored string.
        /// </summary>
        private void AddKeyMetric(string key)
        {
            var text = string.Empty;
            var currentKeys = this.Metrics?.Split(',').Select(d => d.Trim()).Where(m => !string.IsNullOrEmpty(m)).ToList();
            if (currentKeys == null || currentKeys.Count == 0)
            {
                text = key + ",";
                Metrics = text;
                this.treeBoxMetrics.Header = text;
                return;
            }

            if (!currentKeys.Contains(key))
            {
                text = string.IsNullOrEmpty(Metrics) ? key + "," : this.Metrics + " " + key + ",";
                Metrics = text;
                this.treeBoxMetrics.Header = text;
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch without the key, using the same separators as
        /// AddKeyMetric. For example, "a, b, c," without "b" becomes "a, c,". Removing the only
        /// key, or starting from null, leaves an empty string.
        /// </summary>
        private void RemoveKeyMetric(string key)
        {
            var text = string.Empty;
            var currentKeys = this.Metrics?.Split(',').Select(d => d.Trim()).Where(m => !string.IsNullOrEmpty(m)).ToList();

            if (currentKeys != null)
            {
                // List.Remove drops only the first occurrence, which is enough because
                // AddKeyMetric never stores a key twice.
                currentKeys.Remove(key);
                foreach (var currentKey in currentKeys)
                {
                    text = string.IsNullOrEmpty(text) ? currentKey + "," : text + " " + currentKey + ",";
                }
            }
            Metrics = text;
            this.treeBoxMetrics.Header = text;
        }

        /// <summary>
        /// Dimension counterpart of AddKeyMetric, using the same parsing and the same "a, b,"
        /// format on Dimensions and its tree box header.
        /// </summary>
        private void AddKeyDimension(string key)
        {
            var text = string.Empty;
            var currentKeys = this.Dimensions?.Split(',').Select(d => d.Trim()).Where(m => !string.IsNullOrEmpty(m)).ToList();
            if (currentKeys == null || currentKeys.Count == 0)
            {
                text = key + ",";
                Dimensions = text;
                this.treeBoxDimensions.Header = text;
                return;
            }
            if (!currentKeys.Contains(key))
            {
                text = string.IsNullOrEmpty(Dimensions) ? key + "," : this.Dimensions + " " + key + ",";
                Dimensions = text;
                this.treeBoxDimensions.Header = text;
            }
        }

        /// <summary>
        /// Dimension counterpart of RemoveKeyMetric; it rebuilds Dimensions without the first
        /// occurrence of the key.
        /// </summary>
        private void RemoveKeyDimension(string key)
        {
            var text = string.Empty;
            var currentKeys = this.Dimensions?.Split(',').Select(d => d.Trim()).Where(m => !string.IsNullOrEmpty(m)).ToList();
            if (currentKeys != null)
            {
                currentKeys.Remove(key);
                foreach (var currentKey in currentKeys)
                {
                    text = string.IsNullOrEmpty(text) ? currentKey + "," : text + " " + currentKey + ",";
                }
            }
            Dimensions = text;
            this.treeBoxDimensions.Header = text;
        }

        private void RunProgress()
        {
            this.progressPreview.IsActive = true;
        }

        private void StopProgress()
        {
            this.progressPreview.IsActive = false;
        }

        /// <summary>
        /// Runs the load steps in order: catalogues, then accounts if a key is present, then tree
        /// headers, then date controls. An exception in any step skips the steps after it and is
        /// swallowed, while finally always stops the progress indicator.
        /// </summary>
        private async Task BuildAsync()
        {
            this.RunProgress();
            try
            {
                await this.LoadMetricsAsync(this.ConnectionString);

                if (!string.IsNullOrEmpty(Base64EncodedAuthSecret))
                {
                    // The connector is created from ConnectionString, which carries the base64 key
                    // and any stored account, property and view ids.
                    var accounts = await StiGoogleAnalyticsConnector.Get(this.ConnectionString).GetAccountsAsync();
                    this.FillAccounts(accounts);
                } 
                this.treeBoxMetrics.Header = this.Metrics;
                this.treeBoxDimensions.Header = this.Dimensions; 
                this.BuildStartDate();
                this.BuildEndDate();
            }
            catch
            {
            }
            finally
            {
                this.StopProgress();
            }
        }

        /// <summary>
        /// Maps the stored StartDate onto the controls. Forms are tried in order: an exact
        /// invariant yyyy-MM-dd date shows the date picker and selects Custom; "today" and
        /// "yesterday" select their entries; a "daysago" suffix shows the numeric box with the
        /// parsed prefix, so "30daysago" sets 30. A prefix that does not parse leaves the numeric
        /// value as it was. Unrecognised text changes nothing.
        /// </summary>
        private void BuildStartDate()
        {
            if (!string.IsNullOrEmpty(this.StartDate))
            {
                if (DateTime.TryParseExact(this.StartDate, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dateValue))
                {
                    this.datePickerStartValue.Visibility = Visibility.Visible;
                    this.datePickerStartValue.CurrentlySelectedDate = dateValue;
                    this.comboBoxStartDate.Text = Loc.Get("FormFormatEditor", "Custom");
                }
                else if (this.StartDate == "today")
                {
                    this.comboBoxStartDate.Text = Loc.Get("DatePickerRanges", "Today");
                }
                else if (this.StartDate == "yesterday")
                {
                    this.comboBoxStartDate.Text = Loc.Get("DatePickerRanges", "Yesterday");
                }
                else if (this.StartDate.EndsWith("daysago"))
                {
                    this.numericStartDate.Visibility = Visibility.Visible;
                    if (int.TryParse(this.StartDate.Replace("daysago", ""), out int daysValue))
                    {
                        this.numericStartDate.Value = daysValue;
                    }
                    this.comboBoxStartDate.Text = string.Format(Loc.Get("DatePickerRanges", "DaysAgo"), "N");
                }
            }
            else
            {
                // An empty value is defaulted to "yesterday", which matches the index Localize
                // already selected in the combo.
                this.StartDate = "yesterday";
            }
        }

        /// <summary>
        /// End-date counterpart of BuildStartDate, with the same four forms tried in the same
        /// order.
        /// </summary>
        private void BuildEndDate()
        {
            if (!string.IsNullOrEmpty(this.EndDate))
            {
                if (DateTime.TryParseExact(this.EndDate, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dateValue))
                {
                    this.datePickerEndValue.Visibility = Visibility.Visible;
                    this.datePickerEndValue.CurrentlySelectedDate = dateValue;
                    this.comboBoxEndDate.Text = Loc.Get("FormFormatEditor", "Custom");
                }
                else if (this.EndDate == "today")
                {
                    this.comboBoxEndDate.Text = Loc.Get("DatePickerRanges", "Today");
                }
                else if (this.EndDate == "yesterday")
                {
                    this.comboBoxEndDate.Text = Loc.Get("DatePickerRanges", "Yesterday");
                }
                else if (this.EndDate.EndsWith("daysago"))
                {
                    this.numericEndDate.Visibility = Visibility;
                    if (int.TryParse(this.EndDate.Replace("daysago", ""), out int daysValue))
                    {
                        this.numericEndDate.Value = daysValue;
                    }
                    this.comboBoxEndDate.Text = string.Format(Loc.Get("DatePickerRanges", "DaysAgo"), "N");
                }
            }
            else
            {
                // An empty end date is defaulted to "today", matching combo index 0 set by
                // Localize.
                this.EndDate = "today";
            }
        }

        /// <summary>
        /// Inverse of BuildStartDate: it turns the combo choice into the stored string. Both extra
        /// inputs are hidden first, so only the one for the chosen mode is shown again. Empty combo
        /// text returns with both hidden and StartDate unchanged. For example, choosing N days ago
        /// with the numeric box at 5 stores "5daysago".
        /// </summary>
        private void SetStartDate()
        {
            this.numericStartDate.Visibility = Visibility.Collapsed;
            this.datePickerStartValue.Visibility = Visibility.Collapsed;
            if (string.IsNullOrEmpty(this.comboBoxStartDate.Text))
            {
                return;
            }

            var text = this.comboBoxStartDate.Text;
            if (text == Loc.Get("FormFormatEditor", "Custom"))
            {
                this.datePickerStartValue.Visibility = Visibility.Visible;
                // The date is formatted with the invariant culture, so BuildStartDate's
                // TryParseExact reads it back whatever the UI culture is.
                this.StartDate = this.datePickerStartValue.CurrentlySelectedDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                return;
            }

            if (text == Loc.Get("DatePickerRanges", "Today"))
            {
                this.StartDate = "today";
                return;
            }

            if (text == Loc.Get("DatePickerRanges", "Yesterday"))
            {
                this.StartDate = "yesterday";
                return;
            }

            if (text == string.Format(Loc.Get("DatePickerRanges", "DaysAgo"), "N"))
            {
                this.numericStartDate.Visibility = Visibility.Visible;
                this.StartDate = $"{this.numericStartDate.Value}daysago";
                return;
            }
        }

        /// <summary>
        /// End-date counterpart of SetStartDate; the combo, numeric box and date picker handlers
        /// all call it, so any of them rewrites EndDate at once.
        /// </summary>
        private void SetEndDate()
        {
            this.numericEndDate.Visibility = Visibility.Collapsed;
            this.datePickerEndValue.Visibility = Visibility.Collapsed;
            if (string.IsNullOrEmpty(this.comboBoxEndDate.Text))
            {
                return;
            }

            var text = this.comboBoxEndDate.Text;
            if (text == Loc.Get("FormFormatEditor", "Custom"))
            {
                this.datePickerEndValue.Visibility = Visibility.Visible;
                this.EndDate = this.datePickerEndValue.CurrentlySelectedDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                return;
            }

            if (text == Loc.Get("DatePickerRanges", "Today"))
            {
                this.EndDate = "today";
                return;
            }

            if (text == Loc.Get("DatePickerRanges", "Yesterday"))
            {
                this.EndDate = "yesterday";
                return;
            }

            if (text == string.Format(Loc.Get("DatePickerRanges", "DaysAgo"), "N"))
            {
                this.numericEndDate.Visibility = Visibility.Visible;
                this.EndDate = $"{this.numericEndDate.Value}daysago";
                return;
            }
        }

        /// <summary>
        /// Runs the synchronous LoadMetrics on a thread-pool thread so the UI stays responsive; the
        /// fields it assigns are read on the UI thread only after the await completes.
        /// </summary>
        public async Task LoadMetricsAsync(string connectionString)
        {
            await Task.Run(() => this.LoadMetrics(connectionString));
        }

        /// <summary>
        /// Uses two separate connector instances from the same string. An exception propagates to
        /// BuildAsync; if GetMetrics throws, dimensionsInfo keeps its previous value.
        /// </summary>
        private void LoadMetrics(string connectionString)
        {
            this.metricsInfo = StiGoogleAnalyticsConnector.Get(connectionString).GetMetrics();
            this.dimensionsInfo = StiGoogleAnalyticsConnector.Get(connectionString).GetDimensions();
        }

        /// <summary>
        /// Each pair holds an id as Key and a display name as Value. The item whose id equals the
        /// saved AccountId is selected; with no match the first item is selected, and an empty list
        /// gives -1. For example, ids x, y, z with AccountId y select index 1. If ids repeat, the
        /// last match wins.
        /// </summary>
        private void FillAccounts(List<KeyValuePair<string, string>> accounts)
        {
            this.comboBoxAccount.Items.Clear();
            var accountIndex = -1;
            var indexItem = 0;
            foreach (var account in accounts)
            {
                var item = new StiGAEntityInfo(account.Value, account.Key);
                this.comboBoxAccount.Items.Add(item);
                if (account.Key == this.AccountId)
                {
                    accountIndex = indexItem;
                }
                indexItem++;
            }
            if (accountIndex == -1 && comboBoxAccount.Items.Count > 0)
            {
                accountIndex = 0;
            }
            // A change of selected index raises SelectionChanged, which stores the id and chains
            // on to loading properties.
            this.comboBoxAccount.SelectedIndex = accountIndex;
        }

        /// <summary>
        /// Same matching as FillAccounts against PropertyId; the resulting selection triggers the
        /// load of views.
        /// </summary>
        private void FillPproperties(List<KeyValuePair<string, string>> properties)
        {
            this.comboBoxProperty.Items.Clear();
            var propertyIndex = -1;
            var indexItem = 0;
            foreach (var property in properties)
            {
                var item = new StiGAEntityInfo(property.Value, property.Key);
                this.comboBoxProperty.Items.Add(item);
                if (property.Key == this.PropertyId)
                {
                    propertyIndex = indexItem;
                }
                indexItem++;
            }
            if (propertyIndex == -1 && comboBoxProperty.Items.Count > 0)
            {
                propertyIndex = 0;
            }
            this.comboBoxProperty.SelectedIndex = propertyIndex;
        }

        /// <summary>
        /// Same matching as FillAccounts against ViewId; selecting a view only records its id.
        /// </summary>
        private void FillViews(List<KeyValuePair<string, string>> views)
        {
            this.comboBoxView.Items.Clear();
            var viewIndex = -1;
            var indexItem = 0;
            foreach (var view in views)
            {
                var item = new StiGAEntityInfo(view.Value, view.Key);
                this.comboBoxView.Items.Add(item);
                if (view.Key == this.ViewId)
                {
                    viewIndex = indexItem;
                }
                indexItem++;
            }
            if (viewIndex == -1 && comboBoxView.Items.Count > 0)
            {
                viewIndex = 0;
            }
            this.comboBoxView.SelectedIndex = viewIndex;
        }

        #endregion Methods

        #region Events Handlers

        /// <summary>
        /// Unsubscribes first so a second Loaded event does not rebuild everything. BuildAsync
        /// handles its own errors, so awaiting it from async void does not throw here.
        /// </summary>
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.This_Loaded;
            this.textBoxName.Focus();
            await this.BuildAsync();
        }

        /// <summary>
        /// Escape closes the dialog without a DialogResult; marking the key handled stops further
        /// processing of that key.
        /// </summary>
        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Checks in order: a blank or whitespace-only name, then a name clash unless the text
        /// equals originalName exactly. Either failure shows the message and refocuses the name
        /// box. On success the report is marked modified, and then DialogResult is set to true,
        /// which closes a dialog shown modally.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.error.Text = StiFieldChecker.NameRequire;
                this.error.Visibility = System.Windows.Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }
            if (this.textBoxName.Text != this.originalName && StiNameCreation.IsConnectionNameExists(this.report, this.textBoxName.Text))
            {
                this.error.Text = StiFieldChecker.NameExists(this.textBoxName.Text);
                this.error.Visibility = System.Windows.Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }
            this.error.Visibility = System.Windows.Visibility.Collapsed;
            if (this.designerControl != null && this.designerControl.Report != null)
            {
                this.designerControl.Report.IsModified = true;
            }
            this.DialogResult = true;
        }

        /// <summary>
        /// Together with TextBoxName_LostFocus, this keeps the alias in step with the name. For
        /// example, with name "A" and alias "A", typing "B" makes the alias "B" on blur; an alias
        /// that already differed is left alone.
        /// </summary>
        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            this.isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.isEqualNameAlias)
            {
                this.textBoxAlias.Text = this.textBoxName.Text;
            }
        }

        /// <summary>
        /// Loads the chosen JSON file as the key text, then requests accounts with it. Any failure
        /// in reading or in the request returns without touching the account list but keeps the
        /// loaded text. Finally stops the progress indicator on both paths, and FillAccounts runs
        /// only after a successful request.
        /// </summary>
        private async void ButtonOpenServiceAccountKeyFile_Click(object sender, RoutedEventArgs e)
        {
            var openFileDialog = new OpenFileDialog
            {
                DefaultExt = "json",
                Filter = "JSON files|*.json",
                RestoreDirectory = true,
            };
            if (openFileDialog.ShowDialog() == true)
            {
                List<KeyValuePair<string, string>> accounts;
                try
                {
                    this.tbServiceAccountKey.Text = File.ReadAllText(openFileDialog.FileName);
                    this.RunProgress();
                    accounts = await StiGoogleAnalyticsConnector.Get(this.ConnectionString).GetAccountsAsync();
                }
                catch
                {
                    return;
                }
                finally
                {
                    this.StopProgress();
                }
                this.FillAccounts(accounts);
            }
        }

        /// <summary>
        /// Clears the key and all three lists, so the account, property and view choices have to be
        /// made again after a new key is loaded.
        /// </summary>
        private void ButtonRemoveServiceAccountKeyFile_Click(object sender, RoutedEventArgs e)
        {
            this.tbServiceAccountKey.Text = string.Empty;
            this.comboBoxAccount.Items.Clear();
            this.comboBoxProperty.Items.Clear();
            this.comboBoxView.Items.Clear();
        }

        /// <summary>
        /// A cleared selection gives a null AccountId, and no request is made. Otherwise the
        /// account's properties are fetched with a connection string that already carries the new
        /// AccountId.
        /// </summary>
        private async void ComboBoxAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.AccountId = (this.comboBoxAccount.SelectedItem as StiGAEntityInfo)?.Id;
            if (this.AccountId != null)
            {
                List<KeyValuePair<string, string>> properties;
                try
                {
                    this.RunProgress();
                    properties = await StiGoogleAnalyticsConnector.Get(this.ConnectionString).GetPropertiesAsync(this.AccountId.ToString());
                }
                catch
                {
                    return;
                }
                finally
                {
                    this.StopProgress();
                }
                this.FillPproperties(properties);
            }
        }

        /// <summary>
        /// Views need both ids, so nothing loads until an account is selected as well. A failed
        /// request leaves the previous view list in place.
        /// </summary>
        private async void ComboBoxProperty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.PropertyId = (this.comboBoxProperty.SelectedItem as StiGAEntityInfo)?.Id;
            if (this.AccountId != null && this.PropertyId != null)
            {
                List<KeyValuePair<string, string>> views;
                try
                {
                    this.RunProgress();
                    views = await StiGoogleAnalyticsConnector.Get(this.ConnectionString).GetViewsAsync(this.AccountId.ToString(), this.PropertyId.ToString());
                }
                catch
                {
                    return;
                }
                finally
                {
                    this.StopProgress();
                }
                this.FillViews(views);
            }
        }

        /// <summary>
        /// The last step of the chain; the view id is only recorded for ConnectionString.
        /// </summary>
        private void ComboBoxView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.ViewId = (this.comboBoxView.SelectedItem as StiGAEntityInfo)?.Id;
        }

        /// <summary>
        /// Rebuilds the metrics tree. It unsubscribes itself, so opening the drop-down builds the
        /// tree once, and later rebuilds come from the search box calling it directly. With search
        /// text, it lists matching keys flat, using a case-sensitive substring test on the key.
        /// Without it, metrics are grouped by their "group" value, groups keep first-seen order,
        /// and a group is expanded when any child is checked.
        /// </summary>
        private void TreeBoxMetrics_Opened(object sender, RoutedEventArgs e)
        {
            this.treeBoxMetrics.Opened -= this.TreeBoxMetrics_Opened;
            var keys = this.Metrics?.Split(',').Select(d => d.Trim()).Where(m => !string.IsNullOrEmpty(m)).ToList();
            this.treeViewMetrics.Items.Clear();
            if (!string.IsNullOrEmpty(this.textSearchMetrics))
            {
                if (this.metricsInfo != null)
                {
                    foreach (var metric in this.metricsInfo)
                    {
                        if (metric.Key.Contains(this.textSearchMetrics))
                        {
                            var node = new StiTreeViewItemWithCheckBox
                            {
                                Header = metric.Key,
                                IsChecked = keys?.Contains(metric.Key) ?? false,
                                ToolTip = StiToolTipHelper.Get(metric.Value["description"]),
                            };
                            node.CheckedChanged += this.NodeMetrics_CheckedChanged;
                            this.treeViewMetrics.Items.Add(node);
                        }
                    }
                }
            }
            else
            {
                if (this.metricsInfo != null)
                {
                    var groupNodes = new List<StiTreeViewItemWithCheckBox>();
                    foreach (var metric in this.metricsInfo)
                    {
                        var groupName = metric.Value["group"];
                        // Groups are found by a linear search on header text, so each distinct
                        // group name gets exactly one node.
                        if (!groupNodes.Where(n => n.Header as string == groupName).Any())
                        {
                            groupNodes.Add(new StiTreeViewItemWithCheckBox
                            {
                                Header = groupName
                            });
                        }
                        var groupNode = groupNodes.Where(n => n.Header as string == groupName).FirstOrDefault();
                        var isChecked = keys?.Contains(metric.Key) ?? false;

                        var node = new StiTreeViewItemWithCheckBox
                        {
                            Header = metric.Key,
                            IsChecked = isChecked,
                            ToolTip = StiToolTipHelper.Get(metric.Value["description"]),
                        };
                        node.CheckedChanged += this.NodeMetrics_CheckedChanged;
                        groupNode.Items.Add(node);
                        if (isChecked)
                        {
                            groupNode.IsExpanded = true;
                        }
                    }

                    // A group shows as checked only when every child is checked; for example, a
                    // group with children a and b where only a is selected stays unchecked but
                    // expanded.
                    foreach (var groupNode in groupNodes)
                    {
                        var isChecked = true;
                        foreach (StiTreeViewItemWithCheckBox node in groupNode.Items)
                        {
                            if (node.IsChecked == false)
                            {
                                isChecked = false;
                                break;
                            }
                        }
                        // The lock stops the group's state from being pushed down to its children
                        // and from rewriting Metrics while the tree is only being displayed.
                        this.lockCheckedNode = true;
                        groupNode.IsChecked = isChecked;
                        this.lockCheckedNode = false;
                        this.treeViewMetrics.Items.Add(groupNode);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the tree on every change to the search text; clearing the box returns the
        /// grouped view.
        /// </summary>
        private void TextBoxFindMetrics_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.textSearchMetrics = this.textBoxFindMetrics.Text;
            this.TreeBoxMetrics_Opened(null, null);
        }

        /// <summary>
        /// Handles a check change on either a group or a leaf. It pushes the new state down to the
        /// children under the lock, then recomputes the parent group as all-children-checked, then
        /// updates Metrics. A group adds or removes every child key, and a leaf adds or removes
        /// only its own key. For example, checking a group with children a and b when Metrics is
        /// empty stores "a," and then "a, b,".
        /// </summary>
        private void NodeMetrics_CheckedChanged(object sender, EventArgs e)
        {
            if (this.lockCheckedNode)
            {
                return;
            }

            var node = sender as StiTreeViewItemWithCheckBox;

            foreach (StiTreeViewItemWithCheckBox subNode in node.Items)
            {
                this.lockCheckedNode = true;
                subNode.IsChecked = node.IsChecked;
                this.lockCheckedNode = false;
            }

            // Because the parent update is locked, unchecking one leaf unchecks its group without
            // removing its siblings' keys. Flat search results have no group parent, so only their
            // own key changes.
            if (node.Parent is StiTreeViewItemWithCheckBox parentNode)
            {
                var isChecked = true;
                foreach (StiTreeViewItemWithCheckBox subNode in parentNode.Items)
                {
                    if (subNode.IsChecked == false)
                    {
                        isChecked = false;
                        break;
                    }
                }
                this.lockCheckedNode = true;
                parentNode.IsChecked = isChecked;
                this.lockCheckedNode = false;
            }

            if (node.Items.Count > 0)
            {
                foreach (StiTreeViewItemWithCheckBox subNode in node.Items)
                {
                    if (node.IsChecked == true)
                    {
                        this.AddKeyMetric(subNode.Header as string);
                    }
                    else
                    {
                        this.RemoveKeyMetric(subNode.Header as string);
                    }
                }
            }
            else
            {
                if (node.IsChecked == true)
                {
                    this.AddKeyMetric(node.Header as string);
                    return;
                }
                this.RemoveKeyMetric(node.Header as string);
            }
        }

        /// <summary>
        /// Dimension counterpart of TreeBoxMetrics_Opened: it shows a flat case-sensitive filter
        /// when search text exists and groups by "group" otherwise, with the same expansion and
        /// all-children-checked rules.
        /// </summary>
        private void TreeBoxDimensions_Opened(object sender, RoutedEventArgs e)
        {
            this.treeBoxDimensions.Opened -= this.TreeBoxDimensions_Opened;
            var keys = this.Dimensions?.Split(',').Select(d => d.Trim()).Where(m => !string.IsNullOrEmpty(m)).ToList();
            this.treeViewDimensions.Items.Clear();
            if (!string.IsNullOrEmpty(this.textSearchDimensions))
            {
                if (this.dimensionsInfo != null)
                {
                    foreach (var dimension in this.dimensionsInfo)
                    {
                        if (dimension.Key.Contains(this.textSearchDimensions))
                        {
                            var node = new StiTreeViewItemWithCheckBox
                            {
                                Header = dimension.Key,
                                IsChecked = keys?.Contains(dimension.Key) ?? false,
                                ToolTip = StiToolTipHelper.Get(dimension.Value["description"]),
                            };
                            node.CheckedChanged += this.NodeDimensions_CheckedChanged;
                            this.treeViewDimensions.Items.Add(node);
                        }
                    }
                }
            }
            else
            {
                if (this.dimensionsInfo != null)
                {
                    var groupNodes = new List<StiTreeViewItemWithCheckBox>();
                    foreach (var dimension in this.dimensionsInfo)
                    {
                        var groupName = dimension.Value["group"];
                        if (!groupNodes.Where(n => n.Header as string == groupName).Any())
                        {
                            groupNodes.Add(new StiTreeViewItemWithCheckBox
                            {
                                Header = groupName
                            });
                        }
                        var groupNode = groupNodes.Where(n => n.Header as string == groupName).FirstOrDefault();
                        var selected = keys?.Contains(dimension.Key) ?? false;

                        var node = new StiTreeViewItemWithCheckBox
                        {
                            Header = dimension.Key,
                            IsChecked = selected,
                            ToolTip = StiToolTipHelper.Get(dimension.Value["description"]),
                        };
                        node.CheckedChanged += this.NodeDimensions_CheckedChanged;
                        groupNode.Items.Add(node);
                        // Expands the group when this dimension is already stored, so stored
                        // choices are visible on opening.
                        if (keys?.Contains(dimension.Key) ?? false)
                        {
                            groupNode.IsExpanded = true;
                        }
                    }

                    foreach (var groupNode in groupNodes)
                    {
                        var isChecked = true;
                        foreach (StiTreeViewItemWithCheckBox node in groupNode.Items)
                        {
                            if (node.IsChecked == false)
                            {
                                isChecked = false;
                                break;
                            }
                        }
                        this.lockCheckedNode = true;
                        groupNode.IsChecked = isChecked;
                        this.lockCheckedNode = false;
                        this.treeViewDimensions.Items.Add(groupNode);
                    }
                }
            }
        }

        /// <summary>
        /// Dimension counterpart of NodeMetrics_CheckedChanged: it cascades down, recomputes the
        /// parent under the lock, then adds or removes keys in Dimensions.
        /// </summary>
        private void NodeDimensions_CheckedChanged(object sender, EventArgs e)
        {
            if (this.lockCheckedNode)
            {
                return;
            }

            var node = sender as StiTreeViewItemWithCheckBox;

            foreach (StiTreeViewItemWithCheckBox subNode in node.Items)
            {
                this.lockCheckedNode = true;
                subNode.IsChecked = node.IsChecked;
                this.lockCheckedNode = false;
            }

            if (node.Parent is StiTreeViewItemWithCheckBox parentNode)
            {
                var isChecked = true;
                foreach (StiTreeViewItemWithCheckBox subNode in parentNode.Items)
                {
                    if (subNode.IsChecked == false)
                    {
                        isChecked = false;
                        break;
                    }
                }
                this.lockCheckedNode = true;
                parentNode.IsChecked = isChecked;
                this.lockCheckedNode = false;
            }

            if (node.Items.Count > 0)
            {
                foreach (StiTreeViewItemWithCheckBox subNode in node.Items)
                {
                    if (node.IsChecked == true)
                    {
                        this.AddKeyDimension(subNode.Header as string);
                    }
                    else
                    {
                        this.RemoveKeyDimension(subNode.Header as string);
                    }
                }
            }
            else
            {
                if (node.IsChecked == true)
                {
                    this.AddKeyDimension(node.Header as string);
                    return;
                }
                this.RemoveKeyDimension(node.Header as string);
            }
        }

        /// <summary>
        /// Rebuilds the dimensions tree on each keystroke through the same method the drop-down
        /// uses.
        /// </summary>
        private void TextBoxFindDimensions_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.textSearchDimensions = this.textBoxFindDimensions.Text;
            this.TreeBoxDimensions_Opened(null, null);
        }

        /// <summary>
        /// Start-date handlers all route to SetStartDate, so changing the mode, the day count or
        /// the picked date rewrites StartDate immediately.
        /// </summary>
        private void ComboBoxStartDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.SetStartDate();
        }

        private void NumericStartDate_ValueChanged(object sender, RoutedEventArgs e)
        {
            this.SetStartDate();
        }

        private void DatePickerStartValue_SelectedDateChanged(object sender, DateSelectedChangedRoutedEventArgs e)
        {
            this.SetStartDate();
        }

        /// <summary>
        /// End-date handlers all route to SetEndDate in the same way, keeping EndDate in step with
        /// whichever control changed.
        /// </summary>
        private void ComboBoxEndDate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.SetEndDate();
        }

        private void NumericEndDate_ValueChanged(object sender, RoutedEventArgs e)
        {
            this.SetEndDate();
        }

        private void DatePickerEndValue_SelectedDateChanged(object sender, DateSelectedChangedRoutedEventArgs e)
        {
            this.SetEndDate();
        }

        #endregion events Handlers

        #region class StiGAEntityInfo

        /// <summary>
        /// Combo item pairing a display name with the id used in requests; ToString returns Name,
        /// so the combo shows the name while the handlers read Id.
        /// </summary>
        private class StiGAEntityInfo
        {
            #region Properties

            public string Name
            {
                get;
                set;
            }

            public string Id
            {
                get;
                set;
            }

            #endregion Properties

            #region Methods

            public override string ToString()
            {
                return this.Name;
            }

            #endregion Methods

            public StiGAEntityInfo(string name, string id)
            {
                this.Name = name;
                this.Id = id;
            }
        }

        #endregion  class StiGAEntityInfo

        #region Constructors

        /// <summary>
        /// The design-mode check returns right after InitializeComponent, so a visual designer
        /// never reaches the code below that reads designerControl. Minimums of 0 on the numeric
        /// boxes keep day counts non-negative. DoScaling and Localize then set the images, texts
        /// and date combo entries before Loaded fires.
        /// </summary>
        public StiGoogleAnalyticsDatabaseEditWindow(StiDesignerControl designerControl, string originalName)
        {
            #region InitializeComponent

            this.InitializeComponent();
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            #endregion InitializeComponent

            this.Icon = StiDesignerIconHelper.Get();
            this.HelpUrl = StiHelpProvider.Report.DictionaryDatasources;
            this.designerControl = designerControl;
            this.report = designerControl.Report;
            this.originalName = originalName;
            this.numericStartDate.Minimum = 0;
            this.numericEndDate.Minimum = 0;
            this.DoScaling();
            this.Localize();
        }

        #endregion Constructors
    }
}
