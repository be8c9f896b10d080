/*
 * A checkable tree of columns for either one selected data source or business object, or for whole
 * collections of checked ones, reporting check changes through AfterChecked. Each property setter
 * and Set method calls Build when given a non-null value. Build prefers the checked collections,
 * reuses existing root items found by their Tag, and finally marks every root checked. Checkbox
 * events bubbling up from the tree reach one handler. It pushes a node's state down to its leaf
 * children, raises AfterChecked, and then recomputes the root checkboxes from their children. Lock
 * silences that handler while code sets checkboxes itself. checkedUnchecked lets only the
 * outermost event raise the node-level callback.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Dictionary;
using Node = Stimulsoft.Controls.Wpf.Node;

namespace ObtaFen.Wizards
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed partial class StiColumnsSelection : UserControl
    {
        /// <summary>
        /// This flag is true while the outermost handler call is running, so nested
        /// Checked/Unchecked events do not raise the node-level AfterChecked again.
        /// </summary>
        private bool checkedUnchecked = false;
        /// <summary>
        /// While this is true, the handler ignores Checked/Unchecked events caused by this class
        /// setting IsChecked itself.
        /// </summary>
        private bool Lock = false;

        private StiDataSource selectedDataSource = null;
        private StiBusinessObject selectedBusinessObject = null;

        private StiDataSourcesCollection checkedDataSources = null;
        private StiBusinessObjectsCollection checkedBusinessObjects = null;


        public StiColumnsSelection()
        {
            this.InitializeComponent();

            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            Stimulsoft.Report.Wpf.StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewColumns);

            Localize();
            // Handlers are registered on the tree so that routed events bubbling from checkboxes
            // in items at any depth reach a single method.
            this.treeViewColumns.AddHandler(System.Windows.Controls.CheckBox.CheckedEvent, new RoutedEventHandler(TreeViewCheckBoxItem_CheckedUnchecked));
            this.treeViewColumns.AddHandler(System.Windows.Controls.CheckBox.UncheckedEvent, new RoutedEventHandler(TreeViewCheckBoxItem_CheckedUnchecked));
            this.checkedUnchecked = false;
        }


        public StiDataSource SelectedDataSource
        {
            get
            {
                return this.selectedDataSource;
            }
            set
            {
                this.selectedDataSource = value;

                // Assigning null stores the value without rebuilding, so the tree keeps showing
                // its previous content.
                if (value != null)
                    this.Build();
            }
        }

        public StiBusinessObject SelectedBusinessObject
        {
            get
            {
                return this.selectedBusinessObject;
            }
            set
            {
                this.selectedBusinessObject = value;

                if (value != null)
                    this.Build();
            }
        }

        public StiDataSourcesCollection CheckedDataSources
        {
            get
            {
                return this.checkedDataSources;
            }
            set
            {
                this.checkedDataSources = value;

                if (value != null)
                    this.Build();
            }
        }

        public StiBusinessObjectsCollection CheckedBusinessObjects
        {
            get
            {
                return this.checkedBusinessObjects;
            }
            set
            {
                this.checkedBusinessObjects = value;

                if (value != null)
                    this.Build();
            }
        }


        private void Localize()
        {
            this.buttonMarkAll.Content = StiLocalization.Get("Wizards", "MarkAll").Replace("&", string.Empty);
            this.buttonReset.Content = StiLocalization.Get("Wizards", "Reset").Replace("&", string.Empty);
        }

        internal void SetCheckedDataSourcesOrBusinessObjects(StiDataSourcesCollection ds, StiBusinessObjectsCollection bo)
        {
            // The fields are assigned directly instead of through the properties, so setting both
            // values triggers at most one Build.
            this.checkedDataSources = ds;
            this.checkedBusinessObjects = bo;
            if (ds != null || bo != null)
                this.Build();
        }

        public void SetDataSourceOrBusinessObject(StiDataSource ds, StiBusinessObject bi)
        {
            this.selectedDataSource = ds;
            this.selectedBusinessObject = bi;
            if (ds != null || bi != null)
                this.Build();
        }

        private void Build()
        {
            // The checked collections win. When either one is non-null, the single selected data
            // source or business object is ignored.
            if (this.checkedDataSources != null || this.checkedBusinessObjects != null)
            {
                // Existing root items are indexed by their Tag. A rebuild then re-adds the same
                // item, with its children and check states, for any source still in the
                // collections. Roots whose source is gone are dropped.
                var nodes = new System.Collections.Hashtable();
                foreach (StiTreeViewItem item in this.treeViewColumns.Items)
                {
                    if (item.Tag != null)
                        nodes[item.Tag] = item;
                }

                // Clearing first detaches the cached items, so they can be added back to the tree.
                this.treeViewColumns.Items.Clear();
                if (this.checkedDataSources != null)
                {
                    foreach (StiDataSource dataSource in this.checkedDataSources)
                    {
                        var item = nodes[dataSource] as StiTreeViewItem;
                        if (item != null)
                        {
                            this.treeViewColumns.Items.Add(item);
                            item.IsExpanded = true;
                        }
                        else
                        {
                            this.BuildDataSource(dataSource);
                        }
                    }
                }
                if (this.checkedBusinessObjects != null)
                {
                    foreach (StiBusinessObject bo in checkedBusinessObjects)
                    {
                        var item = nodes[bo] as StiTreeViewItem;
                        if (item != null)
                        {
                            this.treeViewColumns.Items.Add(item);
                            item.IsExpanded = true;
                        }
                        else
                        {
                            this.BuildBusinessObject(bo);
                        }
                    }
                }
            }
            else
            {
                // When both are set, the business object is listed before the data source.
                this.treeViewColumns.Items.Clear();
                if (this.selectedBusinessObject != null)
                {
                    this.BuildBusinessObject(this.selectedBusinessObject);
                }
                if (this.selectedDataSource != null)
                {
                    this.BuildDataSource(this.selectedDataSource);
                }
            }

            // Every build ends with all roots checked, so any earlier unchecking of a reused root
            // is overridden.
            this.ButtonMarkAll_Click(null, null);
        }

        public void BuildDataSource(StiDataSource dataSource)
        {
            var builder = new ObtaFen.Dictionary.StiWpfDataBuilder();
            var item = new NodeTreeViewItem();

            Node node = new Node();
            // The builder receives the node by ref and may replace it. If it comes back null, an
            // empty item is still added.
            builder.BuildDataSource(dataSource, ref node, true);
            if (node != null)
                node.AttachTo(item, true, false);

            this.treeViewColumns.Items.Add(item);
            // Every root is expanded, not only the new one.
            foreach (StiTreeViewItem itm in this.treeViewColumns.Items)
            {
                itm.IsExpanded = true;
            }
        }

        public void BuildBusinessObject(StiBusinessObject dataSource)
        {
            var builder = new ObtaFen.Dictionary.StiWpfDataBuilder();
            // The alias is shown in brackets only when it is non-empty and differs from the name.
            // For example, Name "Orders" with Alias "Sales" gives "Orders [Sales]", and an alias
            // equal to "Orders" gives just "Orders".
            var name = (!string.IsNullOrEmpty(dataSource.Alias) && dataSource.Alias != dataSource.Name) ? dataSource.Name + " [" + dataSource.Alias + "]" : dataSource.Name;
            var item = NodeTreeViewItem.GetCheckedNodeTreeViewItem(name, StiControlsWpfImages.Dictionary.BusinessObject());
            // The Tag lets Build find and reuse this item on a later rebuild.
            item.Tag = dataSource;
            builder.BuildBusinessObject(dataSource, item, true, true);

            this.treeViewColumns.Items.Add(item);
            foreach (StiTreeViewItem itm in this.treeViewColumns.Items)
            {
                itm.IsExpanded = true;
            }
        }


        #region Events
        public event StiColumnsSelectionChanged AfterChecked;
        #endregion

        #region Methods.CheckBox
        /// <summary>
        /// The checkbox is taken as the first child of a StackPanel header. A header of any other
        /// type yields null.
        /// </summary>
        public StiCheckBox GetCheckBox(StiTreeViewItem node)
        {
            var headerPanel = node.Header as StackPanel;
            if (headerPanel == null)
                return null;

            return (StiCheckBox)headerPanel.Children[0];
        }

        private void RefreshCheckBoxState()
        {
            // Lock keeps the IsChecked assignments below from re-entering the checkbox handler.
            this.Lock = true;

            foreach (StiTreeViewItem node in this.treeViewColumns.Items)
            {
                var checkBox = this.GetCheckBox(node);
                // Root checkboxes are derived from their children; a root without a header panel
                // is skipped.
                if (checkBox != null)
                    checkBox.IsChecked = this.CalculateCheckBoxState(node.Items);
            }

            this.Lock = false;
        }

        /// <summary>
        /// Returns true when all items are checked, false when none are (including an empty
        /// collection), and null when they are mixed. Nested checkboxes are updated bottom-up on
        /// the way. An indeterminate child sets count to int.MinValue, which stays negative and so
        /// always yields null. An item without a checkbox counts as unchecked. For example, 3
        /// children with 2 checked gives count 2, which is neither 0 nor 3, so the result is null.
        /// </summary>
        private bool? CalculateCheckBoxState(ItemCollection items)
        {
            int count = 0;

            foreach (StiTreeViewItem node in items)
            {
                bool? isChecked = false;
                var checkBox = (StiCheckBox)this.GetCheckBox(node);
                if (checkBox != null)
                {
                    if (node.Items.Count > 0)
                    {
                        checkBox.IsChecked = this.CalculateCheckBoxState(node.Items);
                    }

                    isChecked = checkBox.IsChecked;
                }

                if (isChecked == true) count++;
                else if (isChecked == null) count = int.MinValue;
            }

            if (count == 0) return false;
            else if (count == items.Count) return true;
            else return null;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// This is internal so Build can call it with null arguments. Only root items of type
        /// NodeTreeViewItem are changed; other roots are skipped.
        /// </summary>
        internal void ButtonMarkAll_Click(object sender, RoutedEventArgs e)
        {
            foreach (System.Windows.Controls.TreeViewItem item in this.treeViewColumns.Items)
            {
                NodeTreeViewItem nodeItem = item as NodeTreeViewItem;
                if (nodeItem != null)
                    nodeItem.IsChecked = true;
            }
        }

        private void ButtonReset_Click(object sender, RoutedEventArgs e)
        {
            foreach (System.Windows.Controls.TreeViewItem item in this.treeViewColumns.Items)
            {
                NodeTreeViewItem nodeItem = item as NodeTreeViewItem;
                if (nodeItem != null)
                    nodeItem.IsChecked = false;
            }
        }

        private void TreeViewCheckBoxItem_CheckedUnchecked(object sender, RoutedEventArgs e)
        {
            // Events raised by this class's own IsChecked changes are ignored here.
            if (Lock) return;

            var makeCallback = false;
            // Only the first, outermost call claims the flag and will raise the node-level
            // callback.
            if (!this.checkedUnchecked)
            {
                this.checkedUnchecked = true;
                makeCallback = true;
            }

            var box = e.OriginalSource as StiCheckBox;
            // The flag is released on this early exit, so later events can still raise the
            // callback.
            if (box == null)
            {
                this.checkedUnchecked = false;
                return;
            }

            var isChecked = box.IsChecked == true;
            // The checkbox's Tag is expected to hold its tree item. If it does not, nothing is
            // propagated, but AfterChecked is still raised, with a null node.
            var node = box.Tag as NodeTreeViewItem;
            if (node != null)
            {
                this.Lock = true;

                if (node.Items.Count == 1 && node.Items[0] is StiTreeViewItem)
                {
                    node.IsExpanded = true;
                }

                foreach (System.Windows.Controls.TreeViewItem item in node.Items)
                {
                    var nodeItem = item as NodeTreeViewItem;
                    // Only direct children that have no items of their own are changed, and only
                    // when their state differs. Each changed leaf raises AfterChecked on its own,
                    // and deeper descendants are not touched.
                    if (nodeItem != null && nodeItem.Items.Count == 0)
                    {
                        var itemCheckBox = nodeItem.GetCheckBox();
                        if (itemCheckBox.IsChecked != isChecked)
                        {
                            nodeItem.IsChecked = isChecked;

                            this.AfterChecked?.Invoke(item);
                        }
                    }
                }

                this.Lock = false;
            }

            if (makeCallback)
            {
                // The outermost call reports the clicked node after the callbacks for its leaves.
                this.AfterChecked?.Invoke(node);

                this.checkedUnchecked = false;
            }

            // After each event that is not locked, root checkboxes are recomputed from their
            // children, so parents show checked, unchecked or mixed.
            this.RefreshCheckBoxState();
        }
        #endregion
    }
}
