/*
 * Edits a Google Analytics connection for a report. It holds a service-account key, the chosen
 * account, property and view ids, comma-separated metric and dimension lists and a start and end
 * date, and joins them into one semicolon-separated connection string. On load it fetches the
 * metric and dimension catalogs in the background and then the account list. Choosing an account
 * fetches its properties, and choosing a property fetches its views; each request builds a
 * connector from the current ConnectionString, so the key and ids picked so far go with it.
 * Checkbox trees rewrite the metric and dimension strings, date controls map to tokens such as
 * "today", "7daysago" or yyyy-MM-dd, and OK checks the name against the report's existing
 * connections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using ObtaFen.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.Dictionary
{
    public sealed partial class StiCloudGoogleAnalyticsDatabaseEditWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Designer whose report is marked modified when OK succeeds; the constructor reads its
        /// Report, so it must not be null outside design mode.
        /// </summary>
        private StiDesignerControl designerControl;
        /// <summary>
        /// Report used by ButtonOK_Click to check whether a changed connection name is already
        /// taken.
        /// </summary>
        private StiReport report;
        /// <summary>
        /// Name the connection had when the window opened; keeping this exact name skips the
        /// duplicate-name check on OK.
        /// </summary>
        private string originalName;
        /// <summary>
        /// Recorded when the name box gains focus; if name and alias were equal then, the alias
        /// follows the edited name when focus leaves.
        /// </summary>
        private bool isEqualNameAlias;
        /// <summary>
        /// Metric catalog from the connector. Each key is a metric name, and its inner dictionary
        /// is read for "group" and "description". It stays null until LoadMetrics has run.
        /// </summary>
        private List<KeyValuePair<string, Dictionary<string, string>>> metricsInfo;
        /// <summary>
        /// Dimension catalog shaped like metricsInfo, with the same "group" and "description"
        /// entries per key.
        /// </summary>
        private List<KeyValuePair<string, Dictionary<string, string>>> dimensionsInfo;
        /// <summary>
        /// Raised around every IsChecked change made by code, so the CheckedChanged handlers return
        /// at once instead of cascading again or rewriting the Metrics or Dimensions strings.
        /// </summary>
        private bool lockCheckedNode;

        /// <summary>
        /// Current filter text for each tree; empty means the tree is built grouped, non-empty
        /// means a flat list of matching keys.
        /// </summary>
        private string textSearchMetrics = string.Empty;
        private string textSearchDimensions = string.Empty;
        #endregion

        #region Properties
        /// <summary>
        /// Stored in the connection string as Base64 of the key text's UTF-8 bytes, so the JSON's
        /// own semicolons and equals signs cannot break the key=value format.
        /// </summary>
        public string Base64EncodedAuthSecret
        {
            get 
            {
                // Encodes whatever the key box holds at the moment of reading; for example the
                // text "{}" becomes "e30=".
                byte[] bytes = Encoding.UTF8.GetBytes(tbServiceAccountKey.Text);
                return Convert.ToBase64String(bytes);
            }
            set 
            {
                try
                {
                    // A null value is treated as empty; input that is not valid Base64 clears the
                    // key box instead of throwing out of the setter.
                    byte[] data = Convert.FromBase64String(value ?? string.Empty);
                    tbServiceAccountKey.Text = Encoding.UTF8.GetString(data);
                }
                catch (FormatException)
                {
                    tbServiceAccountKey.Text = string.Empty;
                }
            }
        }

        public string AccountId
        { get; set; }

        public string PropertyId
        { get; set; }

        public string ViewId
        { get; set; }

        /// <summary>
        /// Holds "today", "yesterday", "&lt;N&gt;daysago" or a yyyy-MM-dd date; BuildStartDate
        /// stores "yesterday" when it is empty, and SetStartDate rewrites it from the date
        /// controls.
        /// </summary>
        public string StartDate
        { get; set; }

        public string EndDate
        { get; set; }

        /// <summary>
        /// Comma-separated metric keys, each followed by a comma and separated by a space, as in
        /// "a, b,"; AddKeyMetric and RemoveKeyMetric keep this shape and mirror it into the tree
        /// header.
        /// </summary>
        public string Metrics
        { get; set; }

        public string Dimensions
        { get; set; }

        /// <summary>
        /// Rebuilt on every read, so each connector call sees the latest key and ids; a null
        /// property simply appears as an empty value after its equals sign.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return
                    "Base64EncodedAuthSecret=" + this.Base64EncodedAuthSecret +
                    ";AccountId=" + this.AccountId +
                    ";PropertyId=" + this.PropertyId +
                    ";ViewId=" + this.ViewId +
                    ";Metrics=" + this.Metrics +
                    ";Dimensions=" + this.Dimensions +
                    ";StartDate=" + this.StartDate +
                    ";EndDate=" + this.EndDate;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets all texts from localization. The date combos are filled in the fixed order Today,
        /// Yesterday, N days ago, Custom, and SetStartDate and SetEndDate compare the combo text
        /// against these same localized strings, so the two places must stay in step.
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
            this.labelProperty.Text = Loc.Get("PropertyMain", "Property");
            this.labelView.Text = Loc.Get("Cloud", "ButtonView");

            this.labelMetrics.Text = Loc.Get("Dashboard", "Metrics");
            this.labelDimensions.Text = Loc.Get("Dashboard", "Dimensions");

            this.comboBoxStartDate.Items.Clear();
            this.comboBoxStartDate.Items.Add(Loc.Get("DatePickerRanges", "Today"));
            this.comboBoxStartDate.Items.Add(Loc.Get("DatePickerRanges", "Yesterday"));
            this.comboBoxStartDate.Items.Add(string.Format(Loc.Get("DatePickerRanges", "DaysAgo"), "N"));
            this.comboBoxStartDate.Items.Add(Loc.Get("FormFormatEditor", "Custom"));
            // Start defaults to Yesterday and end to Today, matching what BuildStartDate and
            // BuildEndDate store when no date was given.
            this.comboBoxStartDate.SelectedIndex = 1;

            this.comboBoxEndDate.Items.Clear();
            this.comboBoxEndDate.Items.Add(Loc.Get("DatePickerRanges", "Today"));
            this.comboBoxEndDate.Items.Add(Loc.Get("DatePickerRanges", "Yesterday"));
            this.comboBoxEndDate.Items.Add(string.Format(Loc.Get("DatePickerRanges", "DaysAgo"), "N"));
            this.comboBoxEndDate.Items.Add(Loc.Get("FormFormatEditor", "Custom"));
            this.comboBoxEndDate.SelectedIndex = 0;
        }

        /// <summary>
        /// Puts the open and delete icons on the two key-file buttons.
        /// </summary>
        private void DoScale()
        {
            this.btOpenServiceAccountKeyFile.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Open());
            this.btRemoveServiceAccountKeyFile.Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Delete());
        }

        /// <summary>
        /// Parses Metrics into trimmed, non-empty entries and appends the key only when it is
        /// absent, so checking a node twice adds nothing. For example, with Metrics "a," adding "b"
        /// gives "a, b,", and adding "a" leaves it unchanged.
        /// </summary>
        private void AddKeyMetric(string key)
        {
            string newMetricsString = string.Empty;
            List<string> list = this.Metrics?
                .Split(',')
                .Select(c => c.Trim())
                .Where(m => !string.IsNullOrEmpty(m))
                .ToList();

            // A null or blank Metrics string starts a fresh list holding only the key, such as
            // "b,".
            if (list == null || list.Count == 0)
            {
                newMetricsString = key + ",";
                this.Metrics = newMetricsString;
                this.treeBoxMetrics.Header = newMetricsString;
                return;
            }

            if (!list.Contains(key))
            {
                newMetricsString = string.IsNullOrEmpty(this.Metrics) ? key + "," : this.Metrics + " " + key + ",";
                this.Metrics = newMetricsString;
                this.treeBoxMetrics.Header = newMetricsString;
            }
        }

        /// <summary>
        /// Rebuilds Metrics from the remaining entries in their old order; removing "a" from "a,
        /// b," gives "b,", and removing the last entry leaves an empty string. List.Remove drops
        /// only the first match, and a key that is absent only normalizes the spacing.
        /// </summary>
        private void RemoveKeyMetric(string key)
        {
            string newMetricsString = string.Empty;
            List<string> list = this.Metrics?
                .Split(',')
                .Select(c => c.Trim())
                .Where(m => !string.IsNullOrEmpty(m))
                .ToList();

            if (list != null)
            {
                list.Remove(key);
                foreach (string item in list)
                {
                    newMetricsString = string.IsNullOrEmpty(newMetricsString) ? item + "," : newMetricsString + " " + item + ",";
                }
            }
            this.Metrics = newMetricsString;
            this.treeBoxMetrics.Header = newMetricsString;
        }

        /// <summary>
        /// Same as AddKeyMetric, but for the Dimensions string and its tree header.
        /// </summary>
        private void AddKeyDimension(string key)
        {
            string newDimensionsString = string.Empty;
            List<string> list = this.Dimensions?
                .Split(',')
                .Select(c => c.Trim())
                .Where(m => !string.IsNullOrEmpty(m))
                .ToList();

            if (list == null || list.Count == 0)
            {
                newDimensionsString = key + ",";
                this.Dimensions = newDimensionsString;
                this.treeBoxDimensions.Header = newDimensionsString;
                return;
            }

            if (!list.Contains(key))
            {
                newDimensionsString = string.IsNullOrEmpty(this.Dimensions) ? key + "," : this.Dimensions + " " + key + ",";
                this.Dimensions = newDimensionsString;
                this.treeBoxDimensions.Header = newDimensionsString;
            }
        }

        /// <summary>
        /// Same as RemoveKeyMetric, but for the Dimensions string and its tree header.
        /// </summary>
        private void RemoveKeyDimension(string key)
        {
            string newDimensionsString = string.Empty;
            List<string> list = this.Dimensions?
                .Split(',')
                .Select(c => c.Trim())
                .Where(m => !string.IsNullOrEmpty(m))
                .ToList();
            if (list != null)
            {
                list.Remove(key);

                foreach (string item in list)
                {
                    newDimensionsString = string.IsNullOrEmpty(newDimensionsString) ? item + "," : newDimensionsString + " " + item + ",";
                }
            }
            this.Dimensions = newDimensionsString;
            this.treeBoxDimensions.Header = newDimensionsString;
        }

        /// <summary>
        /// Switches on the busy indicator; every caller turns it off again in a finally block.
        /// </summary>
        private void RunProgress()
        {
            this.progressPreview.IsActive = true;
        }

        private void StopProgress()
        {
            this.progressPreview.IsActive = false;
        }

        /// <summary>
        /// Loads the catalogs first, off the UI thread, so the trees can be built later. Accounts
        /// are fetched only when a key is present. Only after that are the tree headers and date
        /// controls filled from the stored values. An exception in any step skips the steps after
        /// it, and the indicator is stopped in every case.
        /// </summary>
        private async Task BuildAsync()
        {
            this.RunProgress();

            try
            {
                await this.LoadMetricsAsync(this.ConnectionString);

                if (!string.IsNullOrEmpty(this.Base64EncodedAuthSecret))
                {
                    // Once FillAccounts selects an account, the account handler goes on to load
                    // properties, and the property handler then loads views.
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
                return;
            }
            finally
            {
                this.StopProgress();
            }
        }

        /// <summary>
        /// Maps the stored StartDate onto the controls. A yyyy-MM-dd value selects Custom and fills
        /// the date picker. "today" and "yesterday" select their entries. "7daysago" selects the
        /// N-days entry and puts 7 in the numeric box. An empty value stores "yesterday", which
        /// Localize already shows.
        /// </summary>
        private void BuildStartDate()
        {
            if (!string.IsNullOrEmpty(this.StartDate))
            {
                DateTime parsedDate;
                // Exact format with the invariant culture, so a month or day written without its
                // leading zero falls through to the other cases.
                if (DateTime.TryParseExact(this.StartDate, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedDate))
                {
                    this.datePickerStartValue.Visibility = Visibility.Visible;
                    this.datePickerStartValue.CurrentlySelectedDate = parsedDate;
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
                else
                {
                    if (StartDate.EndsWith("daysago"))
                    {
                        this.numericStartDate.Visibility = Visibility.Visible;
                        int numDays;
                        // If the part before "daysago" is not a whole number, the numeric box
                        // keeps its current value but the N-days entry is still selected.
                        if (int.TryParse(this.StartDate.Replace("daysago", ""), out numDays))
                        {
                            this.numericStartDate.Value = numDays;
                        }
                        this.comboBoxStartDate.Text = string.Format(Loc.Get("DatePickerRanges", "DaysAgo"), "N");
                    }
                }
            }
            else
            {
                this.StartDate = "yesterday";
            }
        }

        /// <summary>
        /// Same mapping as BuildStartDate, for EndDate and the end controls; an empty value stores
        /// "today".
        /// </summary>
        private void BuildEndDate()
        {
            if (!string.IsNullOrEmpty(this.EndDate))
            {
                DateTime parsedDate;
                if (DateTime.TryParseExact(EndDate, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedDate))
                {
                    this.datePickerEndValue.Visibility = Visibility.Visible;
                    this.datePickerEndValue.CurrentlySelectedDate = parsedDate;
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
                else
                {
                    if (EndDate.EndsWith("daysago"))
                    {
                        this.numericEndDate.Visibility = this.Visibility;
                        int numDays;
                        if (int.TryParse(this.EndDate.Replace("daysago", ""), out numDays))
                        {
                            this.numericEndDate.Value = numDays;
                        }
                        this.comboBoxEndDate.Text = string.Format(Loc.Get("DatePickerRanges", "DaysAgo"), "N");
                    }
                }
            }
            else
            {
                this.EndDate = "today";
            }
        }

        /// <summary>
        /// Reverse of BuildStartDate: it hides both extra controls, shows only the one the chosen
        /// entry needs and writes StartDate from it. With empty combo text it returns early and
        /// StartDate keeps its old value.
        /// </summary>
        private void SetStartDate()
        {
            this.numericStartDate.Visibility = Visibility.Hidden;
            this.datePickerStartValue.Visibility = Visibility.Hidden;

            if (string.IsNullOrEmpty(this.comboBoxStartDate.Text))
            {
                return;
            }

            string text = this.comboBoxStartDate.Text;
            if (text == Loc.Get("FormFormatEditor", "Custom"))
            {
                this.datePickerStartValue.Visibility = Visibility.Visible;
                // With no date picked, GetValueOrDefault gives DateTime.MinValue, which is stored
                // as "0001-01-01".
                this.StartDate = this.datePickerStartValue.CurrentlySelectedDate.GetValueOrDefault().ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            else if (text == Loc.Get("DatePickerRanges", "Today"))
            {
                this.StartDate = "today";
            }
            else if (text == Loc.Get("DatePickerRanges", "Yesterday"))
            {
                this.StartDate = "yesterday";
            }
            else if (text == string.Format(Loc.Get("DatePickerRanges", "DaysAgo"), "N"))
            {
                this.numericStartDate.Visibility = Visibility.Visible;
                // The numeric value is written before the suffix, so 7 becomes "7daysago", the
                // form BuildStartDate parses back.
                this.StartDate = string.Format("{0}daysago", this.numericStartDate.Value);
            }
        }

        /// <summary>
        /// Reverse of BuildEndDate, written the same way as SetStartDate but for EndDate and the
        /// end controls.
        /// </summary>
        private void SetEndDate()
        {
            this.numericEndDate.Visibility = Visibility.Hidden;
            this.datePickerEndValue.Visibility = Visibility.Hidden;

            if (string.IsNullOrEmpty(this.comboBoxEndDate.Text))
            {
                return;
            }

            string text = this.comboBoxEndDate.Text;
            if (text == Loc.Get("FormFormatEditor", "Custom"))
            {
                this.datePickerEndValue.Visibility = Visibility.Visible;
                this.EndDate = this.datePickerEndValue.CurrentlySelectedDate.GetValueOrDefault().ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            else if (text == Loc.Get("DatePickerRanges", "Today"))
            {
                this.EndDate = "today";
            }
            else if (text == Loc.Get("DatePickerRanges", "Yesterday"))
            {
                this.EndDate = "yesterday";
            }
            else if (text == string.Format(Loc.Get("DatePickerRanges", "DaysAgo"), "N"))
            {
                this.numericEndDate.Visibility = Visibility.Visible;
                this.EndDate = string.Format("{0}daysago", this.numericEndDate.Value);
            }
        }

        /// <summary>
        /// Runs the synchronous catalog requests on a thread-pool thread so the window stays
        /// responsive. The fields are assigned there and read on the UI thread only after the await
        /// returns.
        /// </summary>
        public async Task LoadMetricsAsync(string connectionString)
        {
            await Task.Run(() =>
            {
                this.LoadMetrics(connectionString);
            });
        }

        /// <summary>
        /// Builds a separate connector for each catalog from the same connection string and stores
        /// both results.
        /// </summary>
        private void LoadMetrics(string connectionString)
        {
            this.metricsInfo = StiGoogleAnalyticsConnector.Get(connectionString).GetMetrics();
            this.dimensionsInfo = StiGoogleAnalyticsConnector.Get(connectionString).GetDimensions();
        }

        /// <summary>
        /// Adds one item per pair, using Key as the id and Value as the shown name. It selects the
        /// item whose id equals AccountId, otherwise the first item, and -1 when the list is empty.
        /// If ids repeat, the last match wins. For example, AccountId "2" among ids "1" and "2"
        /// selects index 1.
        /// </summary>
        private void FillAccounts(List<KeyValuePair<string, string>> accounts)
        {
            this.comboBoxAccount.Items.Clear();

            int selectedIndex = -1, index = 0;
            foreach (KeyValuePair<string, string> account in accounts)
            {
                StiGAEntityInfo entityInfo = new StiGAEntityInfo(account.Value, account.Key);
                this.comboBoxAccount.Items.Add(entityInfo);

                if (account.Key == this.AccountId)
                {
                    selectedIndex = index;
                }
                index++;
            }

            if (selectedIndex == -1 && this.comboBoxAccount.Items.Count > 0)
            {
                selectedIndex = 0;
            }
            this.comboBoxAccount.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// Same selection rule as FillAccounts, matched against PropertyId.
        /// </summary>
        private void FillPproperties(List<KeyValuePair<string, string>> properties)
        {
            this.comboBoxProperty.Items.Clear();

            int selectedIndex = -1, index = 0;
            foreach (KeyValuePair<string, string> properaty in properties)
            {
                StiGAEntityInfo entityInfo = new StiGAEntityInfo(properaty.Value, properaty.Key);
                this.comboBoxProperty.Items.Add(entityInfo);

                if (properaty.Key == this.PropertyId)
                {
                    selectedIndex = index;
                }
                index++;
            }

            if (selectedIndex == -1 && this.comboBoxProperty.Items.Count > 0)
            {
                selectedIndex = 0;
            }
            this.comboBoxProperty.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// Same selection rule as FillAccounts, matched against ViewId.
        /// </summary>
        private void FillViews(List<KeyValuePair<string, string>> views)
        {
            this.comboBoxView.Items.Clear();

            int selectedIndex = -1, index = 0;
            foreach (KeyValuePair<string, string> view in views)
            {
                StiGAEntityInfo entityInfo = new StiGAEntityInfo(view.Value, view.Key);
                this.comboBoxView.Items.Add(entityInfo);

                if (view.Key == this.ViewId)
                {
                    selectedIndex = index;
                }
                index++;
            }

            if (selectedIndex == -1 && this.comboBoxView.Items.Count > 0)
            {
                selectedIndex = 0;
            }

            this.comboBoxView.SelectedIndex = selectedIndex;
        }
        #endregion

        #region Handlers.Form
        /// <summary>
        /// Unsubscribes first so the build runs only once, even though WPF can raise Loaded again.
        /// Focus goes to the name box before the asynchronous build starts.
        /// </summary>
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.This_Loaded;

            this.textBoxName.Focus();
            await this.BuildAsync();
        }

        /// <summary>
        /// Escape closes the window without a result and is marked handled so it does not travel
        /// further.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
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
        /// Checks run in order: a blank or whitespace-only name shows the required message; a name
        /// that differs from originalName and already names a connection shows the exists message.
        /// Only when both checks pass is the error hidden, the report flagged as modified and
        /// DialogResult set to true.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            if (this.textBoxName.Text.Trim().Length == 0)
            {
                this.error.Text = StiFieldChecker.NameRequire;
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            if (this.textBoxName.Text != this.originalName && StiNameCreation.IsConnectionNameExists(this.report, this.textBoxName.Text))
            {
                this.error.Text = StiFieldChecker.NameExists(this.textBoxName.Text);
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            this.error.Visibility = Visibility.Collapsed;

            if (this.designerControl != null && this.designerControl.Report != null)
            {
                this.designerControl.Report.IsModified = true;
            }

            this.DialogResult = true;
        }

        /// <summary>
        /// Together with TextBoxName_LostFocus, keeps a linked alias. If name and alias are both
        /// "A" and the name becomes "B", the alias becomes "B"; an alias of "X" stays "X".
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
        /// Reads the chosen JSON into the key box and then fetches accounts with a connection
        /// string built from the new key. Cancelling the dialog does nothing. A read or fetch
        /// failure returns silently after the indicator stops, and only a successful fetch refills
        /// the account list.
        /// </summary>
        private async void ButtonOpenServiceAccountKeyFile_Click(object sender, RoutedEventArgs e)
        {
            var openFileDialog = new OpenFileDialog
            {
                DefaultExt = "json",
                Filter = "JSON files|*.json",
                RestoreDirectory = true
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
        /// Clears the key text and all three lists. The id properties change only through the
        /// selection handlers.
        /// </summary>
        private void ButtonRemoveServiceAccountKeyFile_Click(object sender, RoutedEventArgs e)
        {
            this.tbServiceAccountKey.Text = string.Empty;

            this.comboBoxAccount.Items.Clear();
            this.comboBoxProperty.Items.Clear();
            this.comboBoxView.Items.Clear();
        }

        /// <summary>
        /// Stores the selected account's id. A cleared list gives null, and the handler stops
        /// there. ConnectionString already carries the new AccountId when the properties are
        /// requested, and the list is filled only if the request succeeds.
        /// </summary>
        private async void ComboBoxAccount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.AccountId = (this.comboBoxAccount.SelectedItem as StiGAEntityInfo)?.Id;
            if (this.AccountId == null)
            {
                return;
            }

            List<KeyValuePair<string, string>> properties;
            try
            {
                this.RunProgress();
                properties = await StiGoogleAnalyticsConnector.Get(this.ConnectionString).GetPropertiesAsync(this.AccountId);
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

        /// <summary>
        /// Views need both ids, so the handler returns if either is null. The list is filled only
        /// after a successful fetch.
        /// </summary>
        private async void ComboBoxProperty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.PropertyId = (this.comboBoxProperty.SelectedItem as StiGAEntityInfo)?.Id;
            if (this.AccountId == null || this.PropertyId == null)
            {
                return;
            }

            List<KeyValuePair<string, string>> views;
            try
            {
                this.RunProgress();
                views = await StiGoogleAnalyticsConnector.Get(this.ConnectionString).GetViewsAsync(this.AccountId, this.PropertyId);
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

        /// <summary>
        /// Stores the selected view's id, or null when the list is cleared.
        /// </summary>
        private void ComboBoxView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.ViewId = (this.comboBoxView.SelectedItem as StiGAEntityInfo)?.Id;
        }

        /// <summary>
        /// Unsubscribes so opening builds the tree only the first time; later rebuilds come from
        /// the search box. With search text, it lists every key that contains the text (an ordinal,
        /// case-sensitive match) as flat, checkable items. Without it, items are grouped by their
        /// "group" value in order of first appearance. Each catalog entry must carry "group" and
        /// "description", or the dictionary indexer throws.
        /// </summary>
        private void TreeBoxMetrics_Opened(object sender, RoutedEventArgs e)
        {
            this.treeBoxMetrics.Opened -= this.TreeBoxMetrics_Opened;

            List<string> currMetrics = this.Metrics?
                .Split(',')
                .Select(c => c.Trim())
                .Where(m => !string.IsNullOrEmpty(m))
                .ToList();

            this.treeViewMetrics.Items.Clear();

            if (!string.IsNullOrEmpty(this.textSearchMetrics))
            {
                if (this.metricsInfo != null)
                {
                    foreach (var keyValuePair in this.metricsInfo)
                    {
                        if (keyValuePair.Key.Contains(this.textSearchMetrics))
                        {
                            StiCheckBoxTreeViewItem itemNode = new StiCheckBoxTreeViewItem();
                            itemNode.Header = keyValuePair.Key;
                            // An item starts checked only when its key is already in the Metrics
                            // string; a null list leaves every item unchecked.
                            itemNode.IsChecked = currMetrics?.Contains(keyValuePair.Key) == true;
                            itemNode.ToolTip = StiToolTipHelper.Get(keyValuePair.Value["description"], System.Windows.Controls.Primitives.PlacementMode.Left);
                            itemNode.CheckedChanged += this.NodeMetrics_CheckedChanged;

                            this.treeViewMetrics.Items.Add(itemNode);
                        }
                    }
                }
            }
            else
            {
                if (metricsInfo != null)
                {
                    List<StiCheckBoxTreeViewItem> groupNodes = new List<StiCheckBoxTreeViewItem>();

                    foreach (var keyValuePair in this.metricsInfo)
                    {
                        var groupName = keyValuePair.Value["group"];
                        // Groups are found by header text, so entries sharing a group name end up
                        // under one group node.
                        if (!groupNodes.Where(n => n.Header as string == groupName).Any())
                        {
                            groupNodes.Add(new StiCheckBoxTreeViewItem
                            {
                                Header = groupName,
                            });
                        }
                        StiCheckBoxTreeViewItem groupNode = groupNodes
                            .Where(n => n.Header as string == groupName)
                            .FirstOrDefault();

                        bool itemChecked = currMetrics?.Contains(keyValuePair.Key) == true;
                        StiCheckBoxTreeViewItem itemNode = new StiCheckBoxTreeViewItem
                        {
                            Header = keyValuePair.Key,
                            IsChecked = itemChecked,
                            ToolTip = StiToolTipHelper.Get(keyValuePair.Value["description"], System.Windows.Controls.Primitives.PlacementMode.Left)
                        };
                        itemNode.CheckedChanged += this.NodeMetrics_CheckedChanged;

                        groupNode.Items.Add(itemNode);
                        // A group opens when any of its items is selected, so current choices are
                        // visible without searching.
                        if (itemChecked)
                        {
                            groupNode.IsExpanded = true;
                        }
                    }

                    // A group is checked only if all its children are checked; for example,
                    // children a checked and b unchecked leave the group unchecked but expanded.
                    foreach (var node in groupNodes)
                    {
                        bool allChecked = true;
                        foreach (StiCheckBoxTreeViewItem item in node.Items)
                        {
                            if (item.IsChecked == false)
                            {
                                allChecked = false;
                                break;
                            }
                        }
                        // Locked so the handler does not push the group state down to the children
                        // or rewrite Metrics while the tree is only being built.
                        this.lockCheckedNode = true;
                        node.IsChecked = allChecked;
                        this.lockCheckedNode = false;

                        this.treeViewMetrics.Items.Add(node);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the tree at once with the new filter; clearing the text brings back the grouped
        /// view.
        /// </summary>
        private void TextBoxFindMetrics_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.textSearchMetrics = this.textBoxFindMetrics.Text;
            this.TreeBoxMetrics_Opened(null, null);
        }

        /// <summary>
        /// Handles a check change made by the user. It pushes the new state down to any children,
        /// recomputes the parent's all-checked state, and then adds or removes the affected keys in
        /// Metrics.
        /// </summary>
        private void NodeMetrics_CheckedChanged(object sender, EventArgs e)
        {
            if (this.lockCheckedNode) return;

            if (sender is StiCheckBoxTreeViewItem item)
            {
                foreach (StiCheckBoxTreeViewItem childItem in item.Items)
                {
                    this.lockCheckedNode = true;
                    // Each child change is locked so the child's own handler does not run and
                    // recurse.
                    childItem.IsChecked = item.IsChecked;
                    this.lockCheckedNode = false;
                }

                // Unchecking b in a fully checked group unchecks only the group, under the lock,
                // so a stays in Metrics.
                if (item.Parent is StiCheckBoxTreeViewItem parrentNode)
                {
                    bool allChecked = true;
                    foreach (StiCheckBoxTreeViewItem childItem in parrentNode.Items)
                    {
                        if (childItem.IsChecked == false)
                        {
                            allChecked = false;
                            break;
                        }
                    }

                    this.lockCheckedNode = true;
                    parrentNode.IsChecked = allChecked;
                    this.lockCheckedNode = false;
                }

                // A group node stands for its children's keys. Checking a group with children a
                // and b, starting from an empty Metrics, gives "a," and then "a, b,".
                if (item.Items.Count > 0)
                {
                    foreach (StiCheckBoxTreeViewItem childItem in item.Items)
                    {
                        if (item.IsChecked == true)
                        {
                            this.AddKeyMetric(childItem.Header as string);
                        }
                        else
                        {
                            this.RemoveKeyMetric(childItem.Header as string);
                        }
                    }
                }
                else if (item.IsChecked == true)
                {
                    this.AddKeyMetric(item.Header as string);
                }
                else
                {
                    this.RemoveKeyMetric(item.Header as string);
                }
            }
        }

        /// <summary>
        /// Builds the dimension tree the way TreeBoxMetrics_Opened builds the metric tree, reading
        /// dimensionsInfo and the Dimensions string, with the same filter, grouping, expansion and
        /// all-checked rules.
        /// </summary>
        private void TreeBoxDimensions_Opened(object sender, RoutedEventArgs e)
        {
            this.treeBoxDimensions.Opened -= this.TreeBoxDimensions_Opened;

            List<string> currDimensions = this.Dimensions?
                .Split(',')
                .Select(c => c.Trim())
                .Where(m => !string.IsNullOrEmpty(m))
                .ToList();

            this.treeViewDimensions.Items.Clear();

            if (!string.IsNullOrEmpty(textSearchDimensions))
            {
                if (this.metricsInfo != null)
                {
                    foreach (var keyValuePair in this.dimensionsInfo)
                    {
                        if (keyValuePair.Key.Contains(this.textSearchDimensions))
                        {
                            StiCheckBoxTreeViewItem itemNode = new StiCheckBoxTreeViewItem();
                            itemNode.Header = keyValuePair.Key;
                            itemNode.IsChecked = currDimensions?.Contains(keyValuePair.Key) == true;
                            itemNode.ToolTip = StiToolTipHelper.Get(keyValuePair.Value["description"], System.Windows.Controls.Primitives.PlacementMode.Left);
                            itemNode.CheckedChanged += this.NodeDimensions_CheckedChanged;

                            this.treeViewDimensions.Items.Add(itemNode);
                        }
                    }
                }
            }
            else
            {
                if (metricsInfo != null)
                {
                    List<StiCheckBoxTreeViewItem> groupNodes = new List<StiCheckBoxTreeViewItem>();

                    foreach (var keyValuePair in this.dimensionsInfo)
                    {
                        var groupName = keyValuePair.Value["group"];
                        if (!groupNodes.Where(n => n.Header as string == groupName).Any())
                        {
                            groupNodes.Add(new StiCheckBoxTreeViewItem
                            {
                                Header = groupName,
                            });
                        }
                        StiCheckBoxTreeViewItem groupNode = groupNodes
                            .Where(n => n.Header as string == groupName)
                            .FirstOrDefault();

                        bool itemChecked = currDimensions?.Contains(keyValuePair.Key) == true;
                        StiCheckBoxTreeViewItem itemNode = new StiCheckBoxTreeViewItem
                        {
                            Header = keyValuePair.Key,
                            IsChecked = itemChecked,
                            ToolTip = StiToolTipHelper.Get(keyValuePair.Value["description"], System.Windows.Controls.Primitives.PlacementMode.Left)
                        };
                        itemNode.CheckedChanged += this.NodeDimensions_CheckedChanged;

                        groupNode.Items.Add(itemNode);
                        if (itemChecked)
                        {
                            groupNode.IsExpanded = true;
                        }
                    }

                    foreach (var node in groupNodes)
                    {
                        bool allChecked = true;
                        foreach (StiCheckBoxTreeViewItem item in node.Items)
                        {
                            if (item.IsChecked == false)
                            {
                                allChecked = false;
                                break;
                            }
                        }
                        this.lockCheckedNode = true;
                        node.IsChecked = allChecked;
                        this.lockCheckedNode = false;

                        this.treeViewDimensions.Items.Add(node);
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as NodeMetrics_CheckedChanged, applied to the Dimensions string through
        /// AddKeyDimension and RemoveKeyDimension.
        /// </summary>
        private void NodeDimensions_CheckedChanged(object sender, EventArgs e)
        {
            if (this.lockCheckedNode) return;

            if (sender is StiCheckBoxTreeViewItem item)
            {
                foreach (StiCheckBoxTreeViewItem childItem in item.Items)
                {
                    this.lockCheckedNode = true;
                    childItem.IsChecked = item.IsChecked;
                    this.lockCheckedNode = false;
                }

                if (item.Parent is StiCheckBoxTreeViewItem parrentNode)
                {
                    bool allChecked = true;
                    foreach (StiCheckBoxTreeViewItem childItem in parrentNode.Items)
                    {
                        if (childItem.IsChecked == false)
                        {
                            allChecked = false;
                            break;
                        }
                    }

                    this.lockCheckedNode = true;
                    parrentNode.IsChecked = allChecked;
                    this.lockCheckedNode = false;
                }

                if (item.Items.Count > 0)
                {
                    foreach (StiCheckBoxTreeViewItem childItem in item.Items)
                    {
                        if (item.IsChecked == true)
                        {
                            this.AddKeyDimension(childItem.Header as string);
                        }
                        else
                        {
                            this.RemoveKeyDimension(childItem.Header as string);
                        }
                    }
                }
                else if (item.IsChecked == true)
                {
                    this.AddKeyDimension(item.Header as string);
                }
                else
                {
                    this.RemoveKeyDimension(item.Header as string);
                }
            }
        }

        /// <summary>
        /// Rebuilds the dimension tree at once with the new filter text.
        /// </summary>
        private void TextBoxFindDimensions_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.textSearchDimensions = this.textBoxFindDimensions.Text;
            this.TreeBoxDimensions_Opened(null, null);
        }

        /// <summary>
        /// Each start-date control change recomputes StartDate from the combo entry, the numeric
        /// box and the date picker together.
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
        /// Each end-date control change recomputes EndDate from the end controls together.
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
        #endregion

        #region Methods.Constructors
        /// <summary>
        /// In design mode it returns right after InitializeComponent, before touching
        /// designerControl. The numeric boxes are limited to 0 so day counts cannot go negative.
        /// Loading data is left to the Loaded handler so it can run asynchronously once the window
        /// is shown.
        /// </summary>
        public StiCloudGoogleAnalyticsDatabaseEditWindow(StiDesignerControl designerControl, string originalName)
        {
            this.InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.HelpUrl = "user-manual/index.html?data_data_dictionary_datasources.htm";

            this.designerControl = designerControl;
            this.report = designerControl.Report;
            this.originalName = originalName;

            this.numericStartDate.Minimum = 0;
            this.numericEndDate.Minimum = 0;

            DoScale();
            this.Localize();
        }
        #endregion

        /// <summary>
        /// List item for the account, property and view combos. ToString returns Name, which the
        /// combos show, and the selection handlers read Id back.
        /// </summary>
        private class StiGAEntityInfo
        {
            public string Name { get; set; }
            public string Id { get; set; }

            public override string ToString()
            {
                return this.Name;
            }

            public StiGAEntityInfo(string name, string id)
            {
                this.Name = name;
                this.Id = id;
            }
        }
    }
}
