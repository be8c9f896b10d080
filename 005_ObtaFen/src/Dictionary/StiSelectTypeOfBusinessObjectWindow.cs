/*
 * A dialog that lets the user either pick entries from the report's business objects store or pick
 * nested business-object columns of a given parent business object. The constructor stores the
 * report and parent, localizes the texts and preselects a mode through two radio buttons. The two
 * trees are filled once, in the Loaded handler, and each tree is enabled only while its radio
 * button is checked. After OK sets DialogResult, the caller reads GetColumns or
 * GetBusinessObjectsData, which collect the Tag of each checked child under the tree's first root
 * node.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using ObtaFen.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Логика взаимодействия для StiSelectTypeOfBusinessObjectWindow.xaml
    /// </summary>
    public sealed partial class StiSelectTypeOfBusinessObjectWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Parent whose nested business-object columns fill the child tree; when null, child mode
        /// cannot be chosen.
        /// </summary>
        private StiBusinessObject parentBusinessObject = null;
        private StiReport report = null;
        #endregion

        public StiSelectTypeOfBusinessObjectWindow(StiReport report, StiBusinessObject parentBusinessObject)
        {
            InitializeComponent();

            // In the WPF designer it returns before anything reads report or parent, so the window
            // can render there without them.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            Icon = StiDesignerIconHelper.Get();
            this.parentBusinessObject = parentBusinessObject;
            this.report = report;
            Localize();
            // The store tree starts enabled only when the store has at least one entry.
            this.treeViewBusinessObjectsStore.IsEnabled = report.BusinessObjectsStore.Count > 0;
            this.radioButtonChildOfBusinessObject.IsEnabled = this.parentBusinessObject != null;
            this.treeViewBusinessObjects.IsEnabled = this.parentBusinessObject != null;
            // With a parent, child mode is preselected; otherwise new-object mode is, since the
            // next line sets the other button to the opposite value.
            this.radioButtonChildOfBusinessObject.IsChecked = this.parentBusinessObject != null;
            this.radioButtonNewBusinessObject.IsChecked = !this.radioButtonChildOfBusinessObject.IsChecked;
        }

        /// <summary>
        /// Each tree follows its own radio button; GetValueOrDefault treats a null (indeterminate)
        /// IsChecked as unchecked.
        /// </summary>
        private void CheckState()
        {
            this.treeViewBusinessObjectsStore.IsEnabled = this.radioButtonNewBusinessObject.IsChecked.GetValueOrDefault();
            this.treeViewBusinessObjects.IsEnabled = this.radioButtonChildOfBusinessObject.IsChecked.GetValueOrDefault();
        }

        /// <summary>
        /// Reads only the direct children of the first root, skipping items that are not
        /// NodeTreeViewItem. For example, with three nested columns of which two are checked, it
        /// returns those two columns. It returns an empty collection if the tree has no root yet.
        /// </summary>
        public StiDataColumnsCollection GetColumns()
        {
            StiDataColumnsCollection columns = new StiDataColumnsCollection();

            if (this.treeViewBusinessObjects.Items.Count > 0)
            {
                foreach (var item in (this.treeViewBusinessObjects.Items[0] as NodeTreeViewItem).Items)
                {
                    NodeTreeViewItem node = item as NodeTreeViewItem;
                    if (node != null)
                    {
                        if (node.IsChecked)
                        {
                            columns.Add(node.Tag as StiDataColumn);
                        }
                    }
                }
            }

            return columns;
        }

        /// <summary>
        /// Returns the StiBusinessObjectData of each checked child of the store tree's root, in
        /// store order.
        /// </summary>
        public List<StiBusinessObjectData> GetBusinessObjectsData()
        {
            List<StiBusinessObjectData> businessObjectsData = new List<StiBusinessObjectData>();

            if (this.treeViewBusinessObjects.Items.Count > 0)
            {
                foreach (NodeTreeViewItem node in (this.treeViewBusinessObjectsStore.Items[0] as NodeTreeViewItem).Items)
                {
                    if (node.IsChecked)
                    {
                        businessObjectsData.Add(node.Tag as StiBusinessObjectData);
                    }
                }
            }

            return businessObjectsData;
        }

        /// <summary>
        /// Each store entry becomes a child node whose Tag holds the entry, which is what
        /// GetBusinessObjectsData later returns. The root's Checked and Unchecked handlers push its
        /// state down to these children.
        /// </summary>
        private void BuildBusinessObjectsStore()
        {
            NodeTreeViewItem rootTreeViewItem = NodeTreeViewItem.GetCheckedNodeTreeViewItem(StiLocalization.Get("Report", "BusinessObjects"), StiControlsWpfImages.Dictionary.BusinessObject());
            rootTreeViewItem.Checked += this.TreeViewItem_CheckedUnchecked;
            rootTreeViewItem.Unchecked += this.TreeViewItem_CheckedUnchecked;
            this.treeViewBusinessObjectsStore.Items.Add(rootTreeViewItem);

            foreach (StiBusinessObjectData data in this.report.BusinessObjectsStore)
            {
                NodeTreeViewItem businessObjectNode = NodeTreeViewItem.GetCheckedNodeTreeViewItem(data.Name, StiControlsWpfImages.Dictionary.BusinessObject());
                businessObjectNode.Tag = data;
                rootTreeViewItem.Items.Add(businessObjectNode);
            }

            StiTreeViewHelper.ExpandAll(this.treeViewBusinessObjectsStore);
        }

        /// <summary>
        /// Here the handlers are attached to the root's check box rather than to the item, and only
        /// the root gets them.
        /// </summary>
        private void BuildChildBusinessObjects()
        {
            NodeTreeViewItem rootTreeViewItem = NodeTreeViewItem.GetCheckedNodeTreeViewItem(StiLocalization.Get("Report", "BusinessObjects"), StiControlsWpfImages.Dictionary.BusinessObject());
            this.treeViewBusinessObjects.Items.Add(rootTreeViewItem);
            StiCheckBox checkBoxes = rootTreeViewItem.GetCheckBox();
            checkBoxes.Checked += this.BusinessObjects_Checked;
            checkBoxes.Unchecked += this.BusinessObjects_Unchecked;

            if (this.parentBusinessObject != null)
            {
                object data = this.parentBusinessObject.GetBusinessObjectData();
                if (data != null)
                {
                    // The second argument is passed as true to the helper; the columns are then
                    // filtered below.
                    StiDataColumnsCollection columns = StiBusinessObjectHelper.GetColumnsFromData(data, true);

                    foreach (StiDataColumn column in columns)
                    {
                        // Only columns whose type is not a plain data column are listed, so the
                        // tree shows nested business objects. If the parent or its data is null,
                        // the root stays without children.
                        if (!StiBusinessObjectHelper.IsDataColumn(column.Type))
                        {
                            NodeTreeViewItem businessObjectColumn = NodeTreeViewItem.GetCheckedNodeTreeViewItem(column.Name, StiControlsWpfImages.Dictionary.BusinessObject());
                            businessObjectColumn.Tag = column;
                            rootTreeViewItem.Items.Add(businessObjectColumn);
                        }
                    }
                }
            }

            StiTreeViewHelper.ExpandAll(this.treeViewBusinessObjects);
        }

        public void Localize()
        {
            this.Title = StiLocalization.Get("FormDictionaryDesigner", "NewBusinessObject");
            // Removing "&" drops the access-key marker from the localized button text.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.radioButtonNewBusinessObject.Content = StiLocalization.Get("FormDictionaryDesigner", "NewBusinessObject");
            this.radioButtonChildOfBusinessObject.Content = StiLocalization.Get("FormDictionaryDesigner", "ChildOfBusinessObject");
        }

        #region Handlers
        /// <summary>
        /// Escape closes without setting DialogResult; marking the key handled stops it from going
        /// on to other handlers.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            // In WPF, setting DialogResult on a window shown as a dialog closes it and returns
            // true to the caller.
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// One handler serves both radio buttons; the sender decides which becomes checked, and the
        /// other is cleared by hand.
        /// </summary>
        private void RadioButtonChildOfBusinessObject_Click(object sender, RoutedEventArgs e)
        {
            if (sender == this.radioButtonNewBusinessObject)
            {
                this.radioButtonNewBusinessObject.IsChecked = true;
                this.radioButtonChildOfBusinessObject.IsChecked = false;
            }
            else
            {
                this.radioButtonNewBusinessObject.IsChecked = false;
                this.radioButtonChildOfBusinessObject.IsChecked = true;
            }

            CheckState();
        }

        /// <summary>
        /// Copies the parent's IsChecked to its direct children only; deeper levels are not
        /// touched.
        /// </summary>
        private void TreeViewItem_CheckedUnchecked(object sender, RoutedEventArgs e)
        {
            NodeTreeViewItem parentTreeViewItem = sender as NodeTreeViewItem;
            if (parentTreeViewItem != null)
            {
                foreach (var item in parentTreeViewItem.Items)
                {
                    NodeTreeViewItem currentTreeViewItem = item as NodeTreeViewItem;
                    if (currentTreeViewItem != null)
                    {
                        currentTreeViewItem.IsChecked = parentTreeViewItem.IsChecked;
                    }
                }
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first means the trees are built only once, even if Loaded fires again
            // when the window re-enters the visual tree.
            this.Loaded -= this.This_Loaded;

            this.BuildBusinessObjectsStore();
            this.BuildChildBusinessObjects();

            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewBusinessObjectsStore);
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewBusinessObjects);

            // Focus goes to the tree of the preselected mode.
            if (this.radioButtonChildOfBusinessObject.IsChecked.GetValueOrDefault())
                this.treeViewBusinessObjects.Focus();

            else if (this.radioButtonNewBusinessObject.IsChecked.GetValueOrDefault())
                this.treeViewBusinessObjectsStore.Focus();
        }

        /// <summary>
        /// Climbs from the check box through its StackPanel parent to the owning NodeTreeViewItem.
        /// These hard casts throw if the item's template layout differs. Then it checks every
        /// child's box.
        /// </summary>
        private void BusinessObjects_Checked(object sender, RoutedEventArgs e)
        {
            var value = (StiCheckBox)sender;
            var item =
                (NodeTreeViewItem)
                    ((System.Windows.Controls.StackPanel)value.Parent).Parent;
            foreach (NodeTreeViewItem node in item.Items)
                node.GetCheckBox().IsChecked = true;
        }

        /// <summary>
        /// Mirrors BusinessObjects_Checked, clearing each child's check box instead.
        /// </summary>
        private void BusinessObjects_Unchecked(object sender, RoutedEventArgs e)
        {
            var value = (StiCheckBox)sender;
            var item =
                (NodeTreeViewItem)
                    ((System.Windows.Controls.StackPanel)value.Parent).Parent;
            foreach (NodeTreeViewItem node in item.Items)
                node.GetCheckBox().IsChecked = false;
        }
        #endregion
    }
}
