/*
 * Presents a dialog for picking a data source for a report. It gathers database services, object
 * adapters, the report's own connections and recently used connections, sorts them into
 * categories, and closes with the user's pick exposed through SelectedDatabase, CreatedDatabase or
 * AdapterService. The constructor loads settings and window state, then calls Build, which creates
 * one StiDbCategory per category type, fills each with PriviVelItem entries and selects the first
 * non-empty category. Every selection change, search-text change or removal redraws the chosen
 * category into panelItems through ProcessViewData. Item buttons call back into ButtonItemClick or
 * ButtonRemoveItemClick, and because items are shared between categories, each keeps one cached
 * control.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using static Stimulsoft.Report.StiRecentConnections;

namespace ObtaFen.Dictionary
{
    public partial class StiCloudDatabaseSelectWindow : StiWindow
    {
        #region Enums

        /// <summary>
        /// Category kinds. Besides naming the entries of the left-hand list, the declaration order
        /// here fixes the order of the per-type groups in the All view, because ProcessAllViewData
        /// walks Enum.GetValues, which returns members in ascending value order; reordering members
        /// reorders those groups.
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

        /// <summary>
        /// Chooses the control GetControl builds: FavoriteButton and ToggleButton both yield a
        /// RibbonFavoriteButton2016, and only FavoriteButton passes IsFavorite to it, while
        /// RecentFavoriteButton yields a RibbonFavoriteButton with a Remove context menu and an
        /// optional tooltip.
        /// </summary>
        internal enum StiDbButtonType
        {
            FavoriteButton,
            ToggleButton,
            RecentFavoriteButton
        }

        #endregion

        #region Fields

        /// <summary>
        /// Report whose dictionary supplies the report connections; when it is null, Build adds no
        /// report connections.
        /// </summary>
        private StiReport report;

        /// <summary>
        /// Categories in creation order, which is also the order of the left-hand list; only those
        /// with at least one entry in Items are listed.
        /// </summary>
        private List<StiDbCategory> categories = new List<StiDbCategory>();
        /// <summary>
        /// Lookup by category type used by Build and by the recent-item helpers. Each type appears
        /// at most once, since Dictionary.Add throws on a duplicate key. The Objects key is absent
        /// in the beginner designer, so code must check ContainsKey before indexing it.
        /// </summary>
        private Dictionary<StiDbCategoryType, StiDbCategory> cacheCategories = new Dictionary<StiDbCategoryType, StiDbCategory>();

        /// <summary>
        /// Set to true only when a recent connection is chosen in ButtonItemClick; the other click
        /// paths leave it untouched.
        /// </summary>
        internal bool UseOriginalName;

        #endregion

        #region Properties

        /// <summary>
        /// Result set when an object adapter is chosen; the caller reads it after the dialog
        /// closes.
        /// </summary>
        public StiDataAdapterService AdapterService { get; private set; }

        /// <summary>
        /// Result set when a database service or a recent connection is chosen; a report connection
        /// goes to CreatedDatabase instead.
        /// </summary>
        public PriviVel SelectedDatabase { get; private set; }

        /// <summary>
        /// Result set only when one of the report's own connections is chosen, because only those
        /// items are built with isCreatedConnection true.
        /// </summary>
        public PriviVel CreatedDatabase { get; private set; }

        /// <summary>
        /// An indeterminate (null) check box state counts as false.
        /// </summary>
        public bool SkipSchemaWizard => this.checkBoxSkipSchemaWizard.IsChecked.GetValueOrDefault();

        #endregion

        #region Methods

        /// <summary>
        /// Runs after Build in the constructor and sets only the window's own texts; category names
        /// come from GetName when the list draws them.
        /// </summary>
        private void Localize()
        {
            this.Title = StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew");
            this.checkBoxSkipSchemaWizard.Content = StiLocalization.Get("FormDictionaryDesigner", "SkipSchemaWizard");
            this.buttonCancel.Content = StiLocalization.GetCleaned("Buttons", "Cancel");
        }

        /// <summary>
        /// Builds all categories and items once, in four passes: report connections, service
        /// databases grouped by connection type, object adapters, and recent connections. It then
        /// orders the recents, prepares the All view, lists the non-empty categories and wires the
        /// list and search events. Items created here are shared, so one database item can sit in
        /// its type category, in All and in Favorites at the same time.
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
            // The Objects category exists only outside the beginner designer; the Objects region
            // below depends on this.
            if (!StiOptions.Designer.IsBeginnerDesigner) this.categories.Add(new StiDbCategory(StiDbCategoryType.Objects, this));

            // Indexes the categories by type so that each region below can reach its target lists
            // directly.
            foreach (var cat in this.categories)
                this.cacheCategories.Add(cat.CategoryType, cat);

            #region Report Connections

            // With a null report the ?. chain yields null and the region is skipped. Only
            // databases that the dictionary restrictions allow to be shown are kept.
            var recentDiagrams = this.report?.Dictionary.Databases.ToList().Where(x => this.report.Dictionary.Restrictions.IsAllowShow(x.Name, StiDataType.Database)).ToList();
            if (recentDiagrams != null && recentDiagrams.Count > 0)
            {
                foreach (var recent in recentDiagrams)
                {
                    var icon = this.GetDatabaseIcon(recent);
                    // Report connections use ToggleButton and isCreatedConnection true, so a click
                    // sets CreatedDatabase. In All they go to ReportConnectionItems rather than
                    // Items, so they are drawn only in their own group and do not count toward
                    // listing All.
                    var dbItem = new PriviVelItem(this, recent, recent.Name, icon, StiDbButtonType.ToggleButton, StiDbCategoryType.ReportConnection, true);

                    this.cacheCategories[StiDbCategoryType.ReportConnection].Items.Add(dbItem);
                    this.cacheCategories[StiDbCategoryType.All].ReportConnectionItems.Add(dbItem);
                }
            }

            #endregion

            // Maps each connection type to its qualifying services. A type has a key only when at
            // least one service has it, hence the ContainsKey checks below. Any connection type
            // without a matching region below is collected but never shown.
            var dict = this.GetAllAvailableDatabases();

            #region SQL Databases

            if (dict.ContainsKey(StiConnectionType.SQL))
            {
                // Each type's entries are sorted by ConnectionOrder, which becomes the draw order
                // inside the type category.
                var databases = dict[StiConnectionType.SQL].OrderBy(x => x.ConnectionOrder);

                foreach (var database in databases)
                {
                    var icon = this.GetDatabaseIcon(database);
                    var dbItem = new PriviVelItem(this, database, database.ServiceName, icon, StiDbButtonType.FavoriteButton, StiDbCategoryType.SQL);

                    // Favourite state is persisted per service type under the
                    // "DatabaseSelectWindow" section; a service class named Foo, for example, is
                    // read from key "FooIsFavorite" and defaults to false. The same item instance
                    // is then added to Favorites, to its type category and to All.
                    if (StiSettings.GetBool("DatabaseSelectWindow", $"{database.GetType().Name}IsFavorite", false))
                    {
                        this.cacheCategories[StiDbCategoryType.Favorites].Items.Add(dbItem);
                        dbItem.IsFavorite = true;
                    }

                    this.cacheCategories[StiDbCategoryType.SQL].Items.Add(dbItem);
                    this.cacheCategories[StiDbCategoryType.All].Items.Add(dbItem);
                }
            }

            #endregion

            #region NoSQL Databases

            // Same pattern as the SQL region. The order of these regions decides the order of
            // entries in the Favorites category.
            if (dict.ContainsKey(StiConnectionType.NoSQL))
            {
                var databases = dict[StiConnectionType.NoSQL].OrderBy(x => x.ConnectionOrder);

                foreach (var database in databases)
                {
                    var icon = this.GetDatabaseIcon(database);
                    var dbItem = new PriviVelItem(this, database, database.ServiceName, icon, StiDbButtonType.FavoriteButton, StiDbCategoryType.NoSQL);

                    if (StiSettings.GetBool("DatabaseSelectWindow", $"{database.GetType().Name}IsFavorite", false))
                    {
                        this.cacheCategories[StiDbCategoryType.Favorites].Items.Add(dbItem);
                        dbItem.IsFavorite = true;
                    }

                    this.cacheCategories[StiDbCategoryType.NoSQL].Items.Add(dbItem);
                    this.cacheCategories[StiDbCategoryType.All].Items.Add(dbItem);
                }
            }

            #endregion

            #region Azure Databases

            if (dict.ContainsKey(StiConnectionType.Azure))
            {
                var databases = dict[StiConnectionType.Azure].OrderBy(x => x.ConnectionOrder);

                foreach (var database in databases)
                {
                    var icon = this.GetDatabaseIcon(database);
                    var dbItem = new PriviVelItem(this, database, database.ServiceName, icon, StiDbButtonType.FavoriteButton, StiDbCategoryType.Azure);

                    if (StiSettings.GetBool("DatabaseSelectWindow", $"{database.GetType().Name}IsFavorite", false))
                    {
                        this.cacheCategories[StiDbCategoryType.Favorites].Items.Add(dbItem);
                        dbItem.IsFavorite = true;
                    }

                    this.cacheCategories[StiDbCategoryType.Azure].Items.Add(dbItem);
                    this.cacheCategories[StiDbCategoryType.All].Items.Add(dbItem);
                }
            }

            #endregion

            #region Google Databases

            if (dict.ContainsKey(StiConnectionType.Google))
            {
                var databases = dict[StiConnectionType.Google].OrderBy(x => x.ConnectionOrder);

                foreach (var database in databases)
                {
                    var icon = this.GetDatabaseIcon(database);
                    var dbItem = new PriviVelItem(this, database, database.ServiceName, icon, StiDbButtonType.FavoriteButton, StiDbCategoryType.Google);

                    if (StiSettings.GetBool("DatabaseSelectWindow", $"{database.GetType().Name}IsFavorite", false))
                    {
                        this.cacheCategories[StiDbCategoryType.Favorites].Items.Add(dbItem);
                        dbItem.IsFavorite = true;
                    }

                    this.cacheCategories[StiDbCategoryType.Google].Items.Add(dbItem);
                    this.cacheCategories[StiDbCategoryType.All].Items.Add(dbItem);
                }
            }

            #endregion

            #region Online Services

            if (dict.ContainsKey(StiConnectionType.OnlineServices))
            {
                var databases = dict[StiConnectionType.OnlineServices].OrderBy(x => x.ConnectionOrder);

                foreach (var database in databases)
                {
                    var icon = this.GetDatabaseIcon(database);
                    var dbItem = new PriviVelItem(this, database, database.ServiceName, icon, StiDbButtonType.FavoriteButton, StiDbCategoryType.OnlineServices);

                    if (StiSettings.GetBool("DatabaseSelectWindow", $"{database.GetType().Name}IsFavorite", false))
                    {
                        this.cacheCategories[StiDbCategoryType.Favorites].Items.Add(dbItem);
                        dbItem.IsFavorite = true;
                    }

                    this.cacheCategories[StiDbCategoryType.OnlineServices].Items.Add(dbItem);
                    this.cacheCategories[StiDbCategoryType.All].Items.Add(dbItem);
                }
            }

            #endregion

            #region Rest Services

            if (dict.ContainsKey(StiConnectionType.Rest))
            {
                var databases = dict[StiConnectionType.Rest].OrderBy(x => x.ConnectionOrder);

                foreach (var database in databases)
                {
                    var icon = this.GetDatabaseIcon(database);
                    var dbItem = new PriviVelItem(this, database, database.ServiceName, icon, StiDbButtonType.FavoriteButton, StiDbCategoryType.Rest);

                    if (StiSettings.GetBool("DatabaseSelectWindow", $"{database.GetType().Name}IsFavorite", false))
                    {
                        this.cacheCategories[StiDbCategoryType.Favorites].Items.Add(dbItem);
                        dbItem.IsFavorite = true;
                    }

                    this.cacheCategories[StiDbCategoryType.Rest].Items.Add(dbItem);
                    this.cacheCategories[StiDbCategoryType.All].Items.Add(dbItem);
                }
            }

            #endregion

            #region File Databases

            // The File region runs after the Rest region, so in the Favorites category file
            // services follow REST ones, even though the enum, and with it the All view, places
            // File before Rest.
            if (dict.ContainsKey(StiConnectionType.File))
            {
                var databases = dict[StiConnectionType.File].OrderBy(x => x.ConnectionOrder);

                foreach (var database in databases)
                {
                    var icon = this.GetDatabaseIcon(database);
                    var dbItem = new PriviVelItem(this, database, database.ServiceName, icon, StiDbButtonType.FavoriteButton, StiDbCategoryType.File);

                    if (StiSettings.GetBool("DatabaseSelectWindow", $"{database.GetType().Name}IsFavorite", false))
                    {
                        this.cacheCategories[StiDbCategoryType.Favorites].Items.Add(dbItem);
                        dbItem.IsFavorite = true;
                    }

                    this.cacheCategories[StiDbCategoryType.File].Items.Add(dbItem);
                    this.cacheCategories[StiDbCategoryType.All].Items.Add(dbItem);
                }
            }

            #endregion

            #region Objects

            // Only enabled services marked as object adapters are offered, and the list is passed
            // through StiDesignerSpecificationHelper.CheckShowDatabases before use.
            var adapters = StiOptions.Services.DataAdapters.Where(x => x.ServiceEnabled && x.IsObjectAdapter).ToList();
            adapters = Helpers.StiDesignerSpecificationHelper.CheckShowDatabases(adapters);
            // When the beginner designer is active, the Objects category is not created, so the
            // adapters are skipped then.
            if (adapters.Count() > 0 && this.cacheCategories.ContainsKey(StiDbCategoryType.Objects))
            {
                // Adapters are ordered by ServiceName here; PrepareItems applies the same ordering
                // again for the All view.
                foreach (var adapter in adapters.OrderBy(x => x.ServiceName))
                {
                    var icon = this.GetAdapterIcon(adapter);
                    // The adapter constructor tags the item with the Objects category, which is
                    // how the All view groups it.
                    var dbItem = new PriviVelItem(this, adapter, adapter.ServiceName, icon, StiDbButtonType.ToggleButton);

                    this.cacheCategories[StiDbCategoryType.Objects].Items.Add(dbItem);
                    this.cacheCategories[StiDbCategoryType.All].Items.Add(dbItem);
                }
            }
            #endregion

            #region Recent Connections

            // A new instance is assigned to the shared static property each time the window
            // builds. GetDatabase and Remove in the click handlers later go through this same
            // instance.
            StiRecentConnections.RecentConnections = new StiRecentConnections();

            var recentConnections = StiRecentConnections.RecentConnections.GetRecentConnections();
            if (recentConnections != null && recentConnections.Count > 0)
            {
                foreach (var recent in recentConnections)
                {
                    var file = recent.Connection;
                    // Builds the tooltip text with one line per non-empty value among the
                    // connection string, data path and schema path, each prefixed by its localized
                    // label. The "\n" separator is added only when something precedes it, so a
                    // connection string "A" plus a schema path "S" gives two lines, the first
                    // ending in A and the second in S.
                    var sb = new System.Text.StringBuilder();

                    if (!string.IsNullOrEmpty(file.ConnectionString))
                        sb.AppendFormat("{0} {1}", StiLocalization.Get("FormDatabaseEdit", "ConnectionString"), file.ConnectionString);

                    if (!string.IsNullOrEmpty(file.PathData))
                    {
                        if (sb.Length > 0)
                            sb.Append("\n");

                        sb.AppendFormat("{0} {1}", StiLocalization.Get("FormDatabaseEdit", "PathToData"), file.PathData);
                    }

                    if (!string.IsNullOrEmpty(file.PathSchema))
                    {
                        if (sb.Length > 0)
                            sb.Append("\n");

                        sb.AppendFormat("{0} {1}", StiLocalization.Get("FormDatabaseEdit", "PathSchema"), file.PathSchema);
                    }

                    var icon = this.GetRecentConnectionsIcon(file);
                    // strings[1] drops everything up to and including the first dot of the recent
                    // name: "Group.Sales" gives "Sales". A name without a dot stays whole, because
                    // IndexOf returns -1 and Substring(0) is used.
                    var strings = this.GetRecentConnectionText(file, recent.Name);
                    var dbItem = new PriviVelItem(this, file, strings[1], sb.ToString(), icon, StiDbButtonType.RecentFavoriteButton);
                    // A pinned recent shows as a favourite on its button; PrepareRecent uses the
                    // same flag to move it to the front.
                    dbItem.IsFavorite = file.Pinned;

                    this.cacheCategories[StiDbCategoryType.Recent].Items.Add(dbItem);
                    // In All, recents go to RecentItems rather than Items, so they are drawn only
                    // in the Recent group.
                    this.cacheCategories[StiDbCategoryType.All].RecentItems.Add(dbItem);
                }
            }

            #endregion

            // Must run after all recents are added and before the first draw, so that pinned
            // entries lead both recent lists.
            this.PrepareRecent();

            // Only All needs this step; the other categories draw their Items list exactly as it
            // was filled above.
            this.cacheCategories[StiDbCategoryType.All].PrepareItems();

            foreach (var cat in this.categories)
            {
                // All is listed only when it holds database or adapter entries; its report
                // connections and recents live in separate lists and do not count.
                if (cat.Items.Count > 0)
                    this.listBoxCategories.Items.Add(cat);
            }

            // The handler is attached before SelectedIndex is set, so selecting the first category
            // raises SelectionChanged and draws it. With no listed categories, nothing is drawn.
            this.listBoxCategories.SelectionChanged += this.ListBoxCategories_SelectionChanged;
            if (this.listBoxCategories.Items.Count > 0)
                this.listBoxCategories.SelectedIndex = 0;

            this.buttonFindComponent.TextChanged += this.ButtonFindComponent_TextChanged;
            this.buttonFindComponent.KeyDown += this.ButtonFindComponent_KeyDown;
        }

        /// <summary>
        /// Reorders the recents so every pinned entry comes before every unpinned one while keeping
        /// the relative order inside each group: [A, B pinned, C, D pinned] becomes [B, D, A, C].
        /// The result replaces both the Recent category's Items and All's RecentItems, so the two
        /// stay in the same order.
        /// </summary>
        internal void PrepareRecent()
        {
            var recentCategory = this.cacheCategories[StiDbCategoryType.Recent];
            var allCategory = this.cacheCategories[StiDbCategoryType.All];

            var list = new List<PriviVelItem>();

            foreach (PriviVelItem item in recentCategory.Items)
            {
                if (item.Recent.Pinned)
                    list.Add(item);
            }

            foreach (PriviVelItem item in recentCategory.Items)
            {
                if (!item.Recent.Pinned)
                    list.Add(item);
            }

            recentCategory.Items.Clear();
            recentCategory.Items.AddRange(list);

            allCategory.RecentItems.Clear();
            allCategory.RecentItems.AddRange(list);
        }

        internal void RefreshSelectedViewData()
        {
            // Redraws the category currently selected in the list; does nothing when no category
            // is selected.
            if (!(this.listBoxCategories.SelectedItem is StiDbCategory cat)) return;

            cat.ProcessViewData();
        }

        /// <summary>
        /// Looks up the database service whose type name equals DataAdapterType. If no service
        /// matches, database is null and index 0 holds empty brackets. Only index 1 is used by the
        /// caller.
        /// </summary>
        private string[] GetRecentConnectionText(Connection recent, string text)
        {
            // Matches on the short class name, so the first registered service whose class name
            // equals the stored DataAdapterType is used.
            var database = StiOptions.Services.Databases.FirstOrDefault(x => x.GetType().Name == recent.DataAdapterType);

            return new[]
            {
                $"[{database?.ServiceName}]",
                text.Substring(text.IndexOf(".") + 1)
            };
        }

        /// <summary>
        /// Handles a click on any item button. Exactly one of Database, Adapter and Recent is set,
        /// depending on the constructor that built the item, and the checks run in that order.
        /// Every accepted click sets DialogResult to true, which in WPF closes a window shown with
        /// ShowDialog.
        /// </summary>
        internal void ButtonItemClick(PriviVelItem item)
        {
            // Nothing happens unless a category is selected, even though the selected category is
            // not otherwise used here.
            if (!(this.listBoxCategories.SelectedItem is StiDbCategory cat)) return;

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
                // Turns the recent entry back into a database object through the shared
                // recent-connections instance set up in Build.
                this.SelectedDatabase = StiRecentConnections.RecentConnections.GetDatabase(item.Recent);
                this.UseOriginalName = true;

                this.DialogResult = true;
            }
        }

        /// <summary>
        /// Removes the item from the "All" view, the Recent category and the persisted store.
        /// </summary>
        internal void ButtonRemoveItemClick(PriviVelItem item)
        {
            // Only recent items can be removed; a null item or any other kind is ignored.
            if (item?.Recent != null)
            {
                var allCategory = this.cacheCategories[StiDbCategoryType.All];
                if (allCategory.RecentItems.Contains(item))
                    allCategory.RecentItems.Remove(item);

                this.cacheCategories[StiDbCategoryType.Recent].Items.Remove(item);

                // The in-memory lists are updated first, then the store. RefreshSelectedViewData
                // then redraws, so the removed button disappears from whichever category is shown.
                StiRecentConnections.RecentConnections.Remove(item.Recent);

                this.RefreshSelectedViewData();
            }
        }

        /// <summary>
        /// Looks the icon up in three steps: an image from the type's designer icon attribute, then
        /// a 32-pixel dictionary image named after the type, then the generic SQL database image.
        /// </summary>
        private Image GetDatabaseIcon(PriviVel database)
        {
            var image = StiDesignerIconAttribute.GetImage(database.GetType());
            if (image != null)
                return StiWpfImageHelper.GetWpfImageFromImage(image);

            var wpfImage = Images.StiDesignerWpfImages.ToDesignerImage(Images.StiDesignerWpfImages.Dictionary32.GetByName(database.GetType().Name));
            return wpfImage ?? Images.StiDesignerWpfImages.ToDesignerImage(Images.StiDesignerWpfImages.Dictionary32.StiSqlDatabase());
        }

        /// <summary>
        /// Same three-step lookup as GetDatabaseIcon, but falling back to the data table adapter
        /// image.
        /// </summary>
        private Image GetAdapterIcon(StiDataAdapterService adapter)
        {
            var image = StiDesignerIconAttribute.GetImage(adapter.GetType());
            if (image != null)
                return StiWpfImageHelper.GetWpfImageFromImage(image);

            var wpfImage = Images.StiDesignerWpfImages.ToDesignerImage(Images.StiDesignerWpfImages.Dictionary32.GetByName(adapter.GetType().Name));
            return wpfImage ?? Images.StiDesignerWpfImages.ToDesignerImage(Images.StiDesignerWpfImages.Dictionary32.StiDataTableAdapterService());
        }

        /// <summary>
        /// Looks the icon up by the stored DataAdapterType name, with no attribute step, and falls
        /// back to the data table adapter image.
        /// </summary>
        private Image GetRecentConnectionsIcon(Connection recent)
        {
            return Images.StiDesignerWpfImages.ToDesignerImage(Images.StiDesignerWpfImages.Dictionary32.GetByName(recent.DataAdapterType)) ??
                Images.StiDesignerWpfImages.ToDesignerImage(Images.StiDesignerWpfImages.Dictionary32.StiDataTableAdapterService());
        }

        /// <summary>
        /// Groups the registered database services by ConnectionType, skipping the undefined
        /// database and disabled services. Each list keeps registration order until Build sorts it.
        /// Lists are created on first use, so a type has no key when none of its services qualify.
        /// </summary>
        private Dictionary<StiConnectionType, List<PriviVel>> GetAllAvailableDatabases()
        {
            var dict = new Dictionary<StiConnectionType, List<PriviVel>>();

            foreach (var database in StiOptions.Services.Databases)
            {
                if (database is StiUndefinedDatabase) continue;
                if (!database.ServiceEnabled) continue;

                List<PriviVel> databases;

                if (dict.ContainsKey(database.ConnectionType))
                    databases = dict[database.ConnectionType];
                else
                {
                    databases = new List<PriviVel>();
                    dict.Add(database.ConnectionType, databases);
                }

                databases.Add(database);
            }

            return dict;
        }

        private void ListBoxCategories_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The search text is reset on every category switch, so the newly selected category
            // starts unfiltered.
            this.buttonFindComponent.Text = "";

            if (!(this.listBoxCategories.SelectedItem is StiDbCategory cat)) return;

            cat.ProcessViewData();
        }

        /// <summary>
        /// Each text change redraws the selected category, using the current text as the filter.
        /// </summary>
        private void ButtonFindComponent_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!(this.listBoxCategories.SelectedItem is StiDbCategory cat)) return;

            cat.ProcessViewData();
        }

        private void ButtonFindComponent_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape with text present clears the search and is marked handled, which stops it
            // bubbling further, so a handler higher up such as This_KeyDown does not also close
            // the window. In an empty box, Escape passes on unhandled.
            if (e.Key == Key.Escape && this.buttonFindComponent.Text.Length > 0)
            {
                e.Handled = true;
                this.buttonFindComponent.Text = string.Empty;
            }
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // Saves position and size using the same 770 by 440 default that the constructor
            // passes to LoadStateWindow.
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(770, 440));
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The order of steps matters. InitializeComponent must create the controls before they are
        /// used. StiSettings.Load must run before the skip flag here and the favourite flags in
        /// Build are read. Build has to precede the search-box focus.
        /// </summary>
        public StiCloudDatabaseSelectWindow(StiReport report)
        {
            this.InitializeComponent();
            this.Name = StiWindowHelper.GetName(this);

            this.report = report;

            StiSettings.Load();
            // The flag is read under the "PriviVelSelectWindow" section, while favourites use
            // "DatabaseSelectWindow". The two sections are separate keys.
            this.checkBoxSkipSchemaWizard.IsChecked = StiSettings.GetBool("PriviVelSelectWindow", "SkipSchemaWizard", false);

            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(770, 440), false);
            this.Build();
            this.Localize();

            this.buttonFindComponent.Focus();
        }

        #region Nested Types

        /// <summary>
        /// One entry of the left-hand list, together with the logic that draws it into the form's
        /// panelItems. A plain category draws its Items under one label. The All category draws up
        /// to four kinds of group (report connections, favourites, recents, and one group per
        /// connection type), fed by ReportConnectionItems, favoriteItems, RecentItems and
        /// finalItems.
        /// </summary>
        internal class StiDbCategory
        {
            #region Fields

            private StiCloudDatabaseSelectWindow form;
            private Grid labelReportConnection;
            private Grid labelFavorite;
            private Grid labelRecent;
            private Grid labelGroup;

            /// <summary>
            /// All-view lists filled by PrepareItems: finalItems holds non-favourite databases
            /// followed by adapters, and favoriteItems holds favourite databases. They are
            /// snapshots, so later IsFavorite changes are not reflected until PrepareItems runs
            /// again.
            /// </summary>
            private List<PriviVelItem> finalItems = new List<PriviVelItem>();
            private List<PriviVelItem> favoriteItems = new List<PriviVelItem>();

            #endregion

            #region Properties

            public List<PriviVelItem> RecentItems { get; set; } = new List<PriviVelItem>();

            public List<PriviVelItem> ReportConnectionItems { get; set; } = new List<PriviVelItem>();

            public List<PriviVelItem> Items { get; set; } = new List<PriviVelItem>();

            public StiDbCategoryType CategoryType { get; }

            #endregion

            #region Methods

            /// <summary>
            /// Builds a group heading: a 504 by 24 grid with a light gray background, holding the
            /// text in 11-point dim gray. Each call creates a new element.
            /// </summary>
            public Grid GetGroupLabel(string text)
            {
                var label = new TextBlock
                {
                    Text = text,
                    FontSize = 11,
                    Margin = new Thickness(2, 0, 0, 0),
                    VerticalAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Left,
                    Foreground = Brushes.DimGray,
                };
                var grid = new Grid
                {
                    Background = new SolidColorBrush(Color.FromRgb(238, 238, 238)),
                    Width = 504,
                    Height = 24
                };
                grid.Children.Add(label);
                return grid;
            }

            public string GetName()
            {
                return this.GetName(this.CategoryType);
            }

            /// <summary>
            /// Some names are localized while the connection-type names are fixed English text; an
            /// unlisted value yields an empty string.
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
            /// Splits Items for the All view. Favourite databases go to favoriteItems, while
            /// non-favourite databases and adapters go to finalItems, so a favourite appears in the
            /// All view only under the favourites group. Because GetControl returns one cached
            /// control per item, adding one item twice to the panel would fail in WPF, so each item
            /// must land in only one group. Databases are sorted by ConnectionOrder across all
            /// types, and adapters by ServiceName.
            /// </summary>
            public void PrepareItems()
            {
                this.favoriteItems = this.Items
                    .Where(x => x.Database != null && x.IsFavorite)
                    .OrderBy(x => x.Database.ConnectionOrder)
                    .ToList();

                var dbs = this.Items
                    .Where(x => x.Database != null && !x.IsFavorite)
                    .OrderBy(x => x.Database.ConnectionOrder)
                    .ToList();

                var objs = this.Items
                    .Where(x => x.Adapter != null)
                    .OrderBy(x => x.Adapter.ServiceName)
                    .ToList();

                this.finalItems.Clear();
                this.finalItems.AddRange(dbs);
                this.finalItems.AddRange(objs);
            }

            /// <summary>
            /// В зависимости от выбранной категории формирует и отображает данные
            /// </summary>
            public void ProcessViewData()
            {
                // All has its own grouped layout; every other category, Favorites and Recent
                // included, uses the single-label layout.
                if (this.CategoryType == StiDbCategoryType.All)
                {
                    this.ProcessAllViewData();
                    return;
                }

                this.ProcessDefaultViewData();
            }

            /// <summary>
            /// Если категория - Все
            /// </summary>
            private void ProcessAllViewData()
            {
                // Clearing the panel first detaches every previously drawn control, which lets the
                // cached item controls and labels be added again.
                this.form.panelItems.Children.Clear();
                // The three fixed labels are created together on the first draw and reused on
                // later draws.
                if (this.labelReportConnection == null)
                {
                    this.labelReportConnection = this.GetGroupLabel(StiLocalization.Get("FormDatabaseEdit", "ReportConnections"));
                    this.labelFavorite = this.GetGroupLabel(StiLocalization.Get("FormDatabaseEdit", "Favorites"));
                    this.labelRecent = this.GetGroupLabel(StiLocalization.Get("FormDatabaseEdit", "RecentConnections"));
                }

                var itemsControls = new List<Control>();

                #region ReportConnection

                if (this.ReportConnectionItems.Count > 0)
                {
                    if (string.IsNullOrEmpty(this.form.buttonFindComponent.Text))
                    {
                        foreach (var item in this.ReportConnectionItems)
                            itemsControls.Add(item.GetControl());
                    }
                    else
                    {
                        // Matching is a case-insensitive substring test on Text: the search "ORD"
                        // matches an item named "Orders" because both sides are lowered first.
                        foreach (var item in this.ReportConnectionItems.Where(x => x.Text.ToLowerInvariant().Contains(this.form.buttonFindComponent.Text.ToLowerInvariant())))
                            itemsControls.Add(item.GetControl());
                    }

                    if (itemsControls.Count > 0)
                    {
                        // A group placed first in the panel gets no top margin, and any later
                        // group gets 6 units above it. Every group below follows the same rule, so
                        // whichever group ends up first sits flush at the top.
                        this.labelReportConnection.Margin = this.form.panelItems.Children.Count == 0 ? new Thickness(0) : new Thickness(0, 6, 0, 0);
                        this.form.panelItems.Children.Add(this.labelReportConnection);
                        foreach (var control in itemsControls)
                            this.form.panelItems.Children.Add(control);
                    }
                }

                #endregion

                #region Favorite

                // A fresh list per group keeps the controls of earlier groups out of this one.
                itemsControls = new List<Control>();
                if (this.favoriteItems.Count > 0)
                {
                    if (string.IsNullOrEmpty(this.form.buttonFindComponent.Text))
                    {
                        foreach (var item in this.favoriteItems)
                            itemsControls.Add(item.GetControl());
                    }
                    else
                    {
                        foreach (var item in this.favoriteItems.Where(x => x.Text.ToLowerInvariant().Contains(this.form.buttonFindComponent.Text.ToLowerInvariant())))
                            itemsControls.Add(item.GetControl());
                    }

                    if (itemsControls.Count > 0)
                    {
                        this.labelFavorite.Margin = this.form.panelItems.Children.Count == 0 ? new Thickness(0) : new Thickness(0, 6, 0, 0);
                        this.form.panelItems.Children.Add(this.labelFavorite);
                        foreach (var control in itemsControls)
                            this.form.panelItems.Children.Add(control);
                    }
                }

                #endregion

                #region Recent

                itemsControls = new List<Control>();
                if (this.RecentItems.Count > 0)
                {
                    if (string.IsNullOrEmpty(this.form.buttonFindComponent.Text))
                    {
                        foreach (var item in this.RecentItems)
                            itemsControls.Add(item.GetControl());
                    }
                    else
                    {
                        foreach (var item in this.RecentItems.Where(x => x.Text.ToLowerInvariant().Contains(this.form.buttonFindComponent.Text.ToLowerInvariant())))
                            itemsControls.Add(item.GetControl());
                    }

                    if (itemsControls.Count > 0)
                    {
                        this.labelRecent.Margin = this.form.panelItems.Children.Count == 0 ? new Thickness(0) : new Thickness(0, 6, 0, 0);
                        this.form.panelItems.Children.Add(this.labelRecent);
                        foreach (var control in itemsControls)
                            this.form.panelItems.Children.Add(control);
                    }
                }

                #endregion

                #region Other Categories

                itemsControls.Clear();
                // Walks every category type in enum order and draws a group for each type present
                // in finalItems. Only database types and Objects can match, since finalItems holds
                // nothing else, so All, ReportConnection, Favorites and Recent are always skipped
                // here. Unlike the three fixed labels, these labels are created anew on each draw.
                foreach (StiDbCategoryType catType in Enum.GetValues(typeof(StiDbCategoryType)))
                {
                    var itemsOfCat = this.finalItems.Where(i => i.CategoryType == catType);
                    if (itemsOfCat.Count() == 0) continue;

                    #region Добавляем данные
                    if (string.IsNullOrEmpty(this.form.buttonFindComponent.Text))
                    {
                        foreach (var item in itemsOfCat)
                            itemsControls.Add(item.GetControl());
                    }
                    else
                    {
                        foreach (var item in itemsOfCat.Where(x => x.Text.ToLowerInvariant().Contains(this.form.buttonFindComponent.Text.ToLowerInvariant())))
                            itemsControls.Add(item.GetControl());
                    }
                    #endregion

                    #region Отображаем данные
                    if (itemsControls.Count > 0)
                    {
                        var label = this.GetGroupLabel(this.GetName(catType));

                        label.Margin = this.form.panelItems.Children.Count == 0 ? new Thickness(0) : new Thickness(0, 6, 0, 0);
                        this.form.panelItems.Children.Add(label);
                        foreach (var control in itemsControls)
                            this.form.panelItems.Children.Add(control);
                    }
                    // Cleared after each type so that the next type's group starts empty.
                    itemsControls.Clear();
                    #endregion
                }
                #endregion
            }

            /// <summary>
            /// Если другая категория
            /// </summary>
            private void ProcessDefaultViewData()
            {
                // Clearing first detaches the controls drawn by the previous category, because
                // items shared with it would otherwise still have a parent.
                this.form.panelItems.Children.Clear();
                if (this.labelGroup == null)
                {
                    this.labelGroup = this.GetGroupLabel(this.GetName());
                }
                // The heading is added even when the search matches no item, so the category name
                // always shows.
                this.form.panelItems.Children.Add(this.labelGroup);

                var itemsControls = new List<Control>();
                if (string.IsNullOrEmpty(this.form.buttonFindComponent.Text))
                {
                    // Items are drawn in the order Build added them. For Favorites that is the
                    // order of Build's regions and then ConnectionOrder, unlike the All view's
                    // favourites group, which is sorted by ConnectionOrder alone.
                    foreach (var item in this.Items)
                        itemsControls.Add(item.GetControl());
                }
                else
                {
                    foreach (var item in this.Items.Where(x => x.Text.ToLowerInvariant().Contains(this.form.buttonFindComponent.Text.ToLowerInvariant())))
                        itemsControls.Add(item.GetControl());
                }

                foreach (var control in itemsControls)
                    this.form.panelItems.Children.Add(control);
            }

            /// <summary>
            /// The list box displays a category through this, so the left-hand list shows GetName.
            /// </summary>
            public override string ToString() => this.GetName();

            #endregion

            public StiDbCategory(StiDbCategoryType categoryType, StiCloudDatabaseSelectWindow form)
            {
                this.CategoryType = categoryType;
                this.form = form;
            }
        }

        /// <summary>
        /// One selectable entry wrapping exactly one of a database service, an object adapter or a
        /// recent connection, plus its label, icon and button type. The same instance may be placed
        /// in several categories and owns one lazily built control that they all reuse.
        /// </summary>
        internal class PriviVelItem
        {
            #region Fields

            internal StiCloudDatabaseSelectWindow form;
            private Image image;
            private StiDbButtonType buttonType;
            private string tooltip;
            private Control control;

            #endregion

            #region Properties

            /// <summary>
            /// True only for the report's own connections; it steers ButtonItemClick to
            /// CreatedDatabase.
            /// </summary>
            public bool IsCreatedConnection { get; }

            public string Text { get; }

            public PriviVel Database { get; }

            public StiDataAdapterService Adapter { get; }

            public StiRecentConnections.Connection Recent { get; }

            /// <summary>
            /// Copied into the button only when the control is first built; changing it later does
            /// not update an existing button.
            /// </summary>
            public bool IsFavorite { get; set; }

            /// <summary>
            /// Set by the database and adapter constructors; null for recent items, which are never
            /// grouped by type.
            /// </summary>
            public StiDbCategoryType? CategoryType { get; set; }

            #endregion

            #region Methods

            /// <summary>
            /// Builds the button on the first call and returns the same control afterwards. Tag
            /// points back to this item so that the click handlers can recover it. A button type
            /// not handled by the switch would leave control null.
            /// </summary>
            public Control GetControl()
            {
                if (this.control == null)
                {
                    switch (this.buttonType)
                    {
                        case StiDbButtonType.FavoriteButton:
                            this.control = new RibbonFavoriteButton2016
                            {
                                Tag = this,
                                Margin = new Thickness(0, 6, 6, 0),
                                Height = 42,
                                Width = 164,
                                Text = this.Text,
                                Icon = this.image,
                                IsFavorite = this.IsFavorite
                            };
                            ((RibbonFavoriteButton2016)this.control).Click += this.Button_Click;
                            break;

                        case StiDbButtonType.ToggleButton:
                            this.control = new RibbonFavoriteButton2016
                            {
                                Tag = this,
                                Margin = new Thickness(0, 6, 6, 0),
                                Height = 42,
                                Width = 164,
                                Text = this.Text,
                                Icon = this.image
                            };
                            ((RibbonFavoriteButton2016)this.control).Click += this.Button_Click;
                            break;

                        case StiDbButtonType.RecentFavoriteButton:
                            var button = new RibbonFavoriteButton
                            {
                                Tag = this,
                                Margin = new Thickness(0, 6, 6, 0),
                                Height = 42,
                                Width = 164,
                                Text = this.Text,
                                Icon = this.image,
                                IsFavorite = this.IsFavorite
                            };
                            button.Click += this.Button_Click;

                            // Only recent buttons get a context menu; its Remove entry routes the
                            // item to the form's ButtonRemoveItemClick.
                            button.ContextMenu = this.GetConextMenu(this);
                            if (this.tooltip != null)
                                button.ToolTip = StiToolTipHelper.Get(this.tooltip, System.Windows.Controls.Primitives.PlacementMode.Bottom);

                            this.control = button;
                            break;
                    }
                }

                return this.control;
            }

            private StiContextMenu GetConextMenu(PriviVelItem databaseItem)
            {
                var context = new StiContextMenu();

                var itemRemove = new StiMenuItem
                {
                    Header = StiLocalization.Get("Buttons", "Remove"),
                    Icon = Images.StiDesignerWpfImages.ToDesignerImage(Images.StiDesignerWpfImages.Actions.Delete()),
                    Tag = databaseItem
                };
                itemRemove.Click += this.MenuItemRemove_Click;

                context.Items.Add(itemRemove);
                return context;
            }

            #endregion

            #region Event Handlers

            private void MenuItemRemove_Click(object sender, RoutedEventArgs e)
            {
                var menuItem = (StiMenuItem)sender;
                var item = (PriviVelItem)menuItem.Tag;
                this.form.ButtonRemoveItemClick(item);
            }

            private void Button_Click(object sender, RoutedEventArgs e)
            {
                // The cast requires every button type built in GetControl to derive from Button.
                var button = (Button)sender;
                var item = (PriviVelItem)button.Tag;
                this.form.ButtonItemClick(item);
            }

            #endregion

            /// <summary>
            /// Database constructor, used for report connections and services; it leaves Adapter
            /// and Recent null.
            /// </summary>
            public PriviVelItem(StiCloudDatabaseSelectWindow form, PriviVel database, string text, Image image, StiDbButtonType buttonType,
                StiDbCategoryType categoryType, bool isCreatedConnection = false)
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
            /// Adapter constructor; it always assigns the Objects category and leaves Database and
            /// Recent null.
            /// </summary>
            public PriviVelItem(StiCloudDatabaseSelectWindow form, StiDataAdapterService adapter, string text, Image image, StiDbButtonType buttonType)
            {
                this.form = form;
                this.Adapter = adapter;
                this.Text = text;
                this.image = image;
                this.buttonType = buttonType;
                this.CategoryType = StiDbCategoryType.Objects;
            }

            /// <summary>
            /// Recent-connection constructor; it leaves CategoryType null and IsCreatedConnection
            /// false, and it is the only constructor that stores a tooltip.
            /// </summary>
            public PriviVelItem(StiCloudDatabaseSelectWindow form, Connection recent, string text, string tooltip, Image image, StiDbButtonType buttonType)
            {
                this.form = form;
                this.Recent = recent;
                this.Text = text;
                this.tooltip = tooltip;
                this.image = image;
                this.buttonType = buttonType;
            }
        }

        #endregion

        #endregion
    }
}
