/*
 * A Windows Forms control that wraps an StiPropertyGrid and puts its own toolbar, an optional
 * search box and a settings context menu around it. The constructor creates the grid filling the
 * control and shrinks the grid's own tool strip. It then adds the toolbar, the search panel, the
 * toggle buttons and the menu, and restores the saved sort order and description height from
 * StiSettings. The mirror members forward straight to Grid. Menu items flip flags in
 * StiOptions.Designer.PropertyGrid and then call RefreshPropertyGrid, which clears and restores
 * the selection so the grid rebuilds its rows. The sort and tab toggle buttons stay in step with
 * the grid through the lockedPropertyButtons flag, which each click handler sets while it changes
 * the grid.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Controls;
using DotNetBars = Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Design.Images;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Report.Images;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// ToolboxItem(false) keeps the control out of the Visual Studio toolbox; it is built in code
    /// through one of its three constructors.
    /// </summary>
    [ToolboxItem(false)]
    public class StiReportPropertyGrid : System.Windows.Forms.Control
    {
        /// <summary>
        /// Reassigns every toolbar image at small size and reapplies the search panel background
        /// from StiUX, so it can be called again when scaling or theme values change. The null
        /// checks matter for buttonSettings, which exists only when AllowShowConfiguration was set
        /// at construction.
        /// </summary>
        public void DoScaling()
        {
            if (this.buttonSettings != null)
                this.buttonSettings.Image = StiReportDesignImages.Actions.Settings(StiImageSize.Small, true);

            if (this.buttonProperties != null)
                this.buttonProperties.Image = StiReportImages.PropertyGrid.Properties(StiImageSize.Small, true);

            if (this.buttonEvents != null)
                this.buttonEvents.Image = StiReportImages.PropertyGrid.Events(StiImageSize.Small, true);

            if (this.buttonCategorized != null)
                this.buttonCategorized.Image = StiReportImages.PropertyGrid.Categorized(StiImageSize.Small, true);

            if (this.buttonAlphabetical != null)
                this.buttonAlphabetical.Image = StiReportImages.PropertyGrid.Alphabetical(StiImageSize.Small, true);

            if (this.panelSearch != null)
                this.panelSearch.BackColor = StiUX.Background;

            // The search box is redrawn so its own scaled drawing picks up the new values.
            this.searchBox?.Refresh();
        }

        /// <summary>
        /// Runs a search: the current search box text becomes the FilterText of every properties
        /// and events tab in the grid. Tabs of any other type are left unfiltered.
        /// </summary>
        private void ProcessSearchProperty()
        {
            foreach (var tab in this.PropertyTabs)
            {
                if (tab is StiPropertiesTab)
                    (tab as StiPropertiesTab).FilterText = this.searchBox.Text;

                else if (tab is StiEventsTab)
                    (tab as StiEventsTab).FilterText = this.searchBox.Text;
            }

            // Clearing and then restoring the selection makes the grid rebuild its rows, so the
            // new filter text takes effect on the objects already shown.
            var objs = this.SelectedObjects;
            this.SelectedObjects = null;
            this.SelectedObjects = objs;
        }

        /// <summary>
        /// Goes through the same click handler as the toolbar button, so the grid tab item and both
        /// toggle buttons change together; the null sender is never read.
        /// </summary>
        public void SwitchToPropertiesTab()
        {
            this.ButtonProperties_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Same path as the events toolbar button, so the grid switches to the events tab and the
        /// toggle states flip to match.
        /// </summary>
        public void SwitchToEventsTab()
        {
            this.ButtonEvents_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Finds the first ToolStrip among this control's direct children. If its last two items
        /// are a separator followed by a button, it removes both. At least two items are required;
        /// otherwise nothing changes.
        /// </summary>
        public void RemovePropertyPages()
        {
            System.Windows.Forms.ToolStrip toolStrip = null;

            foreach (Control control in this.Controls)
            {
                toolStrip = control as ToolStrip;
                if (toolStrip != null)
                    break;
            }

            if (toolStrip != null &&
                toolStrip.Items.Count > 1 &&
                toolStrip.Items[toolStrip.Items.Count - 1] is ToolStripButton &&
                toolStrip.Items[toolStrip.Items.Count - 2] is ToolStripSeparator)
            {
                // The first RemoveAt drops the trailing button. The separator is then last, so the
                // same index removes it too; for example, with 7 items, index 6 and then index 5
                // are removed.
                toolStrip.Items.RemoveAt(toolStrip.Items.Count - 1);
                toolStrip.Items.RemoveAt(toolStrip.Items.Count - 1);
            }
        }

        /// <summary>
        /// The order matters: the standard tabs are reset first, then the events tab is added at
        /// document scope, then the trailing tool strip pair is stripped, and finally the toggle
        /// buttons are shown or hidden to match the options.
        /// </summary>
        public void SetStandardPropertyTabs()
        {
            this.Grid.SetStandardPropertyTabs();
            this.Grid.PropertyTabs.AddTabType(typeof(StiEventsTab), PropertyTabScope.Document);
            this.RemovePropertyPages();
            this.RefreshTabsVisibility();
        }

        /// <summary>
        /// Only the grid's tab set changes; the toggle buttons and search panel are left as they
        /// are.
        /// </summary>
        public void SetServicesPropertyTabs()
        {
            this.Grid.SetServicesPropertyTabs();
        }

        /// <summary>
        /// Visibility follows only the global ShowSearch option, not the constructor's
        /// showSearchPanel argument. The panel is moved to the Controls index just after the
        /// toolbar, because the Controls order decides how docked controls are laid out.
        /// </summary>
        internal void RefreshSearchPanel()
        {
            this.panelSearch.Visible = StiOptions.Designer.PropertyGrid.ShowSearch;
            int indexToolBar = Controls.IndexOf(this.ToolBar);
            Controls.SetChildIndex(this.panelSearch, indexToolBar + 1);
        }

        /// <summary>
        /// Used after any option that changes what the grid shows. Tab visibility and the search
        /// panel are refreshed first, then the selection is cleared and restored so the grid
        /// rebuilds with the new options.
        /// </summary>
        private void RefreshPropertyGrid()
        {
            this.RefreshTabsVisibility();
            this.RefreshSearchPanel();
            var objs = this.Grid.SelectedObjects;
            // Setting SelectedObject to null clears the selection, and then the saved array is put
            // back.
            this.Grid.SelectedObject = null;
            this.Grid.SelectedObjects = objs;
        }

        /// <summary>
        /// The events and properties toggles and their separator appear only when both this
        /// instance's ShowEventsTab and the designer-wide IsShowEventsTab are true.
        /// </summary>
        private void RefreshTabsVisibility()
        {
            bool visible = this.ShowEventsTab && StiOptions.Designer.IsShowEventsTab;
            this.buttonEvents.Visible = visible;
            this.buttonProperties.Visible = visible;
            this.buttonTabsSeparator.Visible = visible;

            // With the toggles hidden, the grid is forced onto the properties tab, so it is never
            // left on the events tab with no button to switch back.
            if (!visible)
                this.ButtonProperties_Click(null, null);
        }

        /// <summary>
        /// Starts pushed, matching the categorized sort. The saved sort applied later may differ,
        /// and Grid_PropertySortChanged or the click handlers then adjust the pushed state.
        /// </summary>
        private void CreateButtonCategorized()
        {
            this.buttonCategorized = new Stimulsoft.Controls.StiRibbonToolButton();
            this.buttonCategorized.Style = StiToolBarButtonStyle.ToggleButton;
            this.buttonCategorized.Pushed = true;
            this.buttonCategorized.Dock = DockStyle.Left;
            this.buttonCategorized.Image = StiReportImages.PropertyGrid.Categorized(StiImageSize.Small, true);
            this.toolTip.SetToolTip(this.buttonCategorized, Loc.GetReport("Categorized"));
            this.ToolBar.Controls.Add(this.buttonCategorized);
            this.buttonCategorized.Click += new System.EventHandler(this.ButtonCategorized_Click);
        }

        /// <summary>
        /// The alphabetical toggle starts unpushed; ButtonAlphabetical_Click and
        /// Grid_PropertySortChanged keep it the opposite of buttonCategorized.
        /// </summary>
        private void CreateButtonAlphabetical()
        {
            this.buttonAlphabetical = new Stimulsoft.Controls.StiRibbonToolButton();
            this.buttonAlphabetical.Style = StiToolBarButtonStyle.ToggleButton;
            this.buttonAlphabetical.Dock = DockStyle.Left;
            this.buttonAlphabetical.Image = StiReportImages.PropertyGrid.Alphabetical(StiImageSize.Small, true);
            this.toolTip.SetToolTip(this.buttonAlphabetical, Loc.GetReport("Alphabetical"));
            this.ToolBar.Controls.Add(this.buttonAlphabetical);
            this.buttonAlphabetical.Click += new System.EventHandler(this.ButtonAlphabetical_Click);
        }

        /// <summary>
        /// The separator between the tab toggles and the sort toggles; RefreshTabsVisibility hides
        /// it together with the tab toggles.
        /// </summary>
        private void CreateTabsSeparator()
        {
            this.buttonTabsSeparator = new Stimulsoft.Controls.StiToolButton();
            this.buttonTabsSeparator.Dock = DockStyle.Left;
            this.buttonTabsSeparator.Style = StiToolBarButtonStyle.Separator;
            this.ToolBar.Controls.Add(this.buttonTabsSeparator);
        }

        /// <summary>
        /// The properties toggle starts pushed because the grid opens on its properties tab.
        /// </summary>
        private void CreateButtonProperties()
        {
            this.buttonProperties = new Stimulsoft.Controls.StiRibbonToolButton();
            this.buttonProperties.Style = StiToolBarButtonStyle.ToggleButton;
            this.buttonProperties.Pushed = true;
            this.buttonProperties.Dock = DockStyle.Left;
            this.buttonProperties.Image = StiReportImages.PropertyGrid.Properties(StiImageSize.Small, true);
            this.toolTip.SetToolTip(this.buttonProperties, Loc.GetReport("PropertiesTab"));
            this.ToolBar.Controls.Add(this.buttonProperties);
            this.buttonProperties.Click += new System.EventHandler(this.ButtonProperties_Click);
        }

        /// <summary>
        /// Created before the properties button in the constructor. Both dock left, so the creation
        /// order is also their order in the toolbar's Controls collection.
        /// </summary>
        private void CreateButtonEvents()
        {
            this.buttonEvents = new Stimulsoft.Controls.StiRibbonToolButton();
            this.buttonEvents.Style = StiToolBarButtonStyle.ToggleButton;
            this.buttonEvents.Dock = DockStyle.Left;
            this.buttonEvents.Image = StiReportImages.PropertyGrid.Events(StiImageSize.Small, true);
            this.toolTip.SetToolTip(this.buttonEvents, Loc.GetReport("EventsTab"));
            this.ToolBar.Controls.Add(this.buttonEvents);
            this.buttonEvents.Click += new System.EventHandler(this.ButtonEvents_Click);
        }

        /// <summary>
        /// A button with a drop arrow whose click opens contextMenu just below it. It is created
        /// only when AllowShowConfiguration is set, so other members null-check it.
        /// </summary>
        private void CreateButtonSettings()
        {
            this.buttonSettings = new StiToolButtonX();
            this.buttonSettings.ShowArrow = true;
            this.buttonSettings.AutoWidth = true;
            this.buttonSettings.AutoExpandOnClick = true;
            this.buttonSettings.AccessibleRole = AccessibleRole.PushButton;
            this.buttonSettings.Dock = DockStyle.Left;
            this.buttonSettings.Image = StiReportDesignImages.Actions.Settings(StiImageSize.Small, true);
            this.toolTip.SetToolTip(this.buttonSettings, StiLocalization.Get("Export", "Settings"));
            this.ToolBar.Controls.Add(this.buttonSettings);
            this.buttonSettings.Click += new System.EventHandler(this.ButtonSettings_Click);
        }

        /// <summary>
        /// The caption is the localized "ShowSpecific" pattern with the localized "Find" word
        /// filled into its placeholder; Localize rebuilds the same text.
        /// </summary>
        private void CreateItemShowSearch()
        {
            string findText = string.Format(Loc.Get("Buttons", "ShowSpecific"), Loc.Get("FormViewer", "Find"));
            this.menuItemShowSearch = new StiButtonItemX(findText);
            this.menuItemShowSearch.Click += this.ItemShowSearch_Click;
            this.contextMenu.SubItems.Add(this.menuItemShowSearch);
        }

        /// <summary>
        /// BeginGroup draws a group divider above this item, separating it from the search item.
        /// </summary>
        private void CreateItemLocalization()
        {
            this.menuItemLocalization = new StiButtonItemX(StiLocalization.Get("FormDesigner", "LocalizePropertyGrid"));
            this.menuItemLocalization.Click += this.ItemLocalization_Click;
            this.menuItemLocalization.BeginGroup = true;
            this.contextMenu.SubItems.Add(this.menuItemLocalization);
        }

        private void CreateItemShowDescription()
        {
            this.menuItemShowDescription = new StiButtonItemX(StiLocalization.Get("FormDesigner", "ShowDescription"));
            this.menuItemShowDescription.Click += ItemShowDescription_Click;
            this.contextMenu.SubItems.Add(this.menuItemShowDescription);
        }

        /// <summary>
        /// The three level items share ItemConfiguration_Click, which tells them apart by reference
        /// comparison of the sender. BeginGroup starts their group in the menu.
        /// </summary>
        private void CreateItemBasicConfiguration()
        {
            this.menuItemBasicConfiguration = new StiButtonItemX(StiLocalization.Get("Report", "Basic"));
            this.menuItemBasicConfiguration.Click += this.ItemConfiguration_Click;
            this.menuItemBasicConfiguration.BeginGroup = true;
            this.contextMenu.SubItems.Add(this.menuItemBasicConfiguration);
        }

        private void CreateItemStandardConfiguration()
        {
            this.menuItemStandardConfiguration = new StiButtonItemX(StiLocalization.Get("Report", "Standard"));
            this.menuItemStandardConfiguration.Click += this.ItemConfiguration_Click;
            this.contextMenu.SubItems.Add(this.menuItemStandardConfiguration);
        }

        private void CreateItemProfessionalConfiguration()
        {
            this.menuItemProfessionalConfiguration = new StiButtonItemX(StiLocalization.Get("Report", "Professional"));
            this.menuItemProfessionalConfiguration.Click += this.ItemConfiguration_Click;
            this.contextMenu.SubItems.Add(this.menuItemProfessionalConfiguration);
        }

        /// <summary>
        /// The item is first created with a fixed English caption; Localize, which runs on each
        /// popup, replaces it with the localized text before the menu is shown.
        /// </summary>
        private void CreateItemCopyPropertyName()
        {
            this.menuItemCopyPropertName = new StiButtonItemX("Copy Property Name");
            this.menuItemCopyPropertName.BeginGroup = true;
            this.menuItemCopyPropertName.Click += this.ItemCopyPropertyName_Click;
            this.contextMenu.SubItems.Add(this.menuItemCopyPropertName);
        }

        /// <summary>
        /// The search panel is visible only if both the global ShowSearch option and the
        /// constructor argument are true. The box fills the panel and is scaled through StiScaleUI,
        /// as are the panel's height and padding.
        /// </summary>
        private void CreateSearchPanel(bool showSearchPanel)
        {
            this.searchBox = new StiSearchBox
            {
                Hint = StiLocalization.Get("Editor", "TypeToSearch"),
                BorderStyle = BorderStyle.FixedSingle,
                BackColor = StiUX.Background,
                FixedHeight = false,
                Height = StiScaleUI.I(24),
                Dock = DockStyle.Fill
            };
            // Typing filters only when the box becomes empty. Enter or the search button runs the
            // search. The remove button clears the text, which raises TextChanged and so resets
            // the filter.
            this.searchBox.TextChanged += this.SearchBox_TextChanged;
            this.searchBox.KeyDown += this.SearchBox_KeyDown;
            this.searchBox.ButtonClick += this.SearchBox_Click;
            this.searchBox.RemoveButtonClick += this.SearchBox_RemoveClick;

            // The panel docks at the top with a scaled padding around the box and is added after
            // the toolbar, so it sits next to the toolbar in the Controls order.
            this.panelSearch = new Panel
            {
                BackColor = StiUX.Background,
                Dock = DockStyle.Top,
                Height = StiScaleUI.I(30),
                Padding = new Padding(StiScaleUI.I4),
                BorderStyle = BorderStyle.None,
                Visible = StiOptions.Designer.PropertyGrid.ShowSearch && showSearchPanel
            };
            this.panelSearch.Controls.Add(this.searchBox);
            this.Controls.Add(this.panelSearch);
        }

        /// <summary>
        /// Reapplies every tooltip and menu caption from the current localization. The context menu
        /// calls it on each popup, so a language change shows up the next time the menu opens. Menu
        /// items that were never created are skipped.
        /// </summary>
        public void Localize()
        {
            this.toolTip.SetToolTip(this.buttonCategorized, Loc.GetReport("Categorized"));
            this.toolTip.SetToolTip(this.buttonAlphabetical, Loc.GetReport("Alphabetical"));
            this.toolTip.SetToolTip(this.buttonProperties, Loc.GetReport("PropertiesTab"));
            this.toolTip.SetToolTip(this.buttonEvents, Loc.GetReport("EventsTab"));

            if (this.searchBox != null)
                this.searchBox.Hint = StiLocalization.Get("Editor", "TypeToSearch");

            if (this.menuItemShowSearch != null)
                this.menuItemShowSearch.Text = string.Format(Loc.Get("Buttons", "ShowSpecific"), Loc.Get("FormViewer", "Find"));

            if (this.menuItemLocalization != null)
                this.menuItemLocalization.Text = StiLocalization.Get("FormDesigner", "LocalizePropertyGrid");

            if (this.menuItemShowDescription != null)
                this.menuItemShowDescription.Text = StiLocalization.Get("FormDesigner", "ShowDescription");

            if (this.menuItemCopyPropertName != null)
                this.menuItemCopyPropertName.Text = StiLocalization.Get("FormDesigner", "CopyPropertyName");

            if (this.menuItemBasicConfiguration != null)
                this.menuItemBasicConfiguration.Text = StiLocalization.Get("Report", "Basic");

            if (this.menuItemStandardConfiguration != null)
                this.menuItemStandardConfiguration.Text = StiLocalization.Get("Report", "Standard");

            if (this.menuItemProfessionalConfiguration != null)
                this.menuItemProfessionalConfiguration.Text = StiLocalization.Get("Report", "Professional");
        }

        /// <summary>
        /// Inserts an extra control into this control's Controls collection. Its index is read
        /// before the Add, then the new control is moved to the slot just after the search panel;
        /// with the panel at index 2, the new control ends at index 3.
        /// </summary>
        internal void AddAditionalControl(Control control)
        {
            var indexPanelSearch = this.Controls.IndexOf(this.panelSearch);
            this.Controls.Add(control);
            this.Controls.SetChildIndex(control, indexPanelSearch + 1);
        }

        /// <summary>
        /// Index 0 puts the item at the top of the settings context menu, above the items created
        /// in the constructor.
        /// </summary>
        internal void AddAditionalMenuItem(StiButtonItemX menuItem)
        {
            this.contextMenu.SubItems.Add(menuItem, 0);
        }

        #region Mirrors from Stimulsoft.Base.Design.StiPropertyGrid
        /// <summary>
        /// Handlers are attached to the inner grid itself, so a subscriber receives the grid, not
        /// this wrapper, as sender.
        /// </summary>
        public event PropertyValueChangedEventHandler PropertyValueChanged
        {
            add
            {
                this.Grid.PropertyValueChanged += value;
            }

            remove
            {
                this.Grid.PropertyValueChanged -= value;
            }
        }

        /// <summary>
        /// Forwards straight to the inner grid, with the same sender rule as PropertyValueChanged.
        /// </summary>
        public event EventHandler SelectedObjectsChanged
        {
            add
            {
                this.Grid.SelectedObjectsChanged += value;
            }

            remove
            {
                this.Grid.SelectedObjectsChanged -= value;
            }
        }

        /// <summary>
        /// The wrapped grid. It is created in the constructor, and nearly every member of this
        /// class reads it without a null check.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal StiPropertyGrid Grid { get; set; }

        /// <summary>
        /// Holds contextMenu and binds it to this control as its context menu; it is disposed with
        /// the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal StiContextMenuBarX ContextMenuBar { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ScrollOffset
        {
            get
            {
                return this.Grid.ScrollOffset;
            }
            set
            {
                this.Grid.ScrollOffset = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HelpVisible
        {
            get
            {
                return this.Grid.HelpVisible;
            }

            set
            {
                this.Grid.HelpVisible = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool CommandsVisibleIfAvailable
        {
            get
            {
                return this.Grid.CommandsVisibleIfAvailable;
            }

            set
            {
                this.Grid.CommandsVisibleIfAvailable = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PropertySort PropertySort
        {
            get
            {
                return this.Grid.PropertySort;
            }

            set
            {
                this.Grid.PropertySort = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ToolbarVisible
        {
            get
            {
                return this.Grid.ToolbarVisible;
            }

            set
            {
                this.Grid.ToolbarVisible = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool LargeButtons
        {
            get
            {
                return this.Grid.LargeButtons;
            }
            set
            {
                this.Grid.LargeButtons = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedObject
        {
            get
            {
                return this.Grid.SelectedObject;
            }
            set
            {
                this.Grid.SelectedObject = value;
            }
        }

        /// <summary>
        /// Reads and writes the grid's selection directly. ProcessSearchProperty sets this to null
        /// and back to force a rebuild.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object[] SelectedObjects
        {
            get
            {
                return this.Grid.SelectedObjects;
            }
            set
            {
                this.Grid.SelectedObjects = value;
            }
        }

        /// <summary>
        /// The grid's live tab collection, which ProcessSearchProperty walks to set filter text.
        /// </summary>
        internal PropertyGrid.PropertyTabCollection PropertyTabs
        {
            get
            {
                return this.Grid.PropertyTabs;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// True until the first OnPaint. That paint reloads the saved sort from StiSettings and
        /// applies it to the grid a second time, after the constructor has already done so once.
        /// </summary>
        private bool firstPaint = true;

        /// <summary>
        /// Pixel height used when the saved or current description height comes back as 0.
        /// </summary>
        private int defaultDescriptionHeight = 60;
        #endregion

        #region Events
        /// <summary>
        /// The saved sort is re-read once on first paint; the firstPaint flag stops later paints
        /// from overriding a sort the user has chosen since.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.firstPaint)
            {
                StiSettings.Load();
                this.Grid.PropertySort = (PropertySort)StiSettings.Get("StiDesigner", "PropertyGridSort", PropertySort.CategorizedAlphabetical);
                this.firstPaint = false;
            }
        }

        private void SearchBox_RemoveClick(object sender, EventArgs e)
        {
            this.searchBox.Text = string.Empty;
        }

        /// <summary>
        /// Non-empty text does not filter on each keystroke; only clearing the box does, and it
        /// restores the unfiltered list right away.
        /// </summary>
        private void SearchBox_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.searchBox.Text))
                this.ProcessSearchProperty();
        }

        private void SearchBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Matches only plain Enter, since KeyData includes modifiers and Shift+Enter does not
            // compare equal. Handled stops the key from passing on to the box.
            if (e.KeyData == Keys.Enter)
            {
                e.Handled = true;
                this.ProcessSearchProperty();
            }
        }

        private void SearchBox_Click(object sender, EventArgs e)
        {
            this.ProcessSearchProperty();
        }

        /// <summary>
        /// Before the menu is shown, captions are relocalized and each check mark is set from the
        /// current option. The three level items read PropertyLevel, so at most one of them is
        /// checked.
        /// </summary>
        private void ContextMenu_Popup(object sender, DotNetBars.PopupOpenEventArgs e)
        {
            this.Localize();

            if (this.menuItemShowSearch != null)
                this.menuItemShowSearch.Checked = StiOptions.Designer.PropertyGrid.ShowSearch;

            if (this.menuItemShowDescription != null)
                this.menuItemShowDescription.Checked = StiOptions.Designer.PropertyGrid.ShowDescription;

            if (this.menuItemLocalization != null)
                this.menuItemLocalization.Checked = StiOptions.Designer.PropertyGrid.Localizable;

            if (this.menuItemBasicConfiguration != null)
                this.menuItemBasicConfiguration.Checked = StiOptions.Designer.PropertyGrid.PropertyLevel == StiLevel.Basic;

            if (this.menuItemStandardConfiguration != null)
                this.menuItemStandardConfiguration.Checked = StiOptions.Designer.PropertyGrid.PropertyLevel == StiLevel.Standard;

            if (this.menuItemProfessionalConfiguration != null)
                this.menuItemProfessionalConfiguration.Checked = StiOptions.Designer.PropertyGrid.PropertyLevel == StiLevel.Professional;
        }

        /// <summary>
        /// The text is cleared first, so any active filter is dropped through TextChanged before
        /// the search panel is toggled and the grid is refreshed.
        /// </summary>
        private void ItemShowSearch_Click(object sender, EventArgs e)
        {
            this.searchBox.Text = string.Empty;
            StiOptions.Designer.PropertyGrid.ShowSearch = !StiOptions.Designer.PropertyGrid.ShowSearch;
            this.RefreshPropertyGrid();
        }

        /// <summary>
        /// The description area follows the toggled option straight away; no grid rebuild is
        /// needed.
        /// </summary>
        internal void ItemShowDescription_Click(object sender, EventArgs e)
        {
            StiOptions.Designer.PropertyGrid.ShowDescription = !StiOptions.Designer.PropertyGrid.ShowDescription;
            this.HelpVisible = StiOptions.Designer.PropertyGrid.ShowDescription;
        }

        /// <summary>
        /// Toggling Localizable changes how names are shown, so RefreshPropertyGrid clears and
        /// restores the selection to redraw every row.
        /// </summary>
        internal void ItemLocalization_Click(object sender, EventArgs e)
        {
            StiOptions.Designer.PropertyGrid.Localizable = !StiOptions.Designer.PropertyGrid.Localizable;
            this.RefreshPropertyGrid();
        }

        /// <summary>
        /// When a current account with a user exists, the chosen item sets that user's designer
        /// specification (Basic to Beginner, Standard to BICreator, Professional to Developer) and
        /// saves it to file. Otherwise the global PropertyLevel option is set. Either way the grid
        /// is refreshed afterwards.
        /// </summary>
        private void ItemConfiguration_Click(object sender, EventArgs e)
        {
            if (StiAccountSettings.CurrentAccount?.User != null)
            {
                if (sender == this.menuItemBasicConfiguration)
                    StiAccountSettings.CurrentAccount.User.DesignerSpecification = StiDesignerSpecification.Beginner;

                else if (sender == this.menuItemStandardConfiguration)
                    StiAccountSettings.CurrentAccount.User.DesignerSpecification = StiDesignerSpecification.BICreator;

                else if (sender == this.menuItemProfessionalConfiguration)
                    StiAccountSettings.CurrentAccount.User.DesignerSpecification = StiDesignerSpecification.Developer;

                StiAccountSettings.CurrentAccount.User.SaveToFile();
            }
            else
            {
                if (sender == this.menuItemBasicConfiguration)
                    StiOptions.Designer.PropertyGrid.PropertyLevel = StiLevel.Basic;

                else if (sender == this.menuItemStandardConfiguration)
                    StiOptions.Designer.PropertyGrid.PropertyLevel = StiLevel.Standard;

                else if (sender == this.menuItemProfessionalConfiguration)
                    StiOptions.Designer.PropertyGrid.PropertyLevel = StiLevel.Professional;
            }

            this.RefreshPropertyGrid();
        }

        /// <summary>
        /// Reads a public PropertyName property from the selected grid item through reflection. Any
        /// exception, such as no selected item or no such property, is caught and leaves the name
        /// empty. A non-string value becomes null through the as cast. In both cases nothing is
        /// copied to the clipboard.
        /// </summary>
        private void ItemCopyPropertyName_Click(object sender, EventArgs e)
        {
            string propertyName = string.Empty;
            try
            {
                propertyName = this.Grid.SelectedGridItem.GetType().GetProperty("PropertyName")
                    .GetValue(this.Grid.SelectedGridItem, null) as string;
            }
            catch
            {
            }

            if (!string.IsNullOrEmpty(propertyName))
                System.Windows.Forms.Clipboard.SetText(propertyName);
        }

        /// <summary>
        /// Keeps the sort toggles in step when the grid's sort changes from elsewhere. The
        /// comparisons are exact, so if the grid reports CategorizedAlphabetical, neither equality
        /// holds and both buttons come out unpushed.
        /// </summary>
        private void Grid_PropertySortChanged(object sender, EventArgs e)
        {
            if (this.lockedPropertyButtons)
                return;

            this.buttonCategorized.Pushed = this.Grid.PropertySort == PropertySort.Categorized;
            this.buttonAlphabetical.Pushed = this.Grid.PropertySort == PropertySort.Alphabetical;
        }

        /// <summary>
        /// Writes the new description height to the StiDesigner settings and saves it at once; the
        /// constructor reads the same key to restore the height.
        /// </summary>
        private void Grid_DescriptionResize(object sender, EventArgs e)
        {
            StiSettings.Load();
            StiSettings.Set("StiDesigner", "PropertyGridDescriptionHeight", this.Grid.DescriptionHeight, false);
            StiSettings.Save();
        }

        /// <summary>
        /// The lock keeps Grid_PropertySortChanged, which setting PropertySort can raise, from
        /// touching the buttons while this handler sets them explicitly. The lock is released at
        /// the end.
        /// </summary>
        private void ButtonCategorized_Click(object sender, System.EventArgs e)
        {
            this.lockedPropertyButtons = true;
            this.Grid.PropertySort = PropertySort.Categorized;
            this.buttonCategorized.Pushed = true;
            this.buttonAlphabetical.Pushed = false;
            this.lockedPropertyButtons = false;
        }

        private void ButtonAlphabetical_Click(object sender, System.EventArgs e)
        {
            this.lockedPropertyButtons = true;
            this.Grid.PropertySort = PropertySort.Alphabetical;
            this.buttonCategorized.Pushed = false;
            this.buttonAlphabetical.Pushed = true;
            this.lockedPropertyButtons = false;
        }

        /// <summary>
        /// Makes the grid's own properties tab item enabled and available if needed, then clicks it
        /// to switch tabs. If that item is null, only the toggle states change. The lock works as
        /// in the sort handlers.
        /// </summary>
        private void ButtonProperties_Click(object sender, System.EventArgs e)
        {
            this.lockedPropertyButtons = true;
            if (this.Grid.ItemPropertiesTab != null && !this.Grid.ItemPropertiesTab.Enabled)
                this.Grid.ItemPropertiesTab.Enabled = true;
            if (this.Grid.ItemPropertiesTab != null && !this.Grid.ItemPropertiesTab.Available)
                this.Grid.ItemPropertiesTab.Available = true;

            this.Grid.ItemPropertiesTab?.PerformClick();
            this.buttonProperties.Pushed = true;
            this.buttonEvents.Pushed = false;
            this.lockedPropertyButtons = false;
        }

        /// <summary>
        /// Mirrors ButtonProperties_Click for the events tab item, flipping the two toggles the
        /// other way.
        /// </summary>
        private void ButtonEvents_Click(object sender, System.EventArgs e)
        {
            this.lockedPropertyButtons = true;
            if (this.Grid.ItemEventsTab != null && !this.Grid.ItemEventsTab.Enabled)
                this.Grid.ItemEventsTab.Enabled = true;
            if (this.Grid.ItemEventsTab != null && !this.Grid.ItemEventsTab.Available)
                this.Grid.ItemEventsTab.Available = true;

            this.Grid.ItemEventsTab?.PerformClick();
            this.buttonProperties.Pushed = false;
            this.buttonEvents.Pushed = true;
            this.lockedPropertyButtons = false;
        }

        /// <summary>
        /// Opens the settings menu at the button's bottom-left corner in screen coordinates, one
        /// scaled pixel below it; for example, a button at screen (100, 50) with height 22 gives a
        /// menu at about (100, 73) at 100% scale.
        /// </summary>
        private void ButtonSettings_Click(object sender, System.EventArgs e)
        {
            var pt = this.buttonSettings.PointToScreen(new System.Drawing.Point(0, 0));
            pt.Y += this.buttonSettings.Height + StiScaleUI.I1;
            this.contextMenu.PopupMenu(pt);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Base disposal runs first. Then, only when disposing, the handlers attached in the
        /// constructor are detached and the owned controls and menu items are disposed. Any
        /// exception during this cleanup is swallowed, so disposal never throws from here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                try
                {
                    if (this.searchBox != null)
                    {
                        this.searchBox.TextChanged -= this.SearchBox_TextChanged;
                        this.searchBox.KeyDown -= this.SearchBox_KeyDown;
                        this.searchBox.ButtonClick -= this.SearchBox_Click;
                    }

                    if (this.Grid != null)
                        this.Grid.PropertySortChanged -= this.Grid_PropertySortChanged;

                    if (this.contextMenu != null)
                        this.contextMenu.PopupOpen -= this.ContextMenu_Popup;

                    if (this.buttonCategorized != null)
                        this.buttonCategorized.Click -= this.ButtonCategorized_Click;

                    if (this.buttonAlphabetical != null)
                        this.buttonAlphabetical.Click -= this.ButtonAlphabetical_Click;

                    if (this.buttonProperties != null)
                        this.buttonProperties.Click -= this.ButtonProperties_Click;

                    if (this.buttonEvents != null)
                        this.buttonEvents.Click -= this.ButtonEvents_Click;

                    this.ToolBar?.Dispose();
                    this.buttonCategorized?.Dispose();
                    this.buttonAlphabetical?.Dispose();
                    this.buttonTabsSeparator?.Dispose();
                    this.buttonProperties?.Dispose();
                    this.buttonEvents?.Dispose();
                    this.toolTip?.Dispose();
                    this.searchBox?.Dispose();
                    this.panelSearch?.Dispose();
                    this.ContextMenuBar?.Dispose();
                    this.contextMenu?.Dispose();
                    this.menuItemShowSearch?.Dispose();
                    this.menuItemLocalization?.Dispose();
                    this.menuItemShowDescription?.Dispose();
                    this.menuItemBasicConfiguration?.Dispose();
                    this.menuItemStandardConfiguration?.Dispose();
                    this.menuItemProfessionalConfiguration?.Dispose();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// No designer control and no search panel; chains through the bool constructor to the main
        /// one.
        /// </summary>
        public StiReportPropertyGrid()
            : this(false)
        {
        }

        /// <summary>
        /// Passes a null designer control on to the main constructor.
        /// </summary>
        public StiReportPropertyGrid(bool showSearchPanel)
            : this(null, showSearchPanel)
        {
        }

        #region Controls
        /// <summary>
        /// A per-instance switch, combined with the global IsShowEventsTab in
        /// RefreshTabsVisibility. Changing it takes effect only on the next refresh.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowEventsTab { get; set; } = true;

        /// <summary>
        /// The replacement toolbar, set once in the constructor. Its buttons are added in a fixed
        /// order and all dock left.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiToolBar ToolBar { get; }

        Stimulsoft.Controls.StiRibbonToolButton buttonCategorized;
        Stimulsoft.Controls.StiRibbonToolButton buttonAlphabetical;

        Stimulsoft.Controls.StiToolButton buttonTabsSeparator;
        Stimulsoft.Controls.StiRibbonToolButton buttonProperties;
        Stimulsoft.Controls.StiRibbonToolButton buttonEvents;
        StiToolButtonX buttonSettings;
        private System.Windows.Forms.ToolTip toolTip;

        StiButtonItemX contextMenu;
        StiButtonItemX menuItemShowSearch;
        StiButtonItemX menuItemLocalization;
        StiButtonItemX menuItemShowDescription;

        StiButtonItemX menuItemBasicConfiguration;
        StiButtonItemX menuItemStandardConfiguration;
        StiButtonItemX menuItemProfessionalConfiguration;
        StiButtonItemX menuItemCopyPropertName;

        /// <summary>
        /// True while a toggle click handler changes the grid, so Grid_PropertySortChanged leaves
        /// the buttons alone.
        /// </summary>
        private bool lockedPropertyButtons;

        Panel panelSearch;
        StiSearchBox searchBox;
        #endregion

        #region Methods
        /// <summary>
        /// Builds the control in order: the grid and its sort handler, the toolbar, the search
        /// panel, the optional settings button with its separator, the toggle buttons, the
        /// description visibility, the context menu, the saved sort and height, and finally the
        /// menu items and popup handler.
        /// </summary>
        public StiReportPropertyGrid(IStiDesignerBase designerControl, bool showSearchPanel)
        {
            this.Grid = new StiPropertyGrid { Dock = DockStyle.Fill, DesignerControl = designerControl };
            this.Grid.PropertySortChanged += this.Grid_PropertySortChanged;
            this.Controls.Add(this.Grid);

            // The grid's built-in tool strip is limited to a 1×1 pixel size so it takes no room;
            // the toolbar below replaces it.
            if (this.Grid.ToolStrip != null)
                this.Grid.ToolStrip.MaximumSize = new System.Drawing.Size(1, 1);

            this.toolTip = new System.Windows.Forms.ToolTip();

            // The toolbar height is fixed at the UX default minus four scaled pixels, and it docks
            // at the top above the grid that fills the rest.
            this.ToolBar = new StiToolBar
            {
                Dock = DockStyle.Top,
                FixedHeight = true,
                FixedHeightValue = StiUX.DefaultToolbarHeight - StiScaleUI.I4
            };
            this.Controls.Add(this.ToolBar);

            this.CreateSearchPanel(showSearchPanel);

            // The settings button and its trailing separator exist only when configuration is
            // allowed; buttonSettings stays null otherwise.
            if (StiOptions.Designer.PropertyGrid.AllowShowConfiguration)
            {
                this.CreateButtonSettings();
                this.ToolBar.Controls.Add(new Stimulsoft.Controls.StiToolButton { Dock = DockStyle.Left, Style = StiToolBarButtonStyle.Separator });
            }

            this.CreateButtonEvents();
            this.CreateButtonProperties();
            this.CreateTabsSeparator();
            this.CreateButtonAlphabetical();
            this.CreateButtonCategorized();

            this.Grid.HelpVisible = StiOptions.Designer.PropertyGrid.ShowDescription;

            this.ContextMenuBar = new StiContextMenuBarX { Style = DotNetBars.eDotNetBarStyle.Office2007 };
            this.contextMenu = new StiButtonItemX { AutoExpandOnClick = true };
            this.ContextMenuBar.Items.Add(this.contextMenu);

            StiSettings.Load();
            // Applied through the mirror property. Setting it can raise PropertySortChanged, which
            // sets the sort toggles to match, because no click lock is active here.
            this.PropertySort = (PropertySort)StiSettings.Get("StiDesigner", "PropertyGridSort", PropertySort.CategorizedAlphabetical);
            // If no height is saved, the grid's current height is kept; a stored or current 0 is
            // replaced by 60 on the next line.
            this.Grid.DescriptionHeight = StiSettings.GetInt("StiDesigner", "PropertyGridDescriptionHeight", this.Grid.DescriptionHeight, false);
            if (this.Grid.DescriptionHeight == 0)
                this.Grid.DescriptionHeight = this.defaultDescriptionHeight;
            // Subscribed only after the initial height has been set, so restoring it here does not
            // write the setting back.
            this.Grid.DescriptionResize += this.Grid_DescriptionResize;

            // Copies the designer's property level into the shared grid options that the grid
            // reads.
            StiPropertyGridOptions.PropertyLevel = StiOptions.Designer.PropertyGrid.PropertyLevel;

            if (StiOptions.Designer.PropertyGrid.AllowShowConfiguration)
            {
                this.CreateItemShowSearch();
                this.CreateItemLocalization();
                this.CreateItemShowDescription();

                // The three level items need both AllowShowConfiguration and
                // AllowShowChoosePropertyLevel; other members null-check them for that reason.
                if (StiOptions.Designer.PropertyGrid.AllowShowChoosePropertyLevel)
                {
                    this.CreateItemBasicConfiguration();
                    this.CreateItemStandardConfiguration();
                    this.CreateItemProfessionalConfiguration();
                }
            }
            // The copy item is added whatever the configuration options, so the context menu
            // always has at least this entry.
            this.CreateItemCopyPropertyName();

            this.contextMenu.PopupOpen += this.ContextMenu_Popup;

            // Binds contextMenu to this control through the menu bar, so the same menu serves
            // right-clicks on the control and the settings button.
            this.ContextMenuBar.SetContextMenuEx(this, this.contextMenu);
        }
        #endregion
        #endregion
    }
}
