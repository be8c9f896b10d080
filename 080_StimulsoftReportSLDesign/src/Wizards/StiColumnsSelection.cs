using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.SLDesign.Wizards.Controls;

namespace Stimulsoft.Report.SLDesign.Wizards
{
    /// <summary>
    /// The columns of a data source (or a business object) in a tree of check boxes; Columns gives the paths of the
    /// checked columns in the tree's order, and AfterChecked tells of each check (the sender is the row).
    /// </summary>
    public class StiColumnsSelection : UserControl
    {
        #region Fields
        internal readonly Grid gridRoot = new Grid();
        internal readonly StiTreeView tvColumns = new StiTreeView();
        private StiDataSource selectedDataSource;
        private StiBusinessObject selectedBusinessObject;
        #endregion

        #region Events
        public event RoutedEventHandler AfterChecked;
        #endregion

        #region Properties
        public StiDataSource SelectedDataSource
        {
            get { return selectedDataSource; }
            set
            {
                selectedDataSource = value;
                Build();
            }
        }

        public StiBusinessObject SelectedBusinessObject
        {
            get { return selectedBusinessObject; }
            set
            {
                selectedBusinessObject = value;
                Build();
            }
        }

        /// <summary>
        /// The paths of the checked columns, in the tree's order.
        /// </summary>
        public List<string> Columns
        {
            get
            {
                var columns = new List<string>();
                foreach (var item in tvColumns.Items)
                    AddCheckedColumns(item as TreeViewCheckBoxItem, columns);
                return columns;
            }
        }
        #endregion

        #region Methods
        private static void AddCheckedColumns(TreeViewCheckBoxItem item, List<string> columns)
        {
            if (item == null) return;
            if (item.IsChecked && item.Tag is StiDataColumn)
                columns.Add(StiSLDataBuilder.GetColumnPathFromNode(item));
            foreach (var child in item.Items)
                AddCheckedColumns(child as TreeViewCheckBoxItem, columns);
        }

        private void OnCheckedChanged(object sender, RoutedEventArgs e)
        {
            AfterChecked?.Invoke(sender, e);
        }

        private void Build()
        {
            tvColumns.Items.Clear();
            var builder = new StiSLDataBuilder();
            if (selectedDataSource != null)
            {
                var node = new TreeViewCheckBoxItem();
                builder.BuildDataSource(selectedDataSource, ref node, OnCheckedChanged, false);
                if (node != null)
                {
                    node.IsExpanded = true;
                    tvColumns.Items.Add(node);
                }
            }
            else if (selectedBusinessObject != null)
            {
                var node = new TreeViewCheckBoxItem { IsExpanded = true };
                builder.BuildBusinessObject(selectedBusinessObject, node, OnCheckedChanged, false);
                tvColumns.Items.Add(node);
            }
        }
        #endregion

        public StiColumnsSelection()
        {
            gridRoot.Children.Add(tvColumns);
            Content = gridRoot;
        }
    }
}
