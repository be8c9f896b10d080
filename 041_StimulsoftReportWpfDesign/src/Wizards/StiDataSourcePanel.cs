/*
 * Shows a report's data sources, grouped under category nodes, or its business objects as a nested
 * tree, in a tree view that can carry a check box on each node. Build fills the tree and remembers
 * the report. Callers then read the selected item, or the checked items when CheckBoxes was true
 * at build time. Checking or unchecking a node moves it within its sibling list so that checked
 * nodes stay in a leading run. The tree view also catches every check-box toggle, selects the
 * toggled node and raises the bubbling AfterChecked event. The new-data-source button invokes the
 * designer's dictionary panel and rebuilds both trees from the remembered report.
 */
#pragma warning disable 1591

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.WpfDesign.Dictionary;

namespace Stimulsoft.Report.WpfDesign.Wizards
{
	#region StiDataSourcePanel
    /// <summary>
	/// Represents a class for the panel that displaing DataSource list. 
	/// </summary>
	[DesignTimeVisible(false)]
    public partial class StiDataSourcePanel : UserControl
    {
		#region Events

        /// <summary>
        /// Bubbling routed event raised by TreeViewCheckBoxItemCheckedUnchecked with the toggled
        /// check box as source, so handlers on ancestor elements also receive it.
        /// </summary>
        public static readonly RoutedEvent AfterCheckedEvents = EventManager.RegisterRoutedEvent(
          "AfterChecked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StiDataSourcePanel));

		/// <summary>
		/// Occurs after a CheckBox is checked or unchecked.
		/// </summary>
		public event RoutedEventHandler AfterChecked
        {
            add { AddHandler(AfterCheckedEvents, value); }
            remove { RemoveHandler(AfterCheckedEvents, value); }
        }
		#endregion

		#region Properties
		/// <summary>
		/// Set by each public Build overload and read by tbNewDataSourceClick to reach the designer
		/// and to rebuild the trees.
		/// </summary>
		private StiReport report;

		/// <summary>
		/// Read by Build when nodes are created and by the Checked* getters, so it must be set
		/// before Build. Changing it afterwards does not rebuild the tree.
		/// </summary>
		private bool checkBoxes;
		/// <summary>
		/// Gets or sets a value indicating whether CheckBoxes will be displayed next to the DataSource/BusinessObject names in the treeview.
		/// </summary>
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
		/// Gets a selected datasource.
		/// </summary>
		public StiDataSource SelectedDataSource
		{
			get
			{
				// A category node has no Tag and a business-object node carries a different type,
				// so selecting either of them yields null here.
				if (this.tvDataSources.SelectedItem == null) return null;
				return (this.tvDataSources.SelectedItem as StiTreeViewItem).Tag as StiDataSource;
			}
		}

		/// <summary>
		/// Gets a selected business object.
		/// </summary>
		public StiBusinessObject SelectedBusinessObject
		{
			get
			{
				if (this.tvDataSources.SelectedItem == null) return null;
				return (this.tvDataSources.SelectedItem as StiTreeViewItem).Tag as StiBusinessObject;
			}
		}

		/// <summary>
		/// Gets an array of checked DataSource.
		/// If a CheckBoxes property is false, the property will return null (default value).
		/// </summary>
		public Stimulsoft.Report.Dictionary.StiDataSourcesCollection CheckedDataSources
		{
			get
			{
				// Returns null rather than an empty collection both when check boxes are off and
				// when nothing is checked, so callers need a single null test.
				if (!this.checkBoxes) return null;

                // Only the second tree level is scanned, which matches the category-to-data-source
                // layout built by the data-source Build.
                StiDataSourcesCollection datas = new StiDataSourcesCollection(null);
                foreach (StiTreeViewItem category in this.tvDataSources.Items)
                {
                    foreach (StiTreeViewItem node in category.Items)
                    {
                        var nodeTreeViewItem = node as NodeTreeViewItem;
                        if ((nodeTreeViewItem != null) && (nodeTreeViewItem.IsChecked == true) && nodeTreeViewItem.Tag is StiDataSource)
                        {
                            datas.Add(nodeTreeViewItem.Tag as StiDataSource);
                        }
                    }
                }

                if (datas.Count == 0) return null;
                return datas;
            }
		}

		/// <summary>
		/// Gets an array of checked BusinessObjects.
		/// If a CheckBoxes property is false, the property will return null (default value).
		/// </summary>
		public StiBusinessObjectsCollection CheckedBusinessObjects
		{
			get
			{
				if (!this.checkBoxes) return null;

                // Business objects can be nested at any depth, so the root nodes are tested here
                // and CheckBusinessObject descends into every subtree.
                StiBusinessObjectsCollection datas = new StiBusinessObjectsCollection(null, null);
                foreach (StiTreeViewItem category in this.tvDataSources.Items)
                {
                    var nodeTreeViewItem = category as NodeTreeViewItem;
                    if (nodeTreeViewItem != null)
                    {
                        if (nodeTreeViewItem.IsChecked == true && nodeTreeViewItem.Tag is StiBusinessObject)
                        {
                            datas.Add(nodeTreeViewItem.Tag as StiBusinessObject);
                        }
                    }

                    if (category.Items.Count > 0) CheckBusinessObject(category, ref datas);
                }

                if (datas.Count == 0) return null;
                return datas;
			}
		}

		/// <summary>
		/// Depth-first walk that appends each checked node whose Tag is a business object. Parents
		/// are visited before their children, which gives the order of the result.
		/// </summary>
		private void CheckBusinessObject(StiTreeViewItem parentNode, ref StiBusinessObjectsCollection datas)
		{
			foreach (StiTreeViewItem node in parentNode.Items)
			{
                var nodeTreeViewItem = node as NodeTreeViewItem;
                if (nodeTreeViewItem != null)
                {
                    if (nodeTreeViewItem.IsChecked == true && nodeTreeViewItem.Tag is StiBusinessObject)
                    {
                        datas.Add(nodeTreeViewItem.Tag as StiBusinessObject);
                    }
                }

                if (node.Items.Count > 0) CheckBusinessObject(node, ref datas);
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Fills a DataSource tree.
		/// </summary>
		public void Build(Stimulsoft.Report.Dictionary.StiDataSourcesCollection dataSources, StiReport report)
		{
			// Passing null for the skip object matches no entry in the loop, so every data source
			// is shown and none is preselected by name.
			this.Build(dataSources, report, null, null);
		}
		/// <summary>
		/// Fills a DataSource tree and skips the specified DataSource.
		/// </summary>
		public void Build(Stimulsoft.Report.Dictionary.StiDataSourcesCollection dataSources, StiReport report, StiDataSource skipDataSource, string dataSourceName)
		{            
            // The button needs both a report, because its handler reads report.Designer, and the
            // designer option. This overrides whatever the constructor set.
            this.tbNewDataSource.IsEnabled = report != null && StiOptions.Designer.Panels.Dictionary.ShowDataSourceNewMenuItem;
            this.report = report;
			// Only this overload clears the tree. The business-object overload appends to what is
			// already there.
			this.tvDataSources.Items.Clear();
			StiTreeViewItem tbCategory;
			StiTreeViewItem item;
			StiTreeViewItem nodeCategory;

			foreach (StiDataSource dataSource in dataSources)
			{
				// Comparison is by reference, so only that exact object is left out, even if
				// another source has the same name.
				if (dataSource != skipDataSource)
				{
					if (this.checkBoxes)
					{
                        item = NodeTreeViewItem.GetCheckedNodeTreeViewItem(dataSource.ToString(), Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.DataSource());
                        (item as NodeTreeViewItem).Checked += nodeCheckedUnchecked;
                        (item as NodeTreeViewItem).Unchecked += nodeCheckedUnchecked;
                        item.Tag = dataSource;
                        
                        string dataSourceCategory = dataSource.GetCategoryName();

                        tbCategory = null;
                        // Category nodes are found by their header text. They are created on first
                        // use, so categories appear in the order their first data source is met.
                        foreach (StiTreeViewItem category in this.tvDataSources.Items)
                        {
                            string categoryNameText = GetTextFromTreeViewItem(category);
                            if (categoryNameText == dataSourceCategory)
                            {
                                tbCategory = category;
                                break;
                            }
                        }
                        if (tbCategory == null)
                        {
                            tbCategory = new StiTreeViewItem();
                            tbCategory.Header = StiWpfDataBuilderEx.GetNodeContent(dataSourceCategory, Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.Database());
                            nodeCategory = tbCategory;
                            this.tvDataSources.Items.Add(nodeCategory);
                        }
                        tbCategory.Items.Add(item);

                        // Marks the data source whose Name equals dataSourceName as selected,
                        // which lets a caller restore a previous selection after a rebuild.
                        if (dataSource.Name == dataSourceName) item.IsSelected = true;
					}
					else
					{
						item = new StiTreeViewItem();
                        item.Header = StiWpfDataBuilderEx.GetNodeContent(dataSource.ToString(), Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.DataSource());
						item.Tag = dataSource;
						string dataSourceCategory = dataSource.GetCategoryName();

						tbCategory = null;
                        foreach (StiTreeViewItem category in this.tvDataSources.Items)
						{
                            string categoryNameText = GetTextFromTreeViewItem(category);
							if (categoryNameText == dataSourceCategory)
							{
								tbCategory = category;
								break;
							}
						}
						if (tbCategory == null)
						{
                            tbCategory = new StiTreeViewItem();
                            tbCategory.Header = StiWpfDataBuilderEx.GetNodeContent(dataSourceCategory, Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.Database());
							nodeCategory = tbCategory;
							this.tvDataSources.Items.Add(nodeCategory);
						}
						tbCategory.Items.Add(item);

						if (dataSource.Name == dataSourceName) item.IsSelected = true;
					}
				}
			}
            // Expands every root node, so each category's data sources are visible without user
            // action.
            for (int index = 0; index < this.tvDataSources.Items.Count; index++)
            {
                (this.tvDataSources.Items[index] as StiTreeViewItem).IsExpanded = true;
            }
		}

		/// <summary>
		/// Fills a BusinessObject tree.
		/// </summary>
		public void Build(Stimulsoft.Report.Dictionary.StiBusinessObjectsCollection businessObjects, StiReport report)
		{
            this.tbNewDataSource.IsEnabled = report != null && StiOptions.Designer.Panels.Dictionary.ShowDataSourceNewMenuItem;
            this.report = report;
			// Nodes are appended after any existing roots. Calling the data-source Build first and
			// then this one shows both sets in a single tree.
			foreach (StiBusinessObject businessObject in businessObjects)
			{
                if (this.checkBoxes)
                {
                    // Each top-level business object is not added itself. Its children become root
                    // nodes, so an object with no children adds nothing to the tree.
                    if (businessObject.BusinessObjects != null && businessObject.BusinessObjects.Count > 0)
                    {
                        this.Build(businessObject, this.tvDataSources.Items, true);
                    }
                }
                else
                {
                    if (businessObject.BusinessObjects != null && businessObject.BusinessObjects.Count > 0)
                    {
                        this.Build(businessObject, this.tvDataSources.Items, false);
                    }
                }
			}

            for (int index = 0; index < this.tvDataSources.Items.Count; index++)
            {
                (this.tvDataSources.Items[index] as StiTreeViewItem).IsExpanded = true;
            }
        }

        /// <summary>
        /// Fills a BusinessObject tree and builds child items.
        /// </summary>
        private void Build(StiBusinessObject businessObject, ItemCollection items, bool isCheckBoxes)
		{
			// Recurses through child collections. Each level's nodes are added to the parent
			// node's Items, producing one tree node per nested business object.
			foreach (StiBusinessObject child in businessObject.BusinessObjects)
			{
                if (isCheckBoxes)
                {
                    NodeTreeViewItem node = NodeTreeViewItem.GetCheckedNodeTreeViewItem(child.ToString(), Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.BusinessObject());
                    node.Tag = child;
                    node.Checked += nodeCheckedUnchecked;
                    node.Unchecked += nodeCheckedUnchecked;

                    // A child's subtree is filled before the child is attached to items, so the
                    // node is complete when it enters the tree.
                    if (child.BusinessObjects != null && child.BusinessObjects.Count > 0)
                    {
                        this.Build(child, node.Items, isCheckBoxes);
                    }
                    items.Add(node);
                }
                else
                {
                    var node = new StiTreeViewItem();
                    node.Header = StiWpfDataBuilderEx.GetNodeContent(child.ToString(), Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.BusinessObject());
                    node.Tag = child;

                    if (child.BusinessObjects != null && child.BusinessObjects.Count > 0)
                    {
                        this.Build(child, node.Items, isCheckBoxes);
                    }
                    items.Add(node);
                }
			}
		}
		#endregion

        /// <summary>
        /// Gets a text from tree view item.
        /// </summary>
        private string GetTextFromTreeViewItem(StiTreeViewItem item)
        {
            // The header must be a StackPanel whose child at index 1 is a TextBlock, and the panel
            // needs at least two children. For any other header this returns null, so no category
            // matches and a new category node is created.
            if (item == null) return null;

            StackPanel panel = item.Header as StackPanel;
            if (panel == null) return null;
            TextBlock textBlock = panel.Children[1] as TextBlock;
            if (textBlock == null) return null;

            return textBlock.Text;
        }

        /// <summary>
        /// Keeps the checked nodes of a sibling list ahead of the unchecked ones. The node's
        /// collection is its parent item's Items, or the tree view's Items for a root node.
        /// </summary>
        private void nodeCheckedUnchecked(object sender, RoutedEventArgs e)
        {
            var node = sender as NodeTreeViewItem;
            var parentTreeViewItem = node.Parent as StiTreeViewItem;
            var parentTreeView = node.Parent as StiTreeView;
            ItemCollection colItems;
            if (parentTreeViewItem != null)
            {
                colItems = parentTreeViewItem.Items;
            }
            else
            {
                colItems = parentTreeView.Items;
            }

            // With one sibling there is nothing to reorder. Otherwise the node is taken out and
            // reinserted at the end of the leading run of checked siblings.
            if (colItems.Count > 1)
            {
                colItems.Remove(node);
                int indexInsert = 0;
                // Stops at the first sibling that is unchecked or has no check box. Example: after
                // C is checked in [A checked, B, C], removing C leaves [A, B]; the scan stops at
                // index 1 and gives [A, C, B]. Unchecking A then gives [C, A, B].
                for (indexInsert = 0; indexInsert < colItems.Count; indexInsert++)
                {
                    var nodeColItem = colItems[indexInsert] as NodeTreeViewItem;
                    if (nodeColItem == null)
                    {
                        break;
                    }
                    if (nodeColItem.IsChecked != true)
                    {
                        break;
                    }
                }
                colItems.Insert(indexInsert, node);
            }
        }

        #region Handlers
        private void tbNewDataSourceClick(object sender, RoutedEventArgs e)
		{
			// Relies on report having been set by Build. Without an attached designer there is no
			// dictionary panel to invoke.
			if (this.report.Designer == null) return;
            var dictionaryPanel = StiWpfDictionaryPanelService.GetService(this.report.Designer.DesignerControl as StiWpfDesignerControl);
			dictionaryPanel.InvokeDataSourceNew();

			// The data-source overload must run first because it clears the tree. The
			// business-object overload then appends to it.
			this.Build(this.report.DataSources, this.report);
			this.Build(this.report.Dictionary.BusinessObjects, this.report);
		}

        private void TreeViewCheckBoxItemCheckedUnchecked(object sender, RoutedEventArgs e)
        {
            // The tree view receives every bubbling ToggleButton Checked and Unchecked event, but
            // only events from a StiCheckBox are handled. Its Tag must hold the owning tree item.
            var checkBox = e.OriginalSource as StiCheckBox;
            if (checkBox == null) return;

            (checkBox.Tag as StiTreeViewItem).IsSelected = true;
            RoutedEventArgs args = new RoutedEventArgs(AfterCheckedEvents, checkBox);
            this.RaiseEvent(args);
        }
		#endregion

		public StiDataSourcePanel()
		{
			this.InitializeComponent();

			// In a visual designer the control stops after loading its markup, so localization,
			// option checks and event wiring are skipped.
			if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;
            if (!StiOptions.Designer.Panels.Dictionary.ShowDataSourceNewMenuItem)
            {
                this.tbNewDataSource.IsEnabled = false;
            }

            Stimulsoft.Report.Wpf.StiTreeViewHelper.InitSelectionElementsOnRightButton(this.tvDataSources);
            this.tbNewDataSource.Content = Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "DataSourceNew");
            // Handlers are attached to the tree view itself, so toggles from check boxes created
            // later by Build are caught without wiring each node.
            this.tvDataSources.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(this.TreeViewCheckBoxItemCheckedUnchecked));
            this.tvDataSources.AddHandler(ToggleButton.UncheckedEvent, new RoutedEventHandler(this.TreeViewCheckBoxItemCheckedUnchecked));
		}
	}
	#endregion
}
