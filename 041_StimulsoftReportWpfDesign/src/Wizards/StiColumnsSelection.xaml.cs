/*
 * Builds a check-box tree of data source and business object columns from one of two inputs: the
 * checked collections, which take priority and show several sources, or a single selected data
 * source and business object. Build rebuilds the tree from whichever input is active. Checking an
 * item passes its state to the leaf children of its node, and one AfterChecked event is raised for
 * each user action. ColumnIsSelect reports whether any data column is checked.
 */
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.WpfDesign.Dictionary;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Windows.Controls.Primitives;
using Node = Stimulsoft.Controls.Wpf.Node;

namespace Stimulsoft.Report.WpfDesign.Wizards
{
    /// <summary>
    /// Interaction logic for StiColumnsSelection.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiColumnsSelection : System.Windows.Controls.UserControl
    {
        #region Events
        /// <summary>
        /// A bubbling routed event, raised from TreeViewCheckBoxItem_CheckedUnchecked with the
        /// toggled node as its source.
        /// </summary>
        public static readonly RoutedEvent AfterCheckedEvents = EventManager.RegisterRoutedEvent("AfterChecked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(StiColumnsSelection));
        public event RoutedEventHandler AfterChecked
        {
            add { AddHandler(AfterCheckedEvents, value); }
            remove { RemoveHandler(AfterCheckedEvents, value); }
        }
        #endregion

        #region Fields
        StiDataSource selectedDataSource;
        StiBusinessObject selectedBusinessObject;

        StiDataSourcesCollection checkedDataSources;
        StiBusinessObjectsCollection checkedBusinessObjects;

        /// <summary>
        /// Set while a check change is being handled, so that the nested Checked/Unchecked events
        /// from child check boxes do not raise AfterChecked again.
        /// </summary>
        bool checkedUnchecked;
        #endregion

        #region Properties
        [Browsable(false)]
        public StiDataSource SelectedDataSource
        {
            get
            {
                return this.selectedDataSource;
            }
            set
            {
                // Assigning null clears the field but leaves the current tree unchanged.
                this.selectedDataSource = value;
                if (value != null)
                {
                    this.Build();
                }
            }
        }

        [Browsable(false)]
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
                {
                    this.Build();
                }
            }
        }

        [Browsable(false)]
        public StiDataSourcesCollection CheckedDataSources
        {
            get
            {
                return this.checkedDataSources;
            }
            set
            {
                // A non-null value makes Build take the checked-collections branch, which
                // overrides any selected source.
                this.checkedDataSources = value;
                if (value != null)
                {
                    this.Build();
                }
            }
        }

        [Browsable(false)]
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
                {
                    this.Build();
                }
            }
        }

        public StiTreeView Columns
        {
            get
            {
                return this.tvColumns;
            }
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.btMarkAll.Content = StiLocalization.Get("Wizards", "MarkAll").Replace("&", "");
            this.btReset.Content = StiLocalization.Get("Wizards", "Reset").Replace("&", "");
        }

        internal void SetCheckedDataSourcesOrBusinessObjects(StiDataSourcesCollection ds /*null*/, StiBusinessObjectsCollection bo /*null*/)
        {
            // Both fields are set before one Build, whereas setting the two properties one after
            // the other would build twice.
            this.checkedDataSources = ds;
            this.checkedBusinessObjects = bo;
            if (ds != null || bo != null)
                this.Build();
        }

        public void SetDataSourceOrBusinessObject(StiDataSource ds /*null*/, StiBusinessObject bi /*null*/)
        {
            this.selectedDataSource = ds;
            this.selectedBusinessObject = bi;
            if (ds != null || bi != null)
                this.Build();
        }

        public void Build()
        {
            // With a checked collection present, the selected source and business object are
            // ignored.
            if (this.checkedDataSources != null || this.checkedBusinessObjects != null)
            {
                // Current root items are indexed by Tag, so sources that stay checked keep their
                // existing items, with their check states, instead of being rebuilt.
                var treeViewItems = new Hashtable();

                foreach (StiTreeViewItem tvItem in this.tvColumns.Items)
                {
                    treeViewItems[tvItem.Tag] = tvItem;
                }

                // Roots whose source is no longer in a checked collection are dropped here,
                // because only matched or newly built items are added back.
                this.tvColumns.Items.Clear();

                #region DataSources
                if (this.checkedDataSources != null)
                {
                    foreach (StiDataSource ds in this.checkedDataSources)
                    {
                        StiTreeViewItem tvItem = treeViewItems[ds] as StiTreeViewItem;
                        if (tvItem != null)
                        {
                            this.tvColumns.Items.Add(tvItem);
                            tvItem.IsExpanded = true;
                        }
                        else
                        {
                            this.BuildDataSource(ds);
                        }
                    }
                }
                #endregion

                #region BusinessObjects
                if (this.checkedBusinessObjects != null)
                {
                    foreach (StiBusinessObject bo in this.checkedBusinessObjects)
                    {
                        StiTreeViewItem tvItem = treeViewItems[bo] as StiTreeViewItem;
                        if (tvItem != null)
                        {
                            this.tvColumns.Items.Add(tvItem);
                            tvItem.IsExpanded = true;
                        }
                        else
                        {
                            this.BuildDataSource(bo);
                        }
                    }
                }
                #endregion
            }
            else
            {
                this.tvColumns.Items.Clear();
                // When both are set, the business object is listed above the data source.
                if (this.selectedBusinessObject != null)
                {
                    this.BuildDataSource(this.selectedBusinessObject);
                }
                if (this.selectedDataSource != null)
                {
                    this.BuildDataSource(this.selectedDataSource);
                }
            }
        }

        public void BuildDataSource(StiDataSource dataSource)
        {            
            var builder = new StiWpfDataBuilder();
            
            var tvItem = new NodeTreeViewItem();

            var fakeNode = new Node();
            
            // The builder fills the node through ref. The null check below covers the case where
            // it leaves no node behind.
            builder.BuildDataSource(dataSource, ref fakeNode, true);

            if (fakeNode != null)
            {
                fakeNode.AttachTo(tvItem, true, false);
            }

            this.tvColumns.Items.Add(tvItem);

            // Every root item is expanded on each call, not only the new one.
            foreach (StiTreeViewItem tvI in this.tvColumns.Items)
            {
                tvI.IsExpanded = true;
            }
        }

        public void BuildDataSource(StiBusinessObject dataSource)
        {            
            StiWpfDataBuilder builder = new StiWpfDataBuilder();
            string strName;
            // The alias is shown in brackets only when it is non-empty and differs from the name;
            // for example, Name "Orders" with Alias "Sales" gives "Orders [Sales]".
            if (!string.IsNullOrEmpty(dataSource.Alias) && dataSource.Alias != dataSource.Name)
                strName = string.Format("{0} [{1}]", dataSource.Name, dataSource.Alias);
            else
                strName = dataSource.Name;
            var tvItem = NodeTreeViewItem.GetCheckedNodeTreeViewItem(strName, StiControlsWpfImages.Dictionary.BusinessObject());
            // The Tag lets Build match this item to its business object and reuse it.
            tvItem.Tag = dataSource;

            builder.BuildBusinessObject(dataSource, tvItem, true, true);
            
            this.tvColumns.Items.Add(tvItem);

            foreach (StiTreeViewItem tvI in this.tvColumns.Items)
            {
                tvI.IsExpanded = true;
            }
        }

        /// <summary>
        /// Searches depth-first and returns true at the first checked node whose Tag is a
        /// StiDataColumn. Items that are not NodeTreeViewItem are skipped, together with their
        /// children.
        /// </summary>
        private bool ColumnsIsSelected(ItemCollection nodes)
        {
            foreach (StiTreeViewItem item in nodes)
            {
                var node = item as NodeTreeViewItem;
                if (node != null)
                {
                    if (node.Tag is StiDataColumn)
                    {
                        if (node.IsChecked) return true;
                    }
                    bool value = ColumnsIsSelected(node.Items);
                    if (value) return true;
                }
            }
            return false;
        }

        public bool ColumnIsSelect()
        {
            return this.ColumnsIsSelected(this.tvColumns.Items);
        }
        #endregion

        #region Handlers

        private void btMarkAll_Click(object sender, RoutedEventArgs e)
        {
            // Only root items are set directly; their leaf children follow through the Checked
            // handler.
            foreach (StiTreeViewItem tvItem in this.tvColumns.Items)
            {
                var node = tvItem as NodeTreeViewItem;
                if (node != null)
                {
                    node.IsChecked = true;
                }
            }
        }

        private void btReset_Click(object sender, RoutedEventArgs e)
        {
            foreach (StiTreeViewItem tvItem in this.tvColumns.Items)
            {
                var node = tvItem as NodeTreeViewItem;
                if (node != null)
                {
                    node.IsChecked = false;
                }
            }
        }

        private void TreeViewCheckBoxItem_CheckedUnchecked(object sender, RoutedEventArgs e)
        {
            bool raiseEvents = false;
            // Only the outermost call claims the flag. Calls from child check boxes toggled below
            // see it already set and do not raise the event.
            if (!this.checkedUnchecked)
            {
                this.checkedUnchecked = true;
                raiseEvents = true;
            }

            var checkBox = e.OriginalSource as StiCheckBox;
            if (checkBox == null)
            {
                // The flag is cleared even when this is a nested call.
                this.checkedUnchecked = false;
                return;
            }

            var isChecked = checkBox.IsChecked.GetValueOrDefault();

            var node = checkBox.Tag as NodeTreeViewItem;
            if (node != null)
            {
                // Only leaf children, those with no items of their own, take the new state; child
                // nodes that have children keep theirs.
                foreach (StiTreeViewItem item in node.Items)
                {
                    if (item is NodeTreeViewItem && item.Items.Count == 0)
                    {
                        ((NodeTreeViewItem)item).IsChecked = isChecked;
                    }
                }
            }

            if (raiseEvents)
            {
                // The node can be null when the check box Tag is not a NodeTreeViewItem; the event
                // is still raised with a null source.
                var evnt = new RoutedEventArgs(AfterCheckedEvents, node);
                RaiseEvent(evnt);
                this.checkedUnchecked = false;
            }

        }
        #endregion

        #region Constructor
        public StiColumnsSelection()
        {
            this.InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // Support right-button click.
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.tvColumns);

            this.Localize();

            // Handlers are attached to the tree, so Checked and Unchecked events bubbling from any
            // check box inside it arrive here.
            this.tvColumns.AddHandler(ToggleButton.CheckedEvent, new RoutedEventHandler(this.TreeViewCheckBoxItem_CheckedUnchecked));
            this.tvColumns.AddHandler(ToggleButton.UncheckedEvent, new RoutedEventHandler(this.TreeViewCheckBoxItem_CheckedUnchecked));
            
            this.checkedUnchecked = false;
        }
        #endregion
    }
}
