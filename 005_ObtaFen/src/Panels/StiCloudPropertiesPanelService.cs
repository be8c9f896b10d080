/*
 * Builds and runs the designer's Properties panel: a combo box listing the report and its
 * components, a toolbar that switches the property grid between properties, expressions and
 * events, a settings menu, and a first-run panel for picking a property level. Init builds the
 * controls and subscribes to the designer's refresh and selection events. Selection changes go
 * straight to the property grid shell only while this panel is active and no level-choice panel is
 * shown; otherwise they are kept in lastSelectObjects until Activate, RefreshPropertyGrid or
 * Localize sends them on. RefreshComponent rebuilds the combo box list, and picking an entry in it
 * drives the designer's selection. Two lock flags keep these two paths from setting each other
 * off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using ObtaFen.PropertyGrid;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Components;
using ObtaFen.Controls;
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.Panels
{
	public sealed class StiCloudPropertiesPanelService : StiCloudPanelService
	{
		#region Properties
		public override string ServiceName => StiLocalization.Get("Panels", "Properties");

		public override bool IsEnabled => Designer.ShowPanelProperties;

        public override Image Logo => StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Panels.Properties());
        
        /// <summary>
        /// Created in Init. Every method that reads it assumes Init has already run.
        /// </summary>
        internal PropertyGridV2Shell propertyGridShell;

        internal PropertyGridV2Shell PropertyGridShell => propertyGridShell;
        
        /// <summary>
        /// Only set when no property level is configured at Init. It becomes null for good once the
        /// user picks a level, and several methods treat null as "a level has been chosen".
        /// </summary>
        private Border configurationPanel;

        private TextBlock labelConfiguration;
        
        private global::Stimulsoft.Report.Wpf.ControlsV2.StiButton buttonBasic;
        
        private global::Stimulsoft.Report.Wpf.ControlsV2.StiButton buttonStandard;
        
        private global::Stimulsoft.Report.Wpf.ControlsV2.StiButton buttonProfessional;
        
        internal Grid rootGrid;
        
        private global::Stimulsoft.Report.Wpf.ControlsV2.StiContextMenu cmMenu;
        
        private global::Stimulsoft.Report.Wpf.ControlsV2.StiMenuItem miConfigBasic;
        
        private global::Stimulsoft.Report.Wpf.ControlsV2.StiMenuItem miConfigStandard;
        
        private global::Stimulsoft.Report.Wpf.ControlsV2.StiMenuItem miConfigProfessional;
        
        private global::Stimulsoft.Report.Wpf.ControlsV2.StiMenuItem btSortItems;
        
        private global::Stimulsoft.Report.Wpf.ControlsV2.StiMenuItem ciExpandAll;
        
        private global::Stimulsoft.Report.Wpf.ControlsV2.StiMenuItem ciCollapseAll;
        
        private global::Stimulsoft.Report.Wpf.ControlsV2.StiToggleButton buttonProperties;
        
        private global::Stimulsoft.Report.Wpf.ControlsV2.StiToggleButton buttonExpression;
        
        private global::Stimulsoft.Report.Wpf.ControlsV2.StiToggleButton buttonEvents;
        
        private global::Stimulsoft.Report.Wpf.ControlsV2.StiButton buttonSettings;
        
        /// <summary>
        /// Set while code changes the combo box selection itself or while a combo box pick is being
        /// applied. cbComponents_SelectionChanged ignores selection changes while it is set.
        /// </summary>
        private bool lockComponent;
        
        /// <summary>
        /// Set while RefreshComponent rebuilds the combo box list, so a nested refresh call does
        /// nothing.
        /// </summary>
        private bool lockRefresh;
        
        /// <summary>
        /// Maps each combo box entry's text, as built by GetName, to its report or component. Two
        /// objects with the same name and type text share one key, and the one added last wins.
        /// </summary>
        private Hashtable components;
        
        private global::Stimulsoft.Report.Wpf.ControlsV2.PropertyGridComponentsComboBoxV2 cbComponents;

        /// <summary>
        /// Selection waiting to be shown. It is filled while the panel is inactive or the
        /// level-choice panel is up, and cleared once it has been sent to the shell.
        /// </summary>
        private object[] lastSelectObjects;
		#endregion
		
		#region Methods
        /// <summary>
        /// Builds the text "name : type" that serves as both the combo box item and the key into
        /// components. For a component named Text1 the result is "Text1 : " followed by its
        /// localized type name. A value that is neither a component nor a report gives " : ".
        /// </summary>
        private string GetName(object value)
        {
            string nameString = string.Empty;
            string typeString = string.Empty;
            StiComponent component = value as StiComponent;
            if (component != null)
            {
                nameString = component.Name;
                typeString = component.LocalizedName;
            }

            StiReport report = value as StiReport;
            if (report != null)
            {
                nameString = report.ReportName;
                typeString = StiLocalization.Get("Components", "StiReport");
            }

            return nameString + " : " + typeString;
        }

        /// <summary>
        /// Same name and type lookup as GetName, but returns a TextBlock with the name in bold, the
        /// type after a space, and the source object kept in Tag.
        /// </summary>
        private object GetNameContent(object value)
        {
            string nameString = string.Empty;
            string typeString = string.Empty;
            StiComponent component = value as StiComponent;
            if (component != null)
            {
                nameString = component.Name;
                typeString = component.LocalizedName;
            }

            StiReport report = value as StiReport;
            if (report != null)
            {
                nameString = report.ReportName;
                typeString = StiLocalization.Get("Components", "StiReport");
            }

            return new TextBlock
            {
                Tag = value,
                Inlines =
                {
                    new Bold(new Run(nameString)),
                    new Run(" " + typeString)
                }
            };
        }
        
        /// <summary>
        /// Makes the designer select whatever was picked in the combo box. SelectedItem is a
        /// GetName string, so it is looked up in components to find the object.
        /// </summary>
        private void cbComponents_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //Select current component
            try
            {
                if (!this.lockComponent && this.cbComponents.SelectedValue != null)
                {
                    // For the report entry, the as-cast yields null. The grid briefly gets null
                    // and is then set to the report in the branch below.
                    StiComponent component = components[this.cbComponents.SelectedItem] as StiComponent;

                    this.propertyGridShell.SelectedObject = component;
                    // Set only after the first grid assignment, and cleared on both the normal
                    // path and the exception path so later picks are not blocked.
                    this.lockComponent = true;
                    if (components[this.cbComponents.SelectedItem] is StiReport)
                    {
                        this.Report.ResetSelection();
                        this.Report.Select();
                        this.propertyGridShell.SelectedObject = this.Report;
                    }
                    else
                    {
                        // Subtracts one for the report entry added ahead of the components, then
                        // checks the result against the designer's component count.
                        int index = this.cbComponents.SelectedIndex - 1;

                        if (index < this.Designer.ComponentsOnReport.Count)
                        {
                            this.Report.ResetSelection();
                            component.Select();
                            this.propertyGridShell.SelectedObject = component;
                            // If the component is on a different page, that page is switched to,
                            // so the selection can be seen.
                            if (component.Page != this.Report.GetCurrentPage())
                            {
                                this.Designer.Builder.SelectPage(this.Report.Pages.IndexOf(component.Page));
                            }
                        }
                    }

                    this.Designer.Refresh();//для обновления выделенного компонента в дизайнере
                    this.lockComponent = false;
                }
            }
            catch
            {
                this.lockComponent = false;
            }
        }

        /// <summary>
        /// Rebuilds the combo box from the report and the designer's components, then selects the
        /// entry for the current selection. It runs on Activate, on designer refresh while active,
        /// and when the sort option is toggled.
        /// </summary>
        public void RefreshComponent()
		{
			if (this.Report != null && this.Designer.ComponentsOnReport != null)
			{
				try
				{
					if (!this.lockRefresh)
					{
                        // A fresh table each time, so components that were removed do not linger
                        // as keys.
                        this.components = new Hashtable();

						this.lockRefresh = true;

                        //Component list refreshing
                        int i = 0;
					    int indexSelect = -1;
						object reportItemContent = this.GetNameContent(this.Designer.Report); 
                        this.cbComponents.Items.Clear();
                        if (this.Report.IsSelected)
                        {
                            indexSelect = i;
                        }
                        i++;

                        List<object> comps = new List<object>();

                        // The report is always added first; sorting below may move it.
                        this.components[GetName(this.Designer.Report)] = this.Designer.Report;
                        comps.Add(this.Designer.Report);

                        StiComponent selectedComponent = null;
                        foreach (StiComponent component in this.Designer.ComponentsOnReport)
                        {
                            // Components marked IStiHideFromReportTree are left out of both the
                            // list and the lookup table.
                            if (component is IStiHideFromReportTree) continue;

                            // Only the first selected component, in designer order, decides which
                            // entry is picked. With several components selected, the rest are
                            // ignored.
                            if (component.IsSelected && selectedComponent == null)
                                selectedComponent = component;

                            this.components[GetName(component)] = component;
                            comps.Add(component);
                        }

                        if (btSortItems.IsChecked)
                            comps = comps.OrderBy(x => x is StiComponent ? ((StiComponent)x).Name : ((StiReport)x).ReportName).ToList();

                        foreach (var item in comps)
                        {
                            this.cbComponents.Items.Add(GetName(item));
                        }

                        // With nothing selected, the first entry is picked. Otherwise the selected
                        // component's position in the possibly sorted list is used.
                        if (selectedComponent == null)
                            indexSelect = 0;
                        else
                            indexSelect = comps.IndexOf(selectedComponent);

						// Guards the SelectedIndex assignment so that refreshing the list does not
						// change the designer's selection through cbComponents_SelectionChanged.
						this.lockComponent = true;
						this.cbComponents.SelectedIndex = indexSelect;
						this.lockComponent = false;
						this.lockRefresh = false;
					}
				}
				catch
				{
				}

				// Runs after the try block, whether or not the rebuild succeeded.
				this.cbComponents.IsEnabled = true;
				this.propertyGridShell.SetIsEnabled(true);
			}
            else
            {
                if (this.propertyGridShell != null)
                {
                    // No component list is available. The combo box and grid stay usable only if a
                    // report exists.
                    this.cbComponents.IsEnabled = this.Report != null;
                    this.propertyGridShell.SetIsEnabled(this.cbComponents.IsEnabled);
                }
            }
        }

        /// <summary>
        /// Updates every piece of text to the current language. It sends the current selection to
        /// the grid again so the grid is rebuilt with the new localized property names.
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            // A selection waiting in lastSelectObjects takes priority over what the grid currently
            // shows.
            var selectedObjects = this.lastSelectObjects ?? this.propertyGridShell.SelectedObjects;
            // Clears the grid first because SetSelectedObjects skips the assignment when it gets
            // the same array reference the grid already holds.
            this.propertyGridShell.SelectedObjects = null;
            this.SetSelectedObjects(selectedObjects);
            this.DockingItem.HeaderText = this.ServiceName;
            
            if(this.buttonSettings != null)
                this.buttonSettings.ToolTip = StiHint.CreateHint(StiLocalization.Get("Export", "Settings"));

            this.miConfigBasic.Header = StiLocalization.Get("Report", "Basic");
            this.miConfigStandard.Header = StiLocalization.Get("Report", "Standard");
            this.miConfigProfessional.Header = StiLocalization.Get("Report", "Professional");

            // The level-choice controls exist only while configurationPanel is non-null, so their
            // text is updated only then.
            if (configurationPanel != null)
            {
                this.labelConfiguration.Text = StiLocalization.Get("Questions", "qnConfiguration");
                this.buttonBasic.Content = StiLocalization.Get("Report", "Basic");
                this.Designer.ToolTipService.SetDesignerToolTip(this.buttonBasic, this.buttonProfessional,
                StiLocalization.Get("Report", "Basic"),
                StiLocalization.Get("Report", "BasicConfiguration"),
                null,
                null,
                null);
                this.buttonStandard.Content = StiLocalization.Get("Report", "Standard");
                this.Designer.ToolTipService.SetDesignerToolTip(this.buttonStandard, this.buttonProfessional,
                StiLocalization.Get("Report", "Standard"),
                StiLocalization.Get("Report", "StandardConfiguration"),
                null,
                null,
                null);
                this.buttonProfessional.Content = StiLocalization.Get("Report", "Professional");
                this.Designer.ToolTipService.SetDesignerToolTip(this.buttonProfessional, this.buttonProfessional,
                StiLocalization.Get("Report", "Professional"),
                StiLocalization.Get("Report", "ProfessionalConfiguration"),
                null,
                null,
                null);
            }

            this.btSortItems.Header = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "SortItems"));
            this.ciExpandAll.Header = StiLocalization.Get("Report", "ExpandAll");
            this.ciCollapseAll.Header = StiLocalization.Get("Report", "CollapseAll");
        }

        /// <summary>
        /// Builds the panel: row 0 holds the combo box (auto height), row 1 a 36-pixel toolbar, and
        /// the remaining row is left for the grid. It then subscribes to designer events. It must
        /// run before any other member that touches the controls.
        /// </summary>
        public override void Init(StiDesignerControl designer)
        {
            base.Init(designer);
            this.DockingItem.ShowLeftSeparator = Visibility.Visible;

            this.rootGrid = new Grid();
            this.rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            this.rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(36, GridUnitType.Pixel) });
            this.rootGrid.RowDefinitions.Add(new RowDefinition());

            // Settings are loaded before the saved sort choice is read into btSortItems.
            StiSettings.Load();
            var cmSettings = new StiContextMenu();
            this.btSortItems = new StiMenuItem
            {
                IsCheckable = true,
                IsChecked = StiSettings.GetBool("Designer", "PropertiesSortItems", false),
                Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.SortAZ()),
                Header = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "SortItems"))
            };
            // Stores the new sort choice (reload, set, save) and rebuilds the combo box list in
            // the new order.
            this.btSortItems.Click += (a, b) =>
            {
                StiSettings.Load();
                StiSettings.Set("Designer", "PropertiesSortItems", this.btSortItems.IsChecked);
                StiSettings.Save();
                this.RefreshComponent();
            };
            cmSettings.Items.Add(this.btSortItems);

            this.cbComponents = new PropertyGridComponentsComboBoxV2
            {
                ContextMenu = cmSettings
            };
            this.cbComponents.SelectionChanged += cbComponents_SelectionChanged;
            this.rootGrid.Children.Add(this.cbComponents);

            var toolBar = new StiToolBar
            {
                Height = 32,
                MinHeight = 32
            };
            toolBar.SetValue(Grid.RowProperty, 1);
            this.buttonProperties = new StiToggleButton
            {
                Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.PropertyGrid.Properties()),
                Margin = new Thickness(2, 0, 0, 0),
                IsChecked = true
            };
            this.buttonProperties.Click += buttonPropertiesClick;
            toolBar.Items.Add(this.buttonProperties);

            // Starts hidden and is not made visible anywhere in this class.
            this.buttonExpression = new StiToggleButton
            {
                Visibility = Visibility.Collapsed,
                Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.PropertyGrid.ExpressionTab()),
                Margin = new Thickness(2, 0, 0, 0)
            };
            this.buttonExpression.Click += buttonExpressionClick;
            toolBar.Items.Add(this.buttonExpression);
            
            // Shown only when StiOptions.Designer.IsShowEventsTab is set.
            this.buttonEvents = new StiToggleButton
            {
                Visibility = StiOptions.Designer.IsShowEventsTab ? Visibility.Visible : Visibility.Collapsed,
                Margin = new Thickness(0, 0, 1, 0),
                Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.PropertyGrid.Events())
            };
            this.buttonEvents.Click += buttonEventsClick;
            toolBar.Items.Add(this.buttonEvents);

            toolBar.Items.Add(new StiVerticalDotSeparator { Margin = new Thickness(2) });

            this.buttonSettings = new StiButton
            {
                Height = 26,
                MinHeight = 26,
                Content = StiCloudDictionaryPanelService.GetSettingsContent(), 
                Padding = new Thickness(6, 0, 6, 0)
            };
            this.buttonSettings.Click += this.OnSettingsClick;
            toolBar.Items.Add(this.buttonSettings);

            // Two dotted separators mark the top and bottom edges of the toolbar row.
            var s1 = new StiHorizontalDotSeparator { VerticalAlignment = VerticalAlignment.Top };
            s1.SetValue(Grid.RowProperty, 1);
            var s2 = new StiHorizontalDotSeparator { VerticalAlignment = VerticalAlignment.Bottom };
            s2.SetValue(Grid.RowProperty, 1);
            this.rootGrid.Children.Add(toolBar);
            this.rootGrid.Children.Add(s1);
            this.rootGrid.Children.Add(s2);
            
            this.propertyGridShell = new PropertyGridV2Shell(designer);
            this.rootGrid.Children.Add(this.propertyGridShell.GetPropertyGrid());


            this.ciExpandAll = new StiMenuItem { Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.ExpandAll()) };
            ciExpandAll.Click += ciExpandAllClick;

            this.ciCollapseAll = new StiMenuItem { Icon = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.CollapseAll()) };
            ciCollapseAll.Click += ciCollapseAll_Click;

            // Each level menu item keeps its StiLevel in Tag, which miConfigClick reads.
            miConfigBasic = new StiMenuItem { Tag = StiLevel.Basic };
            miConfigBasic.Click += miConfigClick;

            miConfigStandard = new StiMenuItem { Tag = StiLevel.Standard };
            miConfigStandard.Click += miConfigClick;

            miConfigProfessional = new StiMenuItem { Tag = StiLevel.Professional };
            miConfigProfessional.Click += miConfigClick;

            //PopupMenu
            this.cmMenu = new StiContextMenu { PlacementTarget = this.rootGrid };
            this.cmMenu.Items.Add(miConfigBasic);
            this.cmMenu.Items.Add(miConfigStandard);
            this.cmMenu.Items.Add(miConfigProfessional);
            this.cmMenu.Items.Add(new StiMenuItemSeparator());
            this.cmMenu.Items.Add(this.ciExpandAll);
            this.cmMenu.Items.Add(this.ciCollapseAll);
            this.cmMenu.Opened += cmMenuOpened;


            #region CPPanel
            // When no property level is configured, a white panel with three level buttons is
            // shown. It spans the first two rows, over the combo box and toolbar. The grid's
            // context menu is attached only after a level is chosen.
            if (!StiOptions.Designer.PropertyGrid.PropertyLevel.HasValue)
            {
                this.configurationPanel = new Border { Background = Brushes.White };
                
                var configurationPannelGrd = new StackPanel { Margin = new Thickness(18, 12, 18, 0) };

                this.labelConfiguration = new TextBlock
                {
                    IsHitTestVisible = false,
                    Padding = new Thickness(5),
                    TextWrapping = TextWrapping.Wrap,
                    TextAlignment = TextAlignment.Justify
                };

                //Basic
                this.buttonBasic = new StiButton
                {
                    Margin = new Thickness(5),
                    MinHeight = 32,
                    Tag = StiLevel.Basic,
                };
                this.buttonBasic.Click += this.buttonsPropertyLevelClick;

                //Standard
                this.buttonStandard = new StiButton
                {
                    Margin = new Thickness(5),
                    Height = 32,
                    Tag = StiLevel.Standard
                };
                this.buttonStandard.Click += this.buttonsPropertyLevelClick;

                //Professional
                this.buttonProfessional = new StiButton
                {
                    Margin = new Thickness(5),
                    Height = 32,
                    Tag = StiLevel.Professional,
                };
                this.buttonProfessional.Click += this.buttonsPropertyLevelClick;

                configurationPannelGrd.Children.Add(this.labelConfiguration);
                configurationPannelGrd.Children.Add(this.buttonBasic);
                configurationPannelGrd.Children.Add(this.buttonStandard);
                configurationPannelGrd.Children.Add(this.buttonProfessional);
                configurationPanel.Child = configurationPannelGrd;
                // Uses the default row 0, so with a span of 2 it covers rows 0 and 1.
                configurationPanel.SetValue(Grid.RowSpanProperty, 2);
                this.rootGrid.Children.Add(this.configurationPanel);
            }
            else
                this.rootGrid.ContextMenu = this.cmMenu;
            #endregion CPPanel
            this.DockingItem.Body = this.rootGrid;

            #region Handle Events
            this.Designer.RefreshDesigner += this.OnRefreshDesigner;
            this.Designer.SelectedObjectsChanged += this.OnSelectedObjectsChanged;
            #endregion Handle Events
        }

		/// <summary>
		/// Builds a new drop-down under the settings button on every click. It holds a
		/// property-name localization toggle and three level items, checked to match the current
		/// settings.
		/// </summary>
		private void OnSettingsClick(object sender, RoutedEventArgs e)
		{
			// Marks the click handled so the routed event does not travel on to parent elements.
			e.Handled = true;
			var menu = new StiContextMenu();
			var mi1 = new StiMenuItem()
			{
				IsCheckable = true,
				IsChecked = this.propertyGridShell.IsLocalizePropertyGrid,
				Header = StiLocalization.Get("FormDesigner", "LocalizePropertyGrid")
			};
			mi1.Click += this.OnLocalizableClick;

			var mi2 = new StiMenuItem { IsCheckable = true, IsChecked = StiOptions.Designer.PropertyGrid.PropertyLevel == StiLevel.Basic, Tag = StiLevel.Basic, Header = StiLocalization.Get("Report", "Basic") };
			mi2.Click += this.OnSettingsConfigClick;

			var mi3 = new StiMenuItem { IsCheckable = true, IsChecked = StiOptions.Designer.PropertyGrid.PropertyLevel == StiLevel.Standard, Tag = StiLevel.Standard, Header = StiLocalization.Get("Report", "Standard") };
			mi3.Click += this.OnSettingsConfigClick;

			var mi4 = new StiMenuItem { IsCheckable = true, IsChecked = StiOptions.Designer.PropertyGrid.PropertyLevel == StiLevel.Professional, Tag = StiLevel.Professional, Header = StiLocalization.Get("Report", "Professional") };
			mi4.Click += this.OnSettingsConfigClick;

			menu.Items.Add(mi1);
			menu.Items.Add(new StiMenuItemSeparator());
            menu.Items.Add(mi2);
			menu.Items.Add(mi3);
			menu.Items.Add(mi4);
			menu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
			menu.PlacementTarget = this.buttonSettings;
			menu.IsOpen = true;
		}

		/// <summary>
		/// Sets the level from the clicked item's Tag and resends the selection. Unlike
		/// miConfigClick, it does not clear PropertyGridV2Helper.TableProperties.
		/// </summary>
		private void OnSettingsConfigClick(object sender, RoutedEventArgs e)
		{
			var button = (StiMenuItem)sender;
			StiOptions.Designer.PropertyGrid.PropertyLevel = (StiLevel)button.Tag;
			this.RefreshPropertyGrid();
		}

        #region Handler

		/// <summary>
		/// The combo box list is rebuilt only while this panel is active; Activate catches up
		/// later.
		/// </summary>
		private void OnRefreshDesigner(object sender, EventArgs e)
		{
			if (this.IsActive)
				this.RefreshComponent();
		}

        private void ciCollapseAll_Click(object sender, RoutedEventArgs e)
        {
            this.propertyGridShell.CollapseAll();
		}

		private void ciExpandAllClick(object sender, RoutedEventArgs e)
		{
			this.propertyGridShell.ExpandAll();
		}
        #endregion Handler

        /// <summary>
        /// Sends any waiting selection to the grid, then rebuilds the combo box list.
        /// </summary>
        public override void Activate()
        {
            if (this.lastSelectObjects != null)
            {
                this.propertyGridShell.SelectedObjects = this.lastSelectObjects;
                this.lastSelectObjects = null;
            }

            this.RefreshComponent();
        }

		public void SetSelectedObject(object obj)
		{
			this.SetSelectedObjects(new object[] { obj });
		}

		/// <summary>
		/// The array goes to the grid only if this panel is active, no level-choice panel is shown,
		/// and the designer has a selection. Otherwise it waits in lastSelectObjects.
		/// </summary>
		public void SetSelectedObjects(object[] objs)
		{
			if (this.Designer.ActivePanelService == this && this.configurationPanel == null && this.Designer.SelectedObjects != null)
			{
				// A plain reference check: a new array with the same contents is still assigned.
				if (this.propertyGridShell.SelectedObjects != objs)
				{
					this.propertyGridShell.SelectedObjects = objs;
				}
			}
			else
			{
				this.lastSelectObjects = objs;
			}
		}

		/// <summary>
		/// Sends the waiting selection if there is one and clears it. Otherwise it assigns the grid
		/// its own current array again, so the shell receives its selection once more.
		/// </summary>
		public void RefreshPropertyGrid()
		{
			if (this.lastSelectObjects != null)
			{
				this.propertyGridShell.SelectedObjects = this.lastSelectObjects;
				this.lastSelectObjects = null;
			}
			else
			{
				this.propertyGridShell.SelectedObjects = this.propertyGridShell.SelectedObjects;
			}
		}

		/// <summary>
		/// The three view buttons work as a group where exactly one stays on. Clicking the active
		/// button unchecks it, so the handler checks it again. The shell's two flags encode the
		/// view: properties is (expressions false, properties true), expressions is (true, false),
		/// events is (false, false).
		/// </summary>
		private void buttonEventsClick(object sender, RoutedEventArgs e)
		{
			if (this.buttonEvents.IsChecked == false)
			{
				this.buttonEvents.IsChecked = true;
			}
			else
			{
				this.buttonProperties.IsChecked = false;
				this.buttonExpression.IsChecked = false;
				// The grid is rebuilt here only when leaving the properties view.
				if (this.propertyGridShell.IsBuildProperties)
				{
					this.propertyGridShell.IsBuildExpressions = false;
					this.propertyGridShell.IsBuildProperties = false;
					this.propertyGridShell.RefreshPropertyGrid();
				}
			}
		}

		private void buttonExpressionClick(object sender, RoutedEventArgs e)
		{
			if (this.buttonExpression.IsChecked == false)
			{
				this.buttonExpression.IsChecked = true;
			}
			else
			{
				if (this.buttonEvents != null) this.buttonEvents.IsChecked = false;
				if (this.buttonProperties != null) this.buttonProperties.IsChecked = false;
				// The grid is rebuilt only when the properties view was not already built. The
				// other button flags are null-checked before they are cleared.
				if (!this.propertyGridShell.IsBuildProperties)
				{
					this.propertyGridShell.IsBuildExpressions = true;
					this.propertyGridShell.IsBuildProperties = false;
					this.propertyGridShell.RefreshPropertyGrid();
				}
			}
		}

		private void buttonPropertiesClick(object sender, RoutedEventArgs e)
		{
			if (this.buttonProperties.IsChecked == false)
			{
				this.buttonProperties.IsChecked = true;
			}
			else
			{
				if (this.buttonEvents != null) this.buttonEvents.IsChecked = false;
				if (this.buttonExpression != null) this.buttonExpression.IsChecked = false;
				if (!this.propertyGridShell.IsBuildProperties)
				{
					this.propertyGridShell.IsBuildExpressions = false;
					this.propertyGridShell.IsBuildProperties = true;
					this.propertyGridShell.RefreshPropertyGrid();
				}
			}
		}

		/// <summary>
		/// Flips whether property names in the grid are shown localized. Marked handled like the
		/// menu that hosts it.
		/// </summary>
		private void OnLocalizableClick(object sender, RoutedEventArgs e)
		{
			e.Handled = true;
			this.propertyGridShell.IsLocalizePropertyGrid = !this.propertyGridShell.IsLocalizePropertyGrid;
		}

        /// <summary>
        /// Handles designer selection changes using the same routing rule as SetSelectedObjects,
        /// but assigns without the reference check. It also updates the status bar.
        /// </summary>
        private void OnSelectedObjectsChanged(object sender, EventArgs e)
        {
            var selectedObjects = this.Designer.SelectedObjects;

			if (this.Designer.ActivePanelService == this && configurationPanel == null && selectedObjects != null)
			{
			    this.propertyGridShell.SelectedObjects = selectedObjects;
			}
            else
                this.lastSelectObjects = selectedObjects;

            var propName = string.Empty;
            // The status bar shows a name only for a single selected object that implements
            // IStiPropertyGridObject. Any other selection, including none, clears the label.
            if(selectedObjects != null && selectedObjects.Length == 1)
            {
                object item = selectedObjects[0];

                if (item is IStiPropertyGridObject comp)
                    propName = comp.PropName;
            }

            this.Designer.StatusBarService.labelComponentName.Text = propName;
        }
        #endregion Methods

        #region Handlers
        /// <summary>
        /// Handles the first choice of a property level. The order matters: the selection is reset
        /// and the change event fired while configurationPanel is still set, so
        /// OnSelectedObjectsChanged stores the selection in lastSelectObjects. The panel is then
        /// removed, the context menu attached, and RefreshPropertyGrid sends that stored selection
        /// to the grid.
        /// </summary>
        private void buttonsPropertyLevelClick(object sender, RoutedEventArgs e)
        {
            StiOptions.Designer.PropertyGrid.PropertyLevel = (StiLevel)((Button)sender).Tag;
            var tempSlObj = this.Designer.SelectedObjects;
            // The designer's selection is cleared and then restored from the saved array, and the
            // change event is raised explicitly.
            this.Designer.SelectedObject = null;
            this.Designer.SelectedObjects = tempSlObj;
            this.Designer.InvokeSelectedObjectsChanged();

            this.configurationPanel.Visibility = Visibility.Collapsed;
            this.configurationPanel = null;
            this.rootGrid.ContextMenu = this.cmMenu;
            RefreshPropertyGrid();
        }

        /// <summary>
        /// Syncs the level check marks with the current setting each time the menu opens, since the
        /// level can also be changed from the settings drop-down.
        /// </summary>
        private void cmMenuOpened(object sender, RoutedEventArgs e)
        {
            this.miConfigBasic.IsChecked = StiOptions.Designer.PropertyGrid.PropertyLevel == StiLevel.Basic;
            this.miConfigStandard.IsChecked = StiOptions.Designer.PropertyGrid.PropertyLevel == StiLevel.Standard;
            this.miConfigProfessional.IsChecked = StiOptions.Designer.PropertyGrid.PropertyLevel == StiLevel.Professional;
        }

        /// <summary>
        /// Changes the level from the context menu. It clears the helper's property table before
        /// resending the selection to the grid.
        /// </summary>
        private void miConfigClick(object sender, RoutedEventArgs e)
        {
            StiOptions.Designer.PropertyGrid.PropertyLevel = (StiLevel)((StiMenuItem)sender).Tag;
            ObtaFen.PropertyGrid.PropertyGridV2Helper.TableProperties.Clear();
            this.RefreshPropertyGrid();
        }
        #endregion Handlers
    }
}
