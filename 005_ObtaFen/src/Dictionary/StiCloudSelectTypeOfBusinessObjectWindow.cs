/*
 * Lets the user start a new business object from entries of the report's BusinessObjectsStore, or
 * make one a child of an existing business object from its columns. Each choice has its own tree
 * with a single root, and the radio buttons decide which tree is enabled. The constructor sets the
 * starting enabled and checked states from whether a parent is given. The trees are built once, on
 * Loaded. Checking a root sets all its direct children to the same value. After OK, the caller
 * reads GetColumns or GetBusinessObjectsData.
 */
using ObtaFen.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.Dictionary
{
    public sealed partial class StiCloudSelectTypeOfBusinessObjectWindow : StiWindow
    {
        #region Fields
        private StiBusinessObject parentBusinessObject;
        private StiReport report;
        #endregion

        #region Methods.Events
        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void ButtonOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Setting DialogResult closes the dialog with a true result. The caller then reads the
            // selection through the public getters.
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }

        private void RadioButtonNewBusinessObject_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.CheckState();
        }

        /// <summary>
        /// Used for the store tree's root. It copies the root's IsChecked one level down, to its
        /// direct children only.
        /// </summary>
        private void TreeViewItem_CheckedUnchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            var item = sender as NodeTreeViewItem;
            if (item != null)
            {
                foreach (StiTreeViewItem child in item.Items)
                {
                    var node = child as NodeTreeViewItem;
                    if (node != null)
                    {
                        node.IsChecked = item.IsChecked;
                    }
                }
            }
        }

        /// <summary>
        /// Builds both trees before the selection helpers are attached. It then focuses the tree
        /// that matches the checked radio button.
        /// </summary>
        private void This_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Loaded -= This_Loaded;

            this.BuildBusinessObjectsStore();
            this.BuildChildBusinessObjects();

            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewBusinessObjectsStore);
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewBusinessObjects);

            if (this.radioButtonChildOfBusinessObject.IsChecked == true)
                this.treeViewBusinessObjects.Focus();
            else if (this.radioButtonNewBusinessObject.IsChecked == true)
                this.treeViewBusinessObjectsStore.Focus();
        }

        private void BusinessObjects_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            var checkBox = (StiCheckBox)sender;
            // Relies on the header layout: the check box sits inside a StackPanel, which is itself
            // the header of the root NodeTreeViewItem. A different layout would make this cast
            // throw.
            var root = (NodeTreeViewItem)((System.Windows.Controls.StackPanel)checkBox.Parent).Parent;

            // Sets each child's check box directly. Only direct children of the root are changed.
            foreach (NodeTreeViewItem item in root.Items)
            {
                item.GetCheckBox().IsChecked = true;
            }
        }

        private void BusinessObjects_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            var checkBox = (StiCheckBox)sender;
            var root = (NodeTreeViewItem)((System.Windows.Controls.StackPanel)checkBox.Parent).Parent;

            foreach (NodeTreeViewItem item in root.Items)
            {
                item.GetCheckBox().IsChecked = false;
            }
        }
        #endregion

        #region Methods
        private void CheckState()
        {
            // Enables only the tree whose radio button is checked. A null radio state counts as
            // unchecked, which disables that tree.
            this.treeViewBusinessObjectsStore.IsEnabled = this.radioButtonNewBusinessObject.IsChecked.GetValueOrDefault();
            this.treeViewBusinessObjects.IsEnabled = this.radioButtonChildOfBusinessObject.IsChecked.GetValueOrDefault();
        }

        /// <summary>
        /// Looks only at the direct children of the first root. Each checked child is added as the
        /// StiDataColumn stored in its Tag. If no parent business object was given, the root has no
        /// children and the collection is empty.
        /// </summary>
        public StiDataColumnsCollection GetColumns()
        {
            var columns = new StiDataColumnsCollection();

            if (this.treeViewBusinessObjects.Items.Count > 0)
            {
                var root = (NodeTreeViewItem)this.treeViewBusinessObjects.Items[0];
                foreach (var item in root.Items)
                {
                    var node = item as NodeTreeViewItem;

                    if (node != null && node.IsChecked)
                    {
                        columns.Add(node.Tag as StiDataColumn);
                    }
                }
            }

            return columns;
        }

        /// <summary>
        /// Returns the StiBusinessObjectData of each checked child under the store tree's root. The
        /// list is empty when nothing is checked.
        /// </summary>
        public System.Collections.Generic.List<StiBusinessObjectData> GetBusinessObjectsData()
        {
            var businessObjectsData = new System.Collections.Generic.List<StiBusinessObjectData>();

            if (this.treeViewBusinessObjects.Items.Count > 0)
            {
                var root = (NodeTreeViewItem)this.treeViewBusinessObjectsStore.Items[0];
                foreach (NodeTreeViewItem item in root.Items)
                {
                    if (item.IsChecked)
                    {
                        businessObjectsData.Add(item.Tag as StiBusinessObjectData);
                    }
                }
            }

            return businessObjectsData;
        }

        private void BuildBusinessObjectsStore()
        {
            var root = NodeTreeViewItem.GetCheckedNodeTreeViewItem(Stimulsoft.Base.Localization.StiLocalization.Get("Report", "BusinessObjects"), StiDesignerWpfImages.Dictionary16.BusinessObject().ToDesignerImage());
            root.Checked += TreeViewItem_CheckedUnchecked;
            root.Unchecked += TreeViewItem_CheckedUnchecked;
            this.treeViewBusinessObjectsStore.Items.Add(root);

            // One node per store entry, tagged with its data. GetBusinessObjectsData later reads
            // that tag back.
            foreach (StiBusinessObjectData data in this.report.BusinessObjectsStore)
            {
                var item = NodeTreeViewItem.GetCheckedNodeTreeViewItem(data.Name, StiDesignerWpfImages.Dictionary16.BusinessObject().ToDesignerImage());
                item.Tag = data;
                root.Items.Add(item);
            }

            StiTreeViewHelper.ExpandAll(this.treeViewBusinessObjectsStore);
        }

        private void BuildChildBusinessObjects()
        {
            // Unlike the store root, this root's cascade is wired to its check box events, not to
            // the node's own Checked and Unchecked.
            var root = NodeTreeViewItem.GetCheckedNodeTreeViewItem(Stimulsoft.Base.Localization.StiLocalization.Get("Report", "BusinessObjects"), StiDesignerWpfImages.Dictionary16.BusinessObject().ToDesignerImage());
            this.treeViewBusinessObjects.Items.Add(root);

            var rootCheckBox = root.GetCheckBox();
            rootCheckBox.Checked += BusinessObjects_Checked;
            rootCheckBox.Unchecked += BusinessObjects_Unchecked;

            if (this.parentBusinessObject != null)
            {
                var data = this.parentBusinessObject.GetBusinessObjectData();
                if (data != null)
                {
                    // Only columns that IsDataColumn rejects by type become nodes. Each node keeps
                    // its column in Tag, which GetColumns reads.
                    var columns = StiBusinessObjectHelper.GetColumnsFromData(data, true);
                    foreach (StiDataColumn column in columns)
                    {
                        if (!StiBusinessObjectHelper.IsDataColumn(column.Type))
                        {
                            var item = NodeTreeViewItem.GetCheckedNodeTreeViewItem(column.Name, StiDesignerWpfImages.Dictionary16.BusinessObject().ToDesignerImage());
                            item.Tag = column;
                            root.Items.Add(item);
                        }
                    }
                }
            }

            StiTreeViewHelper.ExpandAll(this.treeViewBusinessObjects);
        }
        #endregion

        #region Localization
        public void Localize()
        {
            this.Title = Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "NewBusinessObject");

            this.buttonOK.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            this.radioButtonNewBusinessObject.Content = Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "NewBusinessObject");
            this.radioButtonChildOfBusinessObject.Content = Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "ChildOfBusinessObject");
        }
        #endregion

        #region Constructors
        public StiCloudSelectTypeOfBusinessObjectWindow(StiReport report, StiBusinessObject parentBusinessObject)
        {
            this.InitializeComponent();

            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            this.parentBusinessObject = parentBusinessObject;
            this.report = report;

            this.Localize();

            // The store tree starts disabled when the report's store is empty.
            this.treeViewBusinessObjectsStore.IsEnabled = report.BusinessObjectsStore.Count > 0;
            // With no parent, the child option is disabled and left unchecked. The next line then
            // checks the new-object option as its inverse.
            this.radioButtonChildOfBusinessObject.IsEnabled = this.parentBusinessObject != null;
            this.treeViewBusinessObjects.IsEnabled = this.parentBusinessObject != null;
            this.radioButtonChildOfBusinessObject.IsChecked = this.parentBusinessObject != null;
            this.radioButtonNewBusinessObject.IsChecked = !this.radioButtonChildOfBusinessObject.IsChecked;
        }
        #endregion
    }
}
