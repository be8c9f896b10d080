/*
 * Dialog for adding business objects in one of two ways: by checking entries from the report's
 * business-object store, or by checking child columns of a given parent business object. Each
 * choice has its own tree, and each tree has a single checkable root node with the candidates
 * directly beneath it. The radio buttons switch which tree is enabled through CheckState. The
 * constructor stores the report and parent first, because the two build methods read those fields.
 * After the dialog returns true, the caller reads the checked entries through
 * GetBusinessObjectsData or GetColumns. Window size and position are loaded when the window opens
 * and saved when it closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Report.WpfDesign.Dictionary
{
    #region StiSelectTypeOfBusinessObjectWindow.xaml.cs
    public partial class StiSelectTypeOfBusinessObjectWindow : StiWindow
    {
        #region Fields
        private StiBusinessObject parentBusinessObject;
        private StiReport report;
        #endregion

        #region Methods
        /// <summary>
        /// Enables the tree that belongs to the checked radio button and disables the other. An
        /// unset radio button counts as unchecked.
        /// </summary>
        private void CheckState()
        {
            this.treeViewBusinessObjectsStore.IsEnabled = this.radioButtonNewBusinessObject.IsChecked.GetValueOrDefault();
            this.treeViewBusinessObjects.IsEnabled = this.radioButtonChildOfBusinessObject.IsChecked.GetValueOrDefault();
        }

        /// <summary>
        /// Collects the checked direct children of the child tree's root, taking each one's Tag as
        /// a data column. Deeper items and items that are not NodeTreeViewItem are ignored. An
        /// empty tree gives an empty collection.
        /// </summary>
        public StiDataColumnsCollection GetColumns()
        {
            var result = new StiDataColumnsCollection();
            if (this.treeViewBusinessObjects.Items.Count > 0)
            {
                foreach (StiTreeViewItem childItem in ((NodeTreeViewItem)this.treeViewBusinessObjects.Items[0]).Items)
                {
                    var item = childItem as NodeTreeViewItem;
                    if (item != null)
                    {
                        if (item.IsChecked)
                        {
                            result.Add(item.Tag as StiDataColumn);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the checked store entries, taking each one's Tag as business-object data, in
        /// tree order.
        /// </summary>
        public List<StiBusinessObjectData> GetBusinessObjectsData()
        {

            var result = new List<StiBusinessObjectData>();
            if (this.treeViewBusinessObjects.Items.Count > 0)
            {
                foreach (NodeTreeViewItem item in ((NodeTreeViewItem)this.treeViewBusinessObjectsStore.Items[0]).Items)
                {
                    if (item.IsChecked)
                    {
                        result.Add(item.Tag as StiBusinessObjectData);
                    }
                }
            }
            return result;
        }

        private void BuildBusinessObjectsStore()
        {
            var rootItem = NodeTreeViewItem.GetCheckedNodeTreeViewItem(StiLocalization.Get("Report", "BusinessObjects"), StiControlsWpfImages.Dictionary.BusinessObject());
            // Checking or unchecking the root cascades to its children. Only the store tree's root
            // is wired this way.
            rootItem.Checked += this.treeViewItemCheckedUnchecked;
            rootItem.Unchecked += this.treeViewItemCheckedUnchecked;
            this.treeViewBusinessObjectsStore.Items.Add(rootItem);

            // Every entry in the report's store becomes a checkable node, tagged with its data so
            // GetBusinessObjectsData can return it.
            foreach (StiBusinessObjectData item in this.report.BusinessObjectsStore)
            {
                var nodeItem = NodeTreeViewItem.GetCheckedNodeTreeViewItem(item.Name, StiControlsWpfImages.Dictionary.BusinessObject());
                nodeItem.Tag = item;
                rootItem.Items.Add(nodeItem);
            }
            Stimulsoft.Report.Wpf.StiTreeViewHelper.ExpandAll(this.treeViewBusinessObjectsStore);
        }

        private void BuildChildBusinessObjects()
        {
            var rootItem = NodeTreeViewItem.GetCheckedNodeTreeViewItem(StiLocalization.Get("Report", "BusinessObjects"), StiControlsWpfImages.Dictionary.BusinessObject());
            this.treeViewBusinessObjects.Items.Add(rootItem);

            // Without a parent business object, this tree holds only its root.
            if (this.parentBusinessObject != null)
            {
                var data = this.parentBusinessObject.GetBusinessObjectData();
                if (data != null)
                {
                    var columns = StiBusinessObjectHelper.GetColumnsFromData(data, true);
                    foreach (StiDataColumn column in columns)
                    {
                        // Only columns for which IsDataColumn is false are listed, so ordinary
                        // data columns cannot be chosen here.
                        if (!StiBusinessObjectHelper.IsDataColumn(column.Type))
                        {
                            var nodeItem = NodeTreeViewItem.GetCheckedNodeTreeViewItem(column.Name, StiControlsWpfImages.Dictionary.BusinessObject());
                            nodeItem.Tag = column;
                            rootItem.Items.Add(nodeItem);
                        }
                    }
                }
            }
            Stimulsoft.Report.Wpf.StiTreeViewHelper.ExpandAll(this.treeViewBusinessObjects);
        }

        private void Localize()
        {
            base.Title = StiLocalization.Get("FormDictionaryDesigner", "NewBusinessObject");

            this.radioButtonNewBusinessObject.Content = StiLocalization.Get("FormDictionaryDesigner", "NewBusinessObject");
            this.radioButtonChildOfBusinessObject.Content = StiLocalization.Get("FormDictionaryDesigner", "ChildOfBusinessObject");

            // Strips the ampersand accelerator markers from the localized button text.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");
        }
        #endregion

        #region Handlers
        private void buttonOkClick(object sender, RoutedEventArgs e)
        {
            base.DialogResult = true;
        }

        private void radioButtonNewBusinessObjectChecked(object sender, RoutedEventArgs e)
        {
            CheckState();
        }

        /// <summary>
        /// Copies the sender's checked state to its immediate children only. Grandchildren are not
        /// changed.
        /// </summary>
        private void treeViewItemCheckedUnchecked(object sender, RoutedEventArgs e)
        {
            var item = sender as NodeTreeViewItem;
            if (item != null)
            {
                foreach (StiTreeViewItem childItem in item.Items)
                {
                    var node = childItem as NodeTreeViewItem;
                    if (node != null)
                    {
                        node.IsChecked = item.IsChecked;
                    }
                }
            }
        }

        private void ThisClosed(object sender, EventArgs e)
        {
            StiWindowHelper.SaveStateWindow(this, System.Drawing.Size.Empty);
        }
        #endregion

        public StiSelectTypeOfBusinessObjectWindow(StiReport report, StiBusinessObject parentBusinessObject)
        {
            this.InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            Wpf.StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewBusinessObjectsStore);
            Wpf.StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewBusinessObjects);

            this.parentBusinessObject = parentBusinessObject;
            this.report = report;

            Localize();

            StiWindowHelper.LoadStateWindow(this, System.Drawing.Size.Empty, false);

            // The store tree starts disabled when the report's store is empty.
            this.treeViewBusinessObjectsStore.IsEnabled = report.BusinessObjectsStore.Count > 0;
            this.radioButtonChildOfBusinessObject.IsEnabled = this.parentBusinessObject != null;
            this.treeViewBusinessObjects.IsEnabled = this.parentBusinessObject != null;

            // The child option is preselected when a parent exists, and the new option otherwise.
            // Both IsChecked values are assigned non-null values here, so the .Value reads below
            // hold.
            this.radioButtonChildOfBusinessObject.IsChecked = this.parentBusinessObject != null;
            this.radioButtonNewBusinessObject.IsChecked = !this.radioButtonChildOfBusinessObject.IsChecked;

            if (this.radioButtonChildOfBusinessObject.IsChecked.Value) this.treeViewBusinessObjects.Focus();
            if (this.radioButtonNewBusinessObject.IsChecked.Value) this.treeViewBusinessObjectsStore.Focus();

            // Built after the fields are set and the enabled states are chosen, because both
            // methods read report and parentBusinessObject.
            BuildBusinessObjectsStore();
            BuildChildBusinessObjects();
        }
    }
    #endregion
}
