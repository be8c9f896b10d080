/*
 * A WPF panel that shows a property grid for the designer, with a combo box listing the report and
 * its components, sort and properties/events toggles, a search box, a settings menu and a
 * first-run panel for choosing a property level. RefreshComponent fills the combo box with display
 * strings and fills a matching hashtable that maps each string back to the report or component.
 * ComboBoxComponents_SelectionChanged looks up the chosen string, selects that object in the
 * report and shows it in the grid. The two lock flags keep code-driven combo box changes from
 * feeding back into the report's selection. Preferences are stored in StiSettings and
 * StiOptions.Designer.PropertyGrid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using ObtaFen;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using ObtaFen.PropertyGrid;
using Stimulsoft.Controls.Wpf.Images;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.Panels
{
    #region StiPropertiesControl
    [System.ComponentModel.DesignTimeVisibleAttribute(false)]
    public partial class StiPropertiesControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Wrapper taken from the service; the grid it returns is placed in presenterPropertyGrid,
        /// and mode, search, enabled state and the selected object are set through it.
        /// </summary>
        private PropertyGridV2Shell propertyGridShell;
        private StiPropertiesPanelService service;
        /// <summary>
        /// Maps each GetName display string to its report or component. The combo box items are
        /// these same strings, so the selection handler finds the object by SelectedItem. Two
        /// objects with the same display string share one key, and the later one overwrites the
        /// earlier.
        /// </summary>
        private Hashtable components;
        /// <summary>
        /// Set while RefreshComponent rebuilds the list, so that a nested call made during the
        /// rebuild does nothing.
        /// </summary>
        private bool lockRefresh;
        /// <summary>
        /// While true, ComboBoxComponents_SelectionChanged ignores changes. It is set around code
        /// that sets the index, and inside the handler while it changes the selection itself.
        /// </summary>
        private bool lockComponent;
        #endregion

        #region Methods

        /// <summary>
        /// The service must already hold its PropertyGridShell. Settings are loaded before the
        /// saved sort flag is read. The Tag values set here are cast back to StiLevel by the click
        /// handlers.
        /// </summary>
        public StiPropertiesControl(StiPropertiesPanelService service)
        {
            this.InitializeComponent();
            this.service = service;
            this.propertyGridShell = service.PropertyGridShell;

            StiSettings.Load();
            this.buttonSortItems.IsChecked = StiSettings.GetBool("Designer", "PropertiesSortItems", false);
            this.buttonEvents.Visibility = StiOptions.Designer.IsShowEventsTab ? Visibility.Visible : Visibility.Collapsed;
            this.presenterPropertyGrid.Content = propertyGridShell.GetPropertyGrid();
            this.menuItemConfigBasic.Tag = StiLevel.Basic;
            this.menuItemConfigStandard.Tag = StiLevel.Standard;
            this.menuItemConfigProfessional.Tag = StiLevel.Professional;
            this.buttonBasic.Tag = StiLevel.Basic;
            this.buttonStandard.Tag = StiLevel.Standard;
            this.buttonProfessional.Tag = StiLevel.Professional;
            this.comboBoxComponents.Visibility = StiOptions.Designer.PropertyGrid.ShowComponents.ToVisibility();
            this.textBoxSearch.Visibility = StiOptions.Designer.PropertyGrid.ShowSearch.ToVisibility();
            // The configuration panel is shown only when no property level has been chosen yet (a
            // null level).
            if (StiOptions.Designer.PropertyGrid.PropertyLevel == null) this.configurationPanel.Visibility = Visibility.Visible;

            this.Localize();
            this.DoScaling();
        }

        /// <summary>
        /// Becomes false for good once ButtonsPropertyLevel_Click hides the panel and sets the
        /// field to null.
        /// </summary>
        public bool IsConfigurationPanelActive =>
            this.configurationPanel != null && this.configurationPanel.Visibility == Visibility.Visible;

        /// <summary>
        /// Reads every text from StiLocalization, so calling it again after the language changes
        /// refreshes all captions and hints.
        /// </summary>
        public void Localize()
        {
            this.buttonSortItems.Header = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "SortItems"));
            this.buttonSettings.ToolTip = StiHint.CreateHint(StiLocalization.Get("Export", "Settings"));
            this.textBoxSearch.Watermark = StiLocalization.Get("Editor", "TypeToSearch");
            this.menuItemConfigBasic.Header = StiLocalization.Get("Report", "Basic");
            this.menuItemConfigStandard.Header = StiLocalization.Get("Report", "Standard");
            this.menuItemConfigProfessional.Header = StiLocalization.Get("Report", "Professional");
            this.labelConfiguration.Text = StiLocalization.Get("Questions", "qnConfiguration");
            this.buttonBasic.Content = StiLocalization.Get("Report", "Basic");
            this.buttonStandard.Content = StiLocalization.Get("Report", "Standard");
            this.buttonProfessional.Content = StiLocalization.Get("Report", "Professional");
            this.buttonSortItems.Header = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "SortItems"));
            this.menuItemExpandAll.Header = StiLocalization.Get("Report", "ExpandAll");
            this.menuItemCollapseAll.Header = StiLocalization.Get("Report", "CollapseAll");
        }

        /// <summary>
        /// Fetches every icon again from the image classes and assigns it, along with the settings
        /// button content from the cloud dictionary panel service.
        /// </summary>
        public void DoScaling()
        {
            this.buttonSortItems.Icon                 = StiDesignerWpfImages.Actions.SortAZ().ToInteractiveImage();
            this.buttonProperties.Content             = StiDesignerWpfImages.PropertyGrid.Properties().ToInteractiveImage();
            this.buttonEvents.Content                 = StiDesignerWpfImages.Actions.Events().ToInteractiveImage();
            this.buttonSettings.Content               = StiCloudDictionaryPanelService.GetSettingsContent();
            this.menuItemExpandAll.Icon               = StiDesignerWpfImages.Actions.ExpandAll().ToInteractiveImage();
            this.menuItemCollapseAll.Icon             = StiDesignerWpfImages.Actions.CollapseAll().ToInteractiveImage();
        }

        /// <summary>
        /// Rebuilds the combo box only when both the report and the designer's component list
        /// exist. Otherwise the combo box is enabled exactly when a report exists, and the grid
        /// follows it. Example: report "Rep" with components Text1 and Band1 and sorting on gives
        /// the order Band1, Rep, Text1, each shown through GetName.
        /// </summary>
        public void RefreshComponent()
        {
            if (service.Report != null && service.Designer.ComponentsOnReport != null)
            {
                try
                {
                    if (!this.lockRefresh)
                    {
                        this.components = new Hashtable();
                        this.lockRefresh = true;

                        int index = 0;
                        int selectedIndex = -1;
                        // The report always comes first in allObjects. Without sorting it sits at
                        // index 0 of the list.
                        var nameContent = this.GetNameContent(this.service.Designer.Report);
                        this.comboBoxComponents.Items.Clear();
                        if (this.service.Report.IsSelected) selectedIndex = index;
                        index++;

                        var allObjects = new List<object>();
                        this.components[this.GetName(this.service.Designer.Report)] = this.service.Designer.Report;
                        allObjects.Add(this.service.Designer.Report);
                        StiComponent selectedComponent = null;
                        foreach (StiComponent component in this.service.Designer.ComponentsOnReport)
                        {
                            // Components marked IStiHideFromReportTree are neither listed nor
                            // mapped, so they cannot be picked here.
                            if (component is IStiHideFromReportTree) continue;

                            // Only the first selected component, in ComponentsOnReport order,
                            // decides which entry is preselected.
                            if (component.IsSelected && selectedComponent == null) selectedComponent = component;
                            this.components[this.GetName(component)] = component;
                            allObjects.Add(component);
                        }

                        if (this.buttonSortItems.IsChecked)
                            allObjects = allObjects.OrderBy(x => x is StiComponent ? ((StiComponent)x).Name : ((StiReport)x).ReportName).ToList();

                        foreach (var obj in allObjects)
                        {
                            this.comboBoxComponents.Items.Add(this.GetName(obj));
                        }

                        // When no component is selected, index 0 is used, which is the first entry
                        // after any sorting.
                        if (selectedComponent == null)
                        {
                            selectedIndex = 0;
                        }
                        else
                        {
                            selectedIndex = allObjects.IndexOf(selectedComponent);
                        }

                        // The lock keeps the programmatic index change from running the selection
                        // handler, which would reset the report's selection.
                        this.lockComponent = true;
                        this.comboBoxComponents.SelectedIndex = selectedIndex;
                        this.lockComponent = false;
                        this.lockRefresh = false;
                    }
                }
                catch
                {
                }

                // Any exception in the rebuild is swallowed, and the combo box and grid are still
                // enabled here.
                this.comboBoxComponents.IsEnabled = true;
                this.propertyGridShell.SetIsEnabled(true);
            }
            else {
                this.comboBoxComponents.IsEnabled = this.service.Report != null;
                this.propertyGridShell.SetIsEnabled(this.comboBoxComponents.IsEnabled);
            }
        }

        /// <summary>
        /// Returns "Name : LocalizedName", for example "Text1 : Text". A report uses its ReportName
        /// and the localized "StiReport" caption. Any other type gives " : ". The result serves
        /// both as combo box item and as hashtable key.
        /// </summary>
        private string GetName(object value)
        {
            string componentName = string.Empty;
            string componentLocalizedName = string.Empty;
            var comp = value as StiComponent;
            if (comp != null) 
            { 
                componentName = comp.Name;
                componentLocalizedName = comp.LocalizedName;
            }

            var report = value as StiReport;
            if (report != null)
            {
                componentName = report.ReportName;
                componentLocalizedName = StiLocalization.Get("Components", "StiReport");
            }

            return componentName + " : " + componentLocalizedName;
        }

        /// <summary>
        /// Uses the same name parts as GetName but returns a TextBlock: the name in bold, then the
        /// type, with the source object stored in Tag.
        /// </summary>
        private object GetNameContent(object value)
        {
            string componentName = string.Empty;
            string componentLocalizedName = string.Empty;
            var component = value as StiComponent;
            if (component != null)
            {
                componentName = component.Name;
                componentLocalizedName = component.LocalizedName;
            }

            var report = value as StiReport;
            if (report != null)
            {
                componentName = report.ReportName;
                componentLocalizedName = StiLocalization.Get("Components", "StiReport");
            }

            var tb = new TextBlock { Tag = value };
            tb.Inlines.Add(new Bold(new Run(componentName)));
            tb.Inlines.Add(new Run(" " + componentLocalizedName));
            return tb;
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Resolves the chosen display string through the components map. The cast gives null for
        /// the report, so the grid is briefly given null until the report branch assigns the
        /// report. After either branch the designer is refreshed. The catch clears lockComponent,
        /// so a failure does not leave the combo box ignored.
        /// </summary>
        private void ComboBoxComponents_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (!this.lockComponent && this.comboBoxComponents.SelectedValue != null)
                {
                    StiComponent component = (this.components[this.comboBoxComponents.SelectedItem]) as StiComponent;

                    this.propertyGridShell.SelectedObject = component;

                    this.lockComponent = true;
                    if (this.components[this.comboBoxComponents.SelectedItem] is StiReport)
                    {
                        // The report's selection is cleared before the report itself is selected,
                        // so only the report stays selected.
                        service.Report.ResetSelection();
                        service.Report.Select();
                        this.propertyGridShell.SelectedObject = this.service.Report;
                    }
                    else
                    {
                        // The index treats the first combo box entry as the report, so one is
                        // subtracted before comparing with the component count.
                        int index = this.comboBoxComponents.SelectedIndex - 1;
                        if (index < this.service.Designer.ComponentsOnReport.Count)
                        {
                            service.Report.ResetSelection();
                            component.Select();
                            this.propertyGridShell.SelectedObject = component;

                            // If the component is on another page, the designer switches to that
                            // page, using the page's position in the report's Pages list.
                            if (component.Page != this.service.Report.GetCurrentPage())
                            {
                                this.service.Designer.Builder.SelectPage(this.service.Report.Pages.IndexOf(component.Page));
                            }
                        }
                    }
                    this.service.Designer.Refresh();
                    this.lockComponent = false;
                }
            }
            catch {
                this.lockComponent = false;
            }
        }

        /// <summary>
        /// Saves the toggle state at once and rebuilds the list, so the new order shows right away.
        /// </summary>
        private void ButtonSortItems_Click(object sender, RoutedEventArgs e)
        {
            StiSettings.Load();
            StiSettings.Set("Designer", "PropertiesSortItems", this.buttonSortItems.IsChecked);
            StiSettings.Save();
            RefreshComponent();
        }

        /// <summary>
        /// Properties and events act as a pair in which one always stays checked. Clicking the
        /// checked button unchecks it, so it is checked again and nothing else happens. The grid is
        /// rebuilt only when its mode actually changes.
        /// </summary>
        private void ButtonProperties_Click(object sender, RoutedEventArgs e)
        {
            if (this.buttonProperties.IsChecked == false)
            {
                this.buttonProperties.IsChecked = true;
                return;
            }

            // The events button is checked for null before use.
            if (this.buttonEvents != null) this.buttonEvents.IsChecked = false;

            if (!this.propertyGridShell.IsBuildProperties)
            {
                this.propertyGridShell.IsBuildExpressions = false;
                this.propertyGridShell.IsBuildProperties = true;
                this.propertyGridShell.RefreshPropertyGrid();
            }
        }

        /// <summary>
        /// Events mode is IsBuildProperties false; expressions mode is turned off in both tab
        /// handlers.
        /// </summary>
        private void ButtonEvents_Click(object sender, RoutedEventArgs e)
        {
            if (this.buttonEvents.IsChecked == false)
            {
                this.buttonEvents.IsChecked = true;
                return;
            }

            this.buttonProperties.IsChecked = false;

            if (this.propertyGridShell.IsBuildProperties)
            {
                this.propertyGridShell.IsBuildExpressions = false;
                this.propertyGridShell.IsBuildProperties = false;
                this.propertyGridShell.RefreshPropertyGrid();
            }
        }

        /// <summary>
        /// A new context menu is built on every click, so each item's check state matches the
        /// current options. Marking the event handled keeps the click from bubbling further.
        /// </summary>
        private void ButtonSettings_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var contextMenu = new StiContextMenu();

            var itemShowComponents = new StiMenuItem
            {
                IsCheckable = true,
                IsChecked = StiOptions.Designer.PropertyGrid.ShowComponents,
                Header = string.Format(Loc.Get("Buttons", "ShowSpecific"), Loc.GetReport("Components"))
            };
            itemShowComponents.Click += ItemShowComponents_Click;

            var itemShowSearch = new StiMenuItem
            {
                IsCheckable = true,
                IsChecked = StiOptions.Designer.PropertyGrid.ShowSearch,
                Header = string.Format(Loc.Get("Buttons", "ShowSpecific"), Loc.GetCleaned("FormViewer", "Find"))
            };
            itemShowSearch.Click += ItemShowSearch_Click;

            var itemLocalizable = new StiMenuItem
            {
                IsCheckable = true,
                IsChecked = this.propertyGridShell.IsLocalizePropertyGrid,
                Header = StiLocalization.Get("FormDesigner", "LocalizePropertyGrid")
            };
            itemLocalizable.Click += ItemLocalizable_Click;

            // A level item is checked only when a level is set and it equals that item's tag;
            // while the level is null, none is checked.
            var propertyLevel = StiOptions.Designer.PropertyGrid.PropertyLevel;
            var itemPropertiesLevelBasic = new StiMenuItem
            {
                IsCheckable = true,
                IsChecked = propertyLevel != null && propertyLevel == StiLevel.Basic,
                Tag = StiLevel.Basic,
                Header = StiLocalization.Get("Report", "Basic")
            };
            itemPropertiesLevelBasic.Click += ButtonSettingsConfig_Click;

            var itemPropertiesLevelStandard = new StiMenuItem
            {
                IsCheckable = true,
                IsChecked = propertyLevel != null && propertyLevel == StiLevel.Standard,
                Tag = StiLevel.Standard,
                Header = StiLocalization.Get("Report", "Standard")
            };
            itemPropertiesLevelStandard.Click += ButtonSettingsConfig_Click;

            var itemPropertiesLevelProfessional = new StiMenuItem
            {
                IsCheckable = true,
                IsChecked = propertyLevel != null && propertyLevel == StiLevel.Professional,
                Tag = StiLevel.Professional,
                Header = StiLocalization.Get("Report", "Professional")
            };
            itemPropertiesLevelProfessional.Click += ButtonSettingsConfig_Click;

            contextMenu.Items.Add(itemShowComponents);
            contextMenu.Items.Add(itemShowSearch);
            contextMenu.Items.Add(new StiMenuItemSeparator());
            contextMenu.Items.Add(itemLocalizable);
            contextMenu.Items.Add(new StiMenuItemSeparator());
            contextMenu.Items.Add(itemPropertiesLevelBasic);
            contextMenu.Items.Add(itemPropertiesLevelStandard);
            contextMenu.Items.Add(itemPropertiesLevelProfessional);

            // Opens the menu just below the settings button.
            contextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
            contextMenu.PlacementTarget = this.buttonSettings;
            contextMenu.IsOpen = true;
        }

        /// <summary>
        /// Stores the option and updates the search box visibility at once.
        /// </summary>
        private void ItemShowSearch_Click(object sender, RoutedEventArgs e)
        {
            var menu = (StiMenuItem)sender;
            StiOptions.Designer.PropertyGrid.ShowSearch = menu.IsChecked;
            this.textBoxSearch.Visibility = menu.IsChecked.ToVisibility();
        }

        /// <summary>
        /// Stores the option and shows or hides the component combo box at once.
        /// </summary>
        private void ItemShowComponents_Click(object sender, RoutedEventArgs e)
        {
            var menu = (StiMenuItem)sender;
            StiOptions.Designer.PropertyGrid.ShowComponents = menu.IsChecked;
            this.comboBoxComponents.Visibility = menu.IsChecked.ToVisibility();
        }

        /// <summary>
        /// Sets the level from the clicked item's Tag and lets the service rebuild the grid.
        /// </summary>
        private void MenuItemConfig_Click(object sender, RoutedEventArgs e)
        {
            StiOptions.Designer.PropertyGrid.PropertyLevel = (StiLevel)((StiMenuItem)sender).Tag;
            service.RefreshPropertyGrid();
        }

        private void MenuItemCollapseAll_Click(object sender, RoutedEventArgs e)
        {
            service.PropertyGridShell.CollapseAll();
        }

        private void MenuItemExpandAllClick(object sender, RoutedEventArgs e)
        {
            service.PropertyGridShell.ExpandAll();
        }

        /// <summary>
        /// Syncs the level check marks each time the menu opens, since the level can also change
        /// from the settings menu or the configuration buttons.
        /// </summary>
        private void MenuItemMenuOpened(object sender, RoutedEventArgs e)
        {
            var propertyLevel = StiOptions.Designer.PropertyGrid.PropertyLevel;

            this.menuItemConfigBasic.IsChecked = propertyLevel != null && propertyLevel == StiLevel.Basic;
            this.menuItemConfigStandard.IsChecked = propertyLevel != null && propertyLevel == StiLevel.Standard;
            this.menuItemConfigProfessional.IsChecked = propertyLevel != null && propertyLevel == StiLevel.Professional;
        }

        /// <summary>
        /// Handles the first-run level buttons. The designer's selection is cleared and then set
        /// back to the same objects, and the selection-changed notification is raised. The panel is
        /// then hidden and its field set to null, so it never comes back for this control.
        /// </summary>
        private void ButtonsPropertyLevel_Click(object sender, RoutedEventArgs e)
        {
            StiOptions.Designer.PropertyGrid.PropertyLevel = (StiLevel)((Button)sender).Tag;
            var selected = this.service.Designer.SelectedObjects;
            this.service.Designer.SelectedObject = null;
            this.service.Designer.SelectedObjects = selected;
            this.service.Designer.InvokeSelectedObjectsChanged();
            this.configurationPanel.Visibility = Visibility.Collapsed;
            this.configurationPanel = null;
            this.service.RefreshPropertyGrid();
        }

        /// <summary>
        /// Flips the grid's localization flag; the item's own check mark changes through
        /// IsCheckable. The event is marked handled.
        /// </summary>
        private void ItemLocalizable_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.propertyGridShell.IsLocalizePropertyGrid = !this.propertyGridShell.IsLocalizePropertyGrid;
        }

        /// <summary>
        /// Same effect as MenuItemConfig_Click, but reached from the items built in
        /// ButtonSettings_Click.
        /// </summary>
        private void ButtonSettingsConfig_Click(object sender, RoutedEventArgs e)
        {
            var menu = (StiMenuItem)sender;
            StiOptions.Designer.PropertyGrid.PropertyLevel = (StiLevel)menu.Tag;
            service.RefreshPropertyGrid();
        }

        /// <summary>
        /// Hands the typed text to the grid shell, which applies the search.
        /// </summary>
        private void TextBoxSearch_Find(object sender, EventArgs e)
        {
            this.propertyGridShell.SearchText = this.textBoxSearch.Text;
        }

        /// <summary>
        /// Clearing sets the search text to null, not to an empty string.
        /// </summary>
        private void TextBoxSearch_ClearText(object sender, EventArgs e)
        {
            this.propertyGridShell.SearchText = null;
        }
        #endregion
    }
    #endregion
}
