/*
 * Shows a modal chooser of data connection kinds. The categories sit in a side list, and the
 * user's pick goes back to the caller through SelectedDatabase, CreatedDatabase or AdapterService
 * once DialogResult is set. The constructor runs Build, which creates one StiDbCategory per
 * sidebar entry, fills them with PriviVelItem objects and also records each item in the All
 * category. The item kinds are database types, report connections, recent connections and
 * adapters. Choosing a category or running a search makes that category redraw its buttons into
 * panelItems, filtered by SearchText through IsSearchMatch. Favorite and pin toggles are saved to
 * settings or the recent-connection store, and the affected lists are then rebuilt; an optional
 * cloud category is fetched asynchronously after the window loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.AppsDatabase;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Wizards;
using ObtaFen.Dictionary.Database;
using ObtaFen.Helpers;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Interaction logic for PriviVelSelectWindow.xaml
    /// </summary>
    public partial class PriviVelSelectWindow
    {
        #region Fields

        /// <summary>
        /// Set to true only in ButtonItemClick when a recent connection is chosen; nothing else in
        /// the window changes it.
        /// </summary>
        internal bool UseOriginalName;

        /// <summary>
        /// While true, ListBoxCategories_SelectionChanged ignores selection changes, so rebuilding
        /// or reselecting the list does not redraw the panel; code that raises it must call
        /// RefreshSelectedViewData itself when a redraw is wanted.
        /// </summary>
        private bool lockSelected;
        /// <summary>
        /// While false, object adapters are not loaded. It becomes true in the constructor for
        /// developer designers, or in the show-more click handler, and AddAdapters runs at that
        /// point.
        /// </summary>
        private bool showMoreDataSources;

        /// <summary>
        /// Set after a blank apps database is chosen; it forces SkipSchemaWizard to return true
        /// whatever the check box says.
        /// </summary>
        private bool isBlankAppsDatabase;
        #endregion

        #region Properties

        /// <summary>
        /// Its dictionary supplies the existing connections, and it is passed to the name generator
        /// for new apps databases; when null, Build lists no report connections.
        /// </summary>
        private StiReport report = null;

        /// <summary>
        /// Gets the service of adapter.
        /// </summary>
        public StiDataAdapterService AdapterService { get; private set; }

        /// <summary>
        /// Gets database object.
        /// </summary>
        public PriviVel SelectedDatabase { get; private set; }

        /// <summary>
        /// OBSOLETTE. Gets created database object.
        /// </summary>
        public PriviVel CreatedDatabase { get; private set; }

        /// <summary>
        ///  Gets if need show the WizardDataSourcesForm.
        /// </summary>
        public bool SkipSchemaWizard
        {
            // A blank apps database pick wins; otherwise the check box decides, with an
            // indeterminate (null) state read as false.
            get
            {
                if (isBlankAppsDatabase)
                    return true;

                return checkBoxSkipSchemaWizard.IsChecked.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Changed only by ProcessFindComponent, so typing into the box has no effect until the
        /// Find event fires or the box is cleared.
        /// </summary>
        internal string SearchText { get; private set; }

        /// <summary>
        /// Cloud databases live in this separate category, not in the categories list; when it is
        /// null the cloud part of the All view is skipped and no fetch is started.
        /// </summary>
        internal StiAppCloudDbCategory CloudCategory { get; private set; }

        private bool IsCloudAvailable => CloudCategory != null;

        #endregion

        #region List
        /// <summary>
        /// Chooses how CreateControl builds an item's button. FavoriteButton has a favorite toggle
        /// saved per database type. ToggleButton is a plain selection button, also used for the
        /// blank and AI apps database actions. RecentFavoriteButton has a pin toggle, a tooltip and
        /// a Remove context menu.
        /// </summary>
        internal enum StiDbButtonType
        {
            FavoriteButton,
            ToggleButton,
            RecentFavoriteButton
        }

        /// <summary>
        /// Declaration order matters: ProcessAllViewData walks Enum.GetValues, which returns these
        /// values in this order, so the type groups in the All view appear as SQL, NoSQL, Azure,
        /// Google, OnlineServices, File, Rest, then Objects.
        /// </summary>
        internal enum StiDbCategoryType
        {
            All,
            ReportConnection,
            AppCloud,
            SQL,
            NoSQL,
            Azure,
            Google,
            OnlineServices,
            File,
            Rest,
            Objects,
            Favorites,
            Recent
        }

        /// <summary>
        /// Its order is the sidebar order; RefreshCategoriesList rebuilds the list box by walking
        /// this list.
        /// </summary>
        private List<StiDbCategory> categories = new List<StiDbCategory>();
        /// <summary>
        /// Index by type for the same category objects; the keys used elsewhere are added in Build,
        /// so reading it before Build runs would throw KeyNotFoundException.
        /// </summary>
        private Dictionary<StiDbCategoryType, StiDbCategory> cacheCategories = new Dictionary<StiDbCategoryType, StiDbCategory>();

        /// <summary>
        /// A sidebar entry that holds its items and draws them into the owner's panelItems. The All
        /// instance also uses ReportConnectionItems, RecentItems and the finalItems/favoriteItems
        /// pair filled by PrepareItems; other instances draw only Items.
        /// </summary>
        internal class StiDbCategory
        {
            private PriviVelSelectWindow form;
            private Grid labelReportConnection;
            private Grid labelFavorite;
            private Grid labelRecent;
            private Grid labelGroup;

            /// <summary>
            /// Database items first, then adapter items, rebuilt by PrepareItems and drawn as
            /// per-type groups in the All view.
            /// </summary>
            private List<PriviVelItem> finalItems = new List<PriviVelItem>();
            /// <summary>
            /// A copy of the Favorites category's items taken by PrepareItems; later favorite
            /// changes reach the All view only after PrepareItems runs again.
            /// </summary>
            private List<PriviVelItem> favoriteItems = new List<PriviVelItem>();

            public List<PriviVelItem> RecentItems { get; set; } = new List<PriviVelItem>();

            public List<PriviVelItem> ReportConnectionItems { get; set; } = new List<PriviVelItem>();

            public List<PriviVelItem> Items { get; set; } = new List<PriviVelItem>();

            public StiDbCategory(StiDbCategoryType categoryType, PriviVelSelectWindow form)
            {
                this.CategoryType = categoryType;
                this.form = form;
            }

            public StiDbCategoryType CategoryType { get; }

            protected PriviVelSelectWindow Form => form;

            /// <summary>
            /// Gap under the header of a single-category view; the default 2 gives a header grid 24
            /// + 2 = 26 pixels high.
            /// </summary>
            protected virtual double HeaderSpacing => 2;

            // we must write with 2 out of form width, because there is no such property in the grid
            // when we add a new string to the weapPanel, then it checks if there is the necessary 
            // width for the element, if not, then shifts element to the next line, i.e. if we set 2, 
            // we always receive the Grid control of possible width
            public Grid GetGroupLabel(string text, double bottomSpacing = 2)
            {
                StiLabel label = new StiLabel
                {
                    Text = text,
                    FontSize = 11,
                    FontWeight = FontWeights.Bold,
                    Margin = new Thickness(12, 0, 0, 0),
                    VerticalAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Left
                };

                Grid topSpacing = new Grid
                {
                    Background = StiThemeSkinV3.Office23GroupBoxHeaderFill,
                    Height = 24,
                    VerticalAlignment = VerticalAlignment.Top
                };
                topSpacing.Children.Add(label);

                // Height is the 24-pixel band plus bottomSpacing, for example 24 + 6 = 30; the
                // band is top-aligned, so the extra space shows below it as a gap before the
                // buttons.
                Grid result = new Grid
                {
                    Height = 24 + bottomSpacing
                };
                // Because the width is a binding rather than a fixed value, the header keeps
                // spanning the whole panel when the window is resized.
                result.SetBinding(Grid.WidthProperty, new Binding { Source = form.panelItems, Path = new PropertyPath(nameof(form.panelItems.ActualWidth)) });
                result.Children.Add(topSpacing);

                return result;
            }

            public string GetName()
            {
                return GetName(CategoryType);
            }

            /// <summary>
            /// Cloud, SQL, NoSQL, Azure, Google, Online Services and REST are fixed text, the other
            /// names are localized, and any unlisted value yields an empty string.
            /// </summary>
            private string GetName(StiDbCategoryType categoryType)
            {
                switch (categoryType)
                {
                    case StiDbCategoryType.All:
                        return StiLocalization.Get("PropertyEnum", "StiRestrictionsAll");

                    case StiDbCategoryType.ReportConnection:
                        return StiLocalization.Get("FormDatabaseEdit", "ReportConnections");

                    case StiDbCategoryType.AppCloud:
                        return "Cloud";

                    case StiDbCategoryType.SQL:
                        return "SQL";

                    case StiDbCategoryType.NoSQL:
                        return "NoSQL";

                    case StiDbCategoryType.Azure:
                        return "Azure";

                    case StiDbCategoryType.Google:
                        return "Google";

                    case StiDbCategoryType.OnlineServices:
                        return "Online Services";

                    case StiDbCategoryType.File:
                        return StiLocalization.Get("PropertyMain", "File");

                    case StiDbCategoryType.Rest:
                        return "REST";

                    case StiDbCategoryType.Objects:
                        return StiLocalization.Get("QueryBuilder", "Objects");

                    case StiDbCategoryType.Favorites:
                        return StiLocalization.Get("FormDatabaseEdit", "Favorites");

                    case StiDbCategoryType.Recent:
                        return StiLocalization.Get("FormDatabaseEdit", "RecentConnections");

                    default:
                        return "";
                }
            }

            /// <summary>
            /// Rebuilds the All view's data. Build, ButtonFavoriteClick and the show-more handler
            /// call it on the All category after favorites or adapters change. Database items are
            /// sorted by ConnectionOrder and adapter items by ServiceName. OrderBy is stable, so
            /// ties keep their insertion order.
            /// </summary>
            public void PrepareItems()
            {
                // ToList makes a copy, so later edits to the Favorites list do not show in this
                // snapshot until the method runs again.
                favoriteItems = form.cacheCategories[StiDbCategoryType.Favorites].Items.ToList();

                var temp1 = Items
                    .Where(x => x.Database != null).OrderBy(x => x.Database.ConnectionOrder).ToList();

                var temp2 = Items
                    .Where(x => x.Adapter != null).OrderBy(x => x.Adapter.ServiceName).ToList();

                // Clearing before refilling lets the method be called repeatedly without
                // duplicating entries.
                finalItems.Clear();
                finalItems.AddRange(temp1);
                finalItems.AddRange(temp2);
            }

            /// <summary>
            /// The All category gets the sectioned layout; every other category gets a flat list
            /// under one header.
            /// </summary>
            public void ProcessViewData()
            {
                if (CategoryType == StiDbCategoryType.All)
                {
                    ProcessAllViewData();
                }
                else
                {
                    ProcessDefaultViewData();
                }
            }

            /// <summary>
            /// Draws sections in a fixed order: report connections, cloud, favorites, recent, then
            /// one section per category type present in finalItems. A section and its header are
            /// added only when at least one of its items passes the search, so a search with no
            /// hits in a section leaves no empty header behind.
            /// </summary>
            private void ProcessAllViewData()
            {
                // Clearing first detaches the cached buttons so they can be added again; a WPF
                // element cannot be a child of the panel twice.
                form.panelItems.Children.Clear();

                // The three section headers are created together on the first draw and reused
                // afterwards, so checking one of them is enough.
                if (labelReportConnection == null)
                {
                    labelReportConnection = GetGroupLabel(StiLocalization.Get("FormDatabaseEdit", "ReportConnections"));
                    labelFavorite = GetGroupLabel(StiLocalization.Get("FormDatabaseEdit", "Favorites"));
                    labelRecent = GetGroupLabel(StiLocalization.Get("FormDatabaseEdit", "RecentConnections"));
                }

                // create ReportConnections
                List<UIElement> items = new List<UIElement>();
                if (ReportConnectionItems.Count > 0)
                {
                    if (string.IsNullOrEmpty(form.SearchText))
                    {
                        foreach (PriviVelItem item in ReportConnectionItems)
                        {
                            items.Add(item.GetControl());
                        }
                    }
                    else
                    {
                        foreach (PriviVelItem item in ReportConnectionItems.Where(x => form.IsSearchMatch(x)))
                        {
                            items.Add(item.GetControl());
                        }
                    }

                    if (items.Count > 0)
                    {
                        // The first element in the panel gets no top margin; every later header
                        // gets 6 pixels of space above it to separate it from the previous
                        // section's buttons.
                        labelReportConnection.Margin = form.panelItems.Children.Count == 0 ? new Thickness(0) : new Thickness(0, 6, 0, 0);
                        form.panelItems.Children.Add(labelReportConnection);
                        foreach (UIElement item in items)
                        {
                            form.panelItems.Children.Add(item);
                        }
                    }
                }

                // create cloud connections
                form.CloudCategory?.AddToAllView();

                // create FavoriteConnections
                items = new List<UIElement>();
                if (favoriteItems.Count > 0)
                {
                    if (string.IsNullOrEmpty(form.SearchText))
                    {
                        foreach (PriviVelItem item in favoriteItems)
                        {
                            // Favorites use a second button with a copied icon because the same
                            // item is also drawn in its type group further down, and a WPF element
                            // can have only one visual parent.
                            items.Add(item.GetFavoriteControl());
                        }
                    }
                    else
                    {
                        foreach (PriviVelItem item in favoriteItems.Where(x => form.IsSearchMatch(x)))
                        {
                            items.Add(item.GetFavoriteControl());
                        }
                    }

                    if (items.Count > 0)
                    {
                        labelFavorite.Margin = form.panelItems.Children.Count == 0 ? new Thickness(0) : new Thickness(0, 6, 0, 0);
                        form.panelItems.Children.Add(labelFavorite);
                        foreach (UIElement item in items)
                        {
                            form.panelItems.Children.Add(item);
                        }
                    }
                }

                // create RecentConnections
                items = new List<UIElement>();
                if (RecentItems.Count > 0)
                {
                    if (string.IsNullOrEmpty(form.SearchText))
                    {
                        foreach (PriviVelItem item in RecentItems)
                        {
                            items.Add(item.GetControl());
                        }
                    }
                    else
                    {
                        foreach (PriviVelItem item in RecentItems.Where(x => form.IsSearchMatch(x)))
                        {
                            items.Add(item.GetControl());
                        }
                    }

                    if (items.Count > 0)
                    {
                        labelRecent.Margin = form.panelItems.Children.Count == 0 ? new Thickness(0) : new Thickness(0, 6, 0, 0);
                        form.panelItems.Children.Add(labelRecent);
                        foreach (UIElement item in items)
                        {
                            form.panelItems.Children.Add(item);
                        }
                    }
                }

                // The same list is reused for every type group and cleared after each one, so each
                // group starts empty.
                items.Clear();
                // Values come in declaration order; a type with no items in finalItems is skipped
                // before any header is made.
                foreach (StiDbCategoryType catType in Enum.GetValues(typeof(StiDbCategoryType)))
                {
                    // finalItems contain not all DB and custom objects.
                    var list = finalItems.Where(i => i.CategoryType == catType);
                    if (list.Count() == 0)
                        continue;

                    if (string.IsNullOrEmpty(form.SearchText))
                    {
                        foreach (PriviVelItem item in list)
                        {
                            items.Add(item.GetControl());
                        }
                    }
                    else
                    {
                        foreach (PriviVelItem item in list.Where(x => form.IsSearchMatch(x)))
                        {
                            items.Add(item.GetControl());
                        }
                    }

                    if (items.Count > 0)
                    {
                        // Type-group headers are created anew on each redraw, unlike the cached
                        // section headers above.
                        Grid label = GetGroupLabel(GetName(catType));
                        label.Margin = form.panelItems.Children.Count == 0 ? new Thickness(0) : new Thickness(0, 6, 0, 0);
                        form.panelItems.Children.Add(label);
                        foreach (UIElement item in items)
                        {
                            form.panelItems.Children.Add(item);
                        }
                    }
                    items.Clear();
                } // end of foreach
            }

            /// <summary>
            /// Draws one header followed by the items that pass the search; the header is added
            /// even when no item matches.
            /// </summary>
            private void ProcessDefaultViewData()
            {
                form.panelItems.Children.Clear();

                // Created on the first draw of this category and reused on later draws.
                labelGroup ??= GetGroupLabel(GetName(), HeaderSpacing);

                form.panelItems.Children.Add(labelGroup);

                List<UIElement> items = new List<UIElement>();

                if (string.IsNullOrEmpty(form.SearchText))
                {
                    foreach (PriviVelItem item in Items)
                    {
                        items.Add(item.GetControl());
                    }
                }
                else
                {
                    foreach (PriviVelItem item in Items.Where(x => form.IsSearchMatch(x)))
                    {
                        items.Add(item.GetControl());
                    }
                }

                foreach (UIElement item in items)
                {
                    form.panelItems.Children.Add(item);
                }
            }

            /// <summary>
            /// Returns the display name, which is what text-based rendering of the object, such as
            /// a list box without a template, shows.
            /// </summary>
            public override string ToString()
            {
                return GetName();
            }
            #endregion
        }

        #region List.Item
        /// <summary>
        /// One selectable entry. Each constructor fills one of Database, Adapter, Recent or
        /// AppDatabase, and ButtonItemClick checks them in that order to decide what the window
        /// returns. Buttons are created on first request and cached, so redraws reuse the same
        /// controls.
        /// </summary>
        internal class PriviVelItem
        {
            #region Fields
            internal PriviVelSelectWindow form;
            private Image image;
            private StiDbButtonType buttonType;
            private string tooltip;

            /// <summary>
            /// Button used in every view except the favorites section of the All view, which uses
            /// favoriteControl.
            /// </summary>
            private System.Windows.Controls.Button control;
            private System.Windows.Controls.Button favoriteControl;
            #endregion

            #region Properties
            /// <summary>
            /// True only for report connections; it makes a click set CreatedDatabase instead of
            /// SelectedDatabase.
            /// </summary>
            public bool IsCreatedConnection { get; }

            public string Text { get; }

            public PriviVel Database { get; }

            public StiDataAdapterService Adapter { get; }

            public StiRecentConnections.Connection Recent { get; }

            public StiAppsDatabase AppDatabase { get; }

            /// <summary>
            /// Changes the toggle button's width and click handler; it must be set before the first
            /// GetControl call, because the button is built once and cached.
            /// </summary>
            public bool IsBlankAppsDbDatabase { get; set; }

            /// <summary>
            /// Takes precedence over IsBlankAppsDbDatabase for width and click handling, and must
            /// likewise be set before the button is first built.
            /// </summary>
            public bool IsCreateAppsDbDatabaseWithAI { get; set; }

            /// <summary>
            /// Copied into new favorite and pin buttons when they are built; UpdateFavoriteControls
            /// pushes later changes to already built favorite buttons.
            /// </summary>
            public bool IsFavorite { get; set; }

            /// <summary>
            /// Stays null for recent items because their constructor never sets it, so a recent
            /// item can match no type group in ProcessAllViewData.
            /// </summary>
            public StiDbCategoryType? CategoryType { get; set; }
            #endregion

            public PriviVelItem(
                PriviVelSelectWindow form,
                PriviVel database,
                string text,
                Image image,
                StiDbButtonType buttonType,
                StiDbCategoryType categoryType,
                bool isCreatedConnection = false)
            {
                this.form = form;
                Database = database;
                Text = text;
                this.image = image;
                this.buttonType = buttonType;
                CategoryType = categoryType;
                IsCreatedConnection = isCreatedConnection;
            }

            /// <summary>
            /// Adapters always fall under the Objects category and use a toggle button.
            /// </summary>
            public PriviVelItem(PriviVelSelectWindow form, StiDataAdapterService adapter, string text, Image image, StiDbButtonType buttonType)
            {
                this.form = form;
                Adapter = adapter;
                Text = text;
                this.image = image;
                this.buttonType = buttonType;
                CategoryType = StiDbCategoryType.Objects;
            }

            public PriviVelItem(
                PriviVelSelectWindow form,
                StiRecentConnections.Connection recent,
                string text,
                string tooltip,
                Image image,
                StiDbButtonType buttonType)
            {
                this.form = form;
                Recent = recent;
                Text = text;
                this.tooltip = tooltip;
                this.image = image;
                this.buttonType = buttonType;
            }

            /// <summary>
            /// Cloud apps databases always use a toggle button and the AppCloud category.
            /// </summary>
            public PriviVelItem(PriviVelSelectWindow form, StiAppsDatabase appDatabase, string text, Image image)
            {
                this.form = form;
                AppDatabase = appDatabase;
                Text = text;
                this.image = image;
                buttonType = StiDbButtonType.ToggleButton;
                CategoryType = StiDbCategoryType.AppCloud;
            }

            #region Methods
            /// <summary>
            /// Built on first call and then cached, so properties changed afterwards do not alter
            /// the existing button.
            /// </summary>
            public System.Windows.Controls.Button GetControl()
            {
                if (control == null)
                {
                    control = CreateControl(image);
                }
                return control;
            }

            /// <summary>
            /// Separate cached button for the All view's favorites section, built from a copy of
            /// the icon.
            /// </summary>
            public System.Windows.Controls.Button GetFavoriteControl()
            {
                if (favoriteControl == null)
                {
                    favoriteControl = CreateControl(CopyIcon());
                }
                return favoriteControl;
            }

            /// <summary>
            /// Returns a new Image sharing the original's source, size, stretch and hit-test
            /// setting; the original Image may already be the content of control, and one element
            /// cannot sit in two buttons. A null image stays null.
            /// </summary>
            private System.Windows.Controls.Image CopyIcon()
            {
                if (image == null)
                    return null;

                var copyIcon = new System.Windows.Controls.Image
                {
                    Source = image.Source,
                    Width = image.Width,
                    Height = image.Height,
                    Stretch = image.Stretch,
                    IsHitTestVisible = image.IsHitTestVisible
                };
                return copyIcon;
            }

            /// <summary>
            /// The AI action wins over the blank action: 220 pixels, else 180, else the standard
            /// 164 that the other button kinds also use.
            /// </summary>
            private double GetToggleButtonWidth()
            {
                if (IsCreateAppsDbDatabaseWithAI)
                    return 220;

                if (IsBlankAppsDbDatabase)
                    return 180;

                return 164;
            }

            /// <summary>
            /// Every kind of button is 42 pixels high with a 6-pixel top and 5-pixel right margin,
            /// and carries this item in Tag, which Button_Click reads back. A button type not in
            /// the switch yields null.
            /// </summary>
            private System.Windows.Controls.Button CreateControl(System.Windows.Controls.Image icon)
            {
                switch (buttonType)
                {
                    case StiDbButtonType.FavoriteButton:
                        {
                            DatabaseButtonWithFavorite button = new DatabaseButtonWithFavorite
                            {
                                Tag = this,
                                Margin = new Thickness(0, 6, 5, 0),
                                Height = 42,
                                Width = 164,
                                Text = this.Text,
                                Icon = icon,
                                IsFavorite = this.IsFavorite
                            };

                            button.Click += new RoutedEventHandler(Button_Click);
                            button.FavoriteClick += new EventHandler(ButtonFavorite_FavoriteClick);

                            return button;
                        }

                    case StiDbButtonType.ToggleButton:
                        {
                            DatabaseButtonWithFavorite button = new DatabaseButtonWithFavorite
                            {
                                Tag = this,
                                Margin = new Thickness(0, 6, 5, 0),
                                Height = 42,
                                Width = GetToggleButtonWidth(),
                                Text = this.Text,
                                Icon = icon
                            };

                            // Blank and AI apps database buttons open their own dialogs instead of
                            // returning the item straight to the window.
                            if (IsCreateAppsDbDatabaseWithAI)
                            {
                                button.Click += ButtonCreateDatabaseWithAI_Click;
                            }
                            else if (IsBlankAppsDbDatabase)
                            {
                                button.Click += ButtonBlankDatabase_Click;
                            }
                            else
                            {
                                button.Click += new RoutedEventHandler(Button_Click);
                            }

                            return button;
                        }

                    case StiDbButtonType.RecentFavoriteButton:
                        {
                            DatabaseButtonWithPin button = new DatabaseButtonWithPin
                            {
                                Tag = this,
                                Margin = new Thickness(0, 6, 5, 0),
                                Height = 42,
                                Width = 164,
                                Text = this.Text,
                                Icon = icon,
                                IsFavorite = this.IsFavorite
                            };

                            button.Click += new RoutedEventHandler(Button_Click);
                            button.FavoriteClick += new EventHandler(ButtonRecent_FavoriteClick);
                            // The context menu offers only Remove, which is meaningful only for
                            // recent connections.
                            button.ContextMenu = GetConextMenu(this);
                            // A null tooltip leaves the button without one; Build always passes a
                            // string, possibly empty.
                            if (tooltip != null)
                            {
                                button.ToolTip = StiToolTipHelper.Get(this.tooltip, PlacementMode.Bottom);
                            }

                            return button;
                        }
                }

                return null;
            }

            /// <summary>
            /// Both cached buttons are updated because the same item may be on screen in the
            /// favorites section and in its type group; pin buttons are not this type and are left
            /// alone.
            /// </summary>
            private void UpdateFavoriteControls()
            {
                if (control is DatabaseButtonWithFavorite buttonControl)
                {
                    buttonControl.IsFavorite = IsFavorite;
                }

                if (favoriteControl is DatabaseButtonWithFavorite buttonFavorite)
                {
                    buttonFavorite.IsFavorite = IsFavorite;
                }
            }

            /// <summary>
            /// The Remove entry carries the item in Tag so MenuItemRemove_Click can hand it to the
            /// window.
            /// </summary>
            private StiContextMenu GetConextMenu(PriviVelItem databaseItem)
            {
                StiContextMenu contextMenu = new StiContextMenu();

                StiMenuItem item = new StiMenuItem
                {
                    Tag = databaseItem,
                    Header = StiLocalization.Get("Buttons", "Remove"),
                    Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.Remove())
                };

                item.Click += new RoutedEventHandler(MenuItemRemove_Click);
                item.Tag = databaseItem;

                contextMenu.Items.Add(item);

                return contextMenu;
            }
            #endregion

            #region Events
            private void ButtonCreateDatabaseWithAI_Click(object sender, RoutedEventArgs e)
            {
                form.ButtonCreateDatabaseWithAIClick();
            }

            private void ButtonBlankDatabase_Click(object sender, RoutedEventArgs e)
            {
                form.ButtonBlankDatabaseClick();
            }

            /// <summary>
            /// The pin flag is flipped and saved before ButtonPinClick runs, because that method
            /// reads item.Recent.Pinned to decide whether to move the item to the top.
            /// </summary>
            private void ButtonRecent_FavoriteClick(object sender, EventArgs e)
            {
                Recent.Pinned = !Recent.Pinned;
                StiRecentConnections.RecentConnections?.Save();
                IsFavorite = Recent.Pinned;
                form.ButtonPinClick(this);
            }

            /// <summary>
            /// Takes the sender's IsFavorite as the new state and saves it under the type name plus
            /// "IsFavorite", the same key Build reads. For a database type named X the key is
            /// "XIsFavorite", so the flag is kept per database type. The window then reorders
            /// favorites.
            /// </summary>
            private void ButtonFavorite_FavoriteClick(object sender, EventArgs e)
            {
                DatabaseButtonWithFavorite button = (DatabaseButtonWithFavorite)sender;
                StiSettings.Set("DatabaseSelectWindow", this.Database.GetType().Name + "IsFavorite",
                    button.IsFavorite);
                StiSettings.Save();
                IsFavorite = button.IsFavorite;
                UpdateFavoriteControls();
                form.ButtonFavoriteClick(this);
            }

            private void MenuItemRemove_Click(object sender, RoutedEventArgs e)
            {
                // Tag was set to the item in GetConextMenu.
                var item = (PriviVelItem)((StiMenuItem)sender).Tag;
                form.ButtonRemoveItemClick(item);
            }

            private void Button_Click(object sender, RoutedEventArgs e)
            {
                // Tag was set to the item in CreateControl; every button kind it builds is a
                // Button, so the cast holds for all of them.
                var item = (PriviVelItem)((Button)sender).Tag;
                form.ButtonItemClick(item);
            }
            #endregion
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Setup order: restore the saved settings and window size, build all categories and items,
        /// localize texts, and, only when a cloud category exists, schedule the cloud fetch for
        /// when the window loads.
        /// </summary>
        public PriviVelSelectWindow(StiReport report)
        {
            InitializeComponent();

            Name = StiWindowHelper.GetName(this);
            Icon = StiDesignerIconHelper.Get();
            if (StiOptions.Appearance.ShowFormsHelp)
            {
                HelpUrl = StiHelpProvider.Report.DictionaryDatasources;
            }
            this.report = report;

            // Settings are reloaded before reading the check box default, which is false when the
            // key is absent.
            StiSettings.Load();
            checkBoxSkipSchemaWizard.IsChecked = StiSettings.GetBool("PriviVelSelectWindow", "SkipSchemaWizard", false);

            // Restores the saved placement, with 770 by 440 as the size passed here and again when
            // saving in This_Closed.
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(770, 440));

            // Developer designers see the adapters from the start, so the show-more button has
            // nothing left to reveal and is hidden.
            if (StiOptions.Designer.IsDeveloperDesigner)
            {
                showMoreDataSources = true;
                buttonShowMoreDataSources.Visibility = Visibility.Collapsed;
            }

            Build();
            Localize();

            // The fetch is tied to Loaded, so it starts only after the window is shown.
            if (IsCloudAvailable)
            {
                this.Loaded += This_Loaded;
            }

            // The search box gets focus so the user can type a filter straight away.
            buttonFindComponent.Focus();
        }
        #endregion

        #region Methods
        private void Localize()
        {
            // Texts are set here rather than in markup so they follow the current localization.
            Title = StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew");
            checkBoxSkipSchemaWizard.Content = StiLocalization.Get("FormDictionaryDesigner", "SkipSchemaWizard");
            buttonCancel.Content = StiLocalization.GetCleaned("Buttons", "Cancel");
            buttonShowMoreDataSources.Content = StiLocalization.Get("FormDictionaryDesigner", "ShowMoreDataSources");
            buttonFindComponent.Watermark = StiLocalization.Get("Editor", "TypeToSearch");
        }

        /// <summary>
        /// Fills the categories, hooks up selection and search, and selects the first category,
        /// which draws the panel. Each category type may be added only once, because
        /// cacheCategories.Add throws on a duplicate key.
        /// </summary>
        private void Build()
        {
            // The order of these calls is the sidebar order; AppCloud is not among them.
            categories.Add(new StiDbCategory(StiDbCategoryType.All, this));
            categories.Add(new StiDbCategory(StiDbCategoryType.ReportConnection, this));
            categories.Add(new StiDbCategory(StiDbCategoryType.Favorites, this));
            categories.Add(new StiDbCategory(StiDbCategoryType.Recent, this));
            categories.Add(new StiDbCategory(StiDbCategoryType.SQL, this));
            categories.Add(new StiDbCategory(StiDbCategoryType.NoSQL, this));
            categories.Add(new StiDbCategory(StiDbCategoryType.Azure, this));
            categories.Add(new StiDbCategory(StiDbCategoryType.Google, this));
            categories.Add(new StiDbCategory(StiDbCategoryType.OnlineServices, this));
            categories.Add(new StiDbCategory(StiDbCategoryType.File, this));
            categories.Add(new StiDbCategory(StiDbCategoryType.Rest, this));
            categories.Add(new StiDbCategory(StiDbCategoryType.Objects, this));

            foreach (StiDbCategory cat in categories)
            {
                cacheCategories.Add(cat.CategoryType, cat);
            }

            // --- report connections
            var reportConnections = report?.Dictionary.Databases
                .ToList().Where(x => report.Dictionary.Restrictions.IsAllowShow(x.Name, StiDataType.ConnectionOrQuery)).ToList();

            // A null report or a report with no connections it may show adds nothing here.
            if (reportConnections != null && reportConnections.Count > 0)
            {
                foreach (PriviVel database in reportConnections)
                {
                    Image databaseIcon = GetDatabaseIcon(database);
                    // Report connections are labeled with their Name rather than ServiceName. They
                    // go into the All category's separate ReportConnectionItems list, not its
                    // Items, so they never appear in a type group.
                    PriviVelItem item = new PriviVelItem(this, database, database.Name, databaseIcon, StiDbButtonType.ToggleButton, StiDbCategoryType.ReportConnection, true);
                    cacheCategories[StiDbCategoryType.ReportConnection].Items.Add(item);
                    cacheCategories[StiDbCategoryType.All].ReportConnectionItems.Add(item);
                }
            }

            // The seven blocks below read only the SQL, NoSQL, Azure, Google, OnlineServices, Rest
            // and File keys; databases of any other connection type are grouped but not shown.
            // Each block sorts by ConnectionOrder, labels with ServiceName and applies the saved
            // favorite flag.
            var databases = GetAllAvailableDatabases();

            if (databases.ContainsKey(StiConnectionType.SQL))
            {
                var sqlDatabases = databases[StiConnectionType.SQL].OrderBy(x => x.ConnectionOrder);
                foreach (PriviVel database in sqlDatabases)
                {
                    Image databaseIcon = GetDatabaseIcon(database);
                    PriviVelItem item = new PriviVelItem(this, database, database.ServiceName, databaseIcon, StiDbButtonType.FavoriteButton, StiDbCategoryType.SQL);
                    // The same item object goes into Favorites and its own category, so a later
                    // favorite change affects both views; at startup, favorites appear in the
                    // order these blocks run.
                    if (StiSettings.GetBool("DatabaseSelectWindow",
                        database.GetType().Name + "IsFavorite", false))
                    {
                        cacheCategories[StiDbCategoryType.Favorites].Items.Add(item);
                        item.IsFavorite = true;
                    }
                    cacheCategories[StiDbCategoryType.SQL].Items.Add(item);
                    cacheCategories[StiDbCategoryType.All].Items.Add(item);
                }
            }

            if (databases.ContainsKey(StiConnectionType.NoSQL))
            {
                var noSqlDatabases = databases[StiConnectionType.NoSQL].OrderBy(x => x.ConnectionOrder);
                foreach (PriviVel database in noSqlDatabases)
                {
                    Image databaseIcon = GetDatabaseIcon(database);
                    PriviVelItem item = new PriviVelItem(this, database, database.ServiceName, databaseIcon, StiDbButtonType.FavoriteButton, StiDbCategoryType.NoSQL);
                    if (StiSettings.GetBool("DatabaseSelectWindow",
                        database.GetType().Name + "IsFavorite", false))
                    {
                        cacheCategories[StiDbCategoryType.Favorites].Items.Add(item);
                        item.IsFavorite = true;
                    }
                    cacheCategories[StiDbCategoryType.NoSQL].Items.Add(item);
                    cacheCategories[StiDbCategoryType.All].Items.Add(item);
                }
            }

            if (databases.ContainsKey(StiConnectionType.Azure))
            {
                var azureDatabases = databases[StiConnectionType.Azure].OrderBy(x => x.ConnectionOrder);
                foreach (PriviVel database in azureDatabases)
                {
                    Image databaseIcon = GetDatabaseIcon(database);
                    PriviVelItem item = new PriviVelItem(this, database, database.ServiceName, databaseIcon, StiDbButtonType.FavoriteButton, StiDbCategoryType.Azure);
                    if (StiSettings.GetBool("DatabaseSelectWindow",
                        database.GetType().Name + "IsFavorite", false))
                    {
                        cacheCategories[StiDbCategoryType.Favorites].Items.Add(item);
                        item.IsFavorite = true;
                    }
                    cacheCategories[StiDbCategoryType.Azure].Items.Add(item);
                    cacheCategories[StiDbCategoryType.All].Items.Add(item);
                }
            }

            if (databases.ContainsKey(StiConnectionType.Google))
            {
                var googleDatabases = databases[StiConnectionType.Google].OrderBy(x => x.ConnectionOrder);
                foreach (PriviVel database in googleDatabases)
                {
                    Image databaseIcon = GetDatabaseIcon(database);
                    PriviVelItem item = new PriviVelItem(this, database, database.ServiceName, databaseIcon, StiDbButtonType.FavoriteButton, StiDbCategoryType.Google);
                    if (StiSettings.GetBool("DatabaseSelectWindow",
                        database.GetType().Name + "IsFavorite", false))
                    {
                        cacheCategories[StiDbCategoryType.Favorites].Items.Add(item);
                        item.IsFavorite = true;
                    }
                    cacheCategories[StiDbCategoryType.Google].Items.Add(item);
                    cacheCategories[StiDbCategoryType.All].Items.Add(item);
                }
            }

            if (databases.ContainsKey(StiConnectionType.OnlineServices))
            {
                var onlineDatabases = databases[StiConnectionType.OnlineServices].OrderBy(x => x.ConnectionOrder);
                foreach (PriviVel database in onlineDatabases)
                {
                    Image databaseIcon = GetDatabaseIcon(database);
                    PriviVelItem item = new PriviVelItem(this, database, database.ServiceName, databaseIcon,
                        StiDbButtonType.FavoriteButton, StiDbCategoryType.OnlineServices);
                    if (StiSettings.GetBool("DatabaseSelectWindow",
                        database.GetType().Name + "IsFavorite", false))
                    {
                        cacheCategories[StiDbCategoryType.Favorites].Items.Add(item);
                        item.IsFavorite = true;
                    }
                    cacheCategories[StiDbCategoryType.OnlineServices].Items.Add(item);
                    cacheCategories[StiDbCategoryType.All].Items.Add(item);
                }
            }

            if (databases.ContainsKey(StiConnectionType.Rest))
            {
                var restDatabases = databases[StiConnectionType.Rest].OrderBy(x => x.ConnectionOrder);
                foreach (PriviVel database in restDatabases)
                {
                    Image databaseIcon = GetDatabaseIcon(database);
                    PriviVelItem item = new PriviVelItem(this, database, database.ServiceName, databaseIcon,
                        StiDbButtonType.FavoriteButton, StiDbCategoryType.Rest);
                    if (StiSettings.GetBool("DatabaseSelectWindow",
                        database.GetType().Name + "IsFavorite", false))
                    {
                        cacheCategories[StiDbCategoryType.Favorites].Items.Add(item);
                        item.IsFavorite = true;
                    }
                    cacheCategories[StiDbCategoryType.Rest].Items.Add(item);
                    cacheCategories[StiDbCategoryType.All].Items.Add(item);
                }
            }

            if (databases.ContainsKey(StiConnectionType.File))
            {
                var fileDatabases = databases[StiConnectionType.File].OrderBy(x => x.ConnectionOrder);
                foreach (PriviVel database in fileDatabases)
                {
                    Image databaseIcon = GetDatabaseIcon(database);
                    PriviVelItem item = new PriviVelItem(this, database, database.ServiceName, databaseIcon, StiDbButtonType.FavoriteButton, StiDbCategoryType.File);
                    if (StiSettings.GetBool("DatabaseSelectWindow",
                        database.GetType().Name + "IsFavorite", false))
                    {
                        cacheCategories[StiDbCategoryType.Favorites].Items.Add(item);
                        item.IsFavorite = true;
                    }
                    cacheCategories[StiDbCategoryType.File].Items.Add(item);
                    cacheCategories[StiDbCategoryType.All].Items.Add(item);
                }
            }

            // --- DataAdapters
            if (showMoreDataSources)
            {
                // Adapters are loaded here only when showMoreDataSources is already true;
                // otherwise the show-more click handler adds them later.
                AddAdapters();
            }

            // --- Recent
            StiRecentConnections.RecentConnections = new StiRecentConnections();
            // A null or empty result leaves the Recent category empty.
            List<StiRecentConnections.Item> recentConnections = StiRecentConnections.RecentConnections.GetRecentConnections();
            if (recentConnections != null && recentConnections.Count > 0)
            {
                foreach (StiRecentConnections.Item item in recentConnections)
                {
                    StiRecentConnections.Connection recentConnection = item.Connection;
                    // Tooltip lines have the form label plus value, joined by "\n". With only a
                    // connection string it is one line; adding a data path gives two.
                    StringBuilder tool = new StringBuilder();
                    if (!string.IsNullOrEmpty(recentConnection.ConnectionString))
                    {
                        tool.AppendFormat("{0} {1}", StiLocalization.Get("FormDatabaseEdit", "ConnectionString"),
                            recentConnection.ConnectionString);
                    }

                    if (!string.IsNullOrEmpty(recentConnection.PathData))
                    {
                        if (tool.Length > 0)
                        {
                            tool.Append("\n");
                        }
                        tool.AppendFormat("{0} {1}", StiLocalization.Get("FormDatabaseEdit", "PathToData"),
                            recentConnection.PathData);
                    }

                    if (!string.IsNullOrEmpty(recentConnection.PathSchema))
                    {
                        if (tool.Length > 0)
                        {
                            tool.Append("\n");
                        }
                        tool.AppendFormat("{0} {1}", StiLocalization.Get("FormDatabaseEdit", "PathSchema"),
                            recentConnection.PathSchema);
                    }
                    Image recentIcon = GetRecentConnectionsIcon(recentConnection);
                    // Only index 1, the name with its leading segment removed, is used as the
                    // button text.
                    string[] recentNameOrText = GetRecentConnectionText(recentConnection, item.Name);
                    PriviVelItem recenDatabaseItem = new PriviVelItem(this, recentConnection,
                        recentNameOrText[1], tool.ToString(), recentIcon, StiDbButtonType.RecentFavoriteButton);
                    // A pinned connection starts with its pin shown as set.
                    recenDatabaseItem.IsFavorite = recentConnection.Pinned;
                    cacheCategories[StiDbCategoryType.Recent].Items.Add(recenDatabaseItem);
                    cacheCategories[StiDbCategoryType.All].RecentItems.Add(recenDatabaseItem);
                }
            }

            // preparation RecentItems by pinned
            PrepareRecent();

            // Runs after the favorites and adapters are in place, so the All view's snapshot
            // includes them.
            cacheCategories[StiDbCategoryType.All].PrepareItems();

            // The first fill ignores the search and shows every category with Items; All's Items
            // hold the database and adapter items, so All appears whenever any database type does.
            foreach (StiDbCategory category in categories)
            {
                if (category.Items.Count > 0)
                {
                    listBoxCategories.Items.Add(category);
                }
            }

            // The handler is attached before SelectedIndex is set, so selecting index 0 draws the
            // first view through it.
            listBoxCategories.SelectionChanged += new SelectionChangedEventHandler(ListBoxCategories_SelectionChanged);
            if (listBoxCategories.Items.Count > 0)
            {
                listBoxCategories.SelectedIndex = 0;
            }

            // Typing only triggers a reset when the box becomes empty; a real search runs on the
            // Find event.
            this.buttonFindComponent.TextChanged += new TextChangedEventHandler(ButtonFindComponent_TextChanged);
            this.buttonFindComponent.Find += new EventHandler(ButtonFindComponent_Find);
        }

        /// <summary>
        /// Only enabled object adapters are used, sorted by ServiceName, and each is added to both
        /// Objects and All. Every call appends new items, so callers follow it with PrepareItems on
        /// All.
        /// </summary>
        private void AddAdapters()
        {
            var adapters = StiOptions.Services.DataAdapters.Where(x => x.ServiceEnabled && x.IsObjectAdapter).ToList();

            // UserAdapterService - shows only if StiOptions.Dictionary.DataAdapters.ShowUserAdapterService is explicity specified
            if (!StiOptions.Dictionary.DataAdapters.ShowUserAdapterService)
            {
                // Removed unless the option to show the user adapter service is on.
                var userAdapterService = adapters.FirstOrDefault(x => x.GetType() == typeof(StiUserAdapterService));

                if (userAdapterService != null)
                {
                    adapters.Remove(userAdapterService);
                }
            }

            foreach (StiDataAdapterService adapter in adapters.OrderBy(x => x.ServiceName))
            {
                Image adapterIcon = GetAdapterIcon(adapter);
                PriviVelItem item = new PriviVelItem(this, adapter, adapter.ServiceName, adapterIcon, StiDbButtonType.ToggleButton);
                cacheCategories[StiDbCategoryType.Objects].Items.Add(item);
                cacheCategories[StiDbCategoryType.All].Items.Add(item);
            }
        }

        /// <summary>
        /// Stores the search text, then rebuilds the category list before redrawing, because the
        /// selected category may drop out of the list when it has no hits.
        /// </summary>
        private void ProcessFindComponent()
        {
            SearchText = buttonFindComponent.Text;

            RefreshCategoriesList();
            RefreshSelectedViewData();
        }

        /// <summary>
        /// Stable partition of recent items: pinned ones first, then unpinned, each keeping its
        /// relative order. For example [A, B pinned, C, D pinned] becomes [B, D, A, C]. The same
        /// order is then copied into the All category's RecentItems.
        /// </summary>
        internal void PrepareRecent()
        {
            StiDbCategory recentCat = cacheCategories[StiDbCategoryType.Recent];
            StiDbCategory cat = cacheCategories[StiDbCategoryType.All];

            List<PriviVelItem> recentItems = new List<PriviVelItem>();
            foreach(var recentItem in recentCat.Items)
            {
                if (recentItem.Recent.Pinned)
                    recentItems.Add(recentItem);
            }

            foreach (var recentItem in recentCat.Items)
            {
                if (!recentItem.Recent.Pinned)
                    recentItems.Add(recentItem);
            }
        
            recentCat.Items.Clear();
            recentCat.Items.AddRange(recentItems);
            
            cat.RecentItems.Clear();
            cat.RecentItems.AddRange(recentItems);
        }
        
        /// <summary>
        /// Selects index 0, which is All whenever RefreshCategoriesList has put it on top, without
        /// triggering a redraw; an empty list is left alone.
        /// </summary>
        internal void SelectAllCategory()
        {
            if (listBoxCategories.Items.Count == 0)
                return;

            lockSelected = true;
            listBoxCategories.SelectedIndex = 0;
            lockSelected = false;
        }

        /// <summary>
        /// Rebuilds the sidebar with only the categories that have items matching the search. All
        /// goes on top only when another category matched. With no hits anywhere the list ends
        /// empty, and RefreshSelectedViewData then shows the not-found label. The previous
        /// selection is kept if it is still listed, otherwise index 0 is selected.
        /// </summary>
        internal void RefreshCategoriesList()
        {
            StiDbCategory selectedCategory = listBoxCategories.SelectedItem as StiDbCategory;

            lockSelected = true;

            listBoxCategories.Items.Clear();
            foreach (StiDbCategory cat in categories)
            {
                // All is handled separately below, since its Items would almost always match.
                if (cat.CategoryType == StiDbCategoryType.All)
                    continue;

                if (!IsCategoryEmpty(cat))
                {
                    listBoxCategories.Items.Add(cat);
                }
            }

            // add All category into the top of the list
            if (listBoxCategories.Items.Count > 0)
            {
                listBoxCategories.Items.Insert(0, cacheCategories[StiDbCategoryType.All]);
            }

            if (selectedCategory != null && listBoxCategories.Items.Contains(selectedCategory))
            {
                listBoxCategories.SelectedItem = selectedCategory;
            }
            else if (listBoxCategories.Items.Count > 0)
            {
                listBoxCategories.SelectedIndex = 0;
            }

            lockSelected = false;
        }

        /// <summary>
        /// Empties the panel; the message appears only when a search is active, so an empty list
        /// without a search shows a blank panel.
        /// </summary>
        private void ShowNotFoundLabel()
        {
            panelItems.Children.Clear();
            if (string.IsNullOrEmpty(SearchText))
            {
                labelNotFound.Visibility = Visibility.Collapsed;
            }
            else
            {
                // The localized format receives the search text as its single argument.
                labelNotFound.Text = string.Format(StiLocalization.Get("Notices", "IsNotFound"), SearchText);
                labelNotFound.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// With nothing selected, only the not-found path is taken; otherwise the label is hidden
        /// and the selected category redraws itself.
        /// </summary>
        internal void RefreshSelectedViewData()
        {
            StiDbCategory selectedCategory = listBoxCategories.SelectedItem as StiDbCategory;
            if (selectedCategory == null)
            {
                ShowNotFoundLabel();
                return;
            }
            else
            {
                labelNotFound.Visibility = Visibility.Collapsed;
            }

            selectedCategory.ProcessViewData();
        }

        /// <summary>
        /// Looks up the registered database whose type name equals DataAdapterType; with no match
        /// index 0 becomes "[]". Index 1 drops everything up to the first dot: "a.b.c" gives "b.c",
        /// and text without a dot is kept whole because IndexOf returns -1 and the substring starts
        /// at 0.
        /// </summary>
        private string[] GetRecentConnectionText(StiRecentConnections.Connection recent, string text)
        {
            PriviVel database = StiOptions.Services.Databases.FirstOrDefault(x => x.GetType().Name == recent.DataAdapterType);
            string[] result = new string[] { "[" + database?.ServiceName + "]", text.Substring(text.IndexOf(".") + 1) }; // "ru.Invoices.DBF" -> "[DBF Data Table] Invoices.DBF"
            return result;
        }

        /// <summary>
        /// Ignores clicks while no category is selected. The first non-null field among Database,
        /// Adapter, Recent and AppDatabase decides which result property is set.
        /// </summary>
        internal void ButtonItemClick(PriviVelItem item)
        {
            StiDbCategory selectedCategory = listBoxCategories.SelectedItem as StiDbCategory;
            if (selectedCategory == null)
                return;

            if (item.Database != null)
            {
                if (item.IsCreatedConnection)
                {
                    // Obsolette (if (item.IsCreatedConnection)). report.Dictionary.Databases instead
                    this.CreatedDatabase = item.Database;
                }
                else
                {
                    this.SelectedDatabase = item.Database;
                }

                // Setting DialogResult on a window shown with ShowDialog closes it and returns
                // true to the caller.
                DialogResult = true;
            }
            else if (item.Adapter != null)
            {
                this.AdapterService = item.Adapter;
                DialogResult = true;
            }
            else if (item.Recent != null)
            {
                this.SelectedDatabase = StiRecentConnections.RecentConnections.GetDatabase(item.Recent);
                this.UseOriginalName = true;
                DialogResult = true;
            }
            else if (item.AppDatabase != null)
            {
                this.SelectedDatabase = CreateAppsDbDatabase(item.AppDatabase.Name);
                DialogResult = true;
            }
        }

        /// <summary>
        /// Shows the blank apps database dialog as a child of this window; cancelling it or getting
        /// no result database leaves this window open with nothing selected.
        /// </summary>
        internal void ButtonBlankDatabaseClick()
        {
            var window = new StiBlankAppsDatabaseWindow
            {
                Owner = this
            };
            var dialogResult = window.ShowDialog();

            var resultDatabase = window.ResultDatabase;
            if (dialogResult.GetValueOrDefault() && resultDatabase != null)
            {
                SelectedDatabase = CreateAppsDbDatabase(resultDatabase.Name);
                // This flag makes SkipSchemaWizard report true for this pick.
                isBlankAppsDatabase = true;
                DialogResult = true;
            }
        }

        /// <summary>
        /// A null window from the factory means nothing happens. The result name is read from the
        /// window only after it returns OK.
        /// </summary>
        internal void ButtonCreateDatabaseWithAIClick()
        {
            var window = StiWizardsCreater.GetCreateTablesWithAIWindow();
            if (window == null)
                return;

            window.AutomaticallyCloseWindowAfterSuccessfulCompletion = true;

            // The window is a Windows Forms form. Wrapping this WPF window's handle in a
            // NativeWindow lets the form use it as owner, so it is centered on and modal to this
            // window.
            var wf = window as System.Windows.Forms.Form;
            wf.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

            var nativeWindow = new System.Windows.Forms.NativeWindow();
            nativeWindow.AssignHandle(new WindowInteropHelper(this).Handle);

            var result = System.Windows.Forms.DialogResult.None;
            try
            {
                result = wf.ShowDialog(nativeWindow);
            }
            finally
            {
                // Releasing in finally detaches the wrapper from the handle even if ShowDialog
                // throws.
                nativeWindow.ReleaseHandle();
            }

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                this.SelectedDatabase = CreateAppsDbDatabase(window.DatabaseName);
                DialogResult = true;
            }
        }

        /// <summary>
        /// Name and Alias come from CreateDataSourcesName for the report, while the connection
        /// string keeps the raw name; for "Sales" it becomes "Database=Sales".
        /// </summary>
        private StiAppsDbDatabase CreateAppsDbDatabase(string databaseName)
        {
            string name = StiNameCreation.CreateDataSourcesName(report, databaseName);
            return new StiAppsDbDatabase()
            {
                Name = name,
                Alias = name,
                ConnectionString = "Database=" + databaseName
            };
        }

        /// <summary>
        /// A missing connector or a null reply becomes an empty array, so SetNewDatabases always
        /// gets an array. The continuation after await resumes on the UI thread's synchronization
        /// context, where the list box is touched.
        /// </summary>
        private async Task FetchCloudDatabasesAsync()
        {
            StiAppsDatabase[] databases = null;
            if (StiAppDatabaseConnectorHelper.Connector != null)
            {
                databases = await StiAppDatabaseConnectorHelper.Connector.GetDatabasesAsync();
            }

            CloudCategory.SetNewDatabases(databases ?? Array.Empty<StiAppsDatabase>());
            RefreshCategoriesList();

            // Only All and AppCloud show cloud items, so other selected views are not redrawn.
            if (listBoxCategories.SelectedItem is StiDbCategory selectedCategory)
            {
                if (selectedCategory.CategoryType == StiDbCategoryType.All || selectedCategory.CategoryType == StiDbCategoryType.AppCloud)
                {
                    RefreshSelectedViewData();
                }
            }
        }

        /// <summary>
        /// Only recent items can be removed. The item is dropped from both in-memory lists, deleted
        /// from the recent store and saved; the list refresh drops the Recent category if it is now
        /// empty.
        /// </summary>
        internal void ButtonRemoveItemClick(PriviVelItem item)
        {
            if (item?.Recent != null)
            {
                StiDbCategory cat = cacheCategories[StiDbCategoryType.All];
                if (cat.RecentItems.Contains(item))
                {
                    cat.RecentItems.Remove(item);
                }
                cacheCategories[StiDbCategoryType.Recent].Items.Remove(item);
                StiRecentConnections.RecentConnections.Remove(item.Recent);
                StiRecentConnections.RecentConnections.Save();
                RefreshCategoriesList();
                RefreshSelectedViewData();
            }
        }

        /// <summary>
        /// Removing first prevents duplicates, and reinserting at index 0 puts the newest favorite
        /// on top; an unfavorited item is simply removed. PrepareItems refreshes the All view's
        /// snapshot. Only views that show favorites are redrawn, since other views' buttons were
        /// already updated by UpdateFavoriteControls.
        /// </summary>
        internal void ButtonFavoriteClick(PriviVelItem item)
        {
            StiDbCategory favCat = cacheCategories[StiDbCategoryType.Favorites];
            StiDbCategory selected = listBoxCategories.SelectedItem as StiDbCategory;

            favCat.Items.Remove(item);
            if (item.IsFavorite)
            {
                favCat.Items.Insert(0, item);
            }

            cacheCategories[StiDbCategoryType.All].PrepareItems();

            RefreshCategoriesList();
            if (selected == null || selected.CategoryType == StiDbCategoryType.All || selected.CategoryType == StiDbCategoryType.Favorites)
            {
                RefreshSelectedViewData();
            }
        }

        /// <summary>
        /// A newly pinned item moves to index 0, so after PrepareRecent's stable partition it leads
        /// the pinned group. The category list is not rebuilt, because pinning does not change the
        /// number of items.
        /// </summary>
        internal void ButtonPinClick(PriviVelItem item)
        {
            StiDbCategory recentCat = cacheCategories[StiDbCategoryType.Recent];

            if(item.Recent.Pinned)
            {
                //Display pinned item on top
                recentCat.Items.Remove(item);
                recentCat.Items.Insert(0, item);
            }

            PrepareRecent();
            RefreshSelectedViewData();
        }

        /// <summary>
        /// Case-insensitive substring test on Text; for example the search "table" matches "Data
        /// Table". An empty search matches everything.
        /// </summary>
        internal bool IsSearchMatch(PriviVelItem item)
        {
            if (string.IsNullOrEmpty(SearchText))
                return true;

            return item.Text.ToLowerInvariant().Contains(SearchText.ToLowerInvariant());
        }

        /// <summary>
        /// Only Items are tested, not ReportConnectionItems or RecentItems; for every category
        /// except All these hold nothing.
        /// </summary>
        private bool IsCategoryEmpty(StiDbCategory category)
        {
            foreach (PriviVelItem item in category.Items)
            {
                if (IsSearchMatch(item))
                    return false;
            }
            return true;
        }

        private Image GetDatabaseIcon(PriviVel database)
        {
            return GetDatabaseIcon(database.GetType());
        }

        /// <summary>
        /// The designer icon attribute wins; otherwise an icon is looked up by type name, with the
        /// generic SQL database icon as the last fallback.
        /// </summary>
        internal Image GetDatabaseIcon(Type databaseType)
        {
            var attr = StiDesignerIconAttribute.GetImage(databaseType);
            if (attr != null)
                return StiWpfControlsImageHelper.GetWpfImageFromImage(attr);

            var icon = StiControlsWpfImages.Dictionary.GetDatabaseByName(databaseType.Name);
            icon ??= StiControlsWpfImages.Dictionary.StiSqlDatabase();

            return StiControlsWpfImages.ToImage(icon);
        }

        /// <summary>
        /// Same lookup order as for databases, but the last fallback is the data table adapter
        /// icon.
        /// </summary>
        private Image GetAdapterIcon(StiDataAdapterService adapter)
        {
            var attr = StiDesignerIconAttribute.GetImage(adapter.GetType());
            if (attr != null)
                return StiWpfControlsImageHelper.GetWpfImageFromImage(attr);

            var icon = StiControlsWpfImages.Dictionary.GetDatabaseByName(adapter.GetType().Name);
            icon ??= StiControlsWpfImages.Dictionary.StiDataTableAdapterService();

            return StiControlsWpfImages.ToImage(icon);
        }

        private Image GetRecentConnectionsIcon(StiRecentConnections.Connection recent)
        {
            // DataAdapterType is used as the lookup name, so an unknown type falls back to the
            // data table adapter icon.
            StiScaleImage icon = StiControlsWpfImages.Dictionary.GetDatabaseByName(recent.DataAdapterType);
            icon ??= StiControlsWpfImages.Dictionary.StiDataTableAdapterService();

            return StiControlsWpfImages.ToImage(icon);
        }

        /// <summary>
        /// Groups the registered databases by ConnectionType, keeping registration order within
        /// each group. It skips undefined and disabled databases, and the two optional kinds whose
        /// display options are off.
        /// </summary>
        private Dictionary<StiConnectionType, List<PriviVel>> GetAllAvailableDatabases()
        {
            var dic = new Dictionary<StiConnectionType, List<PriviVel>>();

            foreach (PriviVel database in StiOptions.Services.Databases)
            {
                if (database is StiDataWorldDatabase && !StiOptions.Dictionary.Databases.ShowDataWorldDatabase)
                    continue;

                if (database is StiQuickBooksDatabase && !StiOptions.Dictionary.Databases.ShowQuickBooksDatabase)
                    continue;

                if (database is StiUndefinedDatabase || !database.ServiceEnabled)
                    continue;

                List<PriviVel> databases;
                if (dic.ContainsKey(database.ConnectionType))
                {
                    databases = dic[database.ConnectionType];
                }
                else
                {
                    databases = new List<PriviVel>();
                    dic.Add(database.ConnectionType, databases);
                }
                databases.Add(database);
            }

            return dic;
        }
        #endregion

        #region Events
        /// <summary>
        /// Redraws the newly selected category unless a rebuild holds lockSelected or nothing is
        /// selected.
        /// </summary>
        private void ListBoxCategories_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lockSelected)
                return;

            StiDbCategory selected = listBoxCategories.SelectedItem as StiDbCategory;

            if (selected == null)
                return;

            selected.ProcessViewData();
        }

        private void ButtonFindComponent_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Clearing the box selects All first, so the rebuilt list keeps All selected and the
            // full view returns.
            if (string.IsNullOrEmpty(buttonFindComponent.Text))
            {
                this.SelectAllCategory();
                this.ProcessFindComponent();
            }
        }

        private void ButtonFindComponent_Find(object sender, EventArgs e)
        {
            this.ProcessFindComponent();
        }

        /// <summary>
        /// Runs once, since the button hides itself. PrepareItems is needed so the new adapters
        /// reach finalItems, and All is selected so the user sees them in the grouped view.
        /// </summary>
        private void ButtonShowMoreDataSources_Click(object sender, RoutedEventArgs e)
        {
            buttonShowMoreDataSources.Visibility = Visibility.Collapsed;
            showMoreDataSources = true;
            AddAdapters();
            cacheCategories[StiDbCategoryType.All].PrepareItems();

            SelectAllCategory();

            RefreshCategoriesList();
            RefreshSelectedViewData();
        }

        /// <summary>
        /// Unsubscribing first makes the fetch run only once, even if Loaded is raised again.
        /// </summary>
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= This_Loaded;
            await FetchCloudDatabasesAsync();
        }

        /// <summary>
        /// Escape works in two steps: the first clears a non-empty search, which resets the view
        /// through TextChanged, and the next one closes the window.
        /// </summary>
        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;

                if (buttonFindComponent.Text.Length > 0)
                    buttonFindComponent.Text = string.Empty;
                else
                    Close();
            }
        }

        /// <summary>
        /// Saves the window placement, then reloads the settings, writes the skip-schema choice and
        /// saves them, so the next window opens with the same check box state.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(770, 440));

            StiSettings.Load();
            StiSettings.Set("PriviVelSelectWindow", "SkipSchemaWizard",
                checkBoxSkipSchemaWizard.IsChecked.GetValueOrDefault());
            StiSettings.Save();
        }
        #endregion
    }
}
