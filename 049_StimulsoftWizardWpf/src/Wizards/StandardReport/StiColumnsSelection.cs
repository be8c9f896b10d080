/*
 * Shows the columns of one or more data sources as a tree of check boxes and reports check changes
 * through AfterChecked. Setting a single selected source or a collection of checked sources calls
 * Build. When the collection is set, it takes precedence, and its top nodes are reused instead of
 * being built again. One handler receives the Checked and Unchecked events that bubble up from any
 * check box in the tree. It copies the new state to the leaf children, raises the event, and then
 * recomputes each top node's box from its children. The Lock and checkedUnchecked flags keep the
 * handler from reacting to these programmatic changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Controls.Primitives;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Wizard.Wpf.Dictionary;

namespace Stimulsoft.Wizard.Wpf.Wizards.StandardReport
{
    #region Delegates
    /// <summary>
    /// Receives the node whose check state changed.
    /// </summary>
    public delegate void StiColumnsSelectionChanged(StiTreeViewItem node);
    #endregion

    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed partial class StiColumnsSelection : UserControl, IComponentConnector
    {
        #region Events
        /// <summary>
        /// Raised once for each leaf child whose state is copied from its parent, then for the node
        /// the event came from.
        /// </summary>
        public event StiColumnsSelectionChanged AfterChecked;
        #endregion

        #region Fields
        /// <summary>
        /// Set by the outermost run of the check handler, so only that run reports the node itself
        /// through AfterChecked.
        /// </summary>
        private bool checkedUnchecked;
        /// <summary>
        /// While set, the check handler returns at once. It covers the check changes made during
        /// propagation and during the state refresh.
        /// </summary>
        private bool Lock;
        #endregion

        #region Properites
        private Stimulsoft.Report.Dictionary.StiDataSource selectedDataSource = null;
        /// <summary>
        /// A non-null value rebuilds the tree, but this source is shown only while
        /// CheckedDataSources is null.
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
                    this.Build();
                }
            }
        }

        private Stimulsoft.Report.Dictionary.StiDataSourcesCollection checkedDataSources = null;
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
                    this.Build();
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Has the same effect as the CheckedDataSources setter.
        /// </summary>
        internal void SetCheckedDataSources(Stimulsoft.Report.Dictionary.StiDataSourcesCollection ds)
        {
            this.checkedDataSources = ds;
            if (ds != null)
            {
                this.Build();
            }
        }

        /// <summary>
        /// Has the same effect as the SelectedDataSource setter.
        /// </summary>
        public void SetDataSource(Stimulsoft.Report.Dictionary.StiDataSource ds)
        {
            this.selectedDataSource = ds;
            if (ds != null)
            {
                this.Build();
            }
        }

        private void Build()
        {
            if (this.checkedDataSources != null)
            {
                // Maps each existing top node's Tag to the node, so a source still in the
                // collection keeps its node. Nodes without a Tag are dropped.
                Hashtable cache = new Hashtable();
                foreach (StiTreeViewItem node in this.treeViewColumns.Items)
                {
                    if (node.Tag != null) cache[node.Tag] = node;
                }
                this.treeViewColumns.Items.Clear();
                if (this.checkedDataSources != null)
                {
                    foreach (Stimulsoft.Report.Dictionary.StiDataSource dataSource in this.checkedDataSources)
                    {
                        // The tree follows the order of the collection. A source with no cached
                        // node gets a newly built one.
                        StiTreeViewItem item = cache[dataSource] as StiTreeViewItem;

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
            }
            else
            {
                this.treeViewColumns.Items.Clear();
                if (this.selectedDataSource != null)
                {
                    this.BuildDataSource(this.selectedDataSource);
                }
            }
            
            // Every top-level node is marked checked after each rebuild.
            this.buttonMarkAllClick(null, null);
        }

        public void BuildDataSource(Stimulsoft.Report.Dictionary.StiDataSource dataSource)
        {
            StiWpfDataBuilder builder = new StiWpfDataBuilder();
            NodeTreeViewItem dsNode = new NodeTreeViewItem();
            Node dictionaryNode = new Node();
            // dictionaryNode is passed by ref, so the builder may replace it. If it comes back
            // null, an empty node is still added.
            builder.BuildDataSource(dataSource, ref dictionaryNode, true);

            if (dictionaryNode != null)
            {
                dictionaryNode.AttachTo(dsNode, true, false);
            }
            this.treeViewColumns.Items.Add(dsNode);

            // Expands every top node, not only the one just added.
            foreach (StiTreeViewItem child in this.treeViewColumns.Items)
            {
                child.IsExpanded = true;
            }
        }

        internal void buttonMarkAllClick(object sender, RoutedEventArgs e)
        {
            foreach (TreeViewItem node in this.treeViewColumns.Items)
            {
                NodeTreeViewItem dsNode = node as NodeTreeViewItem;
                if (dsNode != null)
                {
                    dsNode.IsChecked = true;
                }
            }
        }

        private void TreeViewCheckBoxItemCheckedUnchecked(object sender, RoutedEventArgs e)
        {
            if (this.Lock) return;

            // True only for the outermost run, which later reports the node and clears the flag.
            bool parentSync = false;
            if (!this.checkedUnchecked)
            {
                this.checkedUnchecked = true;
                parentSync = true;
            }

            // OriginalSource is the check box that raised the routed event; any other source
            // clears the flag and ends the handler.
            StiCheckBox cb = e.OriginalSource as StiCheckBox;
            if (cb == null)
            {
                this.checkedUnchecked = false;
                return;
            }

            // An indeterminate box (null) is treated as unchecked.
            bool check = cb.IsChecked ?? false;

            NodeTreeViewItem node = cb.Tag as NodeTreeViewItem;
            if (node != null)
            {
                this.Lock = true;
                // A node whose single child is a StiTreeViewItem is expanded before its children
                // are updated.
                if (node.Items.Count == 1 && node.Items[0] is StiTreeViewItem)
                {
                    node.IsExpanded = true;
                }

                foreach (TreeViewItem item in node.Items)
                {
                    NodeTreeViewItem sitem = item as NodeTreeViewItem;

                    // Only direct children with no items of their own, and whose box differs, are
                    // changed; deeper levels are not walked. Each change raises AfterChecked for
                    // that child.
                    if (sitem != null && item.Items.Count == 0 && ((ToggleButton)sitem.GetCheckBox()).IsChecked != check)
                    {
                        sitem.IsChecked = check;
                        if (this.AfterChecked != null)
                        {
                            this.AfterChecked(sitem);
                        }
                    }
                }
                this.Lock = false;
            }

            if (parentSync)
            {
                if (this.AfterChecked != null)
                {
                    this.AfterChecked(node);
                }

                this.checkedUnchecked = false;
            }

            // Runs on every pass, nested or not, so the top-level boxes match the new leaf states.
            this.RefreshCheckBoxState();
        }

        public StiCheckBox GetCheckBox(StiTreeViewItem node)
        {
            StackPanel header = node.Header as StackPanel;
            if (header == null) return null;
            // Expects a StackPanel header whose first child is the check box. Another header type
            // yields null, and a different first child makes the cast throw.
            return (StiCheckBox)header.Children[0];
        }

        private void RefreshCheckBoxState()
        {
            // Lock stops the check handler from reacting to the states set below.
            this.Lock = true;
            foreach (StiTreeViewItem node in this.treeViewColumns.Items)
            {
                var checkBox = this.GetCheckBox(node);
                if (checkBox != null)
                    checkBox.IsChecked = this.CalculateCheckBoxState(node.Items);
            }
            this.Lock = false;
        }

        /// <summary>
        /// Returns false when no child is checked (including when there are no children), true when
        /// all are, and null otherwise. A child with items of its own first gets its box set
        /// recursively from them. Children without a check box count as unchecked.
        /// </summary>
        private bool? CalculateCheckBoxState(ItemCollection items)
        {
            int countNull = 0;

            foreach (StiTreeViewItem node in items)
            {
                bool? checkState = false;

                StiCheckBox checkBox = this.GetCheckBox(node);
                if (checkBox != null)
                {
                    if (node.Items.Count > 0)
                    {
                        checkBox.IsChecked = this.CalculateCheckBoxState(node.Items);
                    }

                    checkState = checkBox.IsChecked;
                }

                if (checkState == true)
                {
                    countNull++;
                }
                else if (checkState == null)
                {
                    // Any indeterminate child drives the counter far below zero, so it cannot
                    // equal zero or the item count and the result is null. For example, children
                    // true, null, true give 1, then int.MinValue, then int.MinValue+1, so the
                    // result is null.
                    countNull = int.MinValue;
                }
            }

            if (countNull == 0)
            {
                return false;
            }

            if (countNull == items.Count)
            {
                return true;
            }

            return null;
        }
        #endregion

        /// <summary>
        ///  CTOR
        /// </summary>
        public StiColumnsSelection()
        {
            this.InitializeComponent();

            // In the designer the tree handlers are not attached.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            Stimulsoft.Report.Wpf.StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewColumns);

            // The handlers are attached on the tree, so check boxes on nodes added later are
            // covered as their events bubble up.
            this.treeViewColumns.AddHandler(Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox.CheckedEvent, new RoutedEventHandler(this.TreeViewCheckBoxItemCheckedUnchecked));
            this.treeViewColumns.AddHandler(Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox.UncheckedEvent, new RoutedEventHandler(this.TreeViewCheckBoxItemCheckedUnchecked));
            this.checkedUnchecked = false;
        }
    }
}
