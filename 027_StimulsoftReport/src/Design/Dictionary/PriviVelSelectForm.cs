/*
 * Shows a dialog in which the user picks the kind of data source to add to a report. The dialog
 * gathers the report's own connections, favorites, recent connections, registered database
 * services, object adapters and cloud databases into category controls. A list box shows those
 * categories, and the selected one (or every non-empty one, for All) is placed in a scrolling item
 * panel. Build fills the categories when the form loads, and the search box and favorite and
 * recent actions re-prepare and redraw them. An item click runs ButtonItem_Click, which sets
 * SelectedDatabase, CreatedDatabase or AdapterService and closes the dialog with OK. Favorite
 * flags and the skip-schema choice persist through StiSettings.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.AppsDatabase;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Wizards;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Menu;
using Stimulsoft.Controls.Win;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Helpers;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Viewer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using StiDataType = Stimulsoft.Report.Dictionary.StiDataType;

namespace Stimulsoft.Report.Design.Dictionary
{
    /// <summary>
    /// Modal picker whose public result properties are meant to be read after ShowDialog returns
    /// OK.
    /// </summary>
    public class PriviVelSelectForm : StiForm
    {
        #region fields
        /// <summary>
        /// Source of the existing connections and of unique names for new ones; Build reads it
        /// through ?. so a null report only leaves ReportConnection empty.
        /// </summary>
        private StiReport report;
        /// <summary>
        /// When false, Build adds no adapters to Objects, so that category is dropped; it becomes
        /// true for the developer designer or after the show-more button.
        /// </summary>
        private bool showMoreDataSources;
        /// <summary>
        /// Set while Favorite_Click refills the list box, so the refill does not trigger the
        /// category-change handler.
        /// </summary>
        private bool lockSelected;
        internal const int ButtonCreateAppsDatabaseWidth = 220;
        internal const int ButtonBlankAppsDatabaseWidth = 180;
        internal const int ButtonWidth = 164;
        internal const int ButtonHeight = 42;
        /// <summary>
        /// Static icons shared by every instance; each constructor call overwrites them in
        /// DoScaling.
        /// </summary>
        internal static Image favoriteIcon;
        internal static Image favoriteSelectIcon;
        internal static Image pinIcon;
        internal static Image pinSelectIcon;
        #endregion

        #region Fields
        /// <summary>
        /// Every category control in the order they are created in Build, which is also the order
        /// used for the list box.
        /// </summary>
        private List<StiCategoryDatabaseBase> categories = new List<StiCategoryDatabaseBase>();
        /// <summary>
        /// Lookup by category type; Objects is removed from it when empty while staying in
        /// categories, so lookups of Objects after Build can fail.
        /// </summary>
        private Dictionary<StiDbCategoryType, StiCategoryDatabaseBase> cacheCategories = new Dictionary<StiDbCategoryType, StiCategoryDatabaseBase>();
        /// <summary>
        /// Null until a fetch completes; after that it is at least an empty array.
        /// </summary>
        private StiAppsDatabase[] appDatabases = null;
        /// <summary>
        /// Copied from StiDesignerAppStatus.IsRunning; when false the progress label is removed at
        /// once and cloud fetching does nothing.
        /// </summary>
        private bool allowCloud = false;
        /// <summary>
        /// True only while Build runs, so a finishing cloud fetch does not touch half-built
        /// categories.
        /// </summary>
        private bool isBuildingData = false;
        /// <summary>
        /// Set when a blank apps database is created, which forces SkipSchemaWizard to true.
        /// </summary>
        private bool iAppBlankDatabase = false;
        #endregion

        #region Controls
        private IContainer components = null;
        private StiButtonPanel panelFooter;
        private StiButton btCancel;
        private StiPanel panelRoot;
        private StiContextMenu contextMenuRecent;
        private StiContextMenuItem contextMenuItemDelete;
        private StiContextMenuItem contextMenuItemPin;
        private StiContextMenuItem contextMenuItemUnpin;
        private StiCheckBox checkBoxSkipSchemaWizard;
        private StiButton buttonShowMoreDataSources;
        private StiListBox listBoxCategories;
        private StiPanel panelItems;
        private StiPanel headerPanel;
        private StiPanel panelSeparator;
        private StiSearchBox searchBox;
        private StiPanel panelList;
        private StiToolButton separatorButtons;
        private StiLabel labelProgress;
        #endregion

        #region Methods
        /// <summary>
        /// Controls are created first, settings and options are applied next, and category building
        /// waits for the Load event.
        /// </summary>
        public PriviVelSelectForm(StiReport report)
        {
            StiFormExt.InitializeNetCoreFont(this);

            this.DoubleBuffered = true;
            InitializeComponent();
            // In the forms designer, stop after creating controls so no settings or services are
            // read.
            if (DesignMode) return;

            if (StiOptions.Appearance.ShowFormsHelp) this.HelpButton = true;

            this.report = report;
            this.allowCloud = StiDesignerAppStatus.IsRunning;
            // The progress label only serves the cloud fetch, so it goes when that fetch cannot
            // run.
            if (!this.allowCloud) RemoveProgress();

            // Reloads settings so the checkbox shows the latest saved value rather than a cached
            // one.
            StiSettings.Load();
            this.checkBoxSkipSchemaWizard.Checked = StiSettings.GetBool("PriviVelSelectWindow", "SkipSchemaWizard", false);
            StiFormSettings.Load(this, false, true);
            var isAll = StiOptions.Designer.IsDeveloperDesigner;
            // The developer designer shows every source at once, so the show-more button and its
            // separator have nothing to do.
            if (isAll)
            {
                this.showMoreDataSources = true;
                this.buttonShowMoreDataSources.Visible = false;
                this.separatorButtons.Visible = false;
            }
            Localize();
            ShowIcon = false;
            // The form is not shown yet here; This_Load sets focus again through a 100 ms timer.
            searchBox.Focus();
            AttachEventsToControls();
            DoTheming();
            DoScaling();
            // Build runs on Load, after theming and scaling have been applied to the controls.
            Load += This_Load;
        }
        #endregion
        private void Localize()
        {
            this.Text = StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew");
            this.checkBoxSkipSchemaWizard.Text = StiLocalization.Get("FormDictionaryDesigner", "SkipSchemaWizard");
            this.buttonShowMoreDataSources.Text = StiLocalization.Get("FormDictionaryDesigner", "ShowMoreDataSources");
            this.contextMenuItemPin.Text = StiLocalization.Get("FormDatabaseEdit", "Pin");
            this.contextMenuItemUnpin.Text = StiLocalization.Get("FormDatabaseEdit", "Unpin");
            this.contextMenuItemDelete.Text = StiLocalization.Get("FormDictionaryDesigner", "Delete");
            this.searchBox.Hint = StiLocalization.Get("Editor", "TypeToSearch");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        /// <summary>
        /// Icon lookup falls back in three steps: the designer icon attribute of the type, then the
        /// resource "Dictionary." plus the type name (a type Foo gives "Dictionary.Foo"), then the
        /// generic SQL database image if that lookup throws.
        /// </summary>
        private Image GetDatabaseIcon(PriviVel database)
        {
            var icon = StiDesignerIconAttribute.GetImage(database.GetType());
            if (icon != null) return icon;
            try { return StiReportDesignImages.GetImage($"Dictionary.{database.GetType().Name}"); }
            catch
            {
                return StiReportDesignImages.GetImage("Dictionary.StiSqlDatabase");
            }
        }

        /// <summary>
        /// Same fallback chain as GetDatabaseIcon, ending with the data table adapter image.
        /// </summary>
        private Image GetAdapterIcon(StiDataAdapterService adapter)
        {
            var icon = StiDesignerIconAttribute.GetImage(adapter.GetType());
            if (icon != null) return icon;
            try { return StiReportDesignImages.GetImage($"Dictionary.{adapter.GetType().Name}"); }
            catch
            {
                return StiReportDesignImages.GetImage("Dictionary.StiDataTableAdapterService");
            }
        }

        /// <summary>
        /// A recent connection stores only its adapter type name as text, so no attribute lookup is
        /// possible and the name goes straight into the resource key.
        /// </summary>
        private Image GetRecentConnectionsIcon(StiRecentConnections.Connection recent)
        {
            try
            {
                return StiReportDesignImages.GetImage($"Dictionary.{recent.DataAdapterType}");
            }
            catch
            {
                return StiReportDesignImages.GetImage("Dictionary.StiDataTableAdapterService");
            }
        }
        /// <summary>
        /// Groups enabled database services by ConnectionType, keeping their registration order;
        /// Build sorts each group later by ConnectionOrder. A key exists only when at least one
        /// service of that type survived the filters.
        /// </summary>
        private Dictionary<StiConnectionType, List<PriviVel>> GetAllAvailableDatabases()
        {
            var dictDatabases = new Dictionary<StiConnectionType, List<PriviVel>>();

            foreach (PriviVel service in StiOptions.Services.Databases)
            {
                // QuickBooks is hidden unless the option asks for it; undefined and disabled
                // services are always skipped.
                if (service is StiQuickBooksDatabase && !StiOptions.Dictionary.Databases.ShowQuickBooksDatabase)
                    continue;
                if (service is StiUndefinedDatabase || !service.ServiceEnabled) continue;

                List<PriviVel> listDbs;
                // Lists are created lazily on the first service of each connection type.
                if (dictDatabases.ContainsKey(service.ConnectionType)) listDbs = dictDatabases[service.ConnectionType];
                else
                {
                    listDbs = new List<PriviVel>();
                    dictDatabases.Add(service.ConnectionType, listDbs);
                }
                listDbs.Add(service);
            }
            return dictDatabases;
        }

        private void DoTheming()
        {
            // Gives the list, its panel and the search header one white background.
            this.listBoxCategories.BackFill = this.panelList.BackFill = this.headerPanel.BackFill = StiFill.White;
        }

        /// <summary>
        /// Reassigns menu and static icons from the small image set, then replaces the designer
        /// sizes from InitializeComponent with values passed through StiScale; the footer here is
        /// 46 high instead of the designer's 50.
        /// </summary>
        private void DoScaling()
        {
            this.contextMenuItemDelete.Image = StiReportDesignImages.Actions.Remove(StiImageSize.Small);
            this.contextMenuItemPin.Image = StiReportDesignImages.SystemParts.FavoritesYellow(StiImageSize.Small);
            this.contextMenuItemUnpin.Image = StiReportDesignImages.SystemParts.Favorites(StiImageSize.Small);

            favoriteIcon = StiReportDesignImages.SystemParts.Favorites(StiImageSize.Small);
            favoriteSelectIcon = StiReportDesignImages.SystemParts.FavoritesYellow(StiImageSize.Small);
            pinIcon = StiReportDesignImages.SystemParts.Pin(StiImageSize.Small);
            pinSelectIcon = StiReportDesignImages.SystemParts.Pinned(StiImageSize.Small);


            panelItems.Size = new Size(StiScale.XXI(578), StiScale.YYI(100));
            ClientSize = new Size(StiScale.XXI(770), StiScale.YYI(439));

            panelFooter.Location = new Point(StiScale.XXI(0), StiScale.YYI(393));
            panelFooter.Size = new Size(StiScale.XXI(770), StiScale.YYI(46));
            btCancel.Location = new Point(StiScale.XXI(658), StiScale.YYI(12));
            btCancel.Size = new Size(StiScale.XXI(100), StiScale.YYI(24));
        }

        /// <summary>
        /// Find button, clear button, Enter and an emptied box each re-run filtering; plain typing
        /// does not, because TextChanged only reacts to empty text.
        /// </summary>
        private void AttachEventsToControls()
        {
            searchBox.ButtonClick += this.SearchBox_ButtonFindClick;
            searchBox.RemoveButtonClick += this.SearchBox_RemoveButtonClick;
            searchBox.KeyDown += this.SearchBox_KeyDown;
            searchBox.TextChanged += this.SearchBox_TextChanged;
        }

        /// <summary>
        /// Safe to call repeatedly: the null check makes every call after the first a no-op.
        /// </summary>
        private void RemoveProgress()
        {
            if (this.labelProgress != null)
            {
                this.panelItems.Controls.Remove(this.labelProgress);
                this.labelProgress = null;
            }
        }

        /// <summary>
        /// Asks the connector, when one exists, for the cloud databases, and falls back to an empty
        /// array. Outside a build, it hands the list to the cached AppCloud category and redraws
        /// when All or AppCloud is showing.
        /// </summary>
        private async Task FetchCloudDatabasesAsync()
        {
            if (this.allowCloud)
            {
                if (StiAppDatabaseConnectorHelper.Connector != null)
                    this.appDatabases = await StiAppDatabaseConnectorHelper.Connector.GetDatabasesAsync();

                if (this.appDatabases == null)
                    this.appDatabases = new StiAppsDatabase[] {};

                if (!this.isBuildingData)
                {
                    // Expects an AppCloud entry in the cache that is of the cloud select control
                    // type.
                    var categoryCloud = (StiAppCloudCategoryDatabaseSelectControl)this.cacheCategories[StiDbCategoryType.AppCloud];
                    categoryCloud.SetNewDatabases(this.appDatabases);
                    var selectedCategory = this.listBoxCategories.SelectedItem as StiCategoryDatabaseBase;
                    if (selectedCategory != null)
                    {
                        if (selectedCategory.Category == StiDbCategoryType.All || selectedCategory.Category == StiDbCategoryType.AppCloud)
                        {
                            RefreshSelectedViewData();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Discards and recreates every category, its items and the list box, so it can run again
        /// when more data sources are requested.
        /// </summary>
        private void Build()
        {
            // Marks the build so that a cloud fetch finishing meanwhile leaves the UI alone until
            // the end.
            this.isBuildingData = true;
            this.categories.Clear();
            this.cacheCategories.Clear();
            this.listBoxCategories.Items.Clear();
            // This order is the order of the list box and of the sections in the All view.
            this.categories.Add(new StiCategoryDatabaseSelectControl(this, StiDbCategoryType.All));
            this.categories.Add(new StiCategoryDatabaseSelectControl(this, StiDbCategoryType.ReportConnection));
            this.categories.Add(new StiCategoryDatabaseSelectControl(this, StiDbCategoryType.Favorites));
            this.categories.Add(new StiCategoryDatabaseSelectControl(this, StiDbCategoryType.Recent));
            this.categories.Add(new StiCategoryDatabaseSelectControl(this, StiDbCategoryType.SQL));
            this.categories.Add(new StiCategoryDatabaseSelectControl(this, StiDbCategoryType.NoSQL));
            this.categories.Add(new StiCategoryDatabaseSelectControl(this, StiDbCategoryType.Azure));
            this.categories.Add(new StiCategoryDatabaseSelectControl(this, StiDbCategoryType.Google));
            this.categories.Add(new StiCategoryDatabaseSelectControl(this, StiDbCategoryType.OnlineServices));
            this.categories.Add(new StiCategoryDatabaseSelectControl(this, StiDbCategoryType.File));
            this.categories.Add(new StiCategoryDatabaseSelectControl(this, StiDbCategoryType.Rest));
            this.categories.Add(new StiCategoryDatabaseSelectControl(this, StiDbCategoryType.Objects));

            // Dictionary.Add would throw on a repeated category type, so each type is created
            // exactly once above.
            foreach (var item in this.categories)
                this.cacheCategories.Add(item.Category, item);

            // Only connections the report restrictions allow to show are listed; a null report
            // yields null and the block is skipped.
            var reportingDbs = this.report?.Dictionary.Databases.ToList().Where(x => report.Dictionary.Restrictions.IsAllowShow(x.Name, StiDataType.Object))?.ToList();
            if (reportingDbs != null && reportingDbs.Count > 0)
            {
                foreach (PriviVel service in reportingDbs)
                {
                    var icon = GetDatabaseIcon(service);
                    // Report connections use toggle buttons and show the connection's own Name
                    // rather than the service name.
                    var item = PriviVelItem.Get(this, service, service.Name, icon, StiDbButtonType.ToggleButton, true);
                    this.cacheCategories[StiDbCategoryType.ReportConnection].Items.Add(item);
                }
            }

            // Each connection-type block below sorts its services by ConnectionOrder, creates one
            // item and adds that same item to Favorites too when its saved flag is set, so both
            // categories share one IsFavorite state.
            var available = GetAllAvailableDatabases();
            if (available.ContainsKey(StiConnectionType.SQL))
            {
                var databases = available[StiConnectionType.SQL].OrderBy(x => x.ConnectionOrder);
                foreach (PriviVel service in databases)
                {
                    var icon = GetDatabaseIcon(service);
                    var item = PriviVelItem.Get(this, service, service.ServiceName, icon, StiDbButtonType.FavoriteButton);

                    // A service type named Foo reads the key "FooIsFavorite" in section
                    // "DatabaseSelectWindow", defaulting to false.
                    var isFavorite = StiSettings.GetBool("DatabaseSelectWindow", service.GetType().Name + "IsFavorite", false);
                    if (isFavorite)
                    {
                        this.cacheCategories[StiDbCategoryType.Favorites].Items.Add(item);
                        item.IsFavorite = true;
                    }
                    this.cacheCategories[StiDbCategoryType.SQL].Items.Add(item);
                }
            }

            if (available.ContainsKey(StiConnectionType.NoSQL))
            {
                var databases = available[StiConnectionType.NoSQL].OrderBy(x => x.ConnectionOrder);
                foreach (PriviVel service in databases)
                {
                    var icon = GetDatabaseIcon(service);
                    var item = PriviVelItem.Get(this, service, service.ServiceName, icon, StiDbButtonType.FavoriteButton, false);

                    var isFavorite = StiSettings.GetBool("DatabaseSelectWindow", service.GetType().Name + "IsFavorite", false);

                    if (isFavorite)
                    {
                        this.cacheCategories[StiDbCategoryType.Favorites].Items.Add(item);
                        item.IsFavorite = true;
                    }
                    this.cacheCategories[StiDbCategoryType.NoSQL].Items.Add(item);
                }
            }


            if (available.ContainsKey(StiConnectionType.Azure))
            {
                var databases = available[StiConnectionType.Azure].OrderBy(x => x.ConnectionOrder);
                foreach (PriviVel service in databases)
                {
                    var icon = GetDatabaseIcon(service);
                    var item = PriviVelItem.Get(this, service, service.ServiceName, icon, StiDbButtonType.FavoriteButton);

                    var isFavorite = StiSettings.GetBool("DatabaseSelectWindow", service.GetType().Name + "IsFavorite", false);
                    if (isFavorite)
                    {
                        this.cacheCategories[StiDbCategoryType.Favorites].Items.Add(item);
                        item.IsFavorite = true;
                    }
                    this.cacheCategories[StiDbCategoryType.Azure].Items.Add(item);
                }
            }

            if (available.ContainsKey(StiConnectionType.Google))
            {
                var databases = available[StiConnectionType.Google].OrderBy(x => x.ConnectionOrder);
                foreach (PriviVel service in databases)
                {
                    var icon = GetDatabaseIcon(service);
                    var item = PriviVelItem.Get(this, service, service.ServiceName, icon, StiDbButtonType.FavoriteButton);

                    var isFavorite = StiSettings.GetBool("DatabaseSelectWindow", service.GetType().Name + "IsFavorite", false);
                    if (isFavorite)
                    {
                        this.cacheCategories[StiDbCategoryType.Favorites].Items.Add(item);
                        item.IsFavorite = true;
                    }
                    this.cacheCategories[StiDbCategoryType.Google].Items.Add(item);
                }
            }

            if (available.ContainsKey(StiConnectionType.OnlineServices))
            {
                var databases = available[StiConnectionType.OnlineServices].OrderBy(x => x.ConnectionOrder);
                foreach (PriviVel service in databases)
                {
                    var icon = GetDatabaseIcon(service);
                    var item = PriviVelItem.Get(this, service, service.ServiceName, icon, StiDbButtonType.FavoriteButton, false);

                    var isFavorite = StiSettings.GetBool("DatabaseSelectWindow", service.GetType().Name + "IsFavorite", false);
                    if (isFavorite)
                    {
                        this.cacheCategories[StiDbCategoryType.Favorites].Items.Add(item);
                        item.IsFavorite = true;
                    }
                    this.cacheCategories[StiDbCategoryType.OnlineServices].Items.Add(item);
                }
            }

            if (available.ContainsKey(StiConnectionType.Rest))
            {
                var databases = available[StiConnectionType.Rest].OrderBy(x => x.ConnectionOrder);
                foreach (PriviVel service in databases)
                {
                    var icon = GetDatabaseIcon(service);
                    var item = PriviVelItem.Get(this, service, service.ServiceName, icon, StiDbButtonType.FavoriteButton, false);

                    var isFavorite = StiSettings.GetBool("DatabaseSelectWindow", service.GetType().Name + "IsFavorite", false);
                    if (isFavorite)
                    {
                        this.cacheCategories[StiDbCategoryType.Favorites].Items.Add(item);
                        item.IsFavorite = true;
                    }
                    this.cacheCategories[StiDbCategoryType.Rest].Items.Add(item);
                }
            }

            // Favorites fill in block order (SQL, NoSQL, Azure, Google, OnlineServices, Rest,
            // File), which differs from the category order where File precedes Rest.
            if (available.ContainsKey(StiConnectionType.File))
            {
                var databases = available[StiConnectionType.File].OrderBy(x => x.ConnectionOrder);
                foreach (PriviVel service in databases)
                {
                    var icon = GetDatabaseIcon(service);
                    var item = PriviVelItem.Get(this, service, service.ServiceName, icon, StiDbButtonType.FavoriteButton, false);

                    var isFavorite = StiSettings.GetBool("DatabaseSelectWindow", service.GetType().Name + "IsFavorite", false);

                    if (isFavorite)
                    {
                        this.cacheCategories[StiDbCategoryType.Favorites].Items.Add(item);
                        item.IsFavorite = true;
                    }
                    this.cacheCategories[StiDbCategoryType.File].Items.Add(item);
                }
            }

            // Only enabled object adapters qualify; the user adapter is removed unless the option
            // shows it.
            var adapters = StiOptions.Services.DataAdapters.Where(x => x.ServiceEnabled && x.IsObjectAdapter).ToList();
            if (!StiOptions.Dictionary.DataAdapters.ShowUserAdapterService)
            {
                var userAdapter = adapters.FirstOrDefault(x => x.GetType() == typeof(StiUserAdapterService));
                if (userAdapter != null) adapters.Remove(userAdapter);
            }
            if (!showMoreDataSources) adapters = StiDesignerSpecificationHelper.CheckShowDatabases(adapters);
            if (adapters.Count() > 0)
            {
                foreach (StiDataAdapterService service in adapters.OrderBy(x => x.ServiceName))
                {
                    var icon = GetAdapterIcon(service);
                    var item = PriviVelItem.Get(this, service, service.ServiceName, icon, StiDbButtonType.ToggleButton);
                    // Items reach Objects only when showMoreDataSources is true, so otherwise
                    // Objects stays empty and is dropped below.
                    if (showMoreDataSources) this.cacheCategories[StiDbCategoryType.Objects].Items.Add(item);
                }
            }
            // The category stays in categories but is skipped by the list box, which lists only
            // non-empty categories besides All.
            if (this.cacheCategories[StiDbCategoryType.Objects].Items.Count == 0)
                this.cacheCategories.Remove(StiDbCategoryType.Objects);

            // Replaces the shared recent-connections instance that ButtonItem_Click and
            // ButtonRemoveItem_Click use later.
            StiRecentConnections.RecentConnections = new StiRecentConnections();
            var recentConnectins = StiRecentConnections.RecentConnections.GetRecentConnections();
            if (recentConnectins != null && recentConnectins.Count > 0)
            {
                var recent = new List<StiRecentConnections.Item>();
                foreach (var item in recentConnectins)
                {
                    var connection = item.Connection;
                    // Builds the item's detail text from the parts present, joined by newlines; a
                    // connection with a string and a data path gives two lines, each a localized
                    // label, a space and the value.
                    var builder = new StringBuilder();

                    if (!string.IsNullOrEmpty(connection.ConnectionString))
                        builder.AppendFormat("{0} {1}",
                            StiLocalization.Get("FormDatabaseEdit", "ConnectionString"),
                            connection.ConnectionString);

                    if (!string.IsNullOrEmpty(connection.PathData))
                    {
                        if (builder.Length > 0) builder.Append("\n");
                        builder.AppendFormat("{0} {1}",
                            StiLocalization.Get("FormDatabaseEdit", "PathToData"),
                            connection.PathData);
                    }

                    if (!string.IsNullOrEmpty(connection.PathSchema))
                    {
                        if (builder.Length > 0) builder.Append("\n");
                        builder.AppendFormat("{0} {1}",
                            StiLocalization.Get("FormDatabaseEdit", "PathSchema"),
                            connection.PathSchema);
                    }

                    var icon = GetRecentConnectionsIcon(connection);
                    var text = GetRecentConnectionText(connection, item.Name);
                    // Shows only the part of the stored name after its first dot, with the detail
                    // text built above.
                    var button = PriviVelItem.Get(this, connection, text[1], builder.ToString(), icon, StiDbButtonType.RecentButton);
                    // Recent items reuse IsFavorite to show their pinned state.
                    button.IsFavorite = connection.Pinned;
                    this.cacheCategories[StiDbCategoryType.Recent].Items.Add(button);
                }
            }

            // Pinned recent connections move ahead of the rest before the categories are prepared.
            PrepareRecent();
            this.listBoxCategories.BeginUpdate();
            foreach (var category in this.categories)
            {
                // Prepare runs before the count test so each category readies its items first.
                category.Prepare();

                // All is always listed; other categories appear only when they have items.
                if (category.Category == StiDbCategoryType.All) this.listBoxCategories.Items.Add(category);
                else if (category.Items.Count > 0) this.listBoxCategories.Items.Add(category);
            }
            RemoveProgress();
            // Unsubscribing first keeps a repeated Build from attaching the handler twice.
            this.listBoxCategories.SelectedIndexChanged -= this.ListBoxCategories_SelectedIndexChanged;
            this.listBoxCategories.SelectedIndexChanged += this.ListBoxCategories_SelectedIndexChanged;
            // Selecting index 0, which is All, fires the handler, which clears the search and
            // fills the item panel.
            if (this.listBoxCategories.Items.Count > 0) this.listBoxCategories.SelectedIndex = 0;
            this.listBoxCategories.EndUpdate();
            // Categories already placed in the item panel lay out their buttons now that they are
            // docked; ResumeLayout(false) avoids an extra layout pass.
            foreach (var category in this.categories)
            {
                if (category.Parent != null && category.Controls.Count > 0)
                {
                    category.SuspendLayout();
                    category.PerformButtonsLayout();
                    category.ResumeLayout(false);
                }
            }
            this.isBuildingData = false;
        }

        /// <summary>
        /// Stable partition: pinned items move first in their relative order, then the rest. For
        /// [A, B pinned, C, D pinned], B is inserted at 0, A and C are appended, and D is inserted
        /// at 1, giving [B, D, A, C].
        /// </summary>
        internal void PrepareRecent()
        {
            var cacheRecent = this.cacheCategories[StiDbCategoryType.Recent];
            var reordered = new List<PriviVelItem>();
            int index = 0;
            foreach (var item in cacheRecent.Items)
            {
                if (item.Recent.Pinned)
                {
                    reordered.Insert(index, item);
                    index++;
                }
                else { reordered.Add(item); }
            }
            cacheRecent.Items.Clear();
            cacheRecent.Items.AddRange(reordered);
        }

        /// <summary>
        /// Empties the item panel and refills it from the list box selection; with no selection the
        /// panel is left empty.
        /// </summary>
        internal void RefreshSelectedViewData()
        {
            this.panelItems.SuspendLayout();
            this.panelItems.Controls.Clear();
            var ststegory = this.listBoxCategories.SelectedItem as StiCategoryDatabaseBase;
            if (ststegory == null)
            {
                this.panelItems.ResumeLayout(true);
                return;
            }

            // For All, every other non-empty category is added and moved to the front, so under
            // docking the earliest one is laid out at the top.
            if (ststegory.Category == StiDbCategoryType.All)
                foreach (var category in this.categories)
                {
                    if (category.Category == StiDbCategoryType.All) continue;
                    if (category.Items.Count == 0) continue;
                    this.panelItems.Controls.Add(category);
                    this.panelItems.Controls.SetChildIndex(category, 0);
                }
            else this.panelItems.Controls.Add(ststegory);

            this.panelItems.ResumeLayout(true);
            // Mono measures the scroll range before it docks the categories, where new ones still stand at the top:
            // a second pass measures them where they were docked.
            this.panelItems.PerformLayout();
        }

        /// <summary>
        /// Returns the bracketed service name for the stored adapter type, and the name after its
        /// first dot. "X.Sales" gives "Sales"; a name without a dot gives IndexOf -1 plus 1, so the
        /// whole name is kept. An unknown type gives "[]".
        /// </summary>
        private string[] GetRecentConnectionText(StiRecentConnections.Connection recent, string text)
        {
            var database = StiOptions.Services.Databases.FirstOrDefault(x => x.GetType().Name == recent.DataAdapterType);
            return new[] { "[" + database?.ServiceName + "]", text.Substring(text.IndexOf(".") + 1) };
        }

        /// <summary>
        /// Re-prepares every category against the current search text, then redraws the selected
        /// view.
        /// </summary>
        private void ProcessFindComponent()
        {
            foreach (var category in this.categories)
                category.Prepare();
            RefreshSelectedViewData();
        }
        /// <summary>
        /// Stops the timer before awaiting so each start performs a single fetch.
        /// </summary>
        private async void TimerFetchDatabases_Tick(object sender, EventArgs e)
        {
            var timer = (Timer)sender;
            timer.Stop();
            await FetchCloudDatabasesAsync();
        }
        #region EventHandlers
        /// <summary>
        /// Builds the categories, then uses a 100 ms one-shot timer to focus the search box once
        /// the form is shown.
        /// </summary>
        private void This_Load(object sender, EventArgs e)
        {
            Build();

            var timer = new Timer { Interval = 100 };
            timer.Tick += Timer_Tick;
            timer.Start();
        }
        private void Timer_Tick(object sender, EventArgs e)
        {
            var timer = (Timer)sender;
            timer.Stop();
            this.searchBox.Focus();
        }
        private void This_HelpButtonClicked(object sender, CancelEventArgs e) => StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.DictionaryDatasources);
        /// <summary>
        /// KeyPreview lets the form see Escape first: the first press clears a non-empty search, a
        /// press on an empty search closes the dialog.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                if (this.searchBox.Text.Length > 0) this.searchBox.Text = "";
                else Close();
            }
        }

        /// <summary>
        /// Saves window placement, then reloads settings before writing the checkbox so that values
        /// stored elsewhere are kept when saving.
        /// </summary>
        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            StiFormSettings.Save(this);
            StiSettings.Load();
            StiSettings.Set("PriviVelSelectWindow", "SkipSchemaWizard", this.checkBoxSkipSchemaWizard.Checked);
            StiSettings.Save();
        }

        /// <summary>
        /// Changing category clears the search; clearing a non-empty query also fires TextChanged,
        /// which re-prepares the categories before this refresh.
        /// </summary>
        private void ListBoxCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lockSelected) return;
            this.searchBox.Text = "";
            RefreshSelectedViewData();

        }

        /// <summary>
        /// Hides the button and rebuilds everything so Objects is filled with adapters.
        /// </summary>
        private void ButtonShowMoreDataSources_Click(object sender, EventArgs e)
        {
            this.separatorButtons.Visible = false;
            this.buttonShowMoreDataSources.Visible = false;
            this.showMoreDataSources = true;
            Build();
        }

        /// <summary>
        /// Draws a one-pixel vertical line at x = 1 down the full height of the separator panel.
        /// </summary>
        private void PanelSeparator_Paint(object sender, PaintEventArgs e)
        {
            var grfx = e.Graphics;
            StiDrawing.DrawLine(grfx, StiUX.Separator, 1, 0, 1, this.panelSeparator.Height);

        }

        private void SearchBox_ButtonFindClick(object sender, EventArgs e) => ProcessFindComponent();
        /// <summary>
        /// Only an emptied box refilters; a typed query waits for Enter or the find button.
        /// </summary>
        private void SearchBox_TextChanged(object sender, EventArgs e)
        {
            if (this.searchBox.Text == "") ProcessFindComponent();
        }

        private void OnCollapsedChange(object sender, EventArgs e)
        {
            var current = (PriviVelSelectGroupBox)sender;
            StiSettings.Set("DatabaseSelectWindow", (string)current.Tag, !current.Collapsed);
        }
        #endregion

        #region Methods.Public
        /// <summary>
        /// Keeps Favorites, the list box and the item panel in step when an item's star is toggled.
        /// The list box is refilled only when Favorites becomes non-empty or empty, because only
        /// then does the category appear or disappear.
        /// </summary>
        internal void Favorite_Click(PriviVelItem item, bool isAdd)
        {
            var cacheFavorite = this.cacheCategories[StiDbCategoryType.Favorites];
            var selectedCategory = this.listBoxCategories.SelectedItem as StiCategoryDatabaseBase;
            if (isAdd)
            {
                this.panelItems.SuspendLayout();
                // New favorites go to the front, unlike Build, which adds them in service order.
                cacheFavorite.Items.Insert(0, item);
                cacheFavorite.Prepare();
                this.panelItems.ResumeLayout(false);
                if (cacheFavorite.Items.Count == 1)
                {
                    // The refill would change the selection, so the guard suppresses the handler
                    // and the previous selection is restored afterwards.
                    lockSelected = true;
                    this.listBoxCategories.Items.Clear();
                    foreach (var category in this.categories)
                    {
                        if (category.Category == StiDbCategoryType.All) this.listBoxCategories.Items.Add(category);
                        else if (category.Items.Count > 0) this.listBoxCategories.Items.Add(category);
                    }
                    this.listBoxCategories.SelectedItem = selectedCategory;
                    lockSelected = false;

                    // The All view must be redrawn to show the new Favorites section.
                    if (selectedCategory.Category == StiDbCategoryType.All)
                    {
                        RefreshSelectedViewData();
                    }
                }
            }
            else
            {
                this.panelItems.SuspendLayout();
                cacheFavorite.Items.Remove(item);
                cacheFavorite.Prepare();
                this.panelItems.ResumeLayout(false);

                if (cacheFavorite.Items.Count == 0)
                {
                    this.listBoxCategories.Items.Remove(cacheFavorite);
                    // If Favorites was showing, selecting All fires the handler to redraw; if All
                    // was showing, the empty section is removed by redrawing.
                    if (selectedCategory.Category == StiDbCategoryType.Favorites) this.listBoxCategories.SelectedIndex = 0;
                    else if (selectedCategory.Category == StiDbCategoryType.All) RefreshSelectedViewData();
                }
            }
            // Every category updates the star on this item, since the same item can appear in
            // several categories.
            foreach (var category in this.categories)
                category.UpdateFavoriteButtonState(item);
        }

        /// <summary>
        /// Ignored when no category is selected. The first non-null source on the item sets the
        /// result: Database, then AppDatabase, then Adapter, then Recent. Setting DialogResult on
        /// the modal form closes it with OK.
        /// </summary>
        internal void ButtonItem_Click(PriviVelItem item)
        {
            var selectedItem = this.listBoxCategories.SelectedItem as StiCategoryDatabaseBase;
            if (selectedItem == null) return;

            if (item.Database != null)
            {
                // Existing report connections come back in CreatedDatabase, new connection types
                // in SelectedDatabase.
                if (item.IsCreatedConnection) CreatedDatabase = item.Database;
                else
                {
                    this.SelectedDatabase = item.Database;
                    var sybaseDatabase = this.SelectedDatabase as StiSybaseAdsDatabase;
                    // Sybase ADS selections show a warning before the dialog closes.
                    if (sybaseDatabase != null) StiSybaseAdsWarningForm.ShowWarning(this);
                }
                DialogResult = DialogResult.OK;
            }
            else if (item.AppDatabase != null)
            {
                // The data source gets a name unique in the report, and its connection string
                // names the cloud database: a database "Sales" gives "Database=Sales".
                var name = StiNameCreation.CreateDataSourcesName(this.report, item.AppDatabase.Name);
                SelectedDatabase = new StiAppsDbDatabase
                {
                    Name = name,
                    Alias = name,
                    ConnectionString = "Database=" + item.AppDatabase.Name
                };
                DialogResult = DialogResult.OK;
            }
            else if (item.Adapter != null)
            {
                AdapterService = item.Adapter;
                DialogResult = DialogResult.OK;
            }
            else if (item.Recent != null)
            {
                // Rebuilds the database from the stored recent connection and sets UseOriginalName
                // for the caller.
                SelectedDatabase = StiRecentConnections.RecentConnections.GetDatabase(item.Recent);
                this.UseOriginalName = true;
                DialogResult = DialogResult.OK;
            }
        }
        /// <summary>
        /// The blank-database dialog is disposed by the using block; cancelling it leaves this form
        /// open. Success marks the result so SkipSchemaWizard reports true.
        /// </summary>
        internal void ButtonBlankDatabase_Click()
        {
            using (var form = new StiBlankAppsDatabaseForm())
            {
                form.Owner = this;
                form.StartPosition = FormStartPosition.CenterParent;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    var name = StiNameCreation.CreateDataSourcesName(this.report, form.ResultDatabase.Name);
                    SelectedDatabase = new StiAppsDbDatabase
                    {
                        Name = name,
                        Alias = name,
                        ConnectionString = "Database=" + form.ResultDatabase.Name
                    };
                    this.iAppBlankDatabase = true;
                    DialogResult = DialogResult.OK;
                }
            }
        }
        /// <summary>
        /// Same result shape as the blank-database path, using the database name produced by the AI
        /// window.
        /// </summary>
        internal void ButtonCreateDatabaseWithAI_Click()
        {
            var form = StiWizardsCreater.GetCreateTablesWithAIWindow();
            form.AutomaticallyCloseWindowAfterSuccessfulCompletion = true;
            ((Form)form).Owner = this;
            ((Form)form).StartPosition = FormStartPosition.CenterParent;

            if (form.ShowDialog() == DialogResult.OK)
            {
                var name = StiNameCreation.CreateDataSourcesName(this.report, form.DatabaseName);
                SelectedDatabase = new StiAppsDbDatabase
                {
                    Name = name,
                    Alias = name,
                    ConnectionString = "Database=" + form.DatabaseName
                };
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Only recent items are removable; the item leaves the category, the shared store is saved
        /// at once, and the view is redrawn.
        /// </summary>
        internal void ButtonRemoveItem_Click(PriviVelItem item)
        {
            if (item == null || item.Recent == null) return;
            var cacheRecent = this.cacheCategories[StiDbCategoryType.Recent];
            cacheRecent.Items.Remove(item);
            cacheRecent.Prepare();
            StiRecentConnections.RecentConnections.Remove(item.Recent);
            StiRecentConnections.RecentConnections.Save();
            RefreshSelectedViewData();
        }

        private void SearchBox_RemoveButtonClick(object sender, EventArgs e)
        {
            this.searchBox.Text = string.Empty;
            this.ProcessFindComponent();
        }

        private void SearchBox_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData must be exactly Enter, so Enter with a modifier does not search.
            if (e.KeyData == Keys.Enter)
            {
                e.Handled = true;
                this.ProcessFindComponent();
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Kept out of designer serialization; set only on the recent-connection path.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool UseOriginalName { get; set; }
        /// <summary>
        /// Results for the caller after OK; each click path in ButtonItem_Click and the create
        /// methods sets just one of these.
        /// </summary>
        public StiDataAdapterService AdapterService { get; private set; }
        public PriviVel SelectedDatabase { get; private set; }
        public PriviVel CreatedDatabase { get; private set; }
        /// <summary>
        /// True when a blank apps database was created or the checkbox is checked.
        /// </summary>
        public bool SkipSchemaWizard { get { return this.iAppBlankDatabase || this.checkBoxSkipSchemaWizard.Checked; } }

        internal string SearchText => this.searchBox.Text;
        #endregion


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Builds the controls at designer pixel sizes, which DoScaling then partly replaces; the
        /// progress label sits in the item panel until RemoveProgress takes it out.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelFooter = new Stimulsoft.Controls.StiButtonPanel();
            this.btCancel = new Stimulsoft.Controls.StiButton();
            this.checkBoxSkipSchemaWizard = new Stimulsoft.Controls.StiCheckBox();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.buttonShowMoreDataSources = new Stimulsoft.Controls.StiButton();
            this.panelRoot = new Stimulsoft.Controls.StiPanel();
            this.panelList = new Stimulsoft.Controls.StiPanel();
            this.listBoxCategories = new Stimulsoft.Controls.StiListBox();
            this.headerPanel = new Stimulsoft.Controls.StiPanel();
            this.searchBox = new Stimulsoft.Report.Design.Controls.StiSearchBox();
            this.panelSeparator = new Stimulsoft.Controls.StiPanel();
            this.panelItems = new Stimulsoft.Controls.StiPanel();
            this.labelProgress = new Stimulsoft.Controls.StiLabel();
            this.contextMenuRecent = new Stimulsoft.Controls.Menu.StiContextMenu(this.components);
            this.contextMenuItemDelete = new Stimulsoft.Controls.Menu.StiContextMenuItem();
            this.contextMenuItemPin = new Stimulsoft.Controls.Menu.StiContextMenuItem();
            this.contextMenuItemUnpin = new Stimulsoft.Controls.Menu.StiContextMenuItem();
            this.panelFooter.SuspendLayout();
            this.panelRoot.SuspendLayout();
            this.panelList.SuspendLayout();
            this.headerPanel.SuspendLayout();
            this.panelItems.SuspendLayout();
            this.contextMenuRecent.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelFooter
            // 
            this.panelFooter.Controls.Add(this.btCancel);
            this.panelFooter.Controls.Add(this.checkBoxSkipSchemaWizard);
            this.panelFooter.Controls.Add(this.separatorButtons);
            this.panelFooter.Controls.Add(this.buttonShowMoreDataSources);
            this.panelFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelFooter.Location = new System.Drawing.Point(0, 389);
            this.panelFooter.Name = "panelFooter";
            this.panelFooter.Size = new System.Drawing.Size(770, 50);
            this.panelFooter.TabIndex = 30;
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btCancel.Location = new System.Drawing.Point(658, 12);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(100, 26);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // checkBoxSkipSchemaWizard
            // 
            this.checkBoxSkipSchemaWizard.AutoWidth = true;
            this.checkBoxSkipSchemaWizard.BackFill = Stimulsoft.Controls.StiFill.White;
            this.checkBoxSkipSchemaWizard.Dock = System.Windows.Forms.DockStyle.Left;
            this.checkBoxSkipSchemaWizard.Location = new System.Drawing.Point(173, 12);
            this.checkBoxSkipSchemaWizard.Name = "checkBoxSkipSchemaWizard";
            this.checkBoxSkipSchemaWizard.Size = new System.Drawing.Size(125, 26);
            this.checkBoxSkipSchemaWizard.TabIndex = 0;
            this.checkBoxSkipSchemaWizard.Text = "Skip Schema Wizard";
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Left;
            this.separatorButtons.Location = new System.Drawing.Point(165, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(8, 26);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.VerticalSeparator;
            this.separatorButtons.TabIndex = 12;
            // 
            // buttonShowMoreDataSources
            // 
            this.buttonShowMoreDataSources.AutoWidth = true;
            this.buttonShowMoreDataSources.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonShowMoreDataSources.Location = new System.Drawing.Point(12, 12);
            this.buttonShowMoreDataSources.Name = "buttonShowMoreDataSources";
            this.buttonShowMoreDataSources.Size = new System.Drawing.Size(153, 26);
            this.buttonShowMoreDataSources.TabIndex = 0;
            this.buttonShowMoreDataSources.Text = "Show More Data Sources";
            this.buttonShowMoreDataSources.Click += new System.EventHandler(this.ButtonShowMoreDataSources_Click);
            // 
            // panelRoot
            // 
            this.panelRoot.Controls.Add(this.panelList);
            this.panelRoot.Controls.Add(this.headerPanel);
            this.panelRoot.Controls.Add(this.panelSeparator);
            this.panelRoot.Controls.Add(this.panelItems);
            this.panelRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRoot.Location = new System.Drawing.Point(0, 0);
            this.panelRoot.Name = "panelRoot";
            this.panelRoot.Size = new System.Drawing.Size(770, 389);
            this.panelRoot.TabIndex = 20;
            // 
            // panelList
            // 
            this.panelList.Controls.Add(this.listBoxCategories);
            this.panelList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelList.Location = new System.Drawing.Point(0, 50);
            this.panelList.Name = "panelList";
            this.panelList.Size = new System.Drawing.Size(180, 339);
            this.panelList.TabIndex = 24;
            // 
            // listBoxCategories
            // 
            this.listBoxCategories.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxCategories.BackFill = Stimulsoft.Controls.StiFill.Selected;
            this.listBoxCategories.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxCategories.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.listBoxCategories.Location = new System.Drawing.Point(9, 4);
            this.listBoxCategories.Margin = new System.Windows.Forms.Padding(2);
            this.listBoxCategories.Name = "listBoxCategories";
            this.listBoxCategories.RoundItemCorners = true;
            this.listBoxCategories.Size = new System.Drawing.Size(165, 322);
            this.listBoxCategories.TabIndex = 21;
            // 
            // headerPanel
            // 
            this.headerPanel.Controls.Add(this.searchBox);
            this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerPanel.Location = new System.Drawing.Point(0, 0);
            this.headerPanel.Margin = new System.Windows.Forms.Padding(2);
            this.headerPanel.Name = "headerPanel";
            this.headerPanel.Size = new System.Drawing.Size(180, 50);
            this.headerPanel.TabIndex = 10;
            // 
            // searchBox
            // 
            this.searchBox.Location = new System.Drawing.Point(12, 12);
            this.searchBox.Margin = new System.Windows.Forms.Padding(2);
            this.searchBox.Name = "searchBox";
            this.searchBox.Size = new System.Drawing.Size(157, 24);
            this.searchBox.TabIndex = 11;
            // 
            // panelSeparator
            // 
            this.panelSeparator.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelSeparator.Location = new System.Drawing.Point(180, 0);
            this.panelSeparator.Margin = new System.Windows.Forms.Padding(0);
            this.panelSeparator.Name = "panelSeparator";
            this.panelSeparator.Size = new System.Drawing.Size(10, 389);
            this.panelSeparator.TabIndex = 23;
            this.panelSeparator.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelSeparator_Paint);
            // 
            // panelItems
            // 
            this.panelItems.AutoScroll = true;
            this.panelItems.Controls.Add(this.labelProgress);
            this.panelItems.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelItems.Location = new System.Drawing.Point(190, 0);
            this.panelItems.Margin = new System.Windows.Forms.Padding(2);
            this.panelItems.Name = "panelItems";
            this.panelItems.Size = new System.Drawing.Size(580, 389);
            this.panelItems.TabIndex = 22;
            // 
            // labelProgress
            // 
            this.labelProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelProgress.Location = new System.Drawing.Point(43, 184);
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.Size = new System.Drawing.Size(493, 20);
            this.labelProgress.TabIndex = 1;
            this.labelProgress.Text = "Retrieving the list of databases....";
            this.labelProgress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // contextMenuRecent
            // 
            this.contextMenuRecent.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.contextMenuRecent.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuItemDelete,
            this.contextMenuItemPin,
            this.contextMenuItemUnpin});
            this.contextMenuRecent.Name = "contextMenuStrip1";
            this.contextMenuRecent.ShowImageMargin = false;
            this.contextMenuRecent.Size = new System.Drawing.Size(83, 70);
            this.contextMenuRecent.Text = "123";
            // 
            // contextMenuItemDelete
            // 
            this.contextMenuItemDelete.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.Remove(Stimulsoft.Base.StiImageSize.Small, true);
            this.contextMenuItemDelete.Name = "contextMenuItemDelete";
            this.contextMenuItemDelete.Size = new System.Drawing.Size(84, 22);
            this.contextMenuItemDelete.Text = "Delete";
            // 
            // contextMenuItemPin
            // 
            this.contextMenuItemPin.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.SystemParts.FavoritesYellow(Stimulsoft.Base.StiImageSize.Small, true);
            this.contextMenuItemPin.Name = "contextMenuItemPin";
            this.contextMenuItemPin.Size = new System.Drawing.Size(84, 22);
            this.contextMenuItemPin.Text = "Pin";
            // 
            // contextMenuItemUnpin
            // 
            this.contextMenuItemUnpin.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.SystemParts.Favorites(Stimulsoft.Base.StiImageSize.Small, true);
            this.contextMenuItemUnpin.Name = "contextMenuItemUnpin";
            this.contextMenuItemUnpin.Size = new System.Drawing.Size(84, 22);
            this.contextMenuItemUnpin.Text = "Unpin";
            // 
            // PriviVelSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(770, 439);
            this.Controls.Add(this.panelRoot);
            this.Controls.Add(this.panelFooter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(909, 674);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(734, 452);
            this.Name = "PriviVelSelectForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Type of Database ";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.This_FormClosed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.This_KeyDown);
            this.panelFooter.ResumeLayout(false);
            this.panelFooter.PerformLayout();
            this.panelRoot.ResumeLayout(false);
            this.panelList.ResumeLayout(false);
            this.headerPanel.ResumeLayout(false);
            this.panelItems.ResumeLayout(false);
            this.contextMenuRecent.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
