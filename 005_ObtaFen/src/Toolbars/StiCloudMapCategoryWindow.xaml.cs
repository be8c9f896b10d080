/*
 * Dialog for picking a map. On first load it gathers toolbox map groups and any custom maps found
 * through the report, creates a 96-pixel toggle button for each map, and fills a combo box with
 * categories and their counts. Changing the category or the search text redraws a canvas through
 * ShowMaps, which places the cached buttons in rows of four. Checking a button records it in
 * checkedButton and enables OK. OK or a double-click copies the button's Tag into
 * StiMapHelper.DefaultMapId and closes with DialogResult true. The caches are filled once in Init
 * and are only read after that.
 */
namespace ObtaFen.Toolbars
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Stimulsoft.Base.Localization;
    using ObtaFen.Images;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Maps;
    using Stimulsoft.Report.Maps.Helpers;
    using Stimulsoft.Report.Toolbox;
    using Stimulsoft.Report.Wpf;
    using Stimulsoft.Report.Wpf.ControlsV2;
    using System.ComponentModel;
    using System.IO;

    public partial class StiCloudMapCategoryWindow : StiWindow
    {
        #region StiCategoryItem

        /// <summary>
        /// Combo box entry that pairs a category with its display text, which ends in the number of
        /// map IDs in that category.
        /// </summary>
        private class StiCategoryItem
        {
            #region Properties

            public StiMapCategory Category { get; }

            public string Text { get; }

            #endregion

            #region Methods

            public StiCategoryItem(StiCloudMapCategoryWindow form, StiMapCategory category)
            {
                this.Category = category;
                Dictionary<StiMapCategory, List<string>> categories = form.cacheCategories;

                // Every non-All case indexes cacheCategories directly, so the category must
                // already have a list there. PopularMaps and any other value not listed here reach
                // the default case and throw.
                switch (category)
                {
                    case StiMapCategory.All:
                        // All shows the sum of the per-category list lengths. For example, lists
                        // of 3 and 5 IDs give 8.
                        int countAll = categories.Sum(x => x.Value.Count);
                        this.Text = $"{StiLocalization.Get("PropertyEnum", "StiRestrictionsAll")} ({countAll})";
                        break;

                    case StiMapCategory.NorthAmerica:
                        this.Text = StiLocalization.IsRussian ? $"Северная Америка ({categories[category].Count})" : $"North America ({categories[category].Count})";
                        break;

                    case StiMapCategory.SouthAmerica:
                        this.Text = StiLocalization.IsRussian ? $"Южная Америка ({categories[category].Count})" : $"South America ({categories[category].Count})";
                        break;

                    case StiMapCategory.Africa:
                        this.Text = StiLocalization.IsRussian ? $"Африка ({categories[category].Count})" : $"Africa ({categories[category].Count})";
                        break;

                    case StiMapCategory.Asia:
                        this.Text = StiLocalization.IsRussian ? $"Азия ({categories[category].Count})" : $"Asia ({categories[category].Count})";
                        break;

                    case StiMapCategory.Europe:
                        this.Text = StiLocalization.IsRussian ? $"Европа ({categories[category].Count})" : $"Europe ({categories[category].Count})";
                        break;

                    case StiMapCategory.Oceania:
                        this.Text = StiLocalization.IsRussian ? $"Океания ({categories[category].Count})" : $"Oceania ({categories[category].Count})";
                        break;

                    case StiMapCategory.Custom:
                        this.Text = StiLocalization.IsRussian ? $"Пользовательские ({categories[category].Count})" : $"Custom ({categories[category].Count})";
                        break;
                    default:
                        throw new NotSupportedException();
                }
            }

            /// <summary>
            /// The combo box shows items without a template through ToString, so this is the
            /// visible label.
            /// </summary>
            public override string ToString()
            {
                return this.Text;
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// Maps each category to a sorted list of lower-cased built-in map IDs. Custom holds the
        /// custom map keys as they are given.
        /// </summary>
        private Dictionary<StiMapCategory, List<string>> cacheCategories = new Dictionary<StiMapCategory, List<string>>();
        /// <summary>
        /// Maps each ID to the one button used by the category, search and A-Z views. Each ID is
        /// added only after an allItems check, so Add never receives a duplicate key.
        /// </summary>
        private Dictionary<string, RibbonMapToggleButton> cacheAllButtons = new Dictionary<string, RibbonMapToggleButton>();
        /// <summary>
        /// Popular maps get their own button instances, separate from cacheAllButtons, because the
        /// All view puts both on the same canvas and a WPF element can have only one parent.
        /// </summary>
        private List<RibbonMapToggleButton> popularMapsButtons = new List<RibbonMapToggleButton>();
        private List<RibbonMapToggleButton> customMapsButtons = new List<RibbonMapToggleButton>();
        /// <summary>
        /// Holds the distinct IDs of all built-in and custom maps. It is used for de-duplication
        /// while Init builds the lists, sorted at the end of Init, and then used by the All view
        /// and by search.
        /// </summary>
        private List<string> allItems = new List<string>();
        private RibbonMapToggleButton checkedButton;
        /// <summary>
        /// Set while the combo box handler clears the search box, so the TextChanged that follows
        /// does not run a search.
        /// </summary>
        private bool lockSearch;
        /// <summary>
        /// The last filter handled by ProcessSearch. If the same text arrives again, it is ignored.
        /// </summary>
        private string lastFilter = string.Empty;
        
        private StiReport report;

        #region Properties

        /// <summary>
        /// Null when nothing is checked or when the Tag is not a string.
        /// </summary>
        public string MapID => this.checkedButton?.Tag as string;

        #endregion

        #region Methods

        /// <summary>
        /// In the WPF designer only the XAML is initialised. At runtime the constructor restores
        /// the saved window state with a default size of 475 by 646 and defers Init to the first
        /// Loaded event.
        /// </summary>
        public StiCloudMapCategoryWindow(StiReport report)
        {
            this.InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            this.report = report;
            this.Name = StiWindowHelper.GetName(this);
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(475, 646), false);
            this.Localize();
            this.Loaded += this.This_Loaded;
        }

        private void Localize()
        {
            // Ampersands and colons are removed from the shared localized strings for these
            // labels.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");
            this.labelCategory.Text = StiLocalization.Get("PropertyMain", "Category").Replace(":", "");
            this.labelName.Text = StiLocalization.Get("PropertyMain", "Name").Replace(":", "");
            this.Title = StiLocalization.Get("Components", "StiMap");
        }

        /// <summary>
        /// Built-in entries name an image in the Map image set. Entries without one fall back to
        /// their raw icon bytes, which can leave Icon null. The button text follows the UI
        /// language.
        /// </summary>
        private static RibbonMapToggleButton CreateMapButton(StiMapToolboxInfo info)
        {
            Image mapIcon = info.Icon != null
                ? StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Map.GetByName(info.Icon))
                : GetCustomMapIcon(info);

            RibbonMapToggleButton mapButton = new RibbonMapToggleButton
            {
                Tag = info.MapID,
                Icon = mapIcon,
                Text = StiLocalization.IsRussian ? info.LocRuName : info.LocEnName,
                Width = 96d,
                Height = 96d
            };
            return mapButton;
        }

        /// <summary>
        /// Decodes the bytes with a BitmapImage into a 32-pixel, uniformly stretched image. The
        /// image ignores hit testing, so mouse hits fall through to the button. Returns null when
        /// there are no bytes.
        /// </summary>
        private static Image GetCustomMapIcon(StiMapToolboxInfo info)
        {
            if (info.CustomIcon == null)
                return null;

            BitmapImage bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.StreamSource = new MemoryStream(info.CustomIcon);
            bitmapImage.EndInit();

            Image result = new Image
            {
                Source = bitmapImage,
                Width = 32,
                Height = 32,
                Stretch = Stretch.Uniform,
                IsHitTestVisible = false
            };

            return result;
        }

        /// <summary>
        /// Runs once, from the Loaded handler. Each toolbox group other than PopularMaps adds a
        /// sorted ID list to cacheCategories, plus a button in cacheAllButtons for each ID seen for
        /// the first time. The PopularMaps group only yields separate buttons. Custom maps from the
        /// report are appended next, then the combo box is filled and the saved category is
        /// restored.
        /// </summary>
        private void Init(StiReport report)
        {
            List<StiMapToolboxInfo> all = null;

            List<StiMapToolboxInfo> list = StiToolboxHelper.GetMapToolboxItems();
            foreach (StiMapToolboxInfo item in list)
            {
                // A group with no category is stored under All. A second group with the same key
                // would make the Add below throw.
                switch (item.Category ?? StiMapCategory.All)
                {
                    case StiMapCategory.PopularMaps:
                        all = item.Infos;
                        break;

                    default:
                        List<string> maps = new List<string>();
                        foreach (StiMapToolboxInfo info in item.Infos)
                        {
                            // IDs are lower-cased before the check, so IDs that differ only in
                            // case share one button.
                            string mapID = info.MapID.ToLowerInvariant();
                            // The ID joins the category list even when another category already
                            // created its button, so one map can appear under several categories.
                            maps.Add(mapID);

                            if (!this.allItems.Contains(mapID))
                            {
                                this.allItems.Add(mapID);
                                RibbonMapToggleButton mapButton = CreateMapButton(info);
                                mapButton.Checked += this.MapButton_Checked;
                                mapButton.MouseDoubleClick += this.MapButton_DoubleClick;

                                this.cacheAllButtons.Add(mapID, mapButton);
                            }
                        }

                        maps.Sort();
                        this.cacheCategories.Add(item.Category ?? StiMapCategory.All, maps);
                        break;
                }
            }

            //Popular maps
            foreach (StiMapToolboxInfo info in all)
            {
                RibbonMapToggleButton mapButton = CreateMapButton(info);
                mapButton.Checked += this.MapButton_Checked;
                mapButton.MouseDoubleClick += this.MapButton_DoubleClick;

                this.popularMapsButtons.Add(mapButton);
            }

            //Custom maps
            if (report != null)
            {
                // Custom keys are not lower-cased. A key is skipped only when it exactly matches
                // an ID already in allItems.
                StiCustomMapFinder.Init(report);

                Dictionary<string, StiMapSvgContainer> maps = StiCustomMapFinder.GetMaps();

                if (maps.Count > 0)
                {
                    List<string> mapsInCategory = new List<string>();

                    foreach (string key in maps.Keys.OrderBy(x => x))
                    {
                        if (!this.allItems.Contains(key))
                        {
                            mapsInCategory.Add(key);

                            string iconSource = StiCustomMapFinder.GetIcon(report, key);
                            // The icon is taken from the report as Base64 text when there is one;
                            // otherwise the finder's default icon bytes are used.
                            byte[] iconData = iconSource != null ? Convert.FromBase64String(iconSource) : StiCustomMapFinder.GetDefaultIcon();
                            RibbonMapToggleButton mapButton = CreateMapButton(new StiMapToolboxInfo(key, iconData));
                            mapButton.Checked += this.MapButton_Checked;
                            mapButton.MouseDoubleClick += this.MapButton_DoubleClick;

                            this.customMapsButtons.Add(mapButton);
                            this.allItems.Add(key);
                            this.cacheAllButtons.Add(key, mapButton);
                        }
                    }

                    // This is added whenever the finder returned maps, even if every key was
                    // skipped. In that case the list is empty and no Custom combo entry is
                    // created.
                    this.cacheCategories.Add(StiMapCategory.Custom, mapsInCategory);
                }
            }

            //Create ComboBox items
            Array categories = Enum.GetValues(typeof(StiMapCategory));
            // Combo items follow the enum's declaration order. PopularMaps is never listed, and
            // Custom is listed only when at least one custom button exists.
            foreach (StiMapCategory category in categories)
            {
                switch (category)
                {
                    case StiMapCategory.PopularMaps:
                        break;

                    case StiMapCategory.Custom:
                        if (this.customMapsButtons.Count == 0)
                        {
                            break;
                        }
                        StiCategoryItem item = new StiCategoryItem(this, category);
                        this.comboBoxCategories.Items.Add(item);
                        break;

                    default:
                        this.comboBoxCategories.Items.Add(new StiCategoryItem(this, category));
                        break;
                }
            }

            // The saved value is checked against enum values but applied as a combo index. A saved
            // Custom with no custom maps, a negative value, or anything above Custom falls back to
            // 0.
            int selectedCategory = StiSettings.GetInt("MapCategories", "Category", 0);

            if (selectedCategory == (int)StiMapCategory.Custom)
            {
                if (this.customMapsButtons.Count == 0)
                {
                    selectedCategory = 0;
                }
            }
            else if (selectedCategory > (int)StiMapCategory.Custom || selectedCategory < 0)
            {
                selectedCategory = 0;
            }

            this.comboBoxCategories.SelectedIndex = selectedCategory;

            // Sorting after the SelectedIndex assignment and then calling ShowCurrentCategory
            // makes the first shown view use the sorted order.
            this.allItems.Sort();

            this.ShowCurrentCategory();
        }

        /// <summary>
        /// Redraws for the selected combo item: All gets the layout with the popular header, and
        /// other categories get their cached list. Does nothing when no item is selected.
        /// </summary>
        private void ShowCurrentCategory()
        {
            if (!(this.comboBoxCategories.SelectedItem is StiCategoryItem item))
                return;

            StiMapCategory category = item.Category;

            if (category == StiMapCategory.All)
            {
                this.ShowMaps(this.allItems, true);
                return;
            }

            this.ShowMaps(this.cacheCategories[item.Category], false);
        }

        /// <summary>
        /// Clears the current selection and disables OK before rebuilding, since the checked button
        /// may not be in the new layout. Buttons sit on a 108-pixel grid, four per row, which
        /// leaves a 12-pixel gap after each 96-pixel button.
        /// </summary>
        private void ShowMaps(IEnumerable<string> tags, bool isAll)
        {
            if (this.checkedButton != null)
            {
                this.buttonOk.IsEnabled = false;
                this.checkedButton.IsChecked = false;
                this.checkedButton = null;
            }

            this.panelItems.Children.Clear();

            double x = 0;
            double y = 12;

            // All view: a label at top 12, popular buttons starting at y 36, then the A-Z label
            // and the full sorted list.
            if (isAll)
            {
                var lblPopular = new TextBlock
                {
                    IsHitTestVisible = false,
                    Foreground = Brushes.DimGray,
                    Width = 200,
                    Height = 24,
                    Text = StiLocalization.IsRussian ? "Популярные карты" : "Popular maps"
                };
                Canvas.SetTop(lblPopular, 12);
                this.panelItems.Children.Add(lblPopular);
                y += lblPopular.Height;

                int countPopular = 0;
                foreach (RibbonMapToggleButton popularButton in this.popularMapsButtons)
                {
                    Canvas.SetLeft(popularButton, x);
                    Canvas.SetTop(popularButton, y);
                    this.panelItems.Children.Add(popularButton);
                    countPopular++;
                    if (countPopular == 4)
                    {
                        x = 0;
                        y += 108;
                        countPopular = 0;
                    }
                    else
                    {
                        x += 108;
                    }
                }

                // Moves below the last popular row by one button height plus a 12-pixel gap. This
                // reads the first popular button, so that list must not be empty. With 6 popular
                // buttons the second row starts at 144, y is still 144 here and becomes 252.
                y += this.popularMapsButtons[0].Height + 12;

                var lblMapsAll = new TextBlock
                {
                    IsHitTestVisible = false,
                    Foreground = Brushes.DimGray,
                    Width = 200,
                    Height = 24,
                    Text = StiLocalization.IsRussian ? "А-Я" : "A-Z"
                };
                Canvas.SetTop(lblMapsAll, y);
                this.panelItems.Children.Add(lblMapsAll);
                y += lblMapsAll.Height + 2;
            }

            // x is reset because a partial popular row leaves it non-zero. y carries on from the
            // header layout, or from 12.
            int count = 0;
            x = 0;

            // Create map buttons
            foreach (string item in tags)
            {
                RibbonMapToggleButton button = this.cacheAllButtons[item];
                Canvas.SetLeft(button, x);
                Canvas.SetTop(button, y);
                this.panelItems.Children.Add(button);
                count++;
                if (count == 4)
                {
                    x = 0;
                    y += 108;
                    count = 0;
                }
                else
                {
                    x += 108;
                }
            }

            // A Canvas does not size itself from its children, so the height is set to the top of
            // the last row plus one button. For example, 6 maps starting at y 12 finish with y 120
            // and a height of 216.
            this.panelItems.Height = y + 96;
        }

        #region Processing

        /// <summary>
        /// Matches map IDs, not localized names, case-insensitively across allItems whatever
        /// category is selected, and shows the results without the popular header. Empty text
        /// returns to the category view.
        /// </summary>
        private void ProcessSearch(string filter)
        {
            if (this.lastFilter == filter)
                return;
            this.lastFilter = filter;

            if (string.IsNullOrEmpty(filter))
            {
                this.ShowCurrentCategory();
                return;
            }

            filter = filter.ToLowerInvariant();
            // Custom keys may not be lower-case, so each item is lower-cased too. The query is
            // lazy and is enumerated once, by ShowMaps.
            IEnumerable<string> list = this.allItems.Where(x => x.ToLowerInvariant().Contains(filter));
            this.ShowMaps(list, false);
        }

        #endregion

        #region Handlers

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes first so Init, whose dictionary Adds would throw on repeated keys, runs
            // only once even if Loaded fires again.
            this.Loaded -= this.This_Loaded;
            this.Init(this.report);
            this.textBoxSearch.Focus();
        }

        /// <summary>
        /// With nothing checked, the dialog still returns true and leaves DefaultMapId unchanged.
        /// </summary>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            if (this.checkedButton != null)
            {
                StiMapHelper.DefaultMapId = this.checkedButton.Tag as string;
            }

            this.DialogResult = true;
        }

        /// <summary>
        /// Marking the event handled stops the routed Checked event from bubbling. The sender
        /// becomes the selection that MapID and OK read.
        /// </summary>
        private void MapButton_Checked(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.checkedButton = (RibbonMapToggleButton)sender;
            this.buttonOk.IsEnabled = true;
        }

        /// <summary>
        /// Selects and confirms in one step: writes DefaultMapId and closes with true.
        /// </summary>
        private void MapButton_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            this.checkedButton = (RibbonMapToggleButton)sender;
            StiMapHelper.DefaultMapId = this.checkedButton.Tag as string;
            this.DialogResult = true;
        }

        /// <summary>
        /// Clearing the search box raises TextChanged at once. lockSearch stops that from running a
        /// search, and resetting lastFilter means the previous filter is processed if it is typed
        /// again.
        /// </summary>
        private void ComboBoxCategories_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.lockSearch = true;
            this.textBoxSearch.Text = string.Empty;
            this.lastFilter = string.Empty;
            this.lockSearch = false;
            this.ShowCurrentCategory();
        }

        private void TextBoxSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The watermark follows the text even while lockSearch blocks searching.
            this.labelSearchWatermark.Visibility = this.textBoxSearch.Text.Length == 0
                ? Visibility.Visible
                : Visibility.Collapsed;

            if (this.lockSearch)
                return;
            this.ProcessSearch(this.textBoxSearch.Text);
        }

        private void TextBoxSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape with text only clears the box, and the resulting TextChanged returns to the
            // category view. With an empty box the key is left unhandled.
            if (e.Key == Key.Escape && this.textBoxSearch.Text.Length > 0)
            {
                e.Handled = true;
                this.textBoxSearch.Text = string.Empty;
            }
        }

        #endregion

        #endregion
    }
}
