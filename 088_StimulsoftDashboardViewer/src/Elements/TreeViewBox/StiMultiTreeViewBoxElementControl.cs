/*
 * Multi-select tree filter for a dashboard element. It hosts a checkbox tree-view box, and each
 * check change keeps the "All" node in step, writes the checked items into the element's selection
 * properties and starts a filter refresh. RefreshFilter turns the checked tree into the element's
 * user filter rules: none when every item is checked, one always-false rule on the key meter's
 * expression when none are, otherwise one equality rule per checked keyed item. The shared
 * LockRefresh flag makes an AfterCheck raised while the handler or a tree rebuild runs return at
 * once.
 */
using System;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.TreeView;
using Stimulsoft.Dashboard.Components.TreeViewBox;
using Stimulsoft.Dashboard.Viewer.Controls.TreeView;
using Stimulsoft.Dashboard.Drawing.Helpers;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Events;
using Stimulsoft.Data.Engine;
using System.Threading;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Report;

namespace Stimulsoft.Dashboard.Viewer.Elements.TreeViewBox
{
	[ToolboxItem(false)]
	public class StiMultiTreeViewBoxElementControl : StiTreeViewBoxElementControl
	{
		#region Properties
		/// <summary>
		/// Only recolors when the update comes from this control's own element and the child tree
		/// exists.
		/// </summary>
		public override void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
		{
			if (sender == Element && TreeViewBoxControl != null)
				TreeViewBoxControl.Colors = GetColorCollection();
		}

		public StiKeyTreeViewMeter KeyMeter
		{
			get
			{
				// The last of the element's key meters, or null when there are none or the
				// collection is null; RefreshFilter does nothing while this is null.
				return TreeViewBoxElement.KeyMeters?.LastOrDefault();
			}
		}
		#endregion Properties

		public override void CreateChild()
		{
			Child = new StiTreeViewBox(TreeViewBoxElement)
			{
				Colors = GetColorCollection(),
				AllowCloseDropDownOnDoubleClick = false,
				AllowShowCheckedZones = true,
				CheckBoxes = true,
				KeyMeter = this.KeyMeter,
				TextFormat = TreeViewBoxElement.TextFormat,
				IsTransparent = this.IsTransparent,
			};

			// A transparent element still gets an opaque drop-down, painted with the element's
			// back color.
			if (this.IsTransparent)
				(Child as StiTreeViewBox).DropDownBackColor = StiDashboardStyleHelper.GetBackColor(Element);

			if (Element is IStiControlElement)
				Child.Font = StiDashboardStyleHelper.GetFont((IStiControlElement)Element);

			Controls.Add(Child);

			// A delegate built from the same target and method compares equal, so DisposeChild can
			// remove this handler with a fresh delegate instance.
			TreeViewBoxControl.AfterCheck += new TreeViewEventHandler(TreeViewControl_AfterCheck);
		}

		public override void DisposeChild()
		{
			base.DisposeChild();

			if (TreeViewBoxControl != null)
				TreeViewBoxControl.AfterCheck -= new TreeViewEventHandler(TreeViewControl_AfterCheck);
		}

		#region Filter
		public override void RefreshFilter()
		{
			if (KeyMeter == null)
				return;

			// Both checks skip the "All" node, so with no other top-level nodes both are true;
			// testing all-checked first then gives an empty filter list.
			if (GetIsAllItemChecked())
			{
				TreeViewBoxElement.UserFilters = new List<StiDataFilterRule>();
			}
			else if (GetIsAllItemUnchecked())
			{
				TreeViewBoxElement.UserFilters = new StiDataFilterRule(KeyMeter.Expression, StiDataFilterCondition.IsAlwaysFalse).ToList();
			}
			else
			{
				// In full-path mode a checked leaf such as "Paris" under "France" yields rules for
				// both Paris and France; otherwise only the checked items of the key meter produce
				// rules.
				var isFullPath = TreeViewBoxElement.FilterMode == StiItemFilterMode.FullPath;
				// Distinct drops nodes reached twice when full-path walks from sibling leaves
				// share ancestors; the Where then keeps items that have a key, limited to the last key
				// meter unless full-path mode is used.
				TreeViewBoxElement.UserFilters = GetCheckedNodes(TreeViewBoxControl.Nodes, isFullPath).Distinct().
					Select(i => i.Tag).Cast<StiTreeItem>().Where(m => (isFullPath || m.Meter == KeyMeter) && m.Key != null).
					Select(i => StiDataFilterCreator.CreateEqualBasedOnValue(i.Key, i.Meter.Expression, TreeViewBoxElement)).ToList();
			}

			// Child elements are refreshed before the viewer reloads its data with the new
			// filters.
			RefreshAllChilds();
			RefreshViewerData();
		}

		public override void ResetFilter()
		{
			TreeViewBoxElement.UserFilters = new List<StiDataFilterRule>();
		}

		private bool GetIsAllItemChecked()
		{
			// Only top-level nodes are inspected, and the "All" node is recognized by its text,
			// not by position.
			foreach (StiTreeNode node in TreeViewBoxControl.Nodes)
				if ((node.Text != StiLocHelper.LocAll) && (node.State != StiCheckState.Checked))
					return false;

			return true;
		}

		private bool GetIsAllItemUnchecked()
		{
			foreach (StiTreeNode node in TreeViewBoxControl.Nodes)
				if ((node.Text != StiLocHelper.LocAll) && (node.State != StiCheckState.Unchecked))
					return false;

			return true;
		}

		private List<TreeNode> GetCheckedNodes(TreeNodeCollection nodes, bool isFullPath)
		{
			var retVal = new List<TreeNode>();
			foreach (StiTreeNode node in nodes)
			{
				// Recursion into children happens whatever the parent's state, so checked
				// descendants of an unchecked parent are still collected; full-path walks can add
				// the same ancestor more than once.
				if (node.Tag != null && node.State == StiCheckState.Checked)
					retVal.AddRange(GetFullPathNodes(node, isFullPath));

				var childNodes = GetCheckedNodes(node.Nodes, isFullPath);
				retVal.AddRange(childNodes);
			}
			return retVal;
		}
		#endregion Filter

		#region Methods
		protected override void UpdateSelectionProps()
		{
			if (TreeViewBoxElement == null)
				return;

			// Culture list separator plus a space, e.g. ", " when the separator is ",".
			var delimiter = $"{Thread.CurrentThread.CurrentUICulture.TextInfo.ListSeparator} ";
			var nodeCollection = GetCheckedNodes(TreeViewBoxControl.Nodes, false).Where(t => t.Tag is StiTreeItem);
			// Zero or one checked item gives a single key or null; several give an array of keys.
			TreeViewBoxElement.SelectedValue = nodeCollection.Count() <= 1 ?
				(nodeCollection.Select(i => i.Tag as StiTreeItem).FirstOrDefault() as StiTreeItem)?.Key :
				nodeCollection.Select(i => (i.Tag as StiTreeItem).Key).ToArray();
			TreeViewBoxElement.SelectedKey = nodeCollection.Count() <= 1 ?
				(nodeCollection.Select(i => i.Tag).FirstOrDefault() as StiTreeItem)?.Key?.ToString() :
				string.Join(delimiter, nodeCollection.Select(i => (i.Tag as StiTreeItem).Key).Where(i => i != null));
			TreeViewBoxElement.SelectedLabel = string.Join(delimiter, nodeCollection.Select(i => i.Text));
			// IndexOf looks only at top-level nodes, so a selected nested node gives -1.
			TreeViewBoxElement.SelectedIndex = TreeViewBoxControl.Nodes.IndexOf(TreeViewBoxControl.SelectedNode);
		}
		#endregion Methods

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				DisposeChild();

			base.Dispose(disposing);
		}
		
		#region Handlers
		private void TreeViewControl_AfterCheck(object sender, TreeViewEventArgs e)
		{
			if (LockRefresh)
				return;

			try
			{
				LockRefresh = true;

				if (ShowAllValue)
				{
					// RefreshChild adds the "All" node first when ShowAllValue is set, so it sits
					// at index 0.
					var selectAllNode = TreeViewBoxControl.Nodes[0] as StiTreeNode;
					if (e.Node == selectAllNode)
					{
						// Clicking "All" copies its new state onto the nodes from GetAllNodes,
						// then publishes the selection and filter at once.
						TreeViewBoxControl.GetAllNodes(null).ForEach(n => n.State = selectAllNode.State);
						UpdateSelectionProps();
						StartRefreshingFilter();
						return;
					}

					var isItemCheck = GetIsAllItemChecked();
					if (isItemCheck)
					{
						selectAllNode.State = StiCheckState.Checked;
						UpdateSelectionProps();
						StartRefreshingFilter();
						return;
					}

					var isItemUncheck = GetIsAllItemUnchecked();
					if (isItemUncheck)
					{
						selectAllNode.State = StiCheckState.Unchecked;
						UpdateSelectionProps();
						StartRefreshingFilter();
						return;
					}

					// A mix of checked and unchecked items leaves "All" indeterminate and falls
					// through to the common update below.
					selectAllNode.State = StiCheckState.Indeterminate;
				}
			}
			finally
			{
				// Runs on every early return too, so the lock is never left set; the update after
				// the block runs with it released.
				LockRefresh = false;
			}

			UpdateSelectionProps();
			StartRefreshingFilter();
		}
		#endregion Handlers

		public StiMultiTreeViewBoxElementControl(IStiElement element) : base(element)
		{
		}
	}
}
