/*
 * Builds a checkbox tree of the registered component services so the user can choose which of them
 * the designer toolbox shows in the Report, Dashboards or Dialogs mode. The constructor stores the
 * mode and optional designer, then calls Localize and Build. Build filters the services for the
 * mode and groups them into category nodes, each with a checkbox in its header. CheckBox_Click
 * keeps parent and child checkboxes in step, but only in Dialogs mode. ButtonOk_Click reads the
 * checkboxes back into StiToolboxSetup and saves it, using lockChecked to stop state changes made
 * in code from being handled as user clicks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Toolbox;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Help;
using StiCheckBox = Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;
using StiPanel = Stimulsoft.Report.Components.StiPanel;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiComponentsToolboxWindow : StiWindow
    {
        #region Private fields

        /// <summary>
        /// Chooses which visibility delegate Build uses, which services pass the filter, and how
        /// ButtonOk_Click stores the result.
        /// </summary>
        private StiToolboxMode mode;
        /// <summary>
        /// May be null; it is only read to get the open report's engine version.
        /// </summary>
        private StiWpfDesignerControl designerControl = null;
        /// <summary>
        /// While true, CheckBox_Click returns at once, so check states that code in this class sets
        /// are not handled as user clicks.
        /// </summary>
        private bool lockChecked = false;
        
        #endregion

        #region Delegates

        /// <summary>
        /// Matches the IsComponentVisible methods of the StiToolboxSetup sections, so Build can
        /// pick one per mode and call it the same way.
        /// </summary>
        private delegate bool IsComponentVisibleMethod(StiComponent comp);

        #endregion

        public StiComponentsToolboxWindow(StiToolboxMode mode, StiWpfDesignerControl designerControl = null)
        {
            InitializeComponent();

            // In the visual designer the method returns here, leaving the tree empty and the mode
            // at its default.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.mode = mode;
            this.designerControl = designerControl;
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewComponent);
            this.HelpUrl = StiHelpProvider.Designer.ToolboxShortcutPanel;
            this.Name = StiWindowHelper.GetName(this);

            Localize();
            Build();
        }

        void Localize()
        {
            // Localized strings mark the access key with an ampersand, and WPF expects an
            // underscore instead.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            this.Title = StiHint.CreateHint(StiLocalization.Get("FormDesigner", "SetupToolbox"));
        }

        void Build()
        {
            // The tree is cleared first so that calling Build again does not add duplicate nodes.
            this.treeViewComponent.Items.Clear();

            // If the mode matches no case this stays null, but such a mode also hits the final
            // continue in the mode filter, so the delegate is never called.
            IsComponentVisibleMethod method = null;
            switch (this.mode)
            {
                case StiToolboxMode.Report:
                    method = StiToolboxSetup.Reports.IsComponentVisible;
                    break;

                case StiToolboxMode.Dashboards:
                    method = StiToolboxSetup.Dashboards.IsComponentVisible;
                    break;

                case StiToolboxMode.Dialogs:
                    method = StiToolboxSetup.Dialogs.IsComponentVisible;
                    break;
            }
            
            // Each enabled service is an instance, and sub-item tags keep that instance, so the
            // type name saved later is read from it.
            foreach (StiComponent service in StiOptions.Services.Components.Where(s => s.ServiceEnabled))
            {
                var dashboardElements = StiDashboardAssembly.LoadDashboardElements();

                // Dashboard elements leave the loop here in every mode except Dashboard.
                if (dashboardElements != null && dashboardElements.Contains(service) && this.mode != StiToolboxMode.Dashboards)
                    continue;

                if (service is StiPage)
                    continue;

                if (!IsComponentVisibleByEngine(service))
                    continue;

                // Only the first StiToolboxAttribute, inherited ones included, is checked; a type
                // without the attribute, or with Enable false, is left out.
                var toolboxAtts = (StiToolboxAttribute[])service.GetType().GetCustomAttributes(typeof(StiToolboxAttribute), true);
                if ((toolboxAtts.Length <= 0) || !toolboxAtts[0].Enable)
                    continue;

                if (dashboardElements != null && dashboardElements.Contains(service) && this.mode != StiToolboxMode.Dashboards)
                    continue;

                // Report keeps everything except dialog controls (IStiReportControl), while
                // Dialogs keeps only dialog controls that are not forms.
                if (mode == StiToolboxMode.Report)
                {
                    if (service is StiPage || service is IStiReportControl)
                        continue;
                }
                else if (mode == StiToolboxMode.Dashboards)
                {
                    // In Dashboard mode only non-dashboard dashboard elements are kept.
                    if ((service is IStiDashboard) || !dashboardElements.Contains(service))
                        continue;
                }
                else if (mode == StiToolboxMode.Dialogs)
                {
                    if (service is IStiForm || !(service is IStiReportControl))
                        continue;
                }
                else
                {
                    continue;
                }

                // Services are grouped by their localized category text, which is also the
                // category node's Tag and the key matched again in ButtonOk_Click.
                var category = service.LocalizedCategory;

                StiTreeViewItem item = null;
                // Linear search for an existing category node; only the first service found in a
                // category creates that node.
                foreach (StiTreeViewItem i in this.treeViewComponent.Items)
                {
                    if ((string)i.Tag == category)
                    {
                        item = i;
                        break;
                    }
                }
                
                if (item == null)
                {
                    StiScaleImage image;

                    // The category checkbox starts from the stored Report flag for that category;
                    // Dialogs and unknown categories start unchecked.
                    bool showCategory = false;
                    if (category == StiLocalization.Get("Report", "Dialogs"))
                    {
                        image = StiControlsWpfImages.Toolbox.Form();
                    }
                    else if (category == StiLocalization.Get("Report", "Components"))
                    {
                        image = StiControlsWpfImages.Toolbox.catComponents();
                        showCategory = StiToolboxSetup.Reports.ShowComponentsCategory;
                    }
                    else if (category == StiLocalization.Get("Report", "Bands"))
                    {
                        image = StiControlsWpfImages.Toolbox.catBands();
                        showCategory = StiToolboxSetup.Reports.ShowBandsCategory;
                    }
                    else if (category == StiLocalization.Get("Report", "CrossBands"))
                    {
                        image = StiControlsWpfImages.Toolbox.catCrossBands();
                        showCategory = StiToolboxSetup.Reports.ShowCrossBandsCategory;
                    }
                    else if (category == StiLocalization.Get("Report", "Shapes"))
                    {
                        image = StiControlsWpfImages.Toolbox.Shape();
                        showCategory = StiToolboxSetup.Reports.ShowShapesCategory;
                    }
                    else if (category == StiLocalization.Get("Components", "StiChart"))
                    {
                        image = StiControlsWpfImages.Toolbox.Chart();
                        showCategory = StiToolboxSetup.Reports.ShowChartCategory;
                    }
                    else if (category == StiLocalization.Get("Components", "StiBarCode"))
                    {
                        image = StiControlsWpfImages.Toolbox.BarCode();
                        showCategory = StiToolboxSetup.Reports.ShowBarCodesCategory;
                    }
                    else if (category == StiLocalization.Get("Components", "StiGauge"))
                    {
                        image = StiControlsWpfImages.Toolbox.Gauge();
                        showCategory = StiToolboxSetup.Reports.ShowGaugeCategory;
                    }
                    else if (category == StiLocalization.Get("Components", "StiMap"))
                    {
                        image = StiControlsWpfImages.Toolbox.Map();
                        showCategory = StiToolboxSetup.Reports.ShowMapCategory;
                    }
                    else
                    {
                        image = StiControlsWpfImages.Toolbox.Component();
                    }
                    // The category node's header checkbox is tagged with the first service of the
                    // category, while the node itself is tagged with the category text.
                    item = new StiTreeViewItem
                    {
                        Header = GetTreeViewContent(category, StiControlsWpfImages.ToImage(image), service, showCategory),
                        Tag = category
                    };
                    this.treeViewComponent.Items.Add(item);

                }

                // Shapes, Chart, BarCode, Gauge and Map categories get no child nodes, so the
                // category checkbox alone controls them.
                if (category != StiLocalization.Get("Report", "Shapes")
                    && category != StiLocalization.Get("Components", "StiChart")
                    && category != StiLocalization.Get("Components", "StiGauge")
                    && category != StiLocalization.Get("Components", "StiMap")
                    && category != StiLocalization.Get("Components", "StiBarCode"))
                {
                    var image = GetImage(service);
                    // The child checkbox starts from the visibility the current mode's setup
                    // reports for this service.
                    var isChecked = method(service);

                    StiTreeViewItem subItem = new StiTreeViewItem
                    {
                        Header = GetTreeViewContent(service.ServiceName, image, service, isChecked),
                        Tag = service
                    };
                    item.Items.Add(subItem);

                    // Runs after each child is added, so the first category ends up selected and
                    // scrolled into view.
                    if (this.treeViewComponent.Items.Count > 0)
                    {
                        ((StiTreeViewItem)this.treeViewComponent.Items[0]).IsSelected = true;
                        ((StiTreeViewItem)this.treeViewComponent.Items[0]).BringIntoView();
                    }
                }
            }

            // Dialogs mode works only on the first category node: it is expanded and its checkbox
            // is set when every child is checked. Example: with three children, two of them
            // checked, the parent starts unchecked.
            if (this.mode == StiToolboxMode.Dialogs)
            {
                // Requires at least one category node to exist at this point.
                var item = (StiTreeViewItem)this.treeViewComponent.Items[0];
                item.IsExpanded = true;

                var state = true;
                foreach (StiTreeViewItem subItem in item.Items)
                {
                    if (!GetCheckedState(subItem))
                    {
                        state = false;
                        break;
                    }
                }

                this.lockChecked = true;
                SetCheckedState(item, state);
                this.lockChecked = false;
            }
        }

        private bool IsComponentVisibleByEngine(StiComponent service)
        {
            #region HierarchicalContainer
            // Hierarchical containers are never offered in any mode.
            if (service is StiHierarchicalContainer)
                return false;
            #endregion

            #region Report
            if (this.mode == StiToolboxMode.Report)
            {
                var serviceType = service.GetType();

                // Without a designer or report, EngineV2 is assumed, so StiPanel is shown and
                // StiContainer hidden.
                var engineVersion = StiEngineVersion.EngineV2;
                if (this.designerControl != null && this.designerControl.Report != null)
                    engineVersion = this.designerControl.Report.EngineVersion;

                // The test compares exact types, so subclasses of StiContainer or StiPanel are not
                // affected. Example: a report on EngineV1 shows StiContainer and hides StiPanel.
                if (serviceType == typeof(StiContainer))
                    return engineVersion == StiEngineVersion.EngineV1;

                else if (serviceType == typeof(StiPanel))
                    return engineVersion == StiEngineVersion.EngineV2;
            }
            #endregion

            return true;
        }
        System.Windows.Controls.Image GetImage(StiComponent component)
        {
            // Types whose full name lacks the "Stimulsoft" prefix get the generic component image;
            // all others are looked up by their short type name.
            if (!component.GetType().FullName.StartsWith("Stimulsoft"))
                return StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.Component());

            return StiControlsWpfImages.ToImage(StiControlsWpfImages.Toolbox.GetByName(component.GetType().Name));
        }

        /// <summary>
        /// Builds a node header of checkbox, image and text in that order; GetCheckedState and
        /// SetCheckedState read the checkbox as child 0, so the order must stay.
        /// </summary>
        System.Windows.Controls.StackPanel GetTreeViewContent(string text, System.Windows.Controls.Image image, object tag, bool isChecked)
        {
            StiCheckBox cb = new StiCheckBox
            {
                Tag = tag,
                IsChecked = isChecked
            };
            cb.Click += new RoutedEventHandler(CheckBox_Click);

            // The text block ignores hit testing, so a click on the label does not reach it.
            TextBlock tb = new TextBlock
            {
                Text = text,
                IsHitTestVisible = false,
                VerticalAlignment = VerticalAlignment.Center,
                Margin = new Thickness(4, 2, 0, 2)
            };
            StackPanel panel = new StackPanel
            {
                Orientation = System.Windows.Controls.Orientation.Horizontal
            };
            panel.Children.Add(cb);
            panel.Children.Add(image);
            panel.Children.Add(tb);

            return panel;
        }

        bool GetCheckedState(StiTreeViewItem node)
        {
            var panel = (StackPanel)node.Header;
            var cb = (StiCheckBox)panel.Children[0];
            // A null (indeterminate) checkbox value counts as unchecked.
            return cb.IsChecked.GetValueOrDefault();
        }

        void SetCheckedState(StiTreeViewItem node, bool state)
        {
            var panel = (StackPanel)node.Header;
            var cb = (StiCheckBox)panel.Children[0];
            cb.IsChecked = state;
        }

        /// <summary>
        /// Report mode clears the stored per-component states, then writes the category flags and
        /// each child's state again; Dialogs mode writes only child states. Any other mode only
        /// saves.
        /// </summary>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            switch (this.mode)
            {
                case StiToolboxMode.Report:
                    StiToolboxSetup.Reports.ClearStateComponents();

                    foreach (StiTreeViewItem item in this.treeViewComponent.Items)
                    {
                        var category = (string)item.Tag;
                        // Categories not listed here, such as Dialogs, have no stored flag; only
                        // their children's states are written.
                        if (category == StiLocalization.Get("Report", "Components"))
                            StiToolboxSetup.Reports.ShowComponentsCategory = GetCheckedState(item);
                        else if (category == StiLocalization.Get("Report", "Bands"))
                            StiToolboxSetup.Reports.ShowBandsCategory = GetCheckedState(item);
                        else if (category == StiLocalization.Get("Report", "CrossBands"))
                            StiToolboxSetup.Reports.ShowCrossBandsCategory = GetCheckedState(item);
                        else if (category == StiLocalization.Get("Report", "Shapes"))
                            StiToolboxSetup.Reports.ShowShapesCategory = GetCheckedState(item);
                        else if (category == StiLocalization.Get("Components", "StiBarCode"))
                            StiToolboxSetup.Reports.ShowBarCodesCategory = GetCheckedState(item);
                        else if (category == StiLocalization.Get("Components", "StiChart"))
                            StiToolboxSetup.Reports.ShowChartCategory = GetCheckedState(item);
                        else if (category == StiLocalization.Get("Components", "StiGauge"))
                            StiToolboxSetup.Reports.ShowGaugeCategory = GetCheckedState(item);
                        else if (category == StiLocalization.Get("Components", "StiMap"))
                            StiToolboxSetup.Reports.ShowMapCategory = GetCheckedState(item);

                        foreach (StiTreeViewItem subItem in item.Items)
                        {
                            // The stored key is the full type name of the service instance kept in
                            // the child's Tag.
                            string controlType = subItem.Tag.GetType().FullName;
                            StiToolboxSetup.Reports.WriteStateComponent(controlType, GetCheckedState(subItem));
                        }
                    }
                    break;

                case StiToolboxMode.Dialogs:
                    StiToolboxSetup.Dialogs.ClearStateComponents();
                    
                    foreach (StiTreeViewItem item in this.treeViewComponent.Items)
                    {
                        foreach (StiTreeViewItem subItem in item.Items)
                        {
                            string controlType = subItem.Tag.GetType().FullName;
                            StiToolboxSetup.Dialogs.WriteStateComponent(controlType, GetCheckedState(subItem));
                        }
                    }
                    break;
            }

            // Settings are saved before DialogResult is set to true, which closes the window when
            // it was shown as a dialog.
            StiToolboxSetup.Save();
            this.DialogResult = true;
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            // The lock check comes first, so state changes made in code never cascade in either
            // direction.
            if (this.lockChecked) return;            
            if (this.mode != StiToolboxMode.Dialogs) return;

            StiCheckBox cb = (StiCheckBox)sender;
            var panel = (StackPanel)cb.Parent;
            StiTreeViewItem item = panel.Parent as StiTreeViewItem;

            // A top-level node's parent is the tree itself, so this branch handles a category
            // click by copying its state to every child.
            if (item.Parent is StiTreeView)
            {
                this.lockChecked = true;

                var state = GetCheckedState(item);
                foreach (StiTreeViewItem subItem in item.Items)
                {
                    SetCheckedState(subItem, state);
                }

                this.lockChecked = false;
            }
            else                
            {
                // A child click sets the parent checkbox to the AND of all siblings. Example:
                // checking the last unchecked of three children checks the parent; unchecking any
                // child unchecks it.
                var parentItem = (StiTreeViewItem)item.Parent;
                var state = true;
                foreach (StiTreeViewItem subItem in parentItem.Items)
                {
                    if (!GetCheckedState(subItem))
                    {
                        state = false;
                        break;
                    }
                }

                // The lock is set around this write so that, like the other writes in this class,
                // it is not handled as a user click.
                this.lockChecked = true;
                SetCheckedState(parentItem, state);
                this.lockChecked = false;
            }
        }
    }
}
