/*
 * Shows a checkbox tree of columns, either for a single selected data source or business object,
 * or for a set of checked ones. Setting any of the four properties with a non-null value, or
 * calling either Set method with a non-null argument, runs Build. Build rebuilds the top-level
 * nodes, reuses existing ones found by their Tag, and then marks all of them. Every Checked or
 * Unchecked event from a checkbox reaches one handler. That handler pushes the state down to leaf
 * children, raises AfterChecked and recomputes the three-state parent checkboxes. The Lock field
 * makes the handler ignore the checkbox changes it causes itself.
 */
using ObtaFen.Images;

namespace ObtaFen.Wizards
{
    #region StiCloudColumnsSelection
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed partial class StiCloudColumnsSelection : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Raised with a tree node once for each leaf whose state the handler changes. It is raised
        /// once more by the outermost handler call, with the node named by the clicked checkbox's
        /// Tag, which can be null.
        /// </summary>
        public event StiColumnsSelectionChanged AfterChecked;

        public StiCloudColumnsSelection()
        {
            InitializeComponent();

            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            Stimulsoft.Report.Wpf.StiTreeViewHelper.InitSelectionElementsOnRightButton(this.tvColumns);
            Localize();

            // Checked and Unchecked are bubbling routed events, so one pair of handlers on
            // tvColumns covers every checkbox in the tree, including nodes added later.
            this.tvColumns.AddHandler(System.Windows.Controls.Primitives.ToggleButton.CheckedEvent, new System.Windows.RoutedEventHandler(TreeViewCheckBoxItem_CheckedUnchecked));
            this.tvColumns.AddHandler(System.Windows.Controls.Primitives.ToggleButton.UncheckedEvent, new System.Windows.RoutedEventHandler(TreeViewCheckBoxItem_CheckedUnchecked));
            // checkedUnchecked is true while an outermost handler call is running.
            this.checkedUnchecked = false;
        }

        #region StiSelectedDataSource Property
        private Stimulsoft.Report.Dictionary.StiDataSource selectedDataSource;
        /// <summary>
        /// Gets or sets selected data source.
        /// </summary>
        public Stimulsoft.Report.Dictionary.StiDataSource SelectedDataSource
        {
            get
            {
                return this.selectedDataSource;
            }
            set
            {
                this.selectedDataSource = value;
                if (value != null)
                {
                    // A null value is stored without a rebuild, so the tree keeps showing its old
                    // nodes.
                    Build();
                }
            }
        }
        #endregion

        #region SelectedBusinessObject
        private Stimulsoft.Report.Dictionary.StiBusinessObject selectedBusinessObject;
        public Stimulsoft.Report.Dictionary.StiBusinessObject SelectedBusinessObject
        {
            get
            {
                return this.selectedBusinessObject;
            }
            set
            {
                this.selectedBusinessObject = value;
                if (value != null)
                    Build();
            }
        }
        #endregion

        #region StiCheckedDataSources Property
        private Stimulsoft.Report.Dictionary.StiDataSourcesCollection checkedDataSources;
        /// <summary>
        /// Gets or sets checked data sources.
        /// </summary>
        public Stimulsoft.Report.Dictionary.StiDataSourcesCollection CheckedDataSources
        {
            get
            {
                return this.checkedDataSources;
            }
            set
            {
                this.checkedDataSources = value;
                if (value != null)
                {
                    // While either checked collection is non-null, Build shows the checked items
                    // and ignores the selected ones.
                    Build();
                }
            }
        }
        #endregion

        #region StiCheckedBusinessObjects Property
        private Stimulsoft.Report.Dictionary.StiBusinessObjectsCollection checkedBusinessObjects;
        /// <summary>
        /// Gets or sets checked business objects.
        /// </summary>
        public Stimulsoft.Report.Dictionary.StiBusinessObjectsCollection CheckedBusinessObjects
        {
            get
            {
                return this.checkedBusinessObjects;
            }
            set
            {
                this.checkedBusinessObjects = value;
                if (value != null)
                {
                    Build();
                }
            }
        }
        #endregion

        /// <summary> 
        /// Performs localization of strings.
        /// </summary>
        private void Localize()
        {
            this.buttonMarkAll.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Wizards", "MarkAll").Replace("&", string.Empty);
            this.buttonReset.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Wizards", "Reset").Replace("&", string.Empty);
        }

        /// <summary>
        /// Assigns both checked collections and rebuilds once, rather than once per property
        /// setter.
        /// </summary>
        internal void SetCheckedDataSourcesOrBusinessObjects(Stimulsoft.Report.Dictionary.StiDataSourcesCollection ds, Stimulsoft.Report.Dictionary.StiBusinessObjectsCollection bo)
        {
            this.checkedDataSources = ds;
            this.checkedBusinessObjects = bo;
            if (ds != null || bo != null)
                Build();
        }

        /// <summary>
        /// Assigns both selected items and rebuilds once, when at least one of them is non-null.
        /// </summary>
        public void SetDataSourceOrBusinessObject(Stimulsoft.Report.Dictionary.StiDataSource ds, Stimulsoft.Report.Dictionary.StiBusinessObject bi)
        {
            this.selectedDataSource = ds;
            this.selectedBusinessObject = bi;
            if (ds != null || bi != null)
                Build();
        }

        /// <summary>
        /// With a checked collection present, the top level holds one node per checked item in
        /// collection order, data sources first. A node already shown for the same object is reused
        /// with its expanded children, and new nodes are built only for the other items. Without
        /// one, the tree is cleared and the selected business object is added first, then the
        /// selected data source, each only if it is non-null.
        /// </summary>
        private void Build()
        {
            if (this.checkedDataSources != null || this.checkedBusinessObjects != null)
            {
                var hash = new System.Collections.Hashtable();
                foreach (Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem node in this.tvColumns.Items)
                {
                    // Nodes without a Tag are not recorded, so the Clear below discards them and
                    // they are never reused.
                    if (node.Tag != null) hash[node.Tag] = node;
                }

                this.tvColumns.Items.Clear();

                if (this.checkedDataSources != null)
                {
                    foreach (Stimulsoft.Report.Dictionary.StiDataSource dataSource in this.checkedDataSources)
                    {
                        // The Hashtable indexer returns null for a missing key, so an object not
                        // shown before falls through to BuildDataSource.
                        var item = hash[dataSource] as Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem;
                        if (item != null)
                        {
                            this.tvColumns.Items.Add(item);
                            item.IsExpanded = true;
                        }
                        else BuildDataSource(dataSource);
                    }
                }

                if (this.checkedBusinessObjects != null)
                {
                    foreach (Stimulsoft.Report.Dictionary.StiBusinessObject businessObject in this.checkedBusinessObjects)
                    {
                        var item = hash[businessObject] as Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem;
                        if (item != null)
                        {
                            this.tvColumns.Items.Add(item);
                            item.IsExpanded = true;
                        }
                        else BuildBusinessObject(businessObject);
                    }
                }
            }
            else
            {
                this.tvColumns.Items.Clear();

                if (this.selectedBusinessObject != null)
                    BuildBusinessObject(this.selectedBusinessObject);
                if (this.selectedDataSource != null)
                    BuildDataSource(this.selectedDataSource);
            }
            // Every rebuild ends as if Mark All were pressed, so all top-level nodes start
            // checked, reused ones included.
            buttonMarkAllClick(null, null);
        }

        public void BuildDataSource(Stimulsoft.Report.Dictionary.StiDataSource dataSource)
        {
            var cloudDataBuilder = new Dictionary.StiCloudDataBuilder();

            var node = new Stimulsoft.Report.Wpf.ControlsV2.NodeTreeViewItem();
            var root = new Stimulsoft.Report.Wpf.Node();
            // root is passed by ref, so the builder can replace it. Only a non-null result is
            // attached to the new node.
            cloudDataBuilder.BuildDataSource(dataSource, ref root, true);
            if (root != null) root.AttachTo(node, true, false);
            this.tvColumns.Items.Add(node);

            // Re-expands every top-level node, not only the one just added.
            foreach (Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem item in this.tvColumns.Items)
            {
                item.IsExpanded = true;
            }
        }

        public void BuildBusinessObject(Stimulsoft.Report.Dictionary.StiBusinessObject dataSource)
        {
            var cloudDataBuilder = new Dictionary.StiCloudDataBuilder();

            string text;
            // Example: Name "Orders" with Alias "Sales" gives "Orders [Sales]". An empty alias, or
            // one equal to the name, shows just "Orders".
            if (!string.IsNullOrEmpty(dataSource.Alias) && dataSource.Alias != dataSource.Name)
            {
                text = $"{dataSource.Name} [{dataSource.Alias}]";
            }
            else
            {
                text = dataSource.Name;
            }

            var image = Images.StiDesignerWpfImages.Dictionary16.BusinessObject().ToDesignerImage();
            var node = Stimulsoft.Report.Wpf.ControlsV2.NodeTreeViewItem.GetCheckedNodeTreeViewItem(text, image);
            // The Tag lets a later Build find this node in its Hashtable and reuse it.
            node.Tag = dataSource;

            cloudDataBuilder.BuildBusinessObject(dataSource, node, true, true);
            this.tvColumns.Items.Add(node);

            foreach (Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem item in this.tvColumns.Items)
            {
                item.IsExpanded = true;
            }
        }

        /// <summary>
        /// Sets only top-level nodes that are NodeTreeViewItem. Build also calls this directly with
        /// null arguments.
        /// </summary>
        internal void buttonMarkAllClick(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach (Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem node in this.tvColumns.Items)
            {
                var item = node as Stimulsoft.Report.Wpf.ControlsV2.NodeTreeViewItem;
                if (item != null) item.IsChecked = true;
            }
        }

        /// <summary>
        /// Unchecks only top-level NodeTreeViewItem nodes and leaves other node types as they are.
        /// </summary>
        private void buttonResetClick(object sender, System.Windows.RoutedEventArgs e)
        {
            foreach (Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem node in this.tvColumns.Items)
            {
                var item = node as Stimulsoft.Report.Wpf.ControlsV2.NodeTreeViewItem;
                if (item != null) item.IsChecked = false;
            }
        }

        //Checked
        #region TreeViewCheckBoxItem_CheckedUnchecked
        private bool checkedUnchecked;
        /// <summary>
        /// Set while the handler or RefreshCheckBoxState assigns checkbox states, so the Checked
        /// and Unchecked events those assignments raise return at once instead of recursing.
        /// </summary>
        private bool Lock;
        private void TreeViewCheckBoxItem_CheckedUnchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.Lock) return;

            bool flag = false;
            // flag marks the outermost call. Only that call raises AfterChecked for the parent and
            // clears checkedUnchecked at the end.
            if (!this.checkedUnchecked)
            {
                this.checkedUnchecked = true;
                flag = true;
            }
            // Events from anything other than a StiCheckBox end the call here, and
            // checkedUnchecked is cleared on the way out.
            var checkBox = e.OriginalSource as Stimulsoft.Report.Wpf.ControlsV2.StiCheckBox;
            if (checkBox == null)
            {
                this.checkedUnchecked = false;
                return;
            }

            bool isChecked = checkBox.IsChecked == true;
            // The checkbox's Tag names the tree item it belongs to. When it is not a
            // NodeTreeViewItem, propagation is skipped, but AfterChecked and the refresh still
            // run.
            var parentNode = checkBox.Tag as Stimulsoft.Report.Wpf.ControlsV2.NodeTreeViewItem;
            if (parentNode != null)
            {
                this.Lock = true;
                //Раскрытие родительского элемента чтобы активировать ленивую загрузку дочерних элементов.
                if (parentNode.Items.Count == 1 && parentNode.Items[0] is Stimulsoft.Report.Wpf.ControlsV2.NopTreeViewItem)
                {
                    parentNode.IsExpanded = true;
                }
                foreach (Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem node in parentNode.Items)
                {
                    var item = node as Stimulsoft.Report.Wpf.ControlsV2.NodeTreeViewItem;
                    // Only children without items of their own are set. A child with sub-items
                    // keeps its state until RefreshCheckBoxState recomputes it from its own
                    // children.
                    if (item != null && item.Items.Count == 0)
                    {
                        // Only leaves whose state differs are changed and reported, so
                        // AfterChecked fires once for each real change.
                        if (item.GetCheckBox().IsChecked != isChecked)
                        {
                            item.IsChecked = isChecked;
                            if (this.AfterChecked != null) this.AfterChecked(node);
                        }
                    }
                }
                this.Lock = false;
            }

            if (flag)
            {
                if (this.AfterChecked != null) this.AfterChecked(parentNode);
                this.checkedUnchecked = false;
            }

            // Runs on every call that passes the Lock check, recomputing every parent checkbox
            // bottom-up.
            this.RefreshCheckBoxState();
        }
        #endregion

        /// <summary>
        /// Expects the header to be a StackPanel whose first child is the checkbox. Any other kind
        /// of header yields null, and a first child of another type throws InvalidCastException.
        /// </summary>
        public Stimulsoft.Report.Wpf.ControlsV2.StiCheckBox GetCheckBox(Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem node)
        {
            var panel = node.Header as System.Windows.Controls.StackPanel;
            if (panel == null) return null;
            return (Stimulsoft.Report.Wpf.ControlsV2.StiCheckBox)panel.Children[0];
        }

        /// <summary>
        /// Обновление состояния CheckBox'ов.
        /// </summary>
        private void RefreshCheckBoxState()
        {
            // Lock keeps the states assigned during the refresh from re-entering the checked
            // handler.
            this.Lock = true;
            foreach (Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem node in this.tvColumns.Items)
            {
                var checkBox = GetCheckBox(node);
                // Top-level nodes without a checkbox header are skipped.
                if (checkBox != null) checkBox.IsChecked = CalculateCheckBoxState(node.Items);
            }
            this.Lock = false;
        }

        /// <summary>
        /// Рекурсивно вычисляет состояние CheckBox'ов.
        /// </summary>
        /// <returns>Возвращает состояние CheckBox'а.</returns>
        private bool? CalculateCheckBoxState(System.Windows.Controls.ItemCollection items)
        {
            // counter holds the number of checked children. An indeterminate child sets it to
            // int.MinValue, which the later increments can never bring back to 0 or items.Count,
            // so the result is null. Example: checked, checked, unchecked gives 2, which is
            // neither 0 nor 3, so null. Three checked children give 3, so true.
            int counter = 0;
            foreach (Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem item in items)
            {
                // A child without a checkbox counts as unchecked, so it keeps its parent from
                // becoming fully checked.
                bool? isChecked = false;
                var checkBox = GetCheckBox(item);
                if (checkBox != null)
                {
                    if (item.Items.Count > 0)
                    {
                        // A child with children is rewritten from them first, so states settle
                        // from the leaves upward before the child is counted.
                        checkBox.IsChecked = CalculateCheckBoxState(item.Items);
                    }
                    isChecked = checkBox.IsChecked;
                }

                if (isChecked == true)
                {
                    counter++;
                }
                else if (isChecked == null)
                {
                    counter = int.MinValue;
                }
            }

            //Если в коллекции не указано ни одного элемента.
            if (counter == 0) return false;
            //Если все элементы в коллекции отмечены.
            if (counter == items.Count) return true;
            // Some but not all children are checked, or at least one child is indeterminate. An
            // empty collection has already returned false above.
            return null;
        }
    }
    #endregion
}
