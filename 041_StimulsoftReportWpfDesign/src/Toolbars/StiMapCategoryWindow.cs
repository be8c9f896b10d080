/*
 * Lets the user pick one map from the built-in toolbox maps and any custom maps found for a
 * report, and returns its ID through MapID and as the global default map ID. Nothing is built
 * until the window has loaded. Init then creates one radio button per distinct map ID, groups the
 * IDs by category and fills the category combo box. ShowMaps lays a given list of cached buttons
 * out on a canvas, and both the category combo box and the search box feed it. These paths share
 * the checked button, the OK button state and the last search filter.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Maps.Helpers;
using Stimulsoft.Report.Toolbox;
using Stimulsoft.Report.WpfDesign.Images;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Report.WpfDesign.Toolbars
{
    public partial class StiMapCategoryWindow : StiWindow
    {
        #region class StiCategoryItem
        /// <summary>
        /// Combo box entry for one category. Its text is the localized category name followed by
        /// the number of map IDs cached for it, and ToString returns that text so the combo box
        /// shows it.
        /// </summary>
        private class StiCategoryItem
        {
            public StiCategoryItem(StiMapCategoryWindow form, StiMapCategory category)
            {
                this.Category = category;

                // Reads the owner's cache, so items must be created only after Init has filled it;
                // the indexer requires the category to be present.
                var mapsCache = form.cacheCategories;
                switch (category)
                {
                    case StiMapCategory.All:
                        {
                            // All sums every category's list, so a map ID listed under two
                            // categories is counted in each; for example, lists of 10 and 12 give
                            // 22.
                            int count = mapsCache.Sum(x => x.Value.Count);
                            this.Text = $"{StiLocalization.Get("PropertyEnum", "StiRestrictionsAll")} ({count})";
                        }
                        break;
                    case StiMapCategory.NorthAmerica:
                        this.Text = $"{Loc.GetMain("MapNorthAmerica")} ({mapsCache[category].Count})";
                        break;
                    case StiMapCategory.SouthAmerica:
                        this.Text = $"{Loc.GetMain("MapSouthAmerica")} ({mapsCache[category].Count})";
                        break;
                    case StiMapCategory.Africa:
                        this.Text = $"{Loc.GetMain("MapAfrica")} ({mapsCache[category].Count})";
                        break;
                    case StiMapCategory.Asia:
                        this.Text = $"{Loc.GetMain("MapAsia")} ({mapsCache[category].Count})";
                        break;
                    case StiMapCategory.Europe:
                        this.Text = $"{Loc.GetMain("MapEurope")} ({mapsCache[category].Count})";
                        break;
                    case StiMapCategory.Oceania:
                        this.Text = $"{Loc.GetMain("MapOceania")} ({mapsCache[category].Count})";
                        break;
                    case StiMapCategory.Custom:
                        this.Text = $"{Loc.GetMain("MapCustom")} ({mapsCache[category].Count})";
                        break;
                    default:
                        // Any category without a case here, such as PopularMaps, is rejected; Init
                        // never creates an item for PopularMaps.
                        throw new NotSupportedException();
                }
            }

            public StiMapCategory Category { get; }

            public string Text { get; }

            public override string ToString()
            {
                return this.Text;
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// The button the user last checked, or null when nothing is selected; MapID and the OK
        /// handler read it, and ShowMaps resets it.
        /// </summary>
        private MapRadioButton checkedButton;
        /// <summary>
        /// Maps each category to its sorted list of map IDs; built-in IDs are lowercased and custom
        /// names are kept as found.
        /// </summary>
        private readonly Dictionary<StiMapCategory, List<string>> cacheCategories = new Dictionary<StiMapCategory, List<string>>();
        /// <summary>
        /// One button per distinct map ID, so a map listed in several categories reuses the same
        /// button instance in each view.
        /// </summary>
        private readonly Dictionary<string, MapRadioButton> cacheAllButtons = new Dictionary<string, MapRadioButton>();
        /// <summary>
        /// Popular maps get their own button instances, separate from cacheAllButtons, and are
        /// shown only in the All view.
        /// </summary>
        private readonly List<MapRadioButton> popularMapsButtons = new List<MapRadioButton>();
        private readonly List<MapRadioButton> customMapsButtons = new List<MapRadioButton>();
        /// <summary>
        /// Distinct map IDs across all categories, sorted at the end of Init; the All view and the
        /// search both read it.
        /// </summary>
        private readonly List<string> allItems = new List<string>();
        /// <summary>
        /// The last search text handled, used to skip a new layout when the text has not changed.
        /// </summary>
        private string lastFilter = string.Empty;
        /// <summary>
        /// Set while the category handler clears the search box, so TextChanged does not start a
        /// search.
        /// </summary>
        private bool lockSearch;
        private readonly StiReport report;
        #endregion

        #region Properties
        /// <summary>
        /// The Tag of the checked button, which holds the map ID; null when no map is checked.
        /// </summary>
        public String MapID => this.checkedButton?.Tag as String;
        #endregion

        #region Constructor
        public StiMapCategoryWindow(StiReport report)
        {
            this.InitializeComponent();
            // In the XAML designer the constructor stops after building the visual tree, so no
            // settings, localization or data are loaded.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.report = report;

            this.Name = StiWindowHelper.GetName(this);
            // Restores the saved window state, with 475 by 646 passed in as the size.
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(475, 646), false);

            // Settings must be loaded before Init reads the saved category.
            StiSettings.Load();

            this.Localize();

            // Map data is read in the Loaded handler rather than here.
            this.Loaded += this.This_Loaded;
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("Components", "StiMap");
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");

            this.labelCategory.Text = StiLocalization.Get("PropertyMain", "Category");
            this.labelName.Text = StiLocalization.Get("PropertyMain", "Name");
        }

        private static MapRadioButton CreateMapButton(StiMapToolboxInfo info)
        {
            // Built-in maps carry an icon name that is resolved from the medium map images.
            // Without one, the icon comes from the info's custom icon bytes, which may be null.
            var imageBitmap = info.Icon != null ? StiControlsWpfImages.ToBitmapImage(StiDesignerWpfImages.Map.GetByName(info.Icon, StiImageSize.Medium)) : GetCustomMapIcon(info);

            // Each button is 96 by 96, the size ShowMaps assumes when it places buttons in rows.
            // The text is the Russian or the English name, depending on the localization.
            var mapButton = new MapRadioButton
            {
                Tag = info.MapID,
                Icon = new Image(),
                Text = StiLocalization.IsBeRu ? info.LocRuName : info.LocEnName,
                Width = 96,
                Height = 96,
            };
            mapButton.Icon.Source = imageBitmap;
            mapButton.Icon.Width = 64;
            mapButton.Icon.Height = 64;
            mapButton.Icon.Stretch = System.Windows.Media.Stretch.Uniform;
            // The image ignores hit testing so that clicks reach the button itself.
            mapButton.Icon.IsHitTestVisible = false;
            return mapButton;
        }

        /// <summary>
        /// Decodes the raw image bytes into a bitmap, or returns null when there are none, which
        /// leaves the button without an image.
        /// </summary>
        private static BitmapImage GetCustomMapIcon(StiMapToolboxInfo info)
        {
            if (info.CustomIcon != null)
            {
                var bi = new BitmapImage();
                // StreamSource must be set between BeginInit and EndInit for the image to be
                // decoded from the stream.
                bi.BeginInit();
                bi.StreamSource = new MemoryStream(info.CustomIcon);
                bi.EndInit();
                return bi;
            }
            else
                return null;
        }

        /// <summary>
        /// Runs once, from the Loaded handler. It reads the toolbox map groups, creates the
        /// buttons, adds the report's custom maps, fills the category combo box, restores the saved
        /// category and shows it.
        /// </summary>
        private void Init()
        {
            List<StiMapToolboxInfo> popularMaps = null;
            List<StiMapToolboxInfo> infos = StiToolboxHelper.GetMapToolboxItems();
            foreach (StiMapToolboxInfo info in infos)
            {
                StiMapCategory category = info.Category.GetValueOrDefault();
                // The popular group is not a category of its own: its entries are kept aside for
                // the header section of the All view.
                if (category == StiMapCategory.PopularMaps)
                {
                    popularMaps = info.Infos;
                    continue;
                }

                List<string> tags = new List<string>();
                foreach (StiMapToolboxInfo inf in info.Infos)
                {
                    // IDs are lowercased, so the same map in two groups that differ only by case
                    // yields one tag and one button.
                    string tag = inf.MapID.ToLowerInvariant();
                    tags.Add(tag);
                    // Only the first occurrence of a tag creates a button; later groups just list
                    // the tag.
                    if (!this.allItems.Contains(tag))
                    {
                        this.allItems.Add(tag);
                        MapRadioButton btn = CreateMapButton(inf);
                        btn.Checked += this.MapButton_Checked;
                        btn.MouseDoubleClick += this.MapButton_DoubleClick;
                        this.cacheAllButtons.Add(tag, btn);
                    }
                }
                tags.Sort();

                this.cacheCategories.Add(category, tags);
            }

            // Popular maps always get fresh buttons, so a popular map appears twice in the All
            // view: once in the popular section and once in the alphabetical list.
            foreach (StiMapToolboxInfo info in popularMaps)
            {
                MapRadioButton btn = CreateMapButton(info);
                btn.Checked += this.MapButton_Checked;
                btn.MouseDoubleClick += this.MapButton_DoubleClick;
                this.popularMapsButtons.Add(btn);
            }

            // Custom maps are looked up only when a report was given.
            if (this.report != null)
            {
                StiCustomMapFinder.Init(this.report);
                var customMaps = StiCustomMapFinder.GetMaps();
                if (customMaps.Count > 0)
                {
                    var tags = new List<string>();
                    // Names are visited in sorted order and keep their original case. A name equal
                    // to an existing tag is skipped, so it neither gets a button nor appears under
                    // Custom.
                    foreach (var name in customMaps.Keys.OrderBy(x => x))
                    {
                        if (!this.allItems.Contains(name))
                        {
                            tags.Add(name);
                            var iconBase64 = StiCustomMapFinder.GetIcon(this.report, name);
                            // The icon comes from the base64 string stored for the map or, when
                            // there is none, from the small toolbox map image.
                            var streamBuffer = iconBase64 != null
                                ? Convert.FromBase64String(iconBase64)
                                : StiControlsWpfImages.Toolbox.Map(Stimulsoft.Base.StiImageSize.Small).StreamBuffer;
                            var btn = CreateMapButton(new StiMapToolboxInfo(name, streamBuffer));
                            btn.Checked += this.MapButton_Checked;
                            btn.MouseDoubleClick += this.MapButton_DoubleClick;
                            this.customMapsButtons.Add(btn);

                            this.allItems.Add(name);
                            this.cacheAllButtons.Add(name, btn);
                        }
                    }

                    // Custom is registered whenever the finder returned maps; if every name was
                    // skipped, its list is empty and the combo box leaves it out.
                    this.cacheCategories.Add(StiMapCategory.Custom, tags);
                }
            }

            // The combo box gets one item per category in enum order, leaving out PopularMaps, and
            // leaving out Custom when no custom button was made.
            var categories = Enum.GetValues(typeof(StiMapCategory));
            foreach (StiMapCategory category in categories)
            {
                if (category != StiMapCategory.PopularMaps)
                {
                    if (category != StiMapCategory.Custom || this.customMapsButtons.Count != 0)
                        this.comboBoxCategories.Items.Add(new StiCategoryItem(this, category));
                }
            }

            // The saved value is an enum value. Custom falls back to All when there are no custom
            // maps, and values outside All through Custom also fall back to All.
            var selectedCategory = StiSettings.GetInt("MapCategories", "Category");
            if (selectedCategory == (int)StiMapCategory.Custom)
            {
                if (this.customMapsButtons.Count == 0)
                    selectedCategory = (int)StiMapCategory.All;
            }
            else if (selectedCategory > (int)StiMapCategory.Custom || selectedCategory < (int)StiMapCategory.All)
                selectedCategory = (int)StiMapCategory.All;

            // The value is used directly as the combo box index.
            this.comboBoxCategories.SelectedIndex = selectedCategory;

            // allItems is sorted only after the custom names were appended, so the All list and
            // search results are alphabetical.
            this.allItems.Sort();
            this.ShowCurrentCategory();
        }

        /// <summary>
        /// All shows every distinct ID with the popular section above it; any other category shows
        /// its cached sorted list. Nothing happens when no item is selected.
        /// </summary>
        private void ShowCurrentCategory()
        {
            if (this.comboBoxCategories.SelectedItem is StiCategoryItem category)
            {
                var key = category.Category;
                if (key == StiMapCategory.All)
                {
                    this.ShowMaps(this.allItems, true);
                    return;
                }

                this.ShowMaps(this.cacheCategories[category.Category], false);
            }
        }

        /// <summary>
        /// Lays out the buttons for the given tags in rows of five on the canvas; isAll adds the
        /// popular maps section and a second heading above the list. Every tag must be a key of
        /// cacheAllButtons.
        /// </summary>
        private void ShowMaps(IEnumerable<string> tags, bool isAll)
        {
            // The selection is dropped before the buttons are reused, and OK stays disabled until
            // another map is checked, so MapID is null after each new layout.
            if (this.checkedButton != null)
            {
                this.buttonOk.IsEnabled = false;
                this.checkedButton.IsChecked = false;
                this.checkedButton = null;
            }

            // Clearing detaches the reused buttons; a WPF element can have only one parent, so
            // they must leave the canvas before being added again.
            this.panelItems.Children.Clear();

            double left = 0;
            double top = 12;
            if (isAll)
            {
                var labelPopular = new StiLabel { Width = 200, Height = 24, Text = Loc.Get("PropertyMain", "MapPopularMaps") };
                Canvas.SetTop(labelPopular, 12);
                this.panelItems.Children.Add(labelPopular);
                top += labelPopular.Height;

                var counter = 0;
                foreach (MapRadioButton btn in this.popularMapsButtons)
                {
                    Canvas.SetLeft(btn, left);
                    Canvas.SetTop(btn, top);
                    this.panelItems.Children.Add(btn);

                    counter++;
                    // After five buttons the row wraps. Each step is the 96 pixel button plus a 12
                    // pixel gap, so columns sit at 0, 108, 216, 324 and 432.
                    if (counter == 5)
                    {
                        left = 0;
                        top = top + 96 + 12;
                        counter = 0;
                        continue;
                    }
                    left = left + 96 + 12;
                }
                // A partly filled last row still takes its height. For example, seven popular maps
                // starting at 36 fill rows at 36 and 144, and the next heading sits at 252.
                if (counter != 0)
                    top = top + 96 + 12;

                var labelLetters = new StiLabel() { Width = 200, Height = 24, Text = Loc.Get("PropertyMain", "SortLetters") };
                Canvas.SetTop(labelLetters, top);
                this.panelItems.Children.Add(labelLetters);
                // The list starts 2 pixels below the heading; in the seven-map example it starts
                // at 278.
                top += labelLetters.Height + 2;
            }

            var counter2 = 0;
            left = 0;
            foreach (string tag in tags)
            {
                var btn = this.cacheAllButtons[tag];
                Canvas.SetLeft(btn, left);
                Canvas.SetTop(btn, top);
                this.panelItems.Children.Add(btn);

                counter2++;
                if (counter2 == 5)
                {
                    left = 0;
                    top = top + 96 + 12;
                    counter2 = 0;
                    continue;
                }
                left = left + 96 + 12;
            }
            // The canvas height is the top of the current row plus one button height; with three
            // tags and no header it is 12 + 96 = 108.
            this.panelItems.Height = top + 96;
        }

        /// <summary>
        /// Filters all map IDs by the search text and shows the matches without the popular
        /// section; empty text returns to the selected category.
        /// </summary>
        private void ProcessSearch(string filter)
        {
            // Unchanged text is ignored, so repeated TextChanged events with the same value cause
            // no new layout.
            if (this.lastFilter == filter)
                return;

            this.lastFilter = filter;
            if (string.IsNullOrEmpty(filter))
            {
                // revert to categories selection
                this.ShowCurrentCategory();
                return;
            }

            filter = filter.ToLowerInvariant();
            // Plain substring match on the IDs, lowercased (custom map names keep their case).
            IEnumerable<string> items = this.allItems.Where(x => x.ToLowerInvariant().Contains(filter));
            // Results keep the sorted order of allItems.
            this.ShowMaps(items, false);
        }

        #endregion

        #region Handlers

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Removes itself first because WPF can raise Loaded again; running Init a second time
            // would add the same dictionary keys and throw.
            this.Loaded -= this.This_Loaded;
            this.Init();
            this.textBoxSearch.Focus();
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // With nothing checked, the default map ID is left unchanged; setting DialogResult
            // closes the dialog with a true result.
            if (this.checkedButton != null)
                StiMapHelper.DefaultMapId = this.checkedButton.Tag as string;
            this.DialogResult = true;
        }

        private void MapButton_Checked(object sender, RoutedEventArgs e)
        {
            // Marked as handled so the routed Checked event does not continue to the button's
            // ancestors.
            e.Handled = true;
            this.checkedButton = (MapRadioButton)sender;
            this.buttonOk.IsEnabled = true;
        }

        private void MapButton_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double click selects and confirms in one step, storing the default map ID just as
            // OK does.
            e.Handled = true;
            this.checkedButton = (MapRadioButton)sender;
            StiMapHelper.DefaultMapId = this.checkedButton.Tag as string;
            this.DialogResult = true;
        }

        private void ComboBoxCategories_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the text raises TextChanged, and the lock keeps that from starting a
            // search. lastFilter is reset so that typing the same text again is not ignored.
            this.lockSearch = true;
            this.textBoxSearch.Text = string.Empty;
            this.lastFilter = string.Empty;
            this.lockSearch = false;
            this.ShowCurrentCategory();
        }

        private void TextBoxSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.lockSearch)
                return;

            this.ProcessSearch(this.textBoxSearch.Text);
        }

        private void TextBoxSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape clears a non-empty search, which returns to the category view through
            // TextChanged; when the box is already empty, the key is left unhandled.
            if (e.Key == Key.Escape && this.textBoxSearch.Text.Length > 0)
            {
                e.Handled = true;
                this.textBoxSearch.Text = string.Empty;
            }
        }
        #endregion
    }
}
