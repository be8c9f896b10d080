/*
 * Shows a resizable dialog where the user picks which report components and toolbox categories the
 * designer offers, and whether the standard toolbox and the insert tab are shown. The constructor
 * saves the current toolbox setup as a string, and the Loaded handler fills a two-level tree of
 * category nodes and component nodes, each with a check box in its header. Every check box change
 * is written straight to StiToolboxSetup, and the designer's ribbon and toolboxes are rebuilt, so
 * edits show at once. On close, OK keeps the changes and records which categories are collapsed,
 * while any other way of closing reloads the saved string and rebuilds the designer again.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using ObtaFen.Designer;
using ObtaFen.Helpers;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Toolbox;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using StiCheckBox = Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox;
using StiPanel = Stimulsoft.Report.Components.StiPanel;

namespace ObtaFen.Toolbars
{
    /// <summary>
    /// Interaction logic for StiComponentsToolboxWindow.xaml
    /// </summary>
    public sealed partial class StiComponentsToolboxWindow : StiWpfInplaceToolWindow
    {
        #region Properties
        public override bool AllowResize => true;
        #endregion

        #region Fields
        /// <summary>
        /// Designer whose ribbon and toolbox services are rebuilt after every saved change; set
        /// only by the constructor.
        /// </summary>
        private StiDesignerControl designerControl;

        /// <summary>
        /// Category tree nodes keyed by a fixed English key for the known categories (for example
        /// "Charts") and by the localized name for others; the keys are what gets stored in
        /// StiToolboxSetup.CollapsedCategories.
        /// </summary>
        private Dictionary<string, StiTreeViewItem> hashCategories = new Dictionary<string, StiTreeViewItem>();

        /// <summary>
        /// Toolbox setup as it was when the dialog opened, written back in This_Closed when the
        /// dialog is left without OK.
        /// </summary>
        private string resComponents;
        /// <summary>
        /// True while the constructor sets up controls, so the check box handlers and
        /// SaveToolboxesVisibility do nothing until the window is ready.
        /// </summary>
        private bool lockChanges;
        /// <summary>
        /// Set only by the OK button; This_Closed reads it to choose between keeping and reverting
        /// the changes.
        /// </summary>
        bool isDialogResult;
        #endregion

        #region Methods
        public override void Localize()
        {
            // Public entry point for the base window's localization; the constructor also calls it
            // once.
            LocalizeInternal();
        }
        private void LocalizeInternal()
        {
            Title = StiLocalization.Get("FormDesigner", "SetupToolbox");

            this.menuItemExpandAll.Header = StiLocalization.Get("Report", "ExpandAll");
            this.menuItemCollapseAll.Header = StiLocalization.Get("Report", "CollapseAll");

            this.checkBoxShowToolbox.Content = StiLocalization.Get("MainMenu", "menuViewShowToolbox");
            this.checkBoxShowInsertTab.Content = StiLocalization.Get("MainMenu", "menuViewShowInsertTab");

            // Removes the '&' access-key marker from the localized button texts so it does not
            // show as a literal character.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        /// <summary>
        /// Builds a node header of check box, icon and label. GetCheckedState depends on the check
        /// box being the first child, so keep this order.
        /// </summary>
        private StackPanel GetTreeViewContent(string text, Image image, object tag, bool isChecked)
        {
            // IsChecked is set before the handler is attached on the next line, so creating a node
            // never triggers a save.
            var state = new StiCheckBox { Tag = tag, IsChecked = isChecked };
            state.CheckedChanged += StateCheckBox_CheckedChanged;

            // The label ignores hit testing so that clicks pass through to the tree item.
            var control = new TextBlock { Text = text, IsHitTestVisible = false, VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(4, 2, 0, 2) };

            var stackPanel = new StackPanel { Orientation = Orientation.Horizontal };
            stackPanel.Children.Add(state);
            stackPanel.Children.Add(image);
            stackPanel.Children.Add(control);

            return stackPanel;
        }

        private Image GetImage(StiComponent component)
        {
            // Components whose type is outside the Stimulsoft namespaces get the generic component
            // icon; the rest are looked up by their type's short name.
            if (!component.GetType().FullName.StartsWith("Stimulsoft"))
                return StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.Component());

            return StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.GetByName(component.GetType().Name));
        }

        /// <summary>
        /// Reads the check box that GetTreeViewContent placed at index 0 of the header; an
        /// indeterminate (null) state counts as unchecked.
        /// </summary>
        private bool GetCheckedState(StiTreeViewItem node)
        {
            var stackPanel = (StackPanel)node.Header;
            var checkBox = (StiCheckBox)stackPanel.Children[0];

            return checkBox.IsChecked ?? false;
        }

        /// <summary>
        /// Rebuilds the whole visibility state from the tree: it clears all stored component
        /// states, sets each known category flag, writes one entry per component node, saves, then
        /// refreshes the designer so the change shows at once.
        /// </summary>
        private void SaveToolboxesVisibility()
        {
            // Ignored while the constructor runs, when no tree exists yet.
            if (this.lockChanges) return;

            StiToolboxSetup.Reports.ClearStateComponents();

            foreach (StiTreeViewItem node in this.treeViewComponent.Items)
            {
                // A category node's Tag holds its localized name, so it is matched against the
                // same localized strings used when the node was created; a category not listed
                // below (such as Dialogs) has no flag to store.
                var key = (string)node.Tag;

                //Category
                if (key == StiLocalization.Get("Report", "Components")) StiToolboxSetup.Reports.ShowComponentsCategory = GetCheckedState(node);
                else if (key == StiLocalization.Get("Report", "Bands")) StiToolboxSetup.Reports.ShowBandsCategory = GetCheckedState(node);
                else if (key == StiLocalization.Get("Report", "CrossBands")) StiToolboxSetup.Reports.ShowCrossBandsCategory = GetCheckedState(node);
                else if (key == StiLocalization.Get("Report", "Shapes")) StiToolboxSetup.Reports.ShowShapesCategory = GetCheckedState(node);
                else if (key == StiLocalization.Get("Components", "StiBarCode")) StiToolboxSetup.Reports.ShowBarCodesCategory = GetCheckedState(node);
                else if (key == StiLocalization.Get("Components", "StiChart")) StiToolboxSetup.Reports.ShowChartCategory = GetCheckedState(node);
                else if (key == StiLocalization.Get("Components", "StiGauge")) StiToolboxSetup.Reports.ShowGaugeCategory = GetCheckedState(node);
                else if (key == StiLocalization.Get("Components", "StiMap")) StiToolboxSetup.Reports.ShowMapCategory = GetCheckedState(node);
                else if (key == StiLocalization.Get("Components", "StiSignature")) StiToolboxSetup.Reports.ShowSignaturesCategory = GetCheckedState(node);

                //Components
                foreach (StiTreeViewItem subNode in node.Items)
                {
                    // A component node's Tag holds the component instance, and its state is stored
                    // under the full type name.
                    var typeName = subNode.Tag.GetType().FullName;
                    StiToolboxSetup.Reports.WriteStateComponent(typeName, GetCheckedState(subNode));
                }
            }

            StiToolboxSetup.Save();

            // Refresh ribbon state, main toolbox and standard toolbox so the designer reflects the
            // newly saved setup.
            this.designerControl.RibbonMenu.CheckState();
            this.designerControl.ToolboxToolbarService.BuildMainComponents();
            this.designerControl.ToolboxToolbarService.LocalizeToolbox();
            this.designerControl.ToolboxToolbarService.LocalizeReportToolbox();

            this.designerControl.ToolboxStandardToolbarService.BuildToolbox();
            this.designerControl.ToolboxStandardToolbarService.Localize();
        }

        /// <summary>
        /// Called by the two display check boxes: stores both display flags, syncs the
        /// collapsed-category list with the current tree expansion, and then saves component
        /// visibility.
        /// </summary>
        private void ApplyChanges()
        {
            // Settings are loaded before the two values are set, so that other stored keys are not
            // lost when the file is saved.
            StiSettings.Load();
            StiSettings.Set("CloudDesigner", "ShowStandardToolbox", this.checkBoxShowToolbox.IsChecked ?? false);
            StiSettings.Set("CloudDesigner", "ShowInsertTab", this.checkBoxShowInsertTab.IsChecked ?? false);
            StiSettings.Save();

            foreach (var pair in this.hashCategories)
            {
                var name = pair.Key;
                var node = pair.Value;
                // An expanded node is taken off the collapsed list and a collapsed one is added;
                // the Contains checks keep the list free of duplicates.
                if (node.IsExpanded)
                {
                    if (StiToolboxSetup.CollapsedCategories.Contains(name)) StiToolboxSetup.CollapsedCategories.Remove(name);
                }
                else
                {
                    if (!StiToolboxSetup.CollapsedCategories.Contains(name)) StiToolboxSetup.CollapsedCategories.Add(name);
                }
            }

            SaveToolboxesVisibility();
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Disabling the button right away stops a second click while the window is closing.
        /// </summary>
        private void ButtonOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.buttonOK.IsEnabled = false;

            StiSettings.Load();
            StiSettings.Set("CloudDesigner", "ShowStandardToolbox", this.checkBoxShowToolbox.IsChecked ?? false);
            StiSettings.Set("CloudDesigner", "ShowInsertTab", this.checkBoxShowInsertTab.IsChecked ?? false);
            StiSettings.Save();

            // Marks the close as accepted, so This_Closed keeps the changes instead of reverting
            // them.
            this.isDialogResult = true;
            Close();
        }

        private void ButtonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Cancel only closes; the revert to the saved setup happens in This_Closed.
            Close();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape counts as a cancel: isDialogResult stays false, so This_Closed reverts.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        #region IsComponentVisible

        /// <summary>
        /// Lets the visibility check of StiToolboxSetup.Reports be bound once and called per
        /// component in the Loaded loop.
        /// </summary>
        private delegate bool IsComponentVisibleMethod(StiComponent comp);
        
        /// <summary>
        /// Fills the tree once the window is loaded. For each enabled component service that passes
        /// the filters below, it finds or creates its category node and, except for a few
        /// categories shown only as a single node, adds a child node for the component.
        /// </summary>
        private async void This_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.progress.IsActive = true;
            // Yields to the dispatcher for a moment so the progress indicator switched on above
            // can show before the loop runs on the UI thread.
            await Task.Delay(20);

            IsComponentVisibleMethod IsComponentVisibleProc = StiToolboxSetup.Reports.IsComponentVisible;
            
            foreach (StiComponent service in StiOptions.Services.Components.Where(s => s.ServiceEnabled))
            {
                if (!IsComponentVisibleByEngine(service))
                    continue;

                // Dashboard elements are left out of this report toolbox; the list may be null
                // when none can be loaded.
                List<StiComponent> dashboardElements = StiDashboardAssembly.LoadDashboardElements();
                if (dashboardElements != null && dashboardElements.Contains(service))
                    continue;

                // Dialog controls, pages and report controls are never listed.
                if (service is StiWinControl || service is StiPage || service is IStiReportControl)
                    continue;

                StiToolboxAttribute[] attrs = (StiToolboxAttribute[])(service.GetType()).GetCustomAttributes(typeof(StiToolboxAttribute), true);
                // Only components whose class carries an enabled StiToolboxAttribute appear in the
                // toolbox.
                if (attrs.Length == 0 || !attrs[0].Enable)
                    continue;

                string categoryName = service.LocalizedCategory;
                string categoryKey = "";

                StiTreeViewItem treeViewCategory = null;
                // Looks for an existing category node by localized name, so services of the same
                // category share one node.
                foreach (StiTreeViewItem node in this.treeViewComponent.Items)
                {
                    if ((string)node.Tag == categoryName)
                    {
                        treeViewCategory = node;
                        break;
                    }
                }

                if (treeViewCategory == null)
                {
                    StiScaleImage imageCategory = null;
                    // Dialogs and any unknown category start with an unchecked category box,
                    // because their checked state is not stored in a category flag.
                    var isCategoryChecked = false;
                    if (categoryName == StiLocalization.Get("Report", "Dialogs"))
                    {
                        imageCategory = StiControlsWpfImages.Toolbox.Form();
                        categoryKey = "Dialogs";
                    }
                    else if (categoryName == StiLocalization.Get("Report", "Components"))
                    {
                        imageCategory = StiControlsWpfImages.Toolbox.catComponents();
                        categoryKey = "Components";
                        isCategoryChecked = StiToolboxSetup.Reports.ShowComponentsCategory;
                    }
                    else if (categoryName == StiLocalization.Get("Report", "Bands"))
                    {
                        imageCategory = StiControlsWpfImages.Toolbox.catBands();
                        categoryKey = "Bands";
                        isCategoryChecked = StiToolboxSetup.Reports.ShowBandsCategory;
                    }
                    else if (categoryName == StiLocalization.Get("Report", "CrossBands"))
                    {
                        imageCategory = StiControlsWpfImages.Toolbox.catCrossBands();
                        categoryKey = "CrossBands";
                        isCategoryChecked = StiToolboxSetup.Reports.ShowCrossBandsCategory;
                    }
                    else if (categoryName == StiLocalization.Get("Report", "Shapes"))
                    {
                        imageCategory = StiControlsWpfImages.Toolbox.Shape();
                        categoryKey = "Shapes";
                        isCategoryChecked = StiToolboxSetup.Reports.ShowShapesCategory;
                    }
                    else if (categoryName == StiLocalization.Get("Components", "StiChart"))
                    {
                        imageCategory = StiControlsWpfImages.Toolbox.Chart();
                        categoryKey = "Charts";
                        isCategoryChecked = StiToolboxSetup.Reports.ShowChartCategory;
                    }
                    else if (categoryName == StiLocalization.Get("Components", "StiBarCode"))
                    {
                        imageCategory = StiControlsWpfImages.Toolbox.BarCode();
                        categoryKey = "BarCodes";
                        isCategoryChecked = StiToolboxSetup.Reports.ShowBarCodesCategory;
                    }
                    else if (categoryName == StiLocalization.Get("Components", "StiGauge"))
                    {
                        imageCategory = StiControlsWpfImages.Toolbox.Gauge();
                        categoryKey = "Gauges";
                        isCategoryChecked = StiToolboxSetup.Reports.ShowGaugeCategory;
                    }
                    else if (categoryName == StiLocalization.Get("Components", "StiMap"))
                    {
                        imageCategory = StiControlsWpfImages.Toolbox.Map();
                        categoryKey = "Maps";
                        isCategoryChecked = StiToolboxSetup.Reports.ShowMapCategory;
                    }
                    else if (categoryName == StiLocalization.Get("Components", "StiSignature"))
                    {
                        imageCategory = StiControlsWpfImages.Toolbox.catSignatures();
                        categoryKey = "Signatures";
                        isCategoryChecked = StiToolboxSetup.Reports.ShowSignaturesCategory;
                    }
                    else
                    {
                        imageCategory = StiControlsWpfImages.Toolbox.Component();
                        // Unknown categories use their localized name as the key for the collapsed
                        // list.
                        categoryKey = categoryName;
                    }

                    treeViewCategory = new StiTreeViewItem
                    {
                        Tag = categoryName
                    };
                    // Each category name creates one node only, since later services find it by
                    // the loop above.
                    this.hashCategories.Add(categoryKey, treeViewCategory);
                    
                    // Categories are expanded by default and collapsed only if their key was
                    // stored as collapsed.
                    if (!StiToolboxSetup.CollapsedCategories.Contains(categoryKey))
                        treeViewCategory.IsExpanded = true;
                    
                    // The category's check box carries the service that caused the node to be
                    // created.
                    treeViewCategory.Header = GetTreeViewContent(categoryName, StiControlsWpfImages.ToImage(imageCategory), service, isCategoryChecked);
                    this.treeViewComponent.Items.Add(treeViewCategory);
                }
                
                // Shapes, charts, gauges, maps and barcodes are shown only as their category node,
                // with one check box for the whole group and no child nodes.
                if (categoryName != StiLocalization.Get("Report", "Shapes")
                    && categoryName != StiLocalization.Get("Components", "StiChart") 
                    && categoryName != StiLocalization.Get("Components", "StiGauge")
                    && categoryName != StiLocalization.Get("Components", "StiMap")
                    && categoryName != StiLocalization.Get("Components", "StiBarCode"))
                {
                    Image image = GetImage(service);
                    // For example, a component whose type was stored as hidden gets an unchecked
                    // box here.
                    bool isChecked = IsComponentVisibleProc(service);
                    StiTreeViewItem treeViewItem = new StiTreeViewItem
                    {
                        Header = GetTreeViewContent(service.ServiceName, image, service, isChecked),
                        Tag = service
                    };
                    treeViewCategory.Items.Add(treeViewItem);
                }
            }

            // Selects and scrolls to the first category when the tree is not empty.
            if (this.treeViewComponent.Items.Count > 0)
            {
                ((StiTreeViewItem)this.treeViewComponent.Items[0]).IsSelected = true;
                ((StiTreeViewItem)this.treeViewComponent.Items[0]).BringIntoView();
            }
            // Turns the indicator off once the tree is built.
            this.progress.IsActive = false;
        }
        #endregion

        /// <summary>
        /// Filters components by report engine: hierarchical containers are never shown,
        /// StiContainer only with EngineV1 and StiPanel only with EngineV2. With no report loaded,
        /// EngineV2 is assumed, so StiPanel shows and StiContainer does not.
        /// </summary>
        private bool IsComponentVisibleByEngine(StiComponent service)
        {
            if (service is StiHierarchicalContainer)
                return false;

            Type type = service.GetType();
            StiEngineVersion engineVersion = this.designerControl?.Report != null ? this.designerControl.Report.EngineVersion : StiEngineVersion.EngineV2;

            if (type == typeof(StiContainer))
                return engineVersion == StiEngineVersion.EngineV1;

            if (type == typeof(StiPanel))
                return engineVersion == StiEngineVersion.EngineV2;

            return true;
        }

        /// <summary>
        /// Runs on every close. Without OK, it reloads the saved setup, saves it and rebuilds the
        /// designer, undoing the live edits made through the check boxes. With OK, it stores the
        /// collapsed categories and saves visibility one last time.
        /// </summary>
        private void This_Closed(object sender, System.EventArgs e)
        {
            if (!this.isDialogResult)
            {
                // Restores the string saved by the constructor, which undoes every
                // SaveToolboxesVisibility made while the dialog was open.
                StiToolboxSetup.LoadFromString(this.resComponents);
                StiToolboxSetup.Save();

                this.designerControl.RibbonMenu.CheckState();
                this.designerControl.ToolboxToolbarService.BuildMainComponents();
                this.designerControl.ToolboxToolbarService.LocalizeToolbox();
                this.designerControl.ToolboxToolbarService.LocalizeReportToolbox();

                this.designerControl.ToolboxStandardToolbarService.BuildToolbox();
                this.designerControl.ToolboxStandardToolbarService.Localize();

                return;
            }

            // Same expansion-to-collapsed-list sync as in ApplyChanges, done here so tree
            // expansion is kept on OK.
            foreach (var pair in this.hashCategories)
            {
                var name = pair.Key;
                var node = pair.Value;
                if (node.IsExpanded)
                {
                    if (StiToolboxSetup.CollapsedCategories.Contains(name)) StiToolboxSetup.CollapsedCategories.Remove(name);
                }
                else
                {
                    if (!StiToolboxSetup.CollapsedCategories.Contains(name)) StiToolboxSetup.CollapsedCategories.Add(name);
                }
            }

            SaveToolboxesVisibility();
        }

        private void MenuItemExpandAllClick(object sender, System.EventArgs e)
        {
            StiTreeViewHelper.ExpandAll(this.treeViewComponent);
        }

        private void MenuItemCollapseAllClick(object sender, System.EventArgs e)
        {
            StiTreeViewHelper.CollapseAll(this.treeViewComponent);
        }

        /// <summary>
        /// Any component or category box change is saved at once, not deferred to OK.
        /// </summary>
        private void StateCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            SaveToolboxesVisibility();
        }

        /// <summary>
        /// At least one of the standard toolbox and the insert tab must stay visible. Unchecking
        /// the toolbox while the insert tab is already off turns the insert tab back on.
        /// </summary>
        private void CheckBoxShowToolbox_CheckedChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.lockChanges) return;

            var checkToolbox = this.checkBoxShowToolbox.IsChecked ?? false;
            var checkInsert = this.checkBoxShowInsertTab.IsChecked ?? false;
            if (!checkToolbox && !checkInsert)
            {
                this.checkBoxShowInsertTab.IsChecked = true;
            }

            ApplyChanges();
        }

        /// <summary>
        /// Mirror of the toolbox handler: unchecking the insert tab while the toolbox is off turns
        /// the toolbox back on.
        /// </summary>
        private void CheckBoxShowInsertTab_CheckedChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.lockChanges) return;

            var checkToolbox = this.checkBoxShowToolbox.IsChecked ?? false;
            var checkInsert = this.checkBoxShowInsertTab.IsChecked ?? false;
            if (!checkToolbox && !checkInsert)
            {
                this.checkBoxShowToolbox.IsChecked = true;
            }

            ApplyChanges();
        }
        #endregion

        #region Methods.Mouse
        /// <summary>
        /// Holds lockChanges true until setup is finished, so setting the check boxes below
        /// triggers no saves.
        /// </summary>
        public StiComponentsToolboxWindow(StiDesignerControl designerControl)
        {
            this.lockChanges = true;
            InitializeComponent();
            // In the visual designer, only the XAML is initialized and no settings or designer
            // links are set up.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            Icon = StiDesignerIconHelper.Get();

            this.designerControl = designerControl;
            
            this.menuItemExpandAll.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.ExpandAll());
            this.menuItemCollapseAll.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.ExpandAll());

            Localize();

            // Both display options default to shown when no setting is stored.
            StiSettings.Load();
            this.checkBoxShowToolbox.IsChecked = StiSettings.GetBool("CloudDesigner", "ShowStandardToolbox", true);
            this.checkBoxShowInsertTab.IsChecked = StiSettings.GetBool("CloudDesigner", "ShowInsertTab", true);

            // The saved string is taken before any change is possible; This_Closed uses it to
            // revert.
            this.resComponents = StiToolboxSetup.SaveToString();

            this.lockChanges = false;
        }
        #endregion

    }
}
