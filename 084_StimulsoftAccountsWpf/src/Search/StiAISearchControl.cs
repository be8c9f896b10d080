/*
 * Runs an AI-backed help search inside a WPF user control and keeps a short list of recent queries
 * in application settings. Pressing Enter, the find button or a recent-query row all go through
 * InvokeFindAsync. It saves the query, sends it encrypted to the server, then decrypts and
 * deserializes the reply into result rows. The recent list is shared state: LoadSettings fills it
 * from settings, BuildRecents renders it (falling back to sample questions when empty), and
 * SaveSettings writes it back with the newest query first and at most six entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Accounts.Wpf.Authorization;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Server.Objects;
using Stimulsoft.Server.Objects.AI;

using ComponentModel = System.ComponentModel;

namespace Stimulsoft.Accounts.Wpf.Search
{
    [ComponentModel.DesignTimeVisible(false)]
    public partial class StiAISearchControl : System.Windows.Controls.UserControl, IStiAISearchControl
    {
        #region Fields
        /// <summary>
        /// Recent queries in display order. Rebuilt from settings by LoadSettings and edited in
        /// place by the close buttons.
        /// </summary>
        private List<string> searchItemList = new List<string>();

        /// <summary>
        /// Shown when there are no stored queries. They are copied into searchItemList, so the next
        /// SaveSettings persists them like real queries.
        /// </summary>
        private List<string> sampleItemList = new List<string>
        {
            "How to export to PDF?",
            "What is report?",
            "Blazor designer",
            "How to render report?",
            "List of export formats",
            "Supported databases"
        };
        #endregion

        #region Methods
        /// <summary>
        /// Enter starts a search. Alt-based keystrokes, reported as Key.System, are marked handled
        /// so they do not propagate further.
        /// </summary>
        private async void TextBoxFind_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                await InvokeFindAsync();
            }
            else if (e.Key == Key.System)
                e.Handled = true;
        }
        private async void TextBoxFind_Find(object sender, EventArgs e)
        {
            await InvokeFindAsync();
        }
        /// <summary>
        /// Clearing the box reloads the recent list from settings and hides any results.
        /// </summary>
        private void TextBoxFind_Clear(object sender, EventArgs e)
        {
            this.textBoxFind.Text = string.Empty;
            InitState();
        }
        public void Localize()
        {
            this.textBlockFindEmpty.Text = StiLocalization.Get("Cloud", "WeDidntFindAnything");
            this.textBoxFind.Watermark = Loc.Get("Editor", "Search");
        }

        /// <summary>
        /// Order matters: the list is reloaded before BuildRecents renders it, and DefaultState
        /// hides both panels so BuildRecents can reveal the recents view.
        /// </summary>
        private void InitState()
        {
            LoadSettings();
            DefaultState();
            BuildRecents();
        }

        /// <summary>
        /// Called when the control is shown. A non-empty box keeps its previous results and only
        /// gets focus back.
        /// </summary>
        public void ProcessOpened()
        {
            ProcessTextFocus();
            if (string.IsNullOrEmpty(this.textBoxFind.Text))
                InitState();
        }

        private void BuildRecents()
        {
            // Old rows are removed first, so their event handlers go away with them and rows are
            // not duplicated.
            this.panelRecents.Children.Clear();

            if (searchItemList.Count == 0)
                searchItemList.AddRange(this.sampleItemList);

            foreach (string item in searchItemList)
            {
                // The query text is kept in Tag, which the click and close handlers read back to
                // find the query.
                var searchDefaultItemControl = new StiAISearchDefaultItemControl(item, true)
                {
                    Tag = item
                };
                searchDefaultItemControl.Click += this.ItemControl_Click;
                searchDefaultItemControl.CloseClick += this.ItemControl_CloseClick;
                this.panelRecents.Children.Add(searchDefaultItemControl);
            }

            this.panelRecents.Visibility = searchItemList.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            if (searchItemList.Count > 0)
            {
                this.scrollDefault.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Removing the last stored query leaves the list empty, so BuildRecents shows the sample
        /// questions again.
        /// </summary>
        private void ItemControl_CloseClick(object sender, RoutedEventArgs e)
        {
            var searchDefaultItemControl = sender as StiAISearchDefaultItemControl;
            var findText = searchDefaultItemControl.Tag as string;

            searchItemList.Remove(findText);
            // Passing an empty string writes an empty entry into slot 0, which LoadSettings skips
            // when it reads the list back.
            SaveSettings(string.Empty);
            BuildRecents();
        }

        private void DefaultState()
        {
            this.scrollDefault.Visibility = Visibility.Collapsed;
            this.scrollResult.Visibility = Visibility.Collapsed;
            this.textBlockFindEmpty.Visibility = Visibility.Collapsed;
        }

        private async void ItemControl_Click(object sender, RoutedEventArgs e)
        {
            var searchDefaultItemControl = sender as StiAISearchDefaultItemControl;
            string findText = searchDefaultItemControl.Tag as string;
            this.textBoxFind.Text = findText;
            await InvokeFindAsync();
        }
        /// <summary>
        /// An empty box returns to the recents view instead of querying. Text over 230 characters
        /// is cut to 230 before it is sent. The control is disabled while the request runs and
        /// re-enabled in finally, whatever the outcome.
        /// </summary>
        private async Task InvokeFindAsync()
        {
            DefaultState();
            if (string.IsNullOrEmpty(this.textBoxFind.Text))
            {
                InitState();
                return;
            }

            if (this.textBoxFind.Text.Length > 230)
            {
                this.textBoxFind.Text = this.textBoxFind.Text.Substring(0, 230);
            }

            this.IsEnabled = false;
            this.progress.IsActive = true;
            try
            {
                this.panelResult.Children.Clear();
                // The query is persisted before the request, so it is in the recent list even if
                // the server call fails.
                SaveSettings(this.textBoxFind.Text);

                // The query is encrypted with the first six characters of the session key, and the
                // reply is decrypted with the same key.
                string sessionKey = StiUserInfo.Connection.SessionKey.Substring(0, 6);
                var searchValueToEncrypt = StiEncryption.Encrypt(this.textBoxFind.Text, sessionKey);

                var command = new StiAICommands.Search
                {
                    Count = 10,
                    Value = searchValueToEncrypt
                };
                var result = (await StiUserInfo.Connection.RunCommandAsync(command)) as StiAICommands.Search;

                string searchResultAsString = StiEncryption.Decrypt(result.Result, sessionKey);
                var searchResult = JsonConvert.DeserializeObject<StiAISearchResult>(searchResultAsString);

                // A null or empty Knowledge list counts as no match and shows the "nothing found"
                // text instead of the results panel.
                bool isNotFind = searchResult.Knowledge == null || searchResult.Knowledge.Count == 0;

                this.textBlockFindEmpty.Visibility = isNotFind ? Visibility.Visible : Visibility.Collapsed;
                this.scrollResult.Visibility = !isNotFind ? Visibility.Visible : Visibility.Collapsed;

                if (!isNotFind)
                {
                    foreach (var item in searchResult.Knowledge)
                    {
                        var resultItemControl = new StiAISearchResultItemControl(item);
                        this.panelResult.Children.Add(resultItemControl);
                    }
                }
            }
            catch (StiServerException e)
            {
                // Server errors that the session check does not handle are shown in place of the
                // "nothing found" text.
                if (!StiAccountSettings.CurrentAccount.AccountChecker.CheckSessionNotice(e.Notice))
                {
                    this.textBlockFindEmpty.Visibility = Visibility.Visible;
                    this.textBlockFindEmpty.Text = e.Message;
                }
            }
            finally
            {
                this.IsEnabled = true;
                this.progress.IsActive = false;
                ProcessTextFocus();
            }
        }

        private void ProcessTextFocus()
        {
            // Puts the caret after the last character before focusing, so typing continues the
            // current query.
            this.textBoxFind.SelectionStart = this.textBoxFind.Text.Length;
            this.textBoxFind.Focus();
        }

        public int GetHeightControl()
        {
            return (int)this.ActualHeight;
        }
        /// <summary>
        /// Reads AISearchItemCount and then keys AISearchItem0 through AISearchItem(count-1).
        /// Values are trimmed, and blanks or duplicates are dropped.
        /// </summary>
        private void LoadSettings()
        {
            this.searchItemList.Clear();

            int searchItemsCount = StiSettings.GetInt("AISearch", "AISearchItemCount", 0, false);
            for (int i = 0; i < searchItemsCount; i++)
            {
                var str = StiSettings.GetStr("AISearch", "AISearchItem" + i.ToString(), "");

                var s = str.Trim();
                if (!string.IsNullOrEmpty(s) && !this.searchItemList.Contains(s))
                    this.searchItemList.Add(s);
            }
        }

        /// <summary>
        /// Writes searchItem to slot 0, then the other distinct list items after it, and stops at
        /// six slots. For example, searching "A" with a list B,C,D,E,F,G,H stores A,B,C,D,E,F with
        /// a count of 6. An item equal to the new query is skipped, so it only moves to the front.
        /// </summary>
        private void SaveSettings(string searchItem = null)
        {
            // Settings are loaded before writing, so the save keeps other stored values.
            StiSettings.Load();

            var currentFindText = searchItem.Trim();

            int index = 0;
            if (searchItem != null)
            {
                StiSettings.Set("AISearch", "AISearchItem" + index.ToString(), currentFindText);
                index++;
            }

            var imageSearchItems = this.searchItemList.Distinct();
            foreach (string item in imageSearchItems)
            {
                var s = item.Trim();
                if (currentFindText != s)
                {
                    StiSettings.Set("AISearch", "AISearchItem" + index.ToString(), s);
                    index++;
                }
                if (index == 6)
                    break;
            }
            StiSettings.Set("AISearch", "AISearchItemCount", index, false);

            StiSettings.Save();
        }
        #endregion

        public StiAISearchControl()
        {
            // Named elements exist only after InitializeComponent, so the theme and localization
            // have to come after it.
            InitializeComponent();
            StiWpfV3ThemeHelper.InitTheme(this);
            Localize();
        }
    }
}
