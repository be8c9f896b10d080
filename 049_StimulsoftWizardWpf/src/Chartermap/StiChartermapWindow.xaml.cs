/*
 * Lets the user pick one character from a font. It lists every glyph the font maps below 65536,
 * plus a recent strip: characters previously inserted for that font, followed by built-in common
 * symbols that the font contains. The constructor restores the window state and loads the per-font
 * cache. On the first Loaded event the glyph list is built on a background task, then the window
 * rebinds to itself and shows the recent strip. Choosing a character with Insert or a double-click
 * records it in the cache, saves it, and closes the window with a true result, which Result then
 * reports.
 */
#region Usings
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Controls.Wpf.ControlsV3;
    using Stimulsoft.Controls.Wpf.Helpers;
    using Stimulsoft.Base;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
using Stimulsoft.Base.Wizards;
#endregion

namespace Stimulsoft.Wizard.Wpf.Chartermap
{
    #region Class StiChartermapWindow
    public partial class StiChartermapWindow : StiWindow, IStiCharterMapWindow, IComponentConnector
    {
        #region Properties
        /// <summary>
        /// A double-clicked character takes precedence over the list's selection; Result is null
        /// when neither exists.
        /// </summary>
        public string Result
        {
            get
            {
                if (!string.IsNullOrEmpty(this.resultCharacter))
                {
                    return this.resultCharacter;
                }
                return this.listBoxChars.SelectedItem as string;
            }
        }

        /// <summary>
        /// Setting the native owner handle makes the modal dialog belong to a window known only by
        /// its handle.
        /// </summary>
        public System.Nullable<bool> ShowDialog(IntPtr intPtr)
        {
            var iwin32Window = new WindowInteropHelper(this);
            iwin32Window.Owner = intPtr;
            return base.ShowDialog();
        }

        /// <summary>
        /// Empty until the background scan has assigned the glyph list.
        /// </summary>
        public IEnumerable<string> Characters
        {
            get
            {
                if (this.characters != null)
                {
                    for (int i = 0; i < this.characters.Count; i += 1)
                    {
                        yield return this.characters[i];
                    }
                }
                yield break;
            }
        }
        #endregion

        #region Fields
        private string resultCharacter;
        private StiChartermapCache cache = new StiChartermapCache();
        private List<string> characters;
        private string fontName;
        private FontFamily fontFamily;
        /// <summary>
        /// Seed symbols for the recent strip. During the scan, each one the font maps is moved into
        /// recentStrings, so the strip only offers symbols the font can render.
        /// </summary>
        private List<char> recentSymbols = "Õ×ÔÓ±①Ↄ⅘⅖ⅎ€£¥©®™≠≤≥÷∞µαβπΩ∑\uf04a\uf04c§†‡".ToCharArray().ToList();
        /// <summary>
        /// Filled with the cached characters for the font first, then with matching seed symbols in
        /// glyph-map order.
        /// </summary>
        private List<string> recentStrings = new List<string>();
        #endregion

        #region Methods
        public StiChartermapWindow(string fontFamily)
        {
            this.InitializeComponent();

            this.fontName = fontFamily;
            this.fontFamily = new FontFamily(fontFamily);

            this.listBoxChars.FontFamily = this.fontFamily;

            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(640, 480), true);
            this.cache.Load();
            this.Localize();
        }

        private void Localize()
        {
            this.Title = StiLocalization.Get("Editor", "InsertSymbol");
           
            this.labelRecent.Text = StiLocalization.Get("FormDatabaseEdit", "RecentConnections");
            this.buttonOK.Content = StiLocalization.Get("PropertyMain", "Insert").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        /// <summary>
        /// Resetting DataContext to null before reassigning it forces the bindings to re-read
        /// Characters, because assigning the same window object again would not refresh them.
        /// </summary>
        private async Task RefreshDataAsync()
        {
            this.characters = await FillDataAsync();
            this.DataContext = null;
            this.DataContext = this;
        }

        private Task<List<string>> FillDataAsync()
        {
            return Task.Run<List<string>>(delegate ()
            {
                return this.FillDataTask();
            });
        }

        /// <summary>
        /// Runs on a worker thread and changes recentStrings and recentSymbols. The recent list box
        /// receives recentStrings only after the await, so the UI does not read it while it is
        /// filled.
        /// </summary>
        private List<string> FillDataTask()
        {
            if (cache.Cache.TryGetValue(this.fontName, out List<string> chars))
            {
                //Add Recent Characters
                this.recentStrings.AddRange(chars);
            }

            var result = new List<string>();

            GlyphTypeface typeface;
            foreach (var typefaces in this.fontFamily.GetTypefaces())
            {
                // A typeface whose glyph data cannot be obtained yields null and is skipped.
                typefaces.TryGetGlyphTypeface(out typeface);
                if (typeface != null)
                {
                    foreach (int i in typeface.CharacterToGlyphMap.Keys)
                    {
                        try
                        {
                            // Code points above 65535 cannot fit in a single char and are skipped.
                            if ((i < 0) || (i > 65535))
                                continue;

                            char c = Convert.ToChar(i);

                            // Null, carriage return and space would show as empty cells, so they
                            // are left out.
                            switch (c)
                            {
                                case '\0':
                                case '\r':
                                case ' ':
                                    continue;
                            }

                            string str = c.ToString();

                            if (this.recentSymbols.Contains(c))
                            {
                                //Move the character from the recent symbols to the recent list
                                this.recentSymbols.Remove(c);

                                if (!this.recentStrings.Contains(str))
                                    this.recentStrings.Add(str);
                            }

                            result.Add(str);
                        }
                        catch
                        {
                        }
                    }

                    // Only the first typeface that yields characters is used. If the regular face
                    // maps 200 characters, the other weights and styles are never scanned.
                    if (result.Count > 0)
                        return result;
                }
            }

            return result;
        }
        #endregion

        #region Handlers.Event
        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing keeps the scan and the cache merge from running twice, since a second
            // run would add the cached characters to recentStrings again.
            this.Loaded -= this.Window_Loaded;

            await this.RefreshDataAsync();
            this.listBoxRecent.ItemsSource = this.recentStrings;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(640, 480));
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            var result = (this.listBoxChars.SelectedItem as string);

            // With nothing selected, Add ignores the null value, but the dialog still closes with
            // a true result.
            this.cache.Add(this.fontName, result, true);

            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Acts only when the original source is a Border whose direct child is a ContentPresenter
        /// holding a string. Double-clicks on other elements are marked handled and do nothing.
        /// </summary>
        private void ItemControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            var border = e.OriginalSource as Border;
            if (border == null)
                return;

            var contentPresenter = border.Child as ContentPresenter;
            if (contentPresenter == null)
                return;

            var content = contentPresenter.Content as string;
            if (content != null)
            {
                //Symbol
                this.resultCharacter = content;
                // Storing the character in resultCharacter makes Result return it even when the
                // list selection differs.
                this.cache.Add(this.fontName, content, true);

                this.DialogResult = true;
            }
        }
        #endregion
    }
    #endregion
}
