/*
 * Shows a report's data sources and their columns as a two-level checkbox tree, and keeps parent
 * and child check states in step. Build(report) stores the report and refills the tree, wiring
 * every node to one CheckedChanged handler. Checking a data source node pushes its state to its
 * columns, while changing a column recomputes its parent as checked, unchecked or mixed. The
 * lockChecked flag stops the handler from reacting to check changes it or Build makes itself.
 */
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Wizard.Wpf.Wizards.StandardReport
{	
	[DesignTimeVisible(false)]
	public sealed partial class StiColumnsGroup : UserControl
    {		
        #region Methods
		public void Build(StiReport report)
        {
            this.report = report;
            Build();
        }
        #endregion

        #region Event Handlers
        private void OnNodeCheckedChanged(object sender, EventArgs e)
        {
            // Setting child boxes raises CheckedChanged again, and without this guard each child
            // would recompute the parent mid-loop.
            if (this.lockChecked)
                return;

            lockChecked = true;

            NodeTreeViewItem item = (NodeTreeViewItem)sender;
            if (item.Parent == treeViewColumnsGroup)
            {
                // A mixed (null) parent state counts as unchecked here, so it clears every column.
                bool checkValue = item.GetCheckBox().IsChecked == true;

                foreach (NodeTreeViewItem childItem in item.Items)
                {
                    childItem.GetCheckBox().IsChecked = checkValue;
                }
            }
            else
            {
                NodeTreeViewItem parentItem = (NodeTreeViewItem)item.Parent;

                int checkedNodesCount = 0;
                foreach (NodeTreeViewItem childItem in parentItem.Items)
                {
                    if (childItem.GetCheckBox().IsChecked == true)
                        checkedNodesCount++;
                }

                // With 3 columns, 0 checked gives false, 3 give true, and 2 give null, the mixed
                // state.
                if (checkedNodesCount == 0)
                    parentItem.GetCheckBox().IsChecked = false;
                else if (checkedNodesCount == parentItem.Items.Count)
                    parentItem.GetCheckBox().IsChecked = true;
                else
                    parentItem.GetCheckBox().IsChecked = null;
            }

            lockChecked = false;
        }
        #endregion

        #region Fields
        private StiReport report;
		private bool lockChecked;
        #endregion
        
        #region Ctor
		public StiColumnsGroup()
        {
            InitializeComponent();


			// The designer only needs the layout, so the helper setup is skipped there.
			if (DesignerProperties.GetIsInDesignMode(this))
				return;

            Stimulsoft.Report.Wpf.StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewColumnsGroup);
        }
        #endregion

        private void Build()
        {
            // Clearing first keeps repeated Build calls from duplicating nodes.
            this.treeViewColumnsGroup.Items.Clear();

            // Locked so that node creation cannot trigger the check sync handler.
            this.lockChecked = true;
            this.treeViewColumnsGroup.BeginInit();
			foreach (StiDataSource dataSource in this.report.Dictionary.DataSources)
			{
                NodeTreeViewItem dataSourceNode = NodeTreeViewItem.GetCheckedNodeTreeViewItem(dataSource.Name, StiControlsWpfImages.Dictionary.ColumnsOrder());
                dataSourceNode.CheckedChanged += this.OnNodeCheckedChanged;
                dataSourceNode.IsExpanded = true;
				dataSourceNode.Tag = dataSource;
                this.treeViewColumnsGroup.Items.Add(dataSourceNode);

				foreach (StiDataColumn column in dataSource.Columns)
				{
                    NodeTreeViewItem columnNode = NodeTreeViewItem.GetCheckedNodeTreeViewItem(column.Name, StiControlsWpfImages.Dictionary.ColumnsOrder());
                    columnNode.CheckedChanged += this.OnNodeCheckedChanged;
                    columnNode.Tag = column;
                    dataSourceNode.Items.Add(columnNode);
				}
			}
			this.treeViewColumnsGroup.EndInit();
            this.lockChecked = false;
        }
    }
}
