/*
 * A WPF control that fills a tree view either with a report's data sources grouped by category or
 * with its business objects as a nested tree, optionally with checkboxes, and lets the caller read
 * back the selected or checked items. Each public Build stores the report, adds the nodes, and
 * then shows either the tree or the empty-data panel. Toggling a checked node moves it among its
 * siblings so that checked nodes stay first. The tree-level checkbox handler selects the toggled
 * item and raises the bubbling AfterChecked event. The new-data-source button awaits the
 * designer's dictionary service and then runs both Build overloads again.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Dictionary;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;

namespace ObtaFen.Wizards
{
    [DesignTimeVisible(false)]
    public sealed partial class StiDataSourcePanel : UserControl
    {
        #region Fields
        /// <summary>
        /// Set by each public Build overload and read only by the new-data-source click handler;
        /// Build enables that button only when this is non-null.
        /// </summary>
        private StiReport report;

        /// <summary>
        /// Registered as "AfterChecked" with bubbling routing, so containers above the panel can
        /// handle it; it is raised with the toggled checkbox as its source.
        /// </summary>
        public static readonly RoutedEvent AfterCheckedEvents = EventManager.RegisterRoutedEvent(
            "AfterChecked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StiDataSourcePanel));
        #endregion

        #region Properties
        /// <summary>
        /// Must be set before Build, because it decides which node type Build creates; both
        /// Checked* getters return null while it is false.
        /// </summary>
        public bool CheckBoxes { get; set; }

        public bool ShowToolBar
        {
            get => toolBar.Visibility == Visibility.Visible;
            set => toolBar.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Null when nothing is selected or when the selected node's Tag is not a data source, for
        /// example a category node.
        /// </summary>
        public StiDataSource SelectedDataSource => treeViewDataSources.SelectedItem == null ? null : ((StiTreeViewItem)treeViewDataSources.SelectedItem).Tag as StiDataSource;

        public StiBusinessObject SelectedBusinessObject => treeViewDataSources.SelectedItem == null ? null : ((StiTreeViewItem)treeViewDataSources.SelectedItem).Tag as StiBusinessObject;

        /// <summary>
        /// Walks only two levels, categories and their direct children, which is the shape the
        /// data-source Build produces; it returns null instead of an empty collection.
        /// </summary>
        public StiDataSourcesCollection CheckedDataSources
        {
            get
            {
                if (!CheckBoxes)
                    return null;

                var datas = new StiDataSourcesCollection(null);
                foreach (var categoryNode in treeViewDataSources.Items)
                {
                    foreach (var item in ((StiTreeViewItem)categoryNode).Items)
                    {
                        if (item is NodeTreeViewItem node && node.IsChecked == true && node.Tag is StiDataSource)
                            datas.Add(node.Tag as StiDataSource);
                    }
                }

                return datas.Count == 0 ? null : datas;
            }
        }

        /// <summary>
        /// Unlike CheckedDataSources, this checks top-level nodes and then recurses through every
        /// depth, because business-object trees are nested; it returns null when nothing is
        /// checked.
        /// </summary>
        public StiBusinessObjectsCollection CheckedBusinessObjects
        {
            get
            {
                if (!CheckBoxes)
                    return null;

                var datas = new StiBusinessObjectsCollection(null, null);
                foreach (var parentNode in treeViewDataSources.Items)
                {
                    if (parentNode is NodeTreeViewItem node && node.IsChecked == true && node.Tag is StiBusinessObject)
                        datas.Add(node.Tag as StiBusinessObject);

                    if (((TreeViewItem)parentNode).Items.Count > 0)
                        CheckBusinessObject((TreeViewItem)parentNode, ref datas);
                }

                return datas.Count == 0 ? null : datas;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Depth-first: each checked business-object node is added before its own children are
        /// visited, so parents come before their descendants in the result.
        /// </summary>
        private void CheckBusinessObject(TreeViewItem parentNode, ref StiBusinessObjectsCollection datas)
        {
            foreach (var item in parentNode.Items)
            {
                if (item is NodeTreeViewItem node && node.IsChecked == true && node.Tag is StiBusinessObject)
                    datas.Add(node.Tag as StiBusinessObject);

                if (((TreeViewItem)item).Items.Count > 0)
                    CheckBusinessObject(item as TreeViewItem, ref datas);
            }
        }

        /// <summary>
        /// Fills the button and empty-panel texts from localization tables; the constructor calls
        /// it once.
        /// </summary>
        private void Localize()
        {
            buttonNewDataSource.Content = StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew");
            labelDataSourceEmptyData.Text = Loc.GetMain("NoElements");
        }

        /// <summary>
        /// The empty-data icon is the dictionary image converted to grayscale.
        /// </summary>
        private void DoScaling()
        {
            imageDataSourceEmptyData.Source = StiGrayScaleImageHelper.Convert(StiDesignerWpfImages.Actions.Dictionary(StiImageSize.Small));
        }
        #endregion

        #region Methods.Build
        public void Build(StiDataSourcesCollection dataSources, StiReport report)
        {
            Build(dataSources, report, null, null);
        }

        /// <summary>
        /// Clears the tree first. skipDataSource is compared by reference and left out, and the
        /// node whose Name equals dataSourceName is selected.
        /// </summary>
        public void Build(StiDataSourcesCollection dataSources, StiReport report, StiDataSource skipDataSource, string dataSourceName)
        {
            buttonNewDataSource.IsEnabled = report != null && StiOptions.Designer.Panels.Dictionary.ShowDataSourceNewMenuItem;

            this.report = report;
            treeViewDataSources.Items.Clear();

            foreach (StiDataSource dataSource in dataSources)
            {
                if (dataSource == skipDataSource)
                    continue;

                if (CheckBoxes)
                {
                    NodeTreeViewItem node = NodeTreeViewItem.GetCheckedNodeTreeViewItem(dataSource.ToString(),
                        StiControlsWpfImages.Dictionary.DataSource());

                    // Both events go to the same handler, which reorders the node among its
                    // siblings whenever its check state changes.
                    node.Checked += Node_CheckedUnchecked;
                    node.Unchecked += Node_CheckedUnchecked;

                    node.Tag = dataSource;

                    // Categories are matched by header text, so two sources in category "A" share
                    // one category node: the first source creates it and the second finds it. Only
                    // headers whose second panel child is a TextBlock can match.
                    var categoryName = dataSource.GetCategoryName();
                    StiTreeViewItem categoryNode = null;
                    foreach (StiTreeViewItem category in treeViewDataSources.Items)
                    {
                        if (GetTextFromTreeViewItem(category) != categoryName)
                            continue;

                        categoryNode = category;
                        break;
                    }

                    if (categoryNode == null)
                    {
                        categoryNode = new StiTreeViewItem
                        {
                            Header = StiCloudDataBuilderEx.GetNodeContent(categoryName, StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.Database()))
                        };

                        treeViewDataSources.Items.Add(categoryNode);
                    }

                    categoryNode.Items.Add(node);
                    // Selecting the category when it gets its first child leaves some node
                    // selected. A later IsSelected on the dataSourceName node takes over, because
                    // a WPF TreeView keeps a single selection.
                    if (categoryNode.Items.Count == 1)
                        categoryNode.IsSelected = true;

                    if (dataSource.Name == dataSourceName)
                        node.IsSelected = true;
                }
                else
                {
                    var node = new StiTreeViewItem
                    {
                        Header = StiCloudDataBuilderEx.GetNodeContent(dataSource.ToString(), StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.DataSource())),
                        Tag = dataSource
                    };

                    var categoryName = dataSource.GetCategoryName();
                    StiTreeViewItem categoryNode = null;
                    foreach (StiTreeViewItem category in treeViewDataSources.Items)
                    {
                        if (GetTextFromTreeViewItem(category) != categoryName)
                            continue;

                        categoryNode = category;
                        break;
                    }

                    if (categoryNode == null)
                    {
                        categoryNode = new StiTreeViewItem
                        {
                            Header = StiCloudDataBuilderEx.GetNodeContent(categoryName, StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.Database()))
                        };

                        treeViewDataSources.Items.Add(categoryNode);
                    }

                    categoryNode.Items.Add(node);

                    if (dataSource.Name == dataSourceName)
                        node.IsSelected = true;
                }
            }

            // Only top-level nodes are expanded here; deeper business-object levels keep their
            // default state.
            for (var index = 0; index < treeViewDataSources.Items.Count; index++)
            {
                ((StiTreeViewItem)treeViewDataSources.Items[index]).IsExpanded = true;
            }

            // The empty-data panel and the toolbar are both tied to an empty tree, so after Build
            // the toolbar visibility depends on the item count, whatever ShowToolBar set.
            panelDataSourceEmptyData.Visibility = (treeViewDataSources.Items.Count == 0).ToVisibility();
            treeViewDataSources.Visibility = (treeViewDataSources.Items.Count > 0).ToVisibility();
            toolBar.Visibility = (treeViewDataSources.Items.Count == 0).ToVisibility();
        }

        /// <summary>
        /// This overload does not clear the tree, so its nodes are added after anything already
        /// present. A top-level business object gets no node of its own: if Orders has child Lines,
        /// then Lines becomes a root node, and an object without children adds nothing.
        /// </summary>
        public void Build(StiBusinessObjectsCollection businessObjects, StiReport report)
        {
            buttonNewDataSource.IsEnabled = report != null && StiOptions.Designer.Panels.Dictionary.ShowDataSourceNewMenuItem;

            this.report = report;

            foreach (StiBusinessObject businessObject in businessObjects)
            {
                // Both branches differ only in the flag passed to the recursive Build.
                if (CheckBoxes)
                {
                    if (businessObject.BusinessObjects != null && businessObject.BusinessObjects.Count > 0)
                        Build(businessObject, treeViewDataSources.Items, true);
                }
                else
                {
                    if (businessObject.BusinessObjects != null && businessObject.BusinessObjects.Count > 0)
                        Build(businessObject, treeViewDataSources.Items, false);
                }
            }

            for (var index = 0; index < treeViewDataSources.Items.Count; index++)
            {
                ((StiTreeViewItem)treeViewDataSources.Items[index]).IsExpanded = true;
            }

            panelDataSourceEmptyData.Visibility = (treeViewDataSources.Items.Count == 0).ToVisibility();
            treeViewDataSources.Visibility = (treeViewDataSources.Items.Count > 0).ToVisibility();
            toolBar.Visibility = (treeViewDataSources.Items.Count == 0).ToVisibility();
        }

        /// <summary>
        /// Recursion builds each child's whole subtree before the child is added to the parent's
        /// items, so each level is complete when it is inserted.
        /// </summary>
        private void Build(StiBusinessObject businessObject, ItemCollection items, bool isCheckBoxes)
        {
            foreach (StiBusinessObject childBusinessObject in businessObject.BusinessObjects)
            {
                if (isCheckBoxes)
                {
                    var childItem = NodeTreeViewItem.GetCheckedNodeTreeViewItem(childBusinessObject.ToString(),
                        StiControlsWpfImages.Dictionary.BusinessObject());

                    childItem.Tag = childBusinessObject;
                    childItem.Checked += Node_CheckedUnchecked;
                    childItem.Unchecked += Node_CheckedUnchecked;

                    if (childBusinessObject.BusinessObjects != null && childBusinessObject.BusinessObjects.Count > 0)
                        Build(childBusinessObject, childItem.Items, isCheckBoxes);

                    items.Add(childItem);
                }
                else
                {
                    var childItem = new StiTreeViewItem
                    {
                        Header = StiCloudDataBuilderEx.GetNodeContent(childBusinessObject.ToString(), StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.BusinessObject())),
                        Tag = childBusinessObject
                    };

                    if (childBusinessObject.BusinessObjects != null && childBusinessObject.BusinessObjects.Count > 0)
                        Build(childBusinessObject, childItem.Items, isCheckBoxes);

                    items.Add(childItem);
                }
            }
        }

        /// <summary>
        /// Reads the category caption from a header laid out as a StackPanel whose second child is
        /// a TextBlock; returns null for a null item or any other header shape.
        /// </summary>
        private string GetTextFromTreeViewItem(StiTreeViewItem item)
        {
            if (item == null)
                return null;

            if (item.Header is not StackPanel panel)
                return null;

            if (panel.Children[1] is not TextBlock txt)
                return null;

            return txt.Text;
        }
        #endregion

        #region Events
        public event RoutedEventHandler AfterChecked
        {
            add => AddHandler(AfterCheckedEvents, value);
            remove => RemoveHandler(AfterCheckedEvents, value);
        }

        /// <summary>
        /// The node is removed and reinserted at the first sibling that is not a checked
        /// NodeTreeViewItem. Example: with [A✓, B✓, C, D], checking D gives [A, B, D, C].
        /// Unchecking A in [A✓, B✓, C] removes A, stops at C (index 1), and gives [B, A, C].
        /// </summary>
        private void Node_CheckedUnchecked(object sender, RoutedEventArgs e)
        {
            var currentNode = sender as NodeTreeViewItem;
            // A top-level node's Parent is the tree itself rather than a tree item, so the sibling
            // list is taken from whichever of the two is present.
            var parentNode = currentNode.Parent as StiTreeViewItem;
            var parentTree = currentNode.Parent as StiTreeView;

            System.Collections.IList nodes;
            if (parentNode != null)
                nodes = parentNode.Items;
            else
                nodes = parentTree.Items;

            // With a single sibling there is nothing to reorder.
            if (nodes.Count > 1)
            {
                nodes.Remove(currentNode);
                int index = 0;
                for (index = 0; index < nodes.Count; index++)
                {
                    var node = nodes[index] as NodeTreeViewItem;
                    if (node == null)
                        break;

                    if (node.IsChecked != true)
                        break;
                }

                nodes.Insert(index, currentNode);
            }
        }

        /// <summary>
        /// The dictionary service's data-source dialog is awaited first. Then the tree is cleared
        /// and refilled with data sources, and the report's business objects are appended to the
        /// same tree.
        /// </summary>
        private async void ButtonNewDataSource_Click(object sender, RoutedEventArgs e)
        {
            var designer = (StiDesignerControl)report.Designer;
            if (designer.DictionaryPanelService != null)
            {
                await designer.DictionaryPanelService.InvokeDataSourceNewAsync();

                Build(report.DataSources, report);
                Build(report.Dictionary.BusinessObjects, report);
            }
        }

        /// <summary>
        /// Registered on the tree for ToggleButton Checked and Unchecked, so it catches toggles
        /// bubbling up from any node's checkbox. The checkbox's Tag is expected to be its tree
        /// item, which gets selected before AfterChecked is raised.
        /// </summary>
        private void TreeViewCheckBoxItem_CheckedUnchecked(object sender, RoutedEventArgs e)
        {
            var item = e.OriginalSource as StiCheckBox;
            if (item == null)
                return;

            ((StiTreeViewItem)item.Tag).IsSelected = true;
            var newEventArgs = new RoutedEventArgs(AfterCheckedEvents, item);
            RaiseEvent(newEventArgs);
        }
        #endregion

        public StiDataSourcePanel()
        {
            InitializeComponent();

            // In the XAML designer, the option checks, handlers and localization are all skipped.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            // Disables the button before any Build; each Build then sets IsEnabled again from the
            // same option and the report.
            if (!StiOptions.Designer.Panels.Dictionary.ShowDataSourceNewMenuItem)
                buttonNewDataSource.IsEnabled = false;

            StiTreeViewHelper.InitSelectionElementsOnRightButton(treeViewDataSources);
            // Handlers are added on the tree once here, so later rebuilds of its items do not need
            // to wire these events again.
            treeViewDataSources.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(TreeViewCheckBoxItem_CheckedUnchecked));
            treeViewDataSources.AddHandler(ToggleButton.UncheckedEvent, new RoutedEventHandler(TreeViewCheckBoxItem_CheckedUnchecked));

            Localize();
            DoScaling();
        }
    }
}
