/*
 * Wraps a StiPropertyGrid in a control that adds its own toolbar, a search panel and a settings
 * context menu, and passes most grid properties and events straight through to the inner grid. The
 * constructor builds the parts in a fixed order: the grid, the toolbar, the search panel, the
 * toolbar buttons and then the context menu. It then restores the sort order and description
 * height from StiSettings. Button handlers set lockedPropertyButtons while they change the grid's
 * sort, so Grid_PropertySortChanged cannot overwrite the pushed states they set. Menu items flip
 * StiOptions.Designer.PropertyGrid flags and call RefreshPropertyGrid, which reassigns the
 * selection so the grid rebuilds its rows. Search text reaches the properties and events tabs only
 * on Enter, on a click of the search button, or when the box becomes empty.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Images;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#region Stimulsoft.Report.Design.PropertyGrid

namespace Stimulsoft.Report.Design.PropertyGrid
{
    /// <summary>
    /// Represents the control that displays the properties of a report object.
    /// </summary>
    [ToolboxItem(false)]
    public class StiReportPropertyGrid : Control
    {
        #region Fields
        /// <summary>
        /// Toolbar buttons created by the Create* methods during construction; buttonSettings
        /// exists only when AllowShowConfiguration is set, so code that touches it must allow for
        /// null.
        /// </summary>
        private StiRibbonToolButton buttonCategorized;
        private StiRibbonToolButton buttonAlphabetical;
        private StiToolButton buttonTabsSeparator;
        private StiRibbonToolButton buttonProperties;
        private StiRibbonToolButton buttonEvents;
        private StiToolButtonX buttonSettings;
        /// <summary>
        /// Shared tooltip provider for all toolbar buttons; Localize rewrites their tips through
        /// it.
        /// </summary>
        private ToolTip toolTip;

        /// <summary>
        /// Root item hosted by ContextMenuBar; the menu items below stay null when the options that
        /// create them are off, which is why Localize and ContextMenu_Popup null-check each one.
        /// </summary>
        private StiButtonItemX contextMenu = null;
        private StiButtonItemX menuItemShowSearch = null;
        private StiButtonItemX menuItemLocalization = null;
        private StiButtonItemX menuItemShowDescription = null;
        private StiButtonItemX menuItemBasicConfiguration = null;
        private StiButtonItemX menuItemStandardConfiguration = null;
        private StiButtonItemX menuItemProfessionalConfiguration = null;
        private StiButtonItemX menuItemCopyPropertName = null;

        /// <summary>
        /// Lets OnPaint reapply the stored sort exactly once.
        /// </summary>
        private bool firstPaint = true;
        /// <summary>
        /// Set by the button handlers while they change Grid.PropertySort, so
        /// Grid_PropertySortChanged leaves the pushed states alone until the handler has set them
        /// itself.
        /// </summary>
        private bool lockedPropertyButtons;
        /// <summary>
        /// Fallback used by the constructor when the stored description height comes back as 0.
        /// </summary>
        private int defaultDescriptionHeight = 60;

        /// <summary>
        /// ShowEvents tab.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowEventsTab { get; set; } = true;
        #endregion

        #region Methods
        /// <summary>
        /// Reloads every toolbar image at the current scale and re-applies the background colour,
        /// for example after a DPI change. Each field is null-checked because the settings button
        /// is optional.
        /// </summary>
        public void DoScaling()
        {
            if (buttonSettings != null)
                buttonSettings.Image = StiReportDesignImages.Actions.Settings(StiImageSize.Small, true);

            if (buttonProperties != null)
                buttonProperties.Image = StiReportImages.PropertyGrid.Properties(StiImageSize.Small, true);
            if (buttonEvents != null)
                buttonEvents.Image = StiReportImages.PropertyGrid.Events(StiImageSize.Small, true);
            if (buttonCategorized != null)
                buttonCategorized.Image = StiReportImages.PropertyGrid.Categorized(StiImageSize.Small, true);
            if (buttonAlphabetical != null)
                buttonAlphabetical.Image = StiReportImages.PropertyGrid.Alphabetical(StiImageSize.Small, true);

            if (panelSearch != null)
                panelSearch.BackColor = StiUX.Background;

            searchBox?.Refresh();
        }

        /// <summary>
        /// Pushes the current search text into every tab that is a StiPropertiesTab or
        /// StiEventsTab; tabs of other types are left unfiltered.
        /// </summary>
        private void ProcessSearchProperty()
        {
            foreach (var tabType in PropertyTabs)
            {
                if (tabType is StiPropertiesTab propertiesTab)
                    propertiesTab.FilterText = searchBox.Text;
                else if (tabType is StiEventsTab eventsTab)
                    eventsTab.FilterText = searchBox.Text;
            }

            // Setting the selection to null and back makes the grid drop and rebuild its rows, so
            // the new filter text takes effect on the objects already shown.
            var selObjectTemp = SelectedObjects;
            SelectedObjects = null;
            SelectedObjects = selObjectTemp;
        }

        /// <summary>
        /// Goes through the click handler so that the tab switch, the pushed button states and the
        /// lock flag follow the same path as a user click.
        /// </summary>
        public void SwitchToPropertiesTab()
        {
            ButtonProperties_Click(null, EventArgs.Empty);
        }

        public void SwitchToEventsTab()
        {
            ButtonEvents_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Looks only at this control's direct children for the first ToolStrip. If that strip ends
        /// with a separator followed by a button, both are removed. For example, with five items
        /// the button at index 4 goes first, and then the separator, which is now at index 3. With
        /// no strip, or with any other tail, nothing changes.
        /// </summary>
        public void RemovePropertyPages()
        {
            ToolStrip mainToolStrip = null;
            foreach (Control control in Controls)
            {
                mainToolStrip = control as ToolStrip;
                if (mainToolStrip != null) break;
            }

            if (mainToolStrip != null &&
                mainToolStrip.Items.Count > 1 &&
                mainToolStrip.Items[mainToolStrip.Items.Count - 1] is ToolStripButton &&
                mainToolStrip.Items[mainToolStrip.Items.Count - 2] is ToolStripSeparator)
            {
                // Removing the last item twice takes the button first and then the separator that
                // has become the last item.
                mainToolStrip.Items.RemoveAt(mainToolStrip.Items.Count - 1);
                mainToolStrip.Items.RemoveAt(mainToolStrip.Items.Count - 1);
            }
        }

        /// <summary>
        /// Resets the grid's tabs and adds the events tab at document scope. It then removes the
        /// trailing button pair that RemovePropertyPages looks for and syncs the tab buttons, which
        /// may force the properties tab if events are hidden.
        /// </summary>
        public void SetStandardPropertyTabs()
        {
            Grid.SetStandardPropertyTabs();
            Grid.PropertyTabs.AddTabType(typeof(StiEventsTab), PropertyTabScope.Document);

            RemovePropertyPages();
            RefreshTabsVisibility();
        }

        public void SetServicesPropertyTabs()
        {
            Grid.SetServicesPropertyTabs();
        }

        /// <summary>
        /// Visibility here follows only the global ShowSearch option, not the showSearchPanel
        /// constructor argument, so the menu toggle can show the panel even if it began hidden.
        /// </summary>
        internal void RefreshSearchPanel()
        {
            panelSearch.Visible = StiOptions.Designer.PropertyGrid.ShowSearch;

            var searchBoxIndex = Controls.IndexOf(ToolBar);
            // Moves panelSearch to the slot just after ToolBar in the child order, which fixes how
            // WinForms docks the two top-docked controls relative to each other.
            Controls.SetChildIndex(panelSearch, searchBoxIndex + 1);
        }

        /// <summary>
        /// Applies option changes made from the menu. It syncs the tab buttons and the search
        /// panel, then reassigns the selection through null so the grid re-reads the properties
        /// under the new settings.
        /// </summary>
        private void RefreshPropertyGrid()
        {
            RefreshTabsVisibility();
            RefreshSearchPanel();
            var selObject = Grid.SelectedObjects;
            Grid.SelectedObject = null;
            Grid.SelectedObjects = selObject;
        }

        /// <summary>
        /// The tab buttons show only when both this instance's ShowEventsTab and the global
        /// IsShowEventsTab are true. When they are hidden, the grid is switched to the properties
        /// tab so it cannot stay on an events tab the user can no longer leave.
        /// </summary>
        private void RefreshTabsVisibility()
        {
            var showTabs = ShowEventsTab && StiOptions.Designer.IsShowEventsTab;

            buttonEvents.Visible = showTabs;
            buttonProperties.Visible = showTabs;
            buttonTabsSeparator.Visible = showTabs;

            if (!showTabs)
                ButtonProperties_Click(null, null);
        }

        /// <summary>
        /// Creates a button to select the categorized sorting.
        /// </summary>
        private void CreateButtonCategorized()
        {
            // Starts pushed to match the categorized view; Grid_PropertySortChanged corrects it
            // once the constructor applies the stored sort.
            this.buttonCategorized = new StiRibbonToolButton
            {
                Style = StiToolBarButtonStyle.ToggleButton,
                Pushed = true,
                Dock = DockStyle.Left,
                Image = StiReportImages.PropertyGrid.Categorized(StiImageSize.Small, true)
            };
            // Tooltip text comes from the report localization and is rewritten by Localize on
            // every menu popup.
            this.toolTip.SetToolTip(this.buttonCategorized, Loc.GetReport("Categorized"));
            this.ToolBar.Controls.Add(this.buttonCategorized);
            this.buttonCategorized.Click += new System.EventHandler(this.ButtonCategorized_Click);
        }

        /// <summary>
        /// Creates a button to select the alphabetical sorting.
        /// </summary>
        private void CreateButtonAlphabetical()
        {
            // Starts unpushed; only the click handlers and Grid_PropertySortChanged change its
            // Pushed state afterwards.
            this.buttonAlphabetical = new StiRibbonToolButton
            {
                Style = StiToolBarButtonStyle.ToggleButton,
                Dock = DockStyle.Left,
                Image = StiReportImages.PropertyGrid.Alphabetical(StiImageSize.Small, true)
            };
            this.toolTip.SetToolTip(this.buttonAlphabetical, Loc.GetReport("Alphabetical"));
            this.ToolBar.Controls.Add(this.buttonAlphabetical);
            this.buttonAlphabetical.Click += new System.EventHandler(this.ButtonAlphabetical_Click);
        }

        private void CreateTabsSeparator()
        {
            // A plain separator between the tab buttons and the sort buttons;
            // RefreshTabsVisibility hides it together with the tab buttons.
            this.buttonTabsSeparator = new StiToolButton
            {
                Dock = DockStyle.Left,
                Style = StiToolBarButtonStyle.Separator
            };
            this.ToolBar.Controls.Add(this.buttonTabsSeparator);
        }

        private void CreateButtonProperties()
        {
            // Starts pushed because the grid opens on the properties tab.
            this.buttonProperties = new StiRibbonToolButton
            {
                Style = StiToolBarButtonStyle.ToggleButton,
                Pushed = true,
                Dock = DockStyle.Left,
                Image = StiReportImages.PropertyGrid.Properties(StiImageSize.Small, true)
            };
            this.toolTip.SetToolTip(this.buttonProperties, Loc.GetReport("PropertiesTab"));
            this.ToolBar.Controls.Add(this.buttonProperties);
            this.buttonProperties.Click += new System.EventHandler(this.ButtonProperties_Click);
        }

        private void CreateButtonEvents()
        {
            // Starts unpushed; ButtonEvents_Click pushes it and releases buttonProperties.
            this.buttonEvents = new StiRibbonToolButton
            {
                Style = StiToolBarButtonStyle.ToggleButton,
                Dock = DockStyle.Left,
                Image = StiReportImages.PropertyGrid.Events(StiImageSize.Small, true)
            };
            this.toolTip.SetToolTip(this.buttonEvents, Loc.GetReport("EventsTab"));
            this.ToolBar.Controls.Add(this.buttonEvents);
            this.buttonEvents.Click += new System.EventHandler(this.ButtonEvents_Click);
        }

        private void CreateButtonSettings()
        {
            // A drop-down style button with an arrow; its click handler opens contextMenu below it
            // instead of relying on the button's own expansion.
            this.buttonSettings = new StiToolButtonX
            {
                ShowArrow = true,
                AutoWidth = true,
                AutoExpandOnClick = true,
                AccessibleRole = AccessibleRole.PushButton,
                Dock = DockStyle.Left,
                Image = StiReportDesignImages.Actions.Settings(StiImageSize.Small, true)
            };
            // Its tooltip reuses the Export/Settings string, and Localize does not refresh it.
            this.toolTip.SetToolTip(this.buttonSettings, StiLocalization.Get("Export", "Settings"));
            this.ToolBar.Controls.Add(this.buttonSettings);
            this.buttonSettings.Click += new System.EventHandler(this.ButtonSettings_Click);
        }

        private void CreateItemShowSearch()
        {
            // Builds the label by inserting the cleaned Find text into the ShowSpecific format
            // string; Localize rebuilds it the same way.
            var text = string.Format(Loc.Get("Buttons", "ShowSpecific"), Loc.GetCleaned("FormViewer", "Find"));
            this.menuItemShowSearch = new StiButtonItemX(text);
            this.menuItemShowSearch.Click += new EventHandler(this.ItemShowSearch_Click);

            this.contextMenu.SubItems.Add(this.menuItemShowSearch);
        }

        private void CreateItemLocalization()
        {
            this.menuItemLocalization = new StiButtonItemX(StiLocalization.Get("FormDesigner", "LocalizePropertyGrid"));
            this.menuItemLocalization.Click += new EventHandler(this.ItemLocalization_Click);
            // Starts a new group in the menu, separating the display toggles from the search item
            // above.
            this.menuItemLocalization.BeginGroup = true;

            this.contextMenu.SubItems.Add(this.menuItemLocalization);
        }

        private void CreateItemShowDescription()
        {
            this.menuItemShowDescription = new StiButtonItemX(StiLocalization.Get("FormDesigner", "ShowDescription"));
            this.menuItemShowDescription.Click += new EventHandler(this.ItemShowDescription_Click);

            this.contextMenu.SubItems.Add(this.menuItemShowDescription);
        }

        private void CreateItemBasicConfiguration()
        {
            // The three level items share ItemConfiguration_Click, which tells them apart by
            // comparing the sender against these fields.
            this.menuItemBasicConfiguration = new StiButtonItemX(StiLocalization.Get("Report", "Basic"));
            this.menuItemBasicConfiguration.Click += new EventHandler(this.ItemConfiguration_Click);
            this.menuItemBasicConfiguration.BeginGroup = true;

            this.contextMenu.SubItems.Add(this.menuItemBasicConfiguration);
        }

        private void CreateItemStandardConfiguration()
        {
            this.menuItemStandardConfiguration = new StiButtonItemX(StiLocalization.Get("Report", "Standard"));
            this.menuItemStandardConfiguration.Click += new EventHandler(this.ItemConfiguration_Click);

            this.contextMenu.SubItems.Add(this.menuItemStandardConfiguration);
        }

        private void CreateItemProfessionalConfiguration()
        {
            this.menuItemProfessionalConfiguration = new StiButtonItemX(StiLocalization.Get("Report", "Professional"));
            this.menuItemProfessionalConfiguration.Click += new EventHandler(this.ItemConfiguration_Click);

            this.contextMenu.SubItems.Add(this.menuItemProfessionalConfiguration);
        }

        private void CreateItemCopyPropertyName()
        {
            // The fixed English text is only an initial label; Localize replaces it with the
            // FormDesigner/CopyPropertyName string each time the menu opens.
            this.menuItemCopyPropertName = new StiButtonItemX("Copy Property Name");
            this.menuItemCopyPropertName.BeginGroup = true;
            this.menuItemCopyPropertName.Click += new EventHandler(this.ItemCopyPropertyName_Click);

            this.contextMenu.SubItems.Add(this.menuItemCopyPropertName);
        }

        /// <summary>
        /// Always creates the search box and its panel, even when hidden, so later code can use
        /// searchBox and panelSearch without null checks. The panel starts visible only when both
        /// the global option and the argument are true.
        /// </summary>
        private void CreateSearchPanel(bool showSearchPanel)
        {
            searchBox = new StiSearchBox
            {
                Hint = StiLocalization.Get("Editor", "TypeToSearch"),
                BorderStyle = BorderStyle.FixedSingle,
                BackColor = StiUX.Background,
                FixedHeight = false,
                Height = StiScaleUI.I(24),
                Dock = DockStyle.Fill,
            };
            // TextChanged only acts when the box becomes empty; actual filtering waits for Enter
            // or the search button.
            searchBox.TextChanged += SearchBox_TextChanged;
            searchBox.KeyDown += SearchBox_KeyDown;
            searchBox.ButtonClick += SearchBox_Click;
            searchBox.RemoveButtonClick += SearchBox_RemoveClick;

            // The panel is a top-docked strip with padding around the filled search box; its
            // height and padding go through StiScaleUI so they follow the UI scale.
            panelSearch = new System.Windows.Forms.Panel
            {
                BackColor = StiUX.Background,
                Dock = DockStyle.Top,
                Height = StiScaleUI.I(30),
                Padding = new System.Windows.Forms.Padding(StiScaleUI.I4),
                BorderStyle = BorderStyle.None,
                Visible = StiOptions.Designer.PropertyGrid.ShowSearch && showSearchPanel
            };
            panelSearch.Controls.Add(searchBox);
            Controls.Add(panelSearch);
        }

        /// <summary>
        /// Called on every menu popup, so text follows a language change without rebuilding the
        /// control. The four tooltip lines have no null checks because those buttons are always
        /// created in the constructor.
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
                this.menuItemShowSearch.Text = string.Format(Loc.Get("Buttons", "ShowSpecific"), Loc.GetCleaned("FormViewer", "Find"));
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
        /// Inserts a caller-supplied control right after panelSearch in the child order, so it
        /// docks next to the search panel.
        /// </summary>
        internal void AddAditionalControl(Control control)
        {
            var panelSearchIndex = Controls.IndexOf(panelSearch);
            Controls.Add(control);
            // Add places the control last, so SetChildIndex is needed to move it into position;
            // the index is read before Add, while panelSearch's position is still known.
            Controls.SetChildIndex(control, panelSearchIndex + 1);
        }

        internal void AddAditionalMenuItem(StiButtonItemX menuItem)
        {
            // Inserting at position 0 puts extra items at the top of the menu, above the built-in
            // entries.
            this.contextMenu.SubItems.Add(menuItem, 0);
        }
        #endregion

        #region Properties
        /// <summary>
        /// The inner grid that does the real work; almost every public property and event here
        /// dereferences it, and only the constructor assigns it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal StiPropertyGrid Grid { get; set; }

        /// <summary>
        /// Hosts contextMenu and attaches it to this control through SetContextMenuEx in the
        /// constructor.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal StiContextMenuBarX ContextMenuBar { get; set; }

        /// <summary>
        /// Gets or sets the scroll position within the grid.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ScrollOffset
        {
            get
            {
                // This and the following accessors read and write the inner grid directly and
                // store nothing of their own, so values always match Grid.
                return this.Grid.ScrollOffset;
            }
            set
            {
                this.Grid.ScrollOffset = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Help text pane is visible.
        /// </summary>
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

        /// <summary>
        /// Gets or sets the color of the commands' links under the grid.
        /// </summary>
        public Color CommandsForeColor
        {
            get
            {
                return this.Grid.CommandsForeColor;
            }
            set
            {
                this.Grid.CommandsForeColor = value;
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether to display the available commands at the bottom of the control.
        /// </summary>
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

        /// <summary>
        /// Gets or sets the text color of the category names in the PropertyGrid control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color CategoryForeColor
        {
            get
            {
                return this.Grid.CategoryForeColor;
            }
            set
            {
                this.Grid.CategoryForeColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the color of the lines between the properties in the PropertyGrid control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color LineColor
        {
            get
            {
                return this.Grid.LineColor;
            }
            set
            {
                this.Grid.LineColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the back color of the properties in the PropertyGrid control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color ViewBackColor
        {
            get
            {
                return this.Grid.ViewBackColor;
            }
            set
            {
                this.Grid.ViewBackColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the text color of the properties in the PropertyGrid control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color ViewForeColor
        {
            get
            {
                return this.Grid.ViewForeColor;
            }
            set
            {
                this.Grid.ViewForeColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the back color of the Help text pane of the PropertyGrid control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color HelpBackColor
        {
            get
            {
                return this.Grid.HelpBackColor;
            }
            set
            {
                this.Grid.HelpBackColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the text color of the Help text pane of the PropertyGrid control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color HelpForeColor
        {
            get
            {
                return this.Grid.HelpForeColor;
            }
            set
            {
                this.Grid.HelpForeColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the method of sorting properties in the PropertyGrid control.
        /// </summary>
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

        /// <summary>
        /// Gets or sets a value indicating whether the PropertyGrid control displays its Toolbar.
        /// </summary>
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

        /// <summary>
        /// Gets or sets whether the property grid should render command buttons using the large size.
        /// </summary>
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

        /// <summary>
        /// Gets or sets the currently selected object in the PropertyGrid control.
        /// </summary>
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
        /// Gets or sets the objects to display in the PropertyGrid control.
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
        /// The tab collection that ProcessSearchProperty walks to push the filter text.
        /// </summary>
        internal System.Windows.Forms.PropertyGrid.PropertyTabCollection PropertyTabs => this.Grid.PropertyTabs;

        /// <summary>
        /// Gets the Tool Bar for the designer.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiToolBar ToolBar { get; }
        #endregion

        #region Event overrides
        /// <summary>
        /// On the first paint the settings are reloaded and the stored sort is applied again, with
        /// CategorizedAlphabetical used when nothing was saved.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.firstPaint)
            {
                StiSettings.Load();
                this.Grid.PropertySort = (PropertySort)StiSettings.Get("StiDesigner", "PropertyGridSort", PropertySort.CategorizedAlphabetical);

                // Cleared after the first pass so later repaints do not touch settings or reset a
                // sort the user has chosen since.
                this.firstPaint = false;
            }
        }
        #endregion        

        #region SearchBox
        #region Fields
        /// <summary>
        /// Search TextBox.
        /// </summary>
        private StiSearchBox searchBox = null;

        private System.Windows.Forms.Panel panelSearch = null;
        #endregion

        #region Methods.Event
        /// <summary>
        /// Clearing the text raises TextChanged with an empty value, which runs
        /// ProcessSearchProperty and removes the filter, so the × button restores every row.
        /// </summary>
        private void SearchBox_RemoveClick(object sender, EventArgs e)
        {
            searchBox.Text = string.Empty;
        }

        private void SearchBox_TextChanged(object sender, EventArgs e)
        {
            // Typing does not filter on each keystroke; only an empty box triggers an immediate
            // refresh, which drops a previous filter at once.
            if (string.IsNullOrEmpty(searchBox.Text))
                ProcessSearchProperty();
        }

        private void SearchBox_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData matches only a plain Enter, so Enter with a modifier key does not search.
            // Setting Handled keeps the key from being processed further.
            if (e.KeyData == Keys.Enter)
            {
                e.Handled = true;
                ProcessSearchProperty();
            }
        }

        private void SearchBox_Click(object sender, EventArgs e)
        {
            ProcessSearchProperty();
        }
        #endregion
        #endregion

        #region ContextMenu
        /// <summary>
        /// Before the menu shows, it re-localizes the item text and sets each check mark from the
        /// current global options. The three level items are checked by comparing PropertyLevel, so
        /// exactly one is checked when it holds one of those three values.
        /// </summary>
        private void ContextMenu_Popup(object sender, PopupOpenEventArgs e)
        {
            // Localize menu item
            Localize();
        
            // Setup menu item state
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
        /// Clears the text first, and the resulting TextChanged removes any active filter, so the
        /// grid does not stay filtered while the box is hidden. It then flips the option and
        /// refreshes, which updates the panel visibility.
        /// </summary>
        private void ItemShowSearch_Click(object sender, EventArgs e)
        {
            searchBox.Text = string.Empty;
            StiOptions.Designer.PropertyGrid.ShowSearch = !StiOptions.Designer.PropertyGrid.ShowSearch;
            RefreshPropertyGrid();
        }

        /// <summary>
        /// Internal so other designer code can toggle it; the grid's help pane follows the new
        /// option value at once.
        /// </summary>
        internal void ItemShowDescription_Click(object sender, EventArgs e)
        {
            StiOptions.Designer.PropertyGrid.ShowDescription = !StiOptions.Designer.PropertyGrid.ShowDescription;
            this.HelpVisible = StiOptions.Designer.PropertyGrid.ShowDescription;
        }

        /// <summary>
        /// Flips whether names are shown localized, then rebuilds the rows so the change is visible
        /// on the current selection.
        /// </summary>
        internal void ItemLocalization_Click(object sender, EventArgs e)
        {
            StiOptions.Designer.PropertyGrid.Localizable = !StiOptions.Designer.PropertyGrid.Localizable;
            RefreshPropertyGrid();
        }

        /// <summary>
        /// With a signed-in account user, the choice goes into the user's DesignerSpecification and
        /// is saved to file: Basic maps to Beginner, Standard to BICreator and Professional to
        /// Developer. Without a user, it sets the global PropertyLevel instead. A sender that
        /// matches none of the three items changes nothing but still refreshes.
        /// </summary>
        private void ItemConfiguration_Click(object sender, EventArgs e)
        {
            if (StiAccountSettings.CurrentAccount?.User != null)
            {
                if (sender == this.menuItemBasicConfiguration)
                    StiAccountSettings.CurrentAccount.User.DesignerSpecification = Base.StiDesignerSpecification.Beginner;
                else if (sender == this.menuItemStandardConfiguration)
                    StiAccountSettings.CurrentAccount.User.DesignerSpecification = Base.StiDesignerSpecification.BICreator;
                else if (sender == this.menuItemProfessionalConfiguration)
                    StiAccountSettings.CurrentAccount.User.DesignerSpecification = Base.StiDesignerSpecification.Developer;
                
                // Written to file on each choice so the user's setting is stored at once, not just
                // in memory.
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
            
            RefreshPropertyGrid();
        }

        private void ItemCopyPropertyName_Click(object sender, EventArgs e)
        {
            var name = string.Empty;
            try
            {
                // The public GridItem type has no PropertyName member, so the value is read by
                // reflection from the runtime type. Any failure is swallowed: no selected item, a
                // type without that property, or a non-string value. In those cases name stays
                // empty.
                name = this.Grid.SelectedGridItem.GetType().GetProperty("PropertyName").GetValue(this.Grid.SelectedGridItem, null) as string;
            }
            catch { }
            
            // Only a non-empty name reaches the clipboard, so a failed lookup copies nothing and
            // leaves the clipboard as it was.
            if (!string.IsNullOrEmpty(name))
                System.Windows.Forms.Clipboard.SetText(name);
        }
        #endregion

        #region Handlers

        /// <summary>
        /// Ignored while a button handler holds the lock. Otherwise both buttons follow the grid's
        /// sort by exact equality, so a combined value such as CategorizedAlphabetical pushes
        /// neither button.
        /// </summary>
        private void Grid_PropertySortChanged(object sender, EventArgs e)
        {
            if (lockedPropertyButtons) return;

            this.buttonCategorized.Pushed = Grid.PropertySort == PropertySort.Categorized;
            this.buttonAlphabetical.Pushed = Grid.PropertySort == PropertySort.Alphabetical;
        }

        /// <summary>
        /// Every change of the description pane's height is written to storage at once with a load,
        /// set and save, so the constructor can restore it next time.
        /// </summary>
        private void Grid_DescriptionResize(object sender, EventArgs e)
        {
            StiSettings.Load();
            StiSettings.Set("StiDesigner", "PropertyGridDescriptionHeight", this.Grid.DescriptionHeight, false);
            StiSettings.Save();
        }

        /// <summary>
        /// The lock keeps the PropertySortChanged raised by the assignment from recomputing the
        /// buttons. The states are then set directly and the lock released.
        /// </summary>
        private void ButtonCategorized_Click(object sender, EventArgs e)
        {
            this.lockedPropertyButtons = true;
            this.Grid.PropertySort = PropertySort.Categorized;
            this.buttonCategorized.Pushed = true;
            this.buttonAlphabetical.Pushed = false;
            this.lockedPropertyButtons = false;
        }

        private void ButtonAlphabetical_Click(object sender, EventArgs e)
        {
            this.lockedPropertyButtons = true;
            this.Grid.PropertySort = PropertySort.Alphabetical;
            this.buttonCategorized.Pushed = false;
            this.buttonAlphabetical.Pushed = true;
            this.lockedPropertyButtons = false;
        }

        /// <summary>
        /// Called both from the button and from code with a null sender and args, which this
        /// handler never reads. The grid's own tab item is enabled and made available before
        /// PerformClick so the click takes effect even if it was hidden. Each step is skipped when
        /// the grid has no such item.
        /// </summary>
        private void ButtonProperties_Click(object sender, EventArgs e)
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
        /// Mirrors ButtonProperties_Click for the events tab, with the same lock, enable and
        /// availability steps before the click.
        /// </summary>
        private void ButtonEvents_Click(object sender, EventArgs e)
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

        private void ButtonSettings_Click(object sender, EventArgs e)
        {
            // Converts the button's top-left corner to screen coordinates and moves down by its
            // height plus StiScaleUI.I1. For a button at screen (100, 200) with height 24, the
            // menu opens at x 100 and y 224 plus I1, just under the button.
            var p = this.buttonSettings.PointToScreen(new Point(0, 0));
            p.Y += this.buttonSettings.Height + StiScaleUI.I1;
            // The menu replaces the toolbar's overflow popup, which may hold the button (Windows closes it as the menu opens, Mono does not).
            this.ToolBar.CloseMorePopup();

            // Opens the shared menu, whose PopupOpen handler refreshes the text and check marks
            // first.
            this.contextMenu.PopupMenu(p);
        }
        #endregion

        /// <summary>
        /// Runs the base disposal first, then detaches the handlers this class attached and
        /// disposes the components it created, tooltip and menu objects included. Any exception
        /// raised during these steps is swallowed by the empty catch, so disposal never throws from
        /// here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                try
                {
                    if (searchBox != null)
                    {
                        this.searchBox.TextChanged -= SearchBox_TextChanged;
                        this.searchBox.KeyDown -= SearchBox_KeyDown;
                        this.searchBox.ButtonClick -= SearchBox_Click;
                    }
                    if (this.Grid != null)
                        this.Grid.PropertySortChanged -= Grid_PropertySortChanged;

                    if (this.contextMenu != null)
                        this.contextMenu.PopupOpen -= ContextMenu_Popup;
                    if (this.buttonCategorized != null)
                        this.buttonCategorized.Click -= ButtonCategorized_Click;
                    if (this.buttonAlphabetical != null)
                        this.buttonAlphabetical.Click -= ButtonAlphabetical_Click;
                    if (this.buttonProperties != null)
                        this.buttonProperties.Click -= ButtonProperties_Click;
                    if (this.buttonEvents != null)
                        this.buttonEvents.Click -= ButtonEvents_Click;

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
                catch { }
            }
        }

        #region Events
        /// <summary>
        /// Occurs when a value has been changed.
        /// </summary>
        public event PropertyValueChangedEventHandler PropertyValueChanged
        {
            // Subscribers are attached to the inner grid itself, so the event is raised by Grid
            // and needs no relay in this class.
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
        /// Indicates that SelectedObjects property value has been changed.
        /// </summary>
        public event EventHandler SelectedObjectsChanged
        {
            // Like PropertyValueChanged, the handler list lives on Grid; it fires whenever the
            // grid's selection changes, including the null-and-back reassignments used to rebuild
            // rows.
            add
            {
                this.Grid.SelectedObjectsChanged += value;
            }
            remove
            {
                this.Grid.SelectedObjectsChanged -= value;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public StiReportPropertyGrid()
            : this(false, true)
        {
        }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public StiReportPropertyGrid(bool showSearchPanel, bool replaceScrollBar)
            : this(null, showSearchPanel, replaceScrollBar)
        {
        }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public StiReportPropertyGrid(IStiDesignerBase designerControl, bool showSearchPanel, bool replaceScrollBar)
        {
            // The grid is added first and docked to fill, so the top-docked toolbar and search
            // panel added after it take their space before the grid fills the rest.
            // DesignerControl is null when the shorter constructors are used.
            this.Grid = new StiPropertyGrid(replaceScrollBar)
            {
                Dock = DockStyle.Fill,
                DesignerControl = designerControl
            };
            this.Grid.PropertySortChanged += Grid_PropertySortChanged;

            this.Controls.Add(this.Grid);

            // Shrinking the grid's built-in ToolStrip to 1×1 keeps it out of sight, so ToolBar
            // stands in as the visible toolbar.
            if (this.Grid.ToolStrip != null)
                this.Grid.ToolStrip.MaximumSize = new Size(1, 1);

            this.toolTip = new ToolTip();

            // The toolbar height is fixed at the default toolbar height minus a scaled 4.
            this.ToolBar = new StiToolBar
            {
                Dock = DockStyle.Top,
                FixedHeight = true,
                FixedHeightValue = StiUX.DefaultToolbarHeight - StiScaleUI.I4
            };
            this.Controls.Add(this.ToolBar);

            CreateSearchPanel(showSearchPanel);

            // The settings button and its separator exist only when configuration is allowed, so
            // buttonSettings stays null otherwise.
            if (StiOptions.Designer.PropertyGrid.AllowShowConfiguration)
            {
                CreateButtonSettings();
                this.ToolBar.Controls.Add(new StiToolButton
                {
                    Dock = DockStyle.Left,
                    Style = StiToolBarButtonStyle.Separator
                });
            }
            // The order of these calls sets the order of the buttons in ToolBar.Controls, and the
            // tab buttons must exist before Localize or RefreshTabsVisibility runs.
            this.CreateButtonEvents();
            this.CreateButtonProperties();
            this.CreateTabsSeparator();
            this.CreateButtonAlphabetical();
            this.CreateButtonCategorized();
            
            // The help pane starts in the state stored in the global ShowDescription option.
            this.Grid.HelpVisible = StiOptions.Designer.PropertyGrid.ShowDescription;

            this.ContextMenuBar = new StiContextMenuBarX
            {
                Style = eDotNetBarStyle.Metro
            };
            this.contextMenu = new StiButtonItemX
            {
                AutoExpandOnClick = true
            };
            this.ContextMenuBar.Items.Add(contextMenu);

            // Loads the stored settings before the reads below; OnPaint loads them and reapplies
            // the sort again on the first paint.
            StiSettings.Load();

            // The setter forwards to Grid, and Grid_PropertySortChanged then updates the sort
            // buttons, because no lock is held here.
            this.PropertySort = (PropertySort)StiSettings.Get("StiDesigner", "PropertyGridSort", PropertySort.CategorizedAlphabetical);
            // Uses the grid's current height as the fallback when nothing is stored; a stored or
            // returned 0 is replaced by defaultDescriptionHeight (60).
            this.Grid.DescriptionHeight = StiSettings.GetInt("StiDesigner", "PropertyGridDescriptionHeight", this.Grid.DescriptionHeight, false);
            if (this.Grid.DescriptionHeight == 0)
                this.Grid.DescriptionHeight = defaultDescriptionHeight;
                
            // Attached only after the restore, so setting DescriptionHeight above cannot trigger
            // Grid_DescriptionResize and write the value straight back.
            this.Grid.DescriptionResize += Grid_DescriptionResize;

            // Copies the global property level into StiPropertyGridOptions once, at construction.
            StiPropertyGridOptions.PropertyLevel = StiOptions.Designer.PropertyGrid.PropertyLevel;

            // The search, localization and description items need AllowShowConfiguration, and the
            // three level items also need AllowShowChoosePropertyLevel; any that are not created
            // stay null.
            if (StiOptions.Designer.PropertyGrid.AllowShowConfiguration)
            {
                CreateItemShowSearch();
                CreateItemLocalization();
                CreateItemShowDescription();

                if (StiOptions.Designer.PropertyGrid.AllowShowChoosePropertyLevel)
                {
                    CreateItemBasicConfiguration();
                    CreateItemStandardConfiguration();
                    CreateItemProfessionalConfiguration();
                }
            }

            // Created with no condition, so the menu always has at least this entry.
            CreateItemCopyPropertyName();

            // The popup handler re-localizes the items and sets their check marks before the menu
            // opens, and SetContextMenuEx attaches the menu to this control.
            this.contextMenu.PopupOpen += ContextMenu_Popup;
            this.ContextMenuBar.SetContextMenuEx(this, this.contextMenu);
        }
        #endregion
    }
}
#endregion
