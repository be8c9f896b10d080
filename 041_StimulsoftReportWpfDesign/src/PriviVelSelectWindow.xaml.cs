/*
 * Implements a WPF dialog for choosing where a new data source comes from: a connection already in
 * the report, a database type, an object adapter or a recently used connection. Build turns every
 * choice into a PriviVelItem and files it into one or more StiDbCategory buckets. The All category
 * also keeps report connections, recent connections and a favorite split in separate lists.
 * Selecting a category or typing in the search box makes that category clear and refill the shared
 * panelItems with group headers and cached buttons, filtered by a case-insensitive substring
 * match. A button click returns its item to ButtonItemClick, which stores the choice in
 * SelectedDatabase, CreatedDatabase or AdapterService and sets DialogResult. Favorite and pinned
 * flags are persisted through StiSettings and the shared StiRecentConnections instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class PriviVelSelectWindow : StiWindow
    {
        #region Enums
        /// <summary>
        /// Chooses which control GetControl builds for an item. FavoriteButton is a database button
        /// with a favorite toggle. ToggleButton is a plain button, used for report connections and
        /// adapters. RecentFavoriteButton is a pin button with a Remove context menu, used for
        /// recent connections.
        /// </summary>
        internal enum StiDbButtonType
        {
            FavoriteButton,
            ToggleButton,
            RecentFavoriteButton
        }

        /// <summary>
        /// Category kinds. Besides naming the list-box entries, the numeric order of these values
        /// fixes the order of the per-type groups in the All view, because ProcessAllViewData walks
        /// Enum.GetValues, which returns the values sorted by number. Moving a value therefore
        /// moves its group.
        /// </summary>
        internal enum StiDbCategoryType
        {
            All,
            ReportConnection,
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
        #endregion

        #region StiDbCategory
        /// <summary>
        /// One entry of the category list box. It owns the items of its category and renders them
        /// into the window's panelItems. The All instance also uses ReportConnectionItems,
        /// RecentItems and the favorite/non-favorite split made by PrepareItems to draw several
        /// labelled groups in one view.
        /// </summary>
        internal class StiDbCategory
        {
            #region Fields
            private PriviVelSelectWindow form;

            /// <summary>
            /// Group header grids are created once on first use and reused on later redraws. Each
            /// redraw clears panelItems first, so a cached grid is detached before it is added
            /// again.
            /// </summary>
            private Grid labelReportConnection;
            private Grid labelFavorite;
            private Grid labelRecent;
            private Grid labelGroup;

            /// <summary>
            /// Both lists are filled by PrepareItems and read only by the All view: finalItems
            /// holds non-favorite databases followed by adapters, and favoriteItems holds the
            /// favorite databases.
            /// </summary>
            private List<PriviVelItem> finalItems = new List<PriviVelItem>();
            private List<PriviVelItem> favoriteItems = new List<PriviVelItem>();
            #endregion

            #region Properties
            /// <summary>
            /// RecentItems and ReportConnectionItems are filled only on the All category. Items
            /// holds the category's own entries; for All, that is every database type and adapter.
            /// </summary>
            public List<PriviVelItem> RecentItems { get; set; } = new List<PriviVelItem>();
            public List<PriviVelItem> ReportConnectionItems { get; set; } = new List<PriviVelItem>();
            public List<PriviVelItem> Items { get; set; } = new List<PriviVelItem>();
            #endregion

            /// <summary>
            /// Keeps the window so rendering can reach its panelItems and search box.
            /// </summary>
            public StiDbCategory(StiDbCategoryType categoryType, PriviVelSelectWindow form)
            {
                this.CategoryType = categoryType;
                this.form = form;
            }

            public StiDbCategoryType CategoryType { get; }

            /// <summary>
            /// Builds a header strip 504 pixels wide and 24 high, with the given text at its bottom
            /// left. Callers set its Margin.
            /// </summary>
            public Grid GetGroupLabel(string text)
            {
                var label = new StiLabel
                {
                    Text = text,
                    FontSize = 11,
                    Margin = new Thickness(4, 0, 0, 0),
                    VerticalAlignment = VerticalAlignment.Bottom,
                    HorizontalAlignment = HorizontalAlignment.Left
                };

                var gridLabel = new Grid
                {
                    Background = StiThemeSkinV3.Office23GroupBoxHeaderFill,
                    Width = 504,
                    Height = 24,
                    Children = { label }
                };

                return gridLabel;
            }

            public string GetName()
            {
                return GetName(this.CategoryType);
            }

            /// <summary>
            /// Maps a category to its display text. Some names come from localization and others
            /// are fixed strings; an unknown value gives an empty string.
            /// </summary>
            private string GetName(StiDbCategoryType categoryType)
            {
                switch (categoryType)
                {
                    case StiDbCategoryType.All:
                        return StiLocalization.Get("PropertyEnum", "StiRestrictionsAll");

                    case StiDbCategoryType.ReportConnection:
                        return StiLocalization.Get("FormDatabaseEdit", "ReportConnections");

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
                        return string.Empty;
                }
            }

            /// <summary>
            /// Must run after Items is complete and each item's IsFavorite is set, because it takes
            /// a snapshot of the split. Favorites and non-favorites are each sorted by
            /// ConnectionOrder, and adapters by ServiceName. Favorites are kept apart so the All
            /// view lists them once, under the Favorites header, rather than also in their type
            /// group. Items with neither Database nor Adapter are dropped.
            /// </summary>
            public void PrepareItems()
            {
                this.favoriteItems = this.Items
                    .Where(x => x.Database != null && x.IsFavorite)
                    .OrderBy(x => x.Database.ConnectionOrder)
                    .ToList();

                var noFavoriteItems = this.Items
                    .Where(x => x.Database != null && !x.IsFavorite)
                    .OrderBy(x => x.Database.ConnectionOrder)
                    .ToList();

                var adapterItems = this.Items
                    .Where(x => x.Adapter != null)
                    .OrderBy(x => x.Adapter.ServiceName)
                    .ToList();

                // Cleared before refilling so a repeated call does not duplicate entries.
                this.finalItems.Clear();
                this.finalItems.AddRange(noFavoriteItems);
                this.finalItems.AddRange(adapterItems);
            }

            /// <summary>
            /// Redraws panelItems for this category with the current search text. It is called on
            /// selection change, on search text change and after a removal.
            /// </summary>
            public void ProcessViewData()
            {
                if (this.CategoryType == StiDbCategoryType.All)
                    ProcessAllViewData();
                else
                    ProcessDefaultViewData();
            }

            /// <summary>
            /// Draws up to three fixed sections (report connections, favorites, recent), then one
            /// section per category type from finalItems. A section whose filtered list is empty is
            /// skipped, so no header ever appears on its own.
            /// </summary>
            private void ProcessAllViewData()
            {
                // Clearing detaches every control, including cached buttons and headers, so all of
                // them can be added again below.
                form.panelItems.Children.Clear();

                if (this.labelReportConnection == null)
                {
                    this.labelReportConnection = GetGroupLabel(StiLocalization.Get("FormDatabaseEdit", "ReportConnections"));
                    this.labelFavorite = GetGroupLabel(StiLocalization.Get("FormDatabaseEdit", "Favorites"));
                    this.labelRecent = GetGroupLabel(StiLocalization.Get("FormDatabaseEdit", "RecentConnections"));
                }

                var list = new List<Control>();

                if (this.ReportConnectionItems.Count > 0)
                {
                    // An empty search shows every item. Otherwise an item stays if its Text
                    // contains the search text, with both sides lowered using the invariant
                    // culture, so "sql" matches "PostgreSQL".
                    if (string.IsNullOrEmpty(form.buttonFindComponent.Text))
                    {
                        foreach (var databaseItem in this.ReportConnectionItems)
                        {
                            list.Add(databaseItem.GetControl());
                        }
                    }
                    else
                    {
                        foreach (var databaseItem in this.ReportConnectionItems.Where(x => x.Text.ToLowerInvariant().Contains(form.buttonFindComponent.Text.ToLowerInvariant())).ToList())
                        {
                            list.Add(databaseItem.GetControl());
                        }
                    }

                    if (list.Count > 0)
                    {
                        // Only the first child in the panel gets no top gap. Any later header gets
                        // 6 pixels above it to separate it from the buttons before it.
                        this.labelReportConnection.Margin = form.panelItems.Children.Count == 0 ? new Thickness(0) : new Thickness(0, 6, 0, 0);
                        form.panelItems.Children.Add(this.labelReportConnection);
                        foreach (var control in list)
                        {
                            form.panelItems.Children.Add(control);
                        }
                    }
                }

                // A fresh list per section, so controls collected for one section are not carried
                // into the next.
                list = new List<Control>();

                if (this.favoriteItems.Count > 0)
                {
                    if (string.IsNullOrEmpty(form.buttonFindComponent.Text))
                    {
                        foreach (var databaseItem in this.favoriteItems)
                        {
                            list.Add(databaseItem.GetControl());
                        }
                    }
                    else
                    {
                        foreach (var databaseItem in this.favoriteItems.Where(x => x.Text.ToLowerInvariant().Contains(form.buttonFindComponent.Text.ToLowerInvariant())).ToList())
                        {
                            list.Add(databaseItem.GetControl());
                        }
                    }

                    if (list.Count > 0)
                    {
                        this.labelFavorite.Margin = form.panelItems.Children.Count == 0 ? new Thickness(0) : new Thickness(0, 6, 0, 0);
                        form.panelItems.Children.Add(this.labelFavorite);
                        foreach (var control in list)
                        {
                            form.panelItems.Children.Add(control);
                        }
                    }
                }

                list = new List<Control>();

                if (this.RecentItems.Count > 0)
                {
                    if (string.IsNullOrEmpty(form.buttonFindComponent.Text))
                    {
                        foreach (var databaseItem in this.RecentItems)
                        {
                            list.Add(databaseItem.GetControl());
                        }
                    }
                    else
                    {
                        foreach (var databaseItem in this.RecentItems.Where(x => x.Text.ToLowerInvariant().Contains(form.buttonFindComponent.Text.ToLowerInvariant())).ToList())
                        {
                            list.Add(databaseItem.GetControl());
                        }
                    }

                    if (list.Count > 0)
                    {
                        this.labelRecent.Margin = form.panelItems.Children.Count == 0 ? new Thickness(0) : new Thickness(0, 6, 0, 0);
                        form.panelItems.Children.Add(this.labelRecent);
                        foreach (var control in list)
                        {
                            form.panelItems.Children.Add(control);
                        }
                    }
                }

                // Empties the list left from the recent section, because the per-type loop reuses
                // this single list and clears it after each type.
                list.Clear();

                // Walks the types in enum order. ReportConnection, Favorites and Recent never
                // match here, because finalItems holds only non-favorite database items tagged
                // with their connection type plus adapters tagged Objects. Example: SQL items form
                // the first group after the fixed sections, and Objects the last.
                foreach (StiDbCategoryType catType in Enum.GetValues(typeof(StiDbCategoryType)))
                {
                    var databaseItems = this.finalItems.Where(i => i.CategoryType == catType);
                    // Count() runs the deferred Where, so types with no items are skipped before
                    // any header is built.
                    if (databaseItems.Count() == 0) continue;

                    if (string.IsNullOrEmpty(form.buttonFindComponent.Text))
                    {
                        foreach (var databaseItem in databaseItems)
                        {
                            list.Add(databaseItem.GetControl());
                        }
                    }
                    else
                    {
                        foreach (var databaseItem in databaseItems.Where(x => x.Text.ToLowerInvariant().Contains(form.buttonFindComponent.Text.ToLowerInvariant())).ToList())
                        {
                            list.Add(databaseItem.GetControl());
                        }
                    }

                    if (list.Count > 0)
                    {
                        // Per-type headers are built anew on each redraw, unlike the three cached
                        // fixed headers.
                        Grid gridLabel = GetGroupLabel(GetName(catType));
                        gridLabel.Margin = form.panelItems.Children.Count == 0 ? new Thickness(0) : new Thickness(0, 6, 0, 0);
                        form.panelItems.Children.Add(gridLabel);
                        foreach (var control in list)
                        {
                            form.panelItems.Children.Add(control);
                        }
                    }

                    list.Clear();
                }
            }

            /// <summary>
            /// Single-group view for every category except All. The category's header is always
            /// shown, even when the search leaves no buttons, and it is followed by the matching
            /// items in Items order.
            /// </summary>
            private void ProcessDefaultViewData()
            {
                form.panelItems.Children.Clear();

                if (this.labelGroup == null)
                {
                    this.labelGroup = GetGroupLabel(GetName());
                }

                form.panelItems.Children.Add(this.labelGroup);

                var list = new List<Control>();

                if (string.IsNullOrEmpty(form.buttonFindComponent.Text))
                {
                    foreach (var databaseItem in this.Items)
                    {
                        list.Add(databaseItem.GetControl());
                    }
                }
                else
                {
                    foreach (var databaseItem in this.Items.Where(x => x.Text.ToLowerInvariant().Contains(form.buttonFindComponent.Text.ToLowerInvariant())).ToList())
                    {
                        list.Add(databaseItem.GetControl());
                    }
                }

                foreach (var control in list)
                {
                    form.panelItems.Children.Add(control);
                }
            }

            /// <summary>
            /// The list box shows category entries through this text.
            /// </summary>
            public override string ToString()
            {
                return GetName();
            }
        }
        #endregion

        #region PriviVelItem
        /// <summary>
        /// One selectable choice. Each constructor sets one of Database, Adapter or Recent, and
        /// ButtonItemClick checks them in that order to decide what the dialog returns. The same
        /// item object can sit in several categories (its type, Favorites and All), so they all
        /// share its one cached control.
        /// </summary>
        internal class PriviVelItem
        {
            #region Fields
            internal PriviVelSelectWindow form;

            private Image image;
            private StiDbButtonType buttonType;
            private string tooltip;
            private Control control;
            #endregion

            #region Properties
            /// <summary>
            /// True only for items built from connections already in the report. ButtonItemClick
            /// then returns such an item through CreatedDatabase instead of SelectedDatabase.
            /// </summary>
            public bool IsCreatedConnection { get; }

            public string Text { get; }

            public PriviVel Database { get; }

            public StiDataAdapterService Adapter { get; }

            public StiRecentConnections.Connection Recent { get; }

            public bool IsFavorite { get; set; }

            /// <summary>
            /// Nullable because recent-connection items are built without a category. Adapter items
            /// are always Objects.
            /// </summary>
            public StiDbCategoryType? CategoryType { get; set; }
            #endregion

            public PriviVelItem(PriviVelSelectWindow form, PriviVel database, string text, Image image, StiDbButtonType buttonType, StiDbCategoryType categoryType, bool isCreatedConnection = false)
            {
                this.form = form;
                this.Database = database;
                this.Text = text;
                this.image = image;
                this.buttonType = buttonType;
                this.CategoryType = categoryType;
                this.IsCreatedConnection = isCreatedConnection;
            }

            /// <summary>
            /// Adapter item; the category is fixed to Objects whatever list it is added to.
            /// </summary>
            public PriviVelItem(PriviVelSelectWindow form, StiDataAdapterService adapter, string text, Image image, StiDbButtonType buttonType)
            {
                this.form = form;
                this.Adapter = adapter;
                this.Text = text;
                this.image = image;
                this.buttonType = buttonType;
                this.CategoryType = StiDbCategoryType.Objects;
            }

            /// <summary>
            /// Recent-connection item. The tooltip carries the connection details shown on hover,
            /// and CategoryType stays null.
            /// </summary>
            public PriviVelItem(PriviVelSelectWindow form, StiRecentConnections.Connection recent, string text, string tooltip, Image image, StiDbButtonType buttonType)
            {
                this.form = form;
                this.Recent = recent;
                this.Text = text;
                this.tooltip = tooltip;
                this.image = image;
                this.buttonType = buttonType;
            }

            /// <summary>
            /// Builds the button on the first call and returns the same instance afterwards, so the
            /// favorite or pin state shown on it and its event handlers survive redraws. Every
            /// button type is 164 by 42 pixels and carries this item in Tag, which the click
            /// handlers read back.
            /// </summary>
            public Control GetControl()
            {
                if (control == null)
                {
                    switch (this.buttonType)
                    {
                        // The favorite button starts from IsFavorite, which Build set from the
                        // stored settings.
                        case StiDbButtonType.FavoriteButton:
                            {
                                var button = new DatabaseButtonWithFavorite
                                {
                                    Tag = this,
                                    Margin = new Thickness(0, 6, 6, 0),
                                    Height = 42,
                                    Width = 164,
                                    Text = this.Text,
                                    Icon = this.image,
                                    IsFavorite = this.IsFavorite,
                                };

                                button.Click += new RoutedEventHandler(Button_Click);
                                button.FavoriteClick += new EventHandler(this.ButtonFavorite_FavoriteClick);

                                this.control = button;
                                break;
                            }
                        case StiDbButtonType.ToggleButton:
                            {
                                var button = new DatabaseButtonWithFavorite
                                {
                                    Tag = this,
                                    Margin = new Thickness(0, 6, 6, 0),
                                    Height = 42,
                                    Width = 164,
                                    Text = this.Text,
                                    Icon = this.image
                                };

                                button.Click += new RoutedEventHandler(Button_Click);

                                this.control = button;
                                break;
                            }
                        // Recent items get the pin variant. Its starting state comes from
                        // IsFavorite, which Build copies from the pinned flag, and it has a Remove
                        // context menu.
                        case StiDbButtonType.RecentFavoriteButton:
                            {
                                var button = new DatabaseButtonWithPin
                                {
                                    Tag = this,
                                    Margin = new Thickness(0, 6, 6, 0),
                                    Height = 42,
                                    Width = 164,
                                    Text = this.Text,
                                    Icon = this.image,
                                    IsFavorite = this.IsFavorite,
                                    ContextMenu = GetConextMenu(this)
                                };

                                button.Click += new RoutedEventHandler(Button_Click);
                                button.FavoriteClick += new EventHandler(this.ButtonRecent_FavoriteClick);

                                // The tooltip is attached only when one was passed to the recent
                                // constructor.
                                if (this.tooltip != null) button.ToolTip = StiToolTipHelper.Get(this.tooltip, System.Windows.Controls.Primitives.PlacementMode.Bottom);

                                this.control = button;
                                break;
                            }
                    }
                }

                return this.control;
            }

            /// <summary>
            /// Flips the pinned flag of the recent connection and saves the shared recent list,
            /// when one exists, so the pin persists for later openings.
            /// </summary>
            private void ButtonRecent_FavoriteClick(object sender, EventArgs e)
            {
                Recent.Pinned = !Recent.Pinned;
                StiRecentConnections.RecentConnections?.Save();
            }

            /// <summary>
            /// Stores the button's current IsFavorite in the DatabaseSelectWindow section, under
            /// the database type name followed by "IsFavorite". Build reads the same key to place
            /// the item in Favorites the next time the window is built.
            /// </summary>
            private void ButtonFavorite_FavoriteClick(object sender, EventArgs e)
            {
                var button = (DatabaseButtonWithFavorite)sender;
                StiSettings.Set("DatabaseSelectWindow", this.Database.GetType().Name + "IsFavorite", button.IsFavorite);
            }

            /// <summary>
            /// Context menu with a single Remove entry. The menu item's Tag carries the item, so
            /// the click handler knows what to remove.
            /// </summary>
            private StiContextMenu GetConextMenu(PriviVelItem databaseItem)
            {
                var contextMenu = new StiContextMenu();
                var menuItem = new StiMenuItem
                {
                    Header = StiLocalization.Get("Buttons", "Remove"),
                    Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Remove()),
                    Tag = databaseItem
                };
                menuItem.Click += this.MenuItemRemove_Click;
                contextMenu.Items.Add(menuItem);
                return contextMenu;
            }

            /// <summary>
            /// Forwards the removal to the window, which updates its caches and redraws.
            /// </summary>
            private void MenuItemRemove_Click(object sender, RoutedEventArgs e)
            {
                var menuItem = (StiMenuItem)sender;
                var item = (PriviVelItem)menuItem.Tag;
                this.form.ButtonRemoveItemClick(item);
            }
            /// <summary>
            /// Forwards any item click to the window; GetControl set the Tag to this item.
            /// </summary>
            private void Button_Click(object sender, RoutedEventArgs e)
            {
                var button = (Button)sender;
                var item = (PriviVelItem)button.Tag;
                this.form.ButtonItemClick(item);
            }
        }
        #endregion

        #region DatabaseRecentFavoriteButton
        /// <summary>
        /// Button sized like the item buttons. It keeps the item, an icon and a favorite flag, and
        /// shows the text as its content.
        /// </summary>
        internal class DatabaseRecentFavoriteButton : System.Windows.Controls.Button
        {
            private PriviVelItem item;
            private System.Windows.Controls.Image icon;
            private bool isFavorite;

            public DatabaseRecentFavoriteButton(PriviVelItem item, string text, System.Windows.Controls.Image icon)
            {
                this.item = item;
                this.Content = text;
                this.icon = icon;
                this.Width = 164;
                this.Height = 42;
            }

            public bool IsFavorite
            {
                get
                {
                    return isFavorite;
                }
                set
                {
                    this.isFavorite = value;
                }
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Button dimensions; they match the sizes set in GetControl.
        /// </summary>
        private const int ButtonWidth = 164;
        private const int ButtonHeight = 42;

        private StiReport report;

        /// <summary>
        /// Set to true when a recent connection is chosen.
        /// </summary>
        internal bool UseOriginalName;

        /// <summary>
        /// categories keeps the display order for the list box. cacheCategories indexes the same
        /// instances by type, for direct lookup while items are distributed.
        /// </summary>
        private List<StiDbCategory> categories = new List<StiDbCategory>();
        private Dictionary<StiDbCategoryType, StiDbCategory> cacheCategories = new Dictionary<StiDbCategoryType, StiDbCategory>();
        #endregion

        #region Properties
        /// <summary>
        /// Results the caller reads after the dialog closes. Each click in ButtonItemClick sets at
        /// most one of AdapterService, SelectedDatabase or CreatedDatabase.
        /// </summary>
        public StiDataAdapterService AdapterService { get; private set; }

        public PriviVel SelectedDatabase { get; private set; }

        public PriviVel CreatedDatabase { get; private set; }

        /// <summary>
        /// IsChecked is nullable, so comparing with true treats an indeterminate state as
        /// unchecked.
        /// </summary>
        public bool SkipSchemaWizard
        {
            get
            {
                return (this.checkBoxSkipSchemaWizard.IsChecked == true);
            }
        }
        #endregion

        /// <summary>
        /// Window state loads with a default size of 770 by 440. StiSettings.Load runs before both
        /// the checkbox read and Build, because Build reads each database's favorite flag from the
        /// same settings. Focus goes to the search box so typing filters at once.
        /// </summary>
        public PriviVelSelectWindow(StiReport report)
        {
            this.InitializeComponent();
            this.report = report;

            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(770, 440), false);

            StiSettings.Load();
            this.checkBoxSkipSchemaWizard.IsChecked = StiSettings.GetBool("PriviVelSelectWindow", "SkipSchemaWizard", false);

            Build();
            Localize();

            this.buttonFindComponent.Focus();
        }

        private void Localize()
        {
            this.Title = StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew");
            this.checkBoxSkipSchemaWizard.Content = StiLocalization.Get("FormDictionaryDesigner", "SkipSchemaWizard");
            this.buttonCancel.Content = StiLocalization.GetCleaned("Buttons", "Cancel");
        }

        #region Events
        /// <summary>
        /// Escape closes the window. The search box handles Escape first when it holds text.
        /// </summary>
        private void StiWindow_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }
        #endregion

        /// <summary>
        /// Builds everything once. It creates the categories and fills them from report
        /// connections, available database types, object adapters and recent connections. It then
        /// splits the All view, fills the list box and wires the search box. Each database item
        /// goes into its type category and All, and also into Favorites when flagged, so one item
        /// object is shared by up to three categories.
        /// </summary>
        private void Build()
        {
            this.categories.Add(new StiDbCategory(StiDbCategoryType.All, this));
            this.categories.Add(new StiDbCategory(StiDbCategoryType.ReportConnection, this));
            this.categories.Add(new StiDbCategory(StiDbCategoryType.Favorites, this));
            this.categories.Add(new StiDbCategory(StiDbCategoryType.Recent, this));
            this.categories.Add(new StiDbCategory(StiDbCategoryType.SQL, this));
            this.categories.Add(new StiDbCategory(StiDbCategoryType.NoSQL, this));
            this.categories.Add(new StiDbCategory(StiDbCategoryType.Azure, this));
            this.categories.Add(new StiDbCategory(StiDbCategoryType.Google, this));
            this.categories.Add(new StiDbCategory(StiDbCategoryType.OnlineServices, this));
            this.categories.Add(new StiDbCategory(StiDbCategoryType.File, this));
            this.categories.Add(new StiDbCategory(StiDbCategoryType.Rest, this));
            this.categories.Add(new StiDbCategory(StiDbCategoryType.Objects, this));

            // Dictionary.Add would throw on a repeated type, so each category type is added only
            // once in the list above.
            foreach (StiDbCategory cat in this.categories)
            {
                this.cacheCategories.Add(cat.CategoryType, cat);
            }

            #region Report Connections

            // A null report gives null here, and then no report connections are shown. Otherwise
            // only connections that the dictionary's restrictions allow to be shown are kept.
            var connections = this.report?.Dictionary.Databases.ToList()
                .Where(x => this.report.Dictionary.Restrictions.IsAllowShow(x.Name, StiDataType.DataBase)).ToList();

            if (connections != null && connections.Count > 0)
            {
                foreach (PriviVel connection in connections)
                {
                    var icon = this.GetDatabaseIcon(connection);
                    // Report connections use a plain button. They go into the All view's separate
                    // ReportConnectionItems list, not its Items, so PrepareItems never mixes them
                    // into the per-type groups.
                    var item = new PriviVelItem(this, connection, connection.Name, icon, StiDbButtonType.ToggleButton, StiDbCategoryType.ReportConnection, true);
                    this.cacheCategories[StiDbCategoryType.ReportConnection].Items.Add(item);
                    this.cacheCategories[StiDbCategoryType.All].ReportConnectionItems.Add(item);
                }
            }
            #endregion

            #region All databases

            // Database services grouped by connection type. Only the seven types read below become
            // items.
            var databases = this.GetAllAvailableDatabases();

            #region SQL
            if (databases.ContainsKey(StiConnectionType.SQL))
            {
                // Each group is re-sorted by ConnectionOrder, so buttons follow that order within
                // the type.
                var types = databases[StiConnectionType.SQL].OrderBy(x => x.ConnectionOrder);
                foreach (PriviVel database in types)
                {
                    var icon = this.GetDatabaseIcon(database);
                    var item = new PriviVelItem(this, database, database.ServiceName, icon, StiDbButtonType.FavoriteButton, StiDbCategoryType.SQL);

                    // A stored favorite flag also puts the item into Favorites and sets
                    // IsFavorite. PrepareItems later uses that flag to move the item into the All
                    // view's Favorites section.
                    if (StiSettings.GetBool("DatabaseSelectWindow", database.GetType().Name + "IsFavorite", false))
                    {
                        this.cacheCategories[StiDbCategoryType.Favorites].Items.Add(item);
                        item.IsFavorite = true;
                    }

                    this.cacheCategories[StiDbCategoryType.SQL].Items.Add(item);
                    this.cacheCategories[StiDbCategoryType.All].Items.Add(item);
                }
            }
            #endregion

            #region NoSQL
            if (databases.ContainsKey(StiConnectionType.NoSQL))
            {
                var types = databases[StiConnectionType.NoSQL].OrderBy(x => x.ConnectionOrder);
                foreach (PriviVel database in types)
                {
                    var icon = this.GetDatabaseIcon(database);
                    var item = new PriviVelItem(this, database, database.ServiceName, icon, StiDbButtonType.FavoriteButton, StiDbCategoryType.NoSQL);

                    if (StiSettings.GetBool("DatabaseSelectWindow", database.GetType().Name + "IsFavorite", false))
                    {
                        this.cacheCategories[StiDbCategoryType.Favorites].Items.Add(item);
                        item.IsFavorite = true;
                    }

                    this.cacheCategories[StiDbCategoryType.NoSQL].Items.Add(item);
                    this.cacheCategories[StiDbCategoryType.All].Items.Add(item);
                }
            }
            #endregion

            #region Azure
            if (databases.ContainsKey(StiConnectionType.Azure))
            {
                var types = databases[StiConnectionType.Azure].OrderBy(x => x.ConnectionOrder);
                foreach (PriviVel database in types)
                {
                    var icon = this.GetDatabaseIcon(database);
                    var item = new PriviVelItem(this, database, database.ServiceName, icon, StiDbButtonType.FavoriteButton, StiDbCategoryType.Azure);

                    if (StiSettings.GetBool("DatabaseSelectWindow", database.GetType().Name + "IsFavorite", false))
                    {
                        this.cacheCategories[StiDbCategoryType.Favorites].Items.Add(item);
                        item.IsFavorite = true;
                    }

                    this.cacheCategories[StiDbCategoryType.Azure].Items.Add(item);
                    this.cacheCategories[StiDbCategoryType.All].Items.Add(item);
                }
            }
            #endregion

            #region Google
            if (databases.ContainsKey(StiConnectionType.Google))
            {
                var types = databases[StiConnectionType.Google].OrderBy(x => x.ConnectionOrder);
                foreach (PriviVel database in types)
                {
                    var icon = this.GetDatabaseIcon(database);
                    var item = new PriviVelItem(this, database, database.ServiceName, icon, StiDbButtonType.FavoriteButton, StiDbCategoryType.Google);

                    if (StiSettings.GetBool("DatabaseSelectWindow", database.GetType().Name + "IsFavorite", false))
                    {
                        this.cacheCategories[StiDbCategoryType.Favorites].Items.Add(item);
                        item.IsFavorite = true;
                    }

                    this.cacheCategories[StiDbCategoryType.Google].Items.Add(item);
                    this.cacheCategories[StiDbCategoryType.All].Items.Add(item);
                }
            }
            #endregion

            #region Online Services
            if (databases.ContainsKey(StiConnectionType.OnlineServices))
            {
                var types = databases[StiConnectionType.OnlineServices].OrderBy(x => x.ConnectionOrder);
                foreach (PriviVel database in types)
                {
                    var icon = this.GetDatabaseIcon(database);
                    var item = new PriviVelItem(this, database, database.ServiceName, icon, StiDbButtonType.FavoriteButton, StiDbCategoryType.OnlineServices);

                    if (StiSettings.GetBool("DatabaseSelectWindow", database.GetType().Name + "IsFavorite", false))
                    {
                        this.cacheCategories[StiDbCategoryType.Favorites].Items.Add(item);
                        item.IsFavorite = true;
                    }

                    this.cacheCategories[StiDbCategoryType.OnlineServices].Items.Add(item);
                    this.cacheCategories[StiDbCategoryType.All].Items.Add(item);
                }
            }
            #endregion

            #region Rest
            // Rest is added before File here, but the All view still shows File first because it
            // follows the enum order.
            if (databases.ContainsKey(StiConnectionType.Rest))
            {
                var types = databases[StiConnectionType.Rest].OrderBy(x => x.ConnectionOrder);
                foreach (PriviVel database in types)
                {
                    var icon = this.GetDatabaseIcon(database);
                    var item = new PriviVelItem(this, database, database.ServiceName, icon, StiDbButtonType.FavoriteButton, StiDbCategoryType.Rest);

                    if (StiSettings.GetBool("DatabaseSelectWindow", database.GetType().Name + "IsFavorite", false))
                    {
                        this.cacheCategories[StiDbCategoryType.Favorites].Items.Add(item);
                        item.IsFavorite = true;
                    }

                    this.cacheCategories[StiDbCategoryType.Rest].Items.Add(item);
                    this.cacheCategories[StiDbCategoryType.All].Items.Add(item);
                }
            }
            #endregion

            #region File
            if (databases.ContainsKey(StiConnectionType.File))
            {
                var types = databases[StiConnectionType.File].OrderBy(x => x.ConnectionOrder);
                foreach (PriviVel database in types)
                {
                    var icon = this.GetDatabaseIcon(database);
                    var item = new PriviVelItem(this, database, database.ServiceName, icon, StiDbButtonType.FavoriteButton, StiDbCategoryType.File);

                    if (StiSettings.GetBool("DatabaseSelectWindow", database.GetType().Name + "IsFavorite", false))
                    {
                        this.cacheCategories[StiDbCategoryType.Favorites].Items.Add(item);
                        item.IsFavorite = true;
                    }

                    this.cacheCategories[StiDbCategoryType.File].Items.Add(item);
                    this.cacheCategories[StiDbCategoryType.All].Items.Add(item);
                }
            }
            #endregion
            #endregion

            #region Adapters
            
            // Only enabled services that are object adapters are offered. The user adapter is also
            // removed unless the option to show it is on, and the result of the designer
            // specification helper then replaces the list.
            var adapters = StiOptions.Services.DataAdapters.Where(x => x.ServiceEnabled && x.IsObjectAdapter).ToList();

            if (!StiOptions.Dictionary.DataAdapters.ShowUserAdapterService)
            {
                var userAdapter = adapters.FirstOrDefault(x => x.GetType() == typeof(StiUserAdapterService));
                if(userAdapter != null)
                    adapters.Remove(userAdapter);
            }

            adapters = Helpers.StiDesignerSpecificationHelper.CheckShowDatabases(adapters);

            if (adapters.Count() > 0)
            {
                // Adapters use plain buttons sorted by ServiceName; their constructor tags them
                // Objects.
                foreach (var adapter in adapters.OrderBy(x => x.ServiceName))
                {
                    var icon = this.GetAdapterIcon(adapter);
                    var item = new PriviVelItem(this, adapter, adapter.ServiceName, icon, StiDbButtonType.ToggleButton);
                    this.cacheCategories[StiDbCategoryType.Objects].Items.Add(item);
                    this.cacheCategories[StiDbCategoryType.All].Items.Add(item);
                }
            }
            #endregion

            #region Recent
            
            // A new StiRecentConnections is assigned to the static property. Item clicks, pin
            // toggles and removals later all go through this instance.
            StiRecentConnections.RecentConnections = new StiRecentConnections();
            var recentConnections = StiRecentConnections.RecentConnections.GetRecentConnections();

            if (recentConnections != null && recentConnections.Count > 0)
            {
                foreach (var item in recentConnections)
                {
                    StiRecentConnections.Connection connection = item.Connection;
                    // The tooltip lists the connection string, data path and schema path, each
                    // only when non-empty, with a line break between the parts present. For
                    // example, a connection with only a data path gives a single line.
                    var recentTooltipBuilder = new StringBuilder();

                    if (!string.IsNullOrEmpty(connection.ConnectionString))
                    {
                        recentTooltipBuilder.AppendFormat("{0} {1}", StiLocalization.Get("FormDatabaseEdit", "ConnectionString"), connection.ConnectionString);
                    }

                    if (!string.IsNullOrEmpty(connection.PathData))
                    {
                        if (recentTooltipBuilder.Length > 0)
                            recentTooltipBuilder.Append("\n");

                        recentTooltipBuilder.AppendFormat("{0} {1}", StiLocalization.Get("FormDatabaseEdit", "PathToData"), connection.PathData);
                    }

                    if (!string.IsNullOrEmpty(connection.PathSchema))
                    {
                        if (recentTooltipBuilder.Length > 0)
                            recentTooltipBuilder.Append("\n");

                        recentTooltipBuilder.AppendFormat("{0} {1}", StiLocalization.Get("FormDatabaseEdit", "PathSchema"), connection.PathSchema);
                    }

                    var icon = this.GetRecentConnectionsIcon(connection);
                    // Element 1 is the stored name after its first dot; element 0 is the bracketed
                    // service name.
                    var recentText = this.GetRecentConnectionText(connection, item.Name);

                    // IsFavorite mirrors the pinned flag, so the pin button starts in the stored
                    // state.
                    var newItem = new PriviVelItem(this, connection, recentText[1], recentTooltipBuilder.ToString(), icon, StiDbButtonType.RecentFavoriteButton)
                    {
                        IsFavorite = connection.Pinned
                    };

                    this.cacheCategories[StiDbCategoryType.Recent].Items.Add(newItem);
                    this.cacheCategories[StiDbCategoryType.All].RecentItems.Add(newItem);
                }
            }
            // Reorders recent items with pinned ones first, before anything is drawn.
            PrepareRecent();
            #endregion

            // Runs only after every database and adapter is added and favorite flags are set,
            // because PrepareItems takes a snapshot of them.
            this.cacheCategories[StiDbCategoryType.All].PrepareItems();

            #region Categories
            foreach (var category in categories)
            {
                // Categories with no Items are left out of the list box. For All, Items counts
                // only database types and adapters.
                if (category.Items.Count > 0)
                    this.listBoxCategories.Items.Add(category);
            }

            // The handler is attached before index 0 is selected, so that selection triggers the
            // first draw of the panel.
            this.listBoxCategories.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.ListBoxCategories_SelectionChanged);
            if (this.listBoxCategories.Items.Count > 0) this.listBoxCategories.SelectedIndex = 0;
            #endregion

            #region Find component
            // Search handlers are attached last, so the initial selection above clears the search
            // text before TextChanged is wired.
            this.buttonFindComponent.TextChanged += new TextChangedEventHandler(this.ButtonFindComponent_TextChanged);
            this.buttonFindComponent.KeyDown += new KeyEventHandler(this.ButtonFindComponent_KeyDown);
            #endregion
        }

        #region External methods
        /// <summary>
        /// Stable two-pass partition: pinned connections first, then unpinned, each keeping its
        /// previous relative order. Example: A, B(pinned), C, D(pinned) becomes B, D, A, C. The
        /// result replaces both the Recent category's Items and the All view's RecentItems, so both
        /// show the same order. Every item here must have Recent set, which holds because only
        /// recent items are added to this category.
        /// </summary>
        internal void PrepareRecent()
        {
            var cacheCategory = this.cacheCategories[StiDbCategoryType.Recent];
            var cacheAll = this.cacheCategories[StiDbCategoryType.All];

            var favorite = new List<PriviVelItem>();

            foreach (var item in cacheCategory.Items)
            {
                if (item.Recent.Pinned)
                {
                    favorite.Add(item);
                }
            }

            foreach (var item in cacheCategory.Items)
            {
                if (!item.Recent.Pinned)
                {
                    favorite.Add(item);
                }
            }

            cacheCategory.Items.Clear();
            cacheCategory.Items.AddRange(favorite);

            cacheAll.RecentItems.Clear();
            cacheAll.RecentItems.AddRange(favorite);
        }

        /// <summary>
        /// Redraws the category currently selected in the list box, if there is one.
        /// </summary>
        internal void RefreshSelectedViewData()
        {
            var category = this.listBoxCategories.SelectedItem as StiDbCategory;
            if (category == null) return;
            category.ProcessViewData();
        }
        #endregion

        /// <summary>
        /// Looks up the database service whose type name equals the stored adapter type; when none
        /// matches, the prefix is "[]". The text is cut after its first dot, so "Sql.Orders" gives
        /// "Orders". A name without a dot comes back whole, because IndexOf returns -1 and the cut
        /// starts at 0.
        /// </summary>
        private string[] GetRecentConnectionText(StiRecentConnections.Connection recent, string text)
        {
            var database = StiOptions.Services.Databases.FirstOrDefault(x => x.GetType().Name == recent.DataAdapterType);

            string prefix = "[" + database?.ServiceName + "]";

            return new string[] { prefix, text.Substring(text.IndexOf('.') + 1) };
        }

        #region Methods.ItemClick
        /// <summary>
        /// Does nothing when no category is selected. Database items return through CreatedDatabase
        /// or SelectedDatabase, depending on IsCreatedConnection. Adapters return through
        /// AdapterService. Recent connections return a database rebuilt from the stored entry, with
        /// UseOriginalName set. Setting DialogResult to true ends a modal ShowDialog with that
        /// result.
        /// </summary>
        internal void ButtonItemClick(PriviVelItem item)
        {
            var category = this.listBoxCategories.SelectedItem as StiDbCategory;
            if (category == null) return;

            if (item.Database != null)
            {
                if (item.IsCreatedConnection)
                    this.CreatedDatabase = item.Database;
                else
                    this.SelectedDatabase = item.Database;

                this.DialogResult = true;
            }
            else if (item.Adapter != null)
            {
                this.AdapterService = item.Adapter;
                this.DialogResult = true;
            }
            else if (item.Recent != null)
            {
                this.SelectedDatabase = StiRecentConnections.RecentConnections.GetDatabase(item.Recent);
                this.UseOriginalName = true;
                this.DialogResult = true;
            }
        }

        /// <summary>
        /// Removes a recent connection from the All view's list, the Recent category and the stored
        /// recent connections, then redraws the current view. Items without a Recent entry are ignored.
        /// </summary>
        internal void ButtonRemoveItemClick(PriviVelItem item)
        {
            if (item?.Recent != null)
            {
                var cacheAll = this.cacheCategories[StiDbCategoryType.All];
                if (cacheAll.RecentItems.Contains(item))
                    cacheAll.RecentItems.Remove(item);

                var cacheRecent = this.cacheCategories[StiDbCategoryType.Recent];
                if (cacheRecent.Items.Contains(item))
                    cacheRecent.Items.Remove(item);

                StiRecentConnections.RecentConnections.Remove(item.Recent);

                // Both lists are edited before the redraw, because the redraw rebuilds the panel
                // from them.
                this.RefreshSelectedViewData();
            }
        }
        #endregion

        #region Methods.Icon
        /// <summary>
        /// The icon lookup falls back in three steps: the image from the type's designer icon
        /// attribute, then a dictionary image matched by type name, then the generic SQL database
        /// image.
        /// </summary>
        private Image GetDatabaseIcon(PriviVel database)
        {
            var imageAttribute = StiDesignerIconAttribute.GetImage(database.GetType());
            if (imageAttribute != null) return StiWpfControlsImageHelper.GetWpfImageFromImage(imageAttribute);
            var imgname = StiControlsWpfImages.Dictionary.GetDatabaseByName(database.GetType().Name);
            if (imgname == null) imgname = StiControlsWpfImages.Dictionary.StiSqlDatabase();
            return StiControlsWpfImages.ToImage(imgname);
        }

        /// <summary>
        /// Same fallback as for databases, ending in the data table adapter image.
        /// </summary>
        private Image GetAdapterIcon(StiDataAdapterService adapter)
        {
            var imageAttribute = StiDesignerIconAttribute.GetImage(adapter.GetType());
            if (imageAttribute != null) return StiWpfControlsImageHelper.GetWpfImageFromImage(imageAttribute);
            var imgname = StiControlsWpfImages.Dictionary.GetDatabaseByName(adapter.GetType().Name);
            if (imgname == null) imgname = StiControlsWpfImages.Dictionary.StiDataTableAdapterService();
            return StiControlsWpfImages.ToImage(imgname);
        }

        /// <summary>
        /// Recent connections carry only the adapter type name, so the lookup is by that name, with
        /// the data table adapter image as fallback.
        /// </summary>
        private Image GetRecentConnectionsIcon(StiRecentConnections.Connection recent)
        {
            var imgname = StiControlsWpfImages.Dictionary.GetDatabaseByName(recent.DataAdapterType);
            if (imgname == null)
                imgname = StiControlsWpfImages.Dictionary.StiDataTableAdapterService();

            return StiControlsWpfImages.ToImage(imgname);
        }
        #endregion

        /// <summary>
        /// Groups enabled database services by ConnectionType, keeping the order of
        /// StiOptions.Services.Databases inside each list. DataWorld and QuickBooks databases are
        /// skipped unless their show options are on. Undefined databases and disabled services are
        /// always skipped. A group exists only when at least one database lands in it, which is why
        /// Build checks ContainsKey.
        /// </summary>
        private Dictionary<StiConnectionType, List<PriviVel>> GetAllAvailableDatabases()
        {
            var dict = new Dictionary<StiConnectionType, List<PriviVel>>();

            foreach (PriviVel database in StiOptions.Services.Databases)
            {
                if (database is StiDataWorldDatabase && !StiOptions.Dictionary.Databases.ShowDataWorldDatabase) continue;

                if (database is StiQuickBooksDatabase && !StiOptions.Dictionary.Databases.ShowQuickBooksDatabase) continue;

                if (database is StiUndefinedDatabase || !database.ServiceEnabled) continue;

                List<PriviVel> list;

                if (dict.ContainsKey(database.ConnectionType))
                {
                    list = dict[database.ConnectionType];
                }
                else
                {
                    list = new List<PriviVel>();
                    dict.Add(database.ConnectionType, list);
                }

                list.Add(database);
            }

            return dict;
        }

        #region Methods.Event
        /// <summary>
        /// Any change of the search text redraws the selected category with the new filter.
        /// </summary>
        private void ButtonFindComponent_TextChanged(object sender, TextChangedEventArgs e)
        {
            var category = this.listBoxCategories.SelectedItem as StiDbCategory;
            if (category == null) return;
            category.ProcessViewData();
        }

        /// <summary>
        /// With text in the box, Escape clears it and is marked handled, so handlers further along
        /// the route that skip handled events do not also act on it. With an empty box, the key
        /// passes on.
        /// </summary>
        private void ButtonFindComponent_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape && this.buttonFindComponent.Text.Length > 0)
            {
                e.Handled = true;
                this.buttonFindComponent.Text = string.Empty;
            }
        }

        /// <summary>
        /// Resets the search on every category switch. When the box held text, clearing it already
        /// fires TextChanged, which redraws the new selection; the explicit call below covers a box
        /// that was already empty.
        /// </summary>
        private void ListBoxCategories_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.buttonFindComponent.Text = "";

            var category = this.listBoxCategories.SelectedItem as StiDbCategory;
            if (category == null) return;
            category.ProcessViewData();
        }
        #endregion
    }
}
