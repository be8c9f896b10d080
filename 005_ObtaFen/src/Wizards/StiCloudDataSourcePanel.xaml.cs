/*
 * Shows a report's data sources or business objects as a WPF tree and reports which item is
 * selected or, in check-box mode, which items are checked. Build fills the tree: data sources are
 * grouped under one header node per category, while business objects are added as nested nodes
 * that follow their child hierarchy. CheckBoxes must be set before Build, because Build reads it
 * to choose plain or checkable nodes and the Checked properties return null while it is false. A
 * check toggle reorders the node among its siblings, selects its row and raises the bubbling
 * AfterChecked event.
 */
namespace ObtaFen.Wizards
{
    #region Using
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Dictionary;
    using Stimulsoft.Report.Wpf;
    using Stimulsoft.Report.Wpf.ControlsV2;
    using ObtaFen.Images;
    using ObtaFen.Dictionary;
    #endregion

    /// <summary>
    /// Interaction logic for StiCloudDataSourcePanel.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed partial class StiCloudDataSourcePanel : UserControl
    {
        #region Events
        /// <summary>
        /// Bubbling routed event, so containers above the panel can handle AfterChecked without a
        /// reference to it; it is raised with the toggled check box as source.
        /// </summary>
        public static readonly RoutedEvent AfterCheckedEvents =
            EventManager.RegisterRoutedEvent("AfterChecked", RoutingStrategy.Bubble, typeof(RoutedEventHandler),
                typeof(StiCloudDataSourcePanel));
        #endregion

        #region Fields
        /// <summary>
        /// Kept by Build so the new-data-source button can reach the report's designer and rebuild
        /// from its data afterwards.
        /// </summary>
        private StiReport report;
        /// <summary>
        /// Read by Build to pick the node type and by the Checked properties; changing it does not
        /// rebuild nodes that already exist.
        /// </summary>
        private bool checkBoxes;
        #endregion

        #region Properties
        public bool CheckBoxes
        {
            get
            {
                return this.checkBoxes;
            }
            set
            {
                this.checkBoxes = value;
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether a toolbar is shown in a panel.
        /// </summary>
        public bool ShowToolBar
        {
            get
            {
                return this.toolBar.Visibility == Visibility.Visible;
            }
            set
            {
                this.toolBar.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Reads the Tag of the selected node; gives null when nothing is selected or when the
        /// selected node does not carry a data source, such as a category header.
        /// </summary>
        public StiDataSource SelectedDataSource
        {
            get
            {
                if (this.treeViewDataSources.SelectedItem == null) return null;

                return ((StiTreeViewItem)this.treeViewDataSources.SelectedItem).Tag as StiDataSource;
            }
        }

        /// <summary>
        /// Same lookup as SelectedDataSource, but yields the node's business object, or null for
        /// data source and category nodes.
        /// </summary>
        public StiBusinessObject SelectedBusinessObject
        {
            get
            {
                if (this.treeViewDataSources.SelectedItem == null) return null;

                return ((StiTreeViewItem)this.treeViewDataSources.SelectedItem).Tag as StiBusinessObject;
            }
        }

        /// <summary>
        /// Only scans the second level of the tree, the data source nodes under category headers,
        /// which matches the layout the data source Build creates. An empty result is returned as
        /// null rather than as an empty collection.
        /// </summary>
        public StiDataSourcesCollection CheckedDataSources
        {
            get
            {
                if (!this.checkBoxes)
                    return null;

                StiDataSourcesCollection columns = new StiDataSourcesCollection(null);

                foreach (StiTreeViewItem parentNode in this.treeViewDataSources.Items)
                {
                    foreach (StiTreeViewItem childNode in parentNode.Items)
                    {
                        if (childNode is NodeTreeViewItem node && node.IsChecked && node.Tag is StiDataSource)
                        {
                            columns.Add(node.Tag as StiDataSource);
                        }
                    }
                }

                if (columns.Count == 0) return null;

                return columns;
            }
        }

        /// <summary>
        /// Top-level nodes are tested directly and every node with children is walked recursively,
        /// so checked business objects at any depth are collected in tree order. Returns null when
        /// nothing is checked.
        /// </summary>
        public StiBusinessObjectsCollection CheckedBusinessObjects
        {
            get
            {
                if (!this.checkBoxes)
                    return null;

                StiBusinessObjectsCollection tables = new StiBusinessObjectsCollection(null, null);

                foreach (StiTreeViewItem parentNode in this.treeViewDataSources.Items)
                {
                    if (parentNode is NodeTreeViewItem node)
                    {
                        if (node.IsChecked && node.Tag is StiBusinessObject)
                        {
                            tables.Add(node.Tag as StiBusinessObject);
                        }
                    }

                    if (parentNode.Items.Count > 0)
                    {
                        CheckBusinessObject(parentNode, ref tables);
                    }
                }

                if (tables.Count == 0) return null;

                return tables;
            }
        }

        /// <summary>
        /// Depth-first walk that adds each checked NodeTreeViewItem holding a business object, then
        /// descends into any child that has items of its own.
        /// </summary>
        private void CheckBusinessObject(StiTreeViewItem parentNode, ref StiBusinessObjectsCollection datas)
        {
            foreach (StiTreeViewItem childNode in parentNode.Items)
            {
                if (childNode is NodeTreeViewItem node)
                {
                    if (node.IsChecked && node.Tag is StiBusinessObject)
                    {
                        datas.Add(node.Tag as StiBusinessObject);
                    }
                }

                if (childNode.Items.Count > 0)
                {
                    CheckBusinessObject(childNode, ref datas);
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Rebuilds with nothing skipped and no node preselected by name.
        /// </summary>
        public void Build(StiDataSourcesCollection dataSources, StiReport report)
        {
            this.Build(dataSources, report, null, null);
        }

        /// <summary>
        /// skipDataSource is compared by reference and left out of the tree. A data source whose
        /// Name equals dataSourceName is selected; when several nodes set IsSelected, the last one
        /// set stays selected.
        /// </summary>
        public void Build(StiDataSourcesCollection dataSources, StiReport report, StiDataSource skipDataSource, string dataSourceName)
        {
            // The button needs a report, since its click handler goes through report.Designer.
            this.buttonNewDataSource.IsEnabled = report != null && StiOptions.Designer.Panels.Dictionary.ShowDataSourceNewMenuItem;
            this.report = report;

            // Clears the whole tree, including any business object nodes added earlier.
            this.treeViewDataSources.Items.Clear();

            foreach (StiDataSource dataSource in dataSources)
            {
                if (dataSource == skipDataSource) continue;

                if (this.checkBoxes)
                {
                    NodeTreeViewItem node =
                        NodeTreeViewItem.GetCheckedNodeTreeViewItem(dataSource.ToString(),
                        StiDesignerWpfImages.Dictionary16.DataSource().ToDesignerImage());

                    node.Checked += nodeCheckedUnchecked;
                    node.Unchecked += nodeCheckedUnchecked;

                    node.Tag = dataSource;

                    // The category header is found by comparing its displayed text to the category
                    // name, so every data source with the same category shares one header, created
                    // on first use.
                    var category = dataSource.GetCategoryName();
                    StiTreeViewItem oldCategory = null;

                    foreach (StiTreeViewItem item in this.treeViewDataSources.Items)
                    {
                        if (GetTextFromTreeViewItem(item) == category)
                        {
                            oldCategory = item;
                            break;
                        }
                    }

                    if (oldCategory == null)
                    {
                        oldCategory = new StiTreeViewItem
                        {
                            Header = StiCloudDataBuilderEx.GetNodeContent(category,
                            StiDesignerWpfImages.Dictionary16.Connection().ToDesignerImage())
                        };

                        this.treeViewDataSources.Items.Add(oldCategory);
                    }
                    oldCategory.Items.Add(node);

                    // When the first node is added to a category, that category header is
                    // selected, giving the tree a selection even if no name matches.
                    if (oldCategory.Items.Count == 1) oldCategory.IsSelected = true;
                    
                    if (dataSource.Name == dataSourceName) node.IsSelected = true;
                }
                else
                {
                    // Plain mode uses the same category grouping, but the node carries no check
                    // box or reorder handler.
                    var parentNode = new StiTreeViewItem
                    {
                        Header = StiCloudDataBuilderEx.GetNodeContent(dataSource.ToString(),
                        StiDesignerWpfImages.Dictionary16.DataSource().ToDesignerImage()),
                        Tag = dataSource,
                    };

                    var category = dataSource.GetCategoryName();
                    StiTreeViewItem oldCategory = null;

                    foreach (StiTreeViewItem item in this.treeViewDataSources.Items)
                    {
                        if (GetTextFromTreeViewItem(item) == category)
                        {
                            oldCategory = item;
                            break;
                        }
                    }

                    if (oldCategory == null)
                    {
                        oldCategory = new StiTreeViewItem
                        {
                            Header = StiCloudDataBuilderEx.GetNodeContent(category,
                            StiDesignerWpfImages.Dictionary16.Connection().ToDesignerImage())
                        };

                        this.treeViewDataSources.Items.Add(oldCategory);
                    }
                    oldCategory.Items.Add(parentNode);

                    if (dataSource.Name == dataSourceName) parentNode.IsSelected = true;
                }
            }

            // Only the top-level nodes, the category headers, are expanded here.
            for (int index = 0; index < this.treeViewDataSources.Items.Count; index++)
            {
                ((StiTreeViewItem)this.treeViewDataSources.Items[index]).IsExpanded = true;
            }
        }

        /// <summary>
        /// Unlike the data source overload, this one appends to the tree without clearing it. Only
        /// business objects that have children contribute, and for each of them the children become
        /// top-level nodes while the object itself gets no node.
        /// </summary>
        public void Build(StiBusinessObjectsCollection businessObjects, StiReport report)
        {
            this.buttonNewDataSource.IsEnabled = report != null && StiOptions.Designer.Panels.Dictionary.ShowDataSourceNewMenuItem;
            this.report = report;

            foreach (StiBusinessObject businessObject in businessObjects)
            {
                if (this.checkBoxes)
                {
                    if (businessObject.BusinessObjects != null && businessObject.BusinessObjects.Count > 0)
                    {
                        this.Build(businessObject, this.treeViewDataSources.Items, true);
                    }
                }
                else
                {
                    if (businessObject.BusinessObjects != null && businessObject.BusinessObjects.Count > 0)
                    {
                        this.Build(businessObject, this.treeViewDataSources.Items, false);
                    }
                }
            }

            for (int index = 0; index < this.treeViewDataSources.Items.Count; index++)
            {
                ((StiTreeViewItem)this.treeViewDataSources.Items[index]).IsExpanded = true;
            }
        }

        /// <summary>
        /// Recursively adds one node per child of businessObject into items, building each node's
        /// own subtree before adding it. In check-box mode every node, at any depth, gets the
        /// reorder handler.
        /// </summary>
        private void Build(StiBusinessObject businessObject, ItemCollection items, bool isCheckBoxes)
        {
            foreach (StiBusinessObject childBusinessObject in businessObject.BusinessObjects)
            {
                if (isCheckBoxes)
                {
                    var parentNode = NodeTreeViewItem.GetCheckedNodeTreeViewItem(childBusinessObject.ToString(),
                        StiDesignerWpfImages.Dictionary16.BusinessObject().ToDesignerImage());

                    parentNode.Tag = childBusinessObject;

                    parentNode.Checked += nodeCheckedUnchecked;
                    parentNode.Unchecked += nodeCheckedUnchecked;

                    if (childBusinessObject.BusinessObjects != null && childBusinessObject.BusinessObjects.Count > 0)
                    {
                        this.Build(childBusinessObject, parentNode.Items, isCheckBoxes);
                    }

                    items.Add(parentNode);
                }
                else
                {
                    var parentNode = new StiTreeViewItem
                    {
                        Header = StiCloudDataBuilderEx.GetNodeContent(childBusinessObject.ToString(),
                        StiDesignerWpfImages.Dictionary16.BusinessObject().ToDesignerImage()),
                        Tag = childBusinessObject
                    };

                    if (childBusinessObject.BusinessObjects != null && childBusinessObject.BusinessObjects.Count > 0)
                    {
                        this.Build(childBusinessObject, parentNode.Items, isCheckBoxes);
                    }

                    items.Add(parentNode);
                }
            }
        }

        /// <summary>
        /// Returns the text of the TextBlock at index 1 in a StackPanel header, or null when the
        /// header is not a StackPanel or that child is not a TextBlock.
        /// </summary>
        private string GetTextFromTreeViewItem(StiTreeViewItem item)
        {
            if (item == null) return null;

            var field = item.Header as StackPanel;
            if (field == null) return null;

            var textBlock = field.Children[1] as TextBlock;
            if (textBlock == null) return null;

            return textBlock.Text;
        }

        public event RoutedEventHandler AfterChecked
        {
            add
            {
                AddHandler(AfterCheckedEvents, value);
            }
            remove
            {
                RemoveHandler(AfterCheckedEvents, value);
            }
        }

        /// <summary>
        /// Moves the toggled node so checked nodes stay ahead of unchecked ones among its siblings:
        /// the node is removed and reinserted before the first sibling that is unchecked or not a
        /// NodeTreeViewItem. Example: with [A checked, B checked, C, D], checking D gives [A, B, D,
        /// C], and unchecking B instead gives [A, B, C, D], since B lands at the first unchecked
        /// slot.
        /// </summary>
        private void nodeCheckedUnchecked(object sender, RoutedEventArgs e)
        {
            NodeTreeViewItem node = sender as NodeTreeViewItem;
            // A nested node's parent is a tree item, while a node added directly to the tree has
            // the tree itself as parent; the sibling collection is taken from whichever applies.
            StiTreeViewItem parentNode = node.Parent as StiTreeViewItem;
            StiTreeView treeView = node.Parent as StiTreeView;
            ItemCollection itemsCollection;

            if (parentNode != null)
            {
                itemsCollection = parentNode.Items;
            }
            else
            {
                itemsCollection = treeView.Items;
            }

            // With a single sibling there is nothing to reorder.
            if (itemsCollection.Count > 1)
            {
                itemsCollection.Remove(node);
                var index = 0;

                for (; index < itemsCollection.Count; index++)
                {
                    var item = itemsCollection[index] as NodeTreeViewItem;

                    if (item == null || item.IsChecked == false)
                    {
                        break;
                    }
                }

                itemsCollection.Insert(index, node);
            }
        }

        private async void buttonNewDataSourceClick(object sender, RoutedEventArgs e)
        {
            // After the designer's new-data-source flow has finished, the tree is rebuilt from the
            // report. The data source Build runs first because it clears the tree, and the
            // business object Build then appends to it.
            var designer = (StiDesignerControl)this.report.Designer;
            if (designer.DictionaryPanelService != null)
            {
                await designer.DictionaryPanelService.InvokeDataSourceNewAsync();
                this.Build(report.DataSources, report);
                this.Build(report.Dictionary.BusinessObjects, report);
            }
        }

        /// <summary>
        /// Handles the Unchecked and Checked events of the CheckBox control.
        /// </summary>
        private void TreeViewCheckBoxItemCheckedUnchecked(object sender, RoutedEventArgs e)
        {
            // Registered on the tree for the ToggleButton Checked and Unchecked events, so it sees
            // toggles from any check box inside a node; sources that are not StiCheckBox are
            // ignored.
            StiCheckBox checkBox = e.OriginalSource as StiCheckBox;
            if (checkBox == null) return;

            (checkBox.Tag as StiTreeViewItem).IsSelected = true;

            // Raised after the row is selected, so AfterChecked handlers already see the toggled
            // node as SelectedDataSource or SelectedBusinessObject.
            RoutedEventArgs args = new RoutedEventArgs(AfterCheckedEvents, checkBox);
            RaiseEvent(args);
        }
        #endregion

        public StiCloudDataSourcePanel()
        {
            InitializeComponent();

            // In the XAML designer the control stops after building its visuals, without options,
            // images, text or check handlers.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            if (!StiOptions.Designer.Panels.Dictionary.ShowDataSourceNewMenuItem)
                this.buttonNewDataSource.IsEnabled = false;

            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewDataSources);

            StiDesignerWpfImages.InitImage(this.imageNewDataSource, StiDesignerWpfImages.Actions.NewDataSource(), false);
            this.labelNewDataSource.Text = StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew");

            // The handlers are attached with AddHandler so Checked and Unchecked events that
            // bubble up from check boxes inside nodes reach the tree.
            this.treeViewDataSources.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(TreeViewCheckBoxItemCheckedUnchecked));
            this.treeViewDataSources.AddHandler(ToggleButton.UncheckedEvent, new RoutedEventHandler(TreeViewCheckBoxItemCheckedUnchecked));
        }
    }
}
