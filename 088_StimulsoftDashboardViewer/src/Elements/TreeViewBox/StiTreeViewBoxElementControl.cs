/*
 * Shared base for the single- and multi-select tree-view filter controls. RefreshChild rebuilds
 * the tree from a data table, adds an optional "All" node first and then applies the default
 * selection with every node checked. Subclasses supply UpdateSelectionProps and use
 * GetFullPathNodes to turn a node into itself plus, in full-path mode, its keyed ancestors.
 */
using System;
using Stimulsoft.Dashboard.Components.TreeView;
using Stimulsoft.Dashboard.Components.TreeViewBox;
using Stimulsoft.Dashboard.Viewer.Controls.TreeView;
using Stimulsoft.Dashboard.Drawing.Helpers;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Data.Engine;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Dashboard.Viewer.Elements.TreeViewBox
{
	[ToolboxItem(false)]
	public abstract class StiTreeViewBoxElementControl : StiFilterElementControl
	{
		#region Methods
		public override void RefreshChild(StiDataTable dataTable)
		{
			base.RefreshChild(dataTable);

			// A null table shows the no-result state and an empty one the empty-data state; either
			// way the old nodes are left in place.
			IsShowNoResult = dataTable == null;
			IsShowEmptyData = dataTable != null && dataTable.IsEmpty;


			if (IsShowNoResult || IsShowEmptyData)
				return;

			var items = StiTreeViewHelper.FetchItems(dataTable, TreeViewBoxElement.ShowBlanks, 0, false);

			// Held through the rebuild so the multi-select AfterCheck handler ignores the check
			// changes it causes.
			LockRefresh = true;
			
			TreeViewBoxControl.BeginUpdate();

			TreeViewBoxControl.Nodes.Clear();

			if (ShowAllValue)
			{
				TreeViewBoxControl?.Nodes.Add(new StiTreeNode(StiLocHelper.LocAll));
			}

			AddNodes(TreeViewBoxControl.Nodes, items);

			// False because the lock is already held above.
			this.SetDefaultSelection(false);

			TreeViewBoxControl.EndUpdate();

			this.IsFirstInitialized = true;
			LockRefresh = false;
		}

		public override void SetDefaultSelection(bool lockRefresh)
		{
			if (lockRefresh)
				LockRefresh = true;

			// Selects the first top-level node, which is the "All" node when it is shown.
			TreeViewBoxControl.SelectedNode =
				TreeViewBoxControl.Nodes.Cast<StiTreeNode>().FirstOrDefault();
			
			// Every node, nested ones included, starts checked, which the multi-select filter
			// treats as no filtering.
			this.SetNodeStates(TreeViewBoxControl.Nodes, true);

			UpdateSelectionProps();

			TreeViewBoxControl.SelectedNode?.EnsureVisible();

			if (lockRefresh)
				LockRefresh = false;
		}
		#endregion Methods

		private void SetNodeStates(TreeNodeCollection nodes, bool value)
		{
			foreach (StiTreeNode node in nodes)
			{
				node.State = value ? StiCheckState.Checked : StiCheckState.Unchecked;
				this.SetNodeStates(node.Nodes, value);
			}
		}

		private void AddNodes(TreeNodeCollection nodes, List<StiTreeItem> items)
		{
			if (items == null)
				return;

			foreach (StiTreeItem item in items)
			{
				// A null key is formatted as an empty string; the Tag keeps the item so filters
				// and selection properties can read its key and meter back.
				StiTreeNode node = new StiTreeNode(StiTreeViewHelper.Format(TreeViewBoxElement, item.Key ?? string.Empty))
				{
					Checked = true,
					Tag = item,
				};
				AddNodes(node.Nodes, item.Items);
				nodes.Add(node);
			}
		}

		protected List<StiTreeNode> GetFullPathNodes(StiTreeNode node, bool isFullPath)
		{
			var retVal = new List<StiTreeNode>();
			// Walks upward, skipping untagged nodes such as "All"; e.g. City under Country under
			// Region with full path gives [City, Country, Region], otherwise just [City].
			do
			{
				if (node.Tag != null)
					retVal.Add(node);

				if (isFullPath)
					node = node.Parent as StiTreeNode;
				else node = null;
			}
			while (node != null);
			return retVal;
		}

		#region Properties
		protected abstract void UpdateSelectionProps();

		protected StiTreeViewBoxElement TreeViewBoxElement
		{
			get
			{
				return Element as StiTreeViewBoxElement;
			}
		}

		protected bool ShowAllValue
		{
			get
			{
				return TreeViewBoxElement.ShowAllValue;
			}
		}

		protected StiTreeViewBox TreeViewBoxControl
		{
			get
			{
				return Child as StiTreeViewBox;
			}
		}
		#endregion Properties

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			Child.Width = Width;
			// Stretches the child to full width and centers it vertically, e.g. Height 40 and
			// child height 20 give Top 10.
			Child.Top = (Height - Child.Height) / 2;
		}

		public StiTreeViewBoxElementControl(IStiElement element) : base(element)
		{
		}
	}
}
