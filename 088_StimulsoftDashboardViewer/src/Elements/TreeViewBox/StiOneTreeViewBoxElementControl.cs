/*
 * Single-select tree filter for a dashboard element. It hosts a tree-view box without checkboxes
 * that closes its drop-down on double click, and each AfterSelect writes the selected node into
 * the element's selection properties and starts a filter refresh. RefreshFilter clears the filters
 * when the "All" node is selected, otherwise it builds equality rules from the selected node and,
 * in full-path mode, from its keyed ancestors.
 */
using System;
using System.Linq;
using Stimulsoft.Dashboard.Components.TreeView;
using Stimulsoft.Dashboard.Viewer.Controls.TreeView;
using Stimulsoft.Dashboard.Drawing.Helpers;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Events;
using Stimulsoft.Data.Engine;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Report;

namespace Stimulsoft.Dashboard.Viewer.Elements.TreeViewBox
{
	[ToolboxItem(false)]
	public class StiOneTreeViewBoxElementControl : StiTreeViewBoxElementControl
	{
		#region Methods
		public override void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
		{
			if (sender == Element && TreeViewBoxControl != null)
				TreeViewBoxControl.Colors = GetColorCollection();
		}

		public override void CreateChild()
		{
			Child = new StiTreeViewBox(TreeViewBoxElement)
			{
				Colors = GetColorCollection(),
				AllowCloseDropDownOnDoubleClick = true,
				AllowShowCheckedZones = false,
				CheckBoxes = false,
			};

			if (Element is IStiControlElement)
				Child.Font = StiDashboardStyleHelper.GetFont((IStiControlElement)Element);

			Controls.Add(Child);

			TreeViewBoxControl.AfterSelect += new TreeViewEventHandler(TreeViewBoxControl_AfterSelect);
		}

		public override void DisposeChild()
		{
			base.DisposeChild();

			if (TreeViewBoxControl != null)
				TreeViewBoxControl.AfterSelect -= new TreeViewEventHandler(TreeViewBoxControl_AfterSelect);
		}

		public override void RefreshFilter()
		{
			var node = TreeViewBoxControl.SelectedNode;
			// No selection leaves the current filters untouched and skips the refresh.
			if (node == null)
				return;

			// The "All" node is matched by its text; an empty rule list means no filtering.
			if (ShowAllValue && node.Text == StiLocHelper.LocAll)
			{
				TreeViewBoxElement.UserFilters = new List<StiDataFilterRule>();
			}
			else
			{
				var isFullPath = TreeViewBoxElement.FilterMode == StiItemFilterMode.FullPath;
				// GetFullPathNodes returns only nodes with a Tag, so the cast holds; a selected
				// "Paris" under "France" gives two rules in full-path mode and one otherwise.
				TreeViewBoxElement.UserFilters = GetFullPathNodes(node, isFullPath).Distinct().
					Select(i => i.Tag).Cast<StiTreeItem>().Select(i =>
						StiDataFilterCreator.CreateEqualBasedOnValue(i.Key, i.Meter.Expression, TreeViewBoxElement)).ToList();
			}

			RefreshAllChilds();
			RefreshViewerData();
		}

		public override void ResetFilter()
		{
			TreeViewBoxElement.UserFilters = new List<StiDataFilterRule>();
		}

		protected override void UpdateSelectionProps()
		{
			if (TreeViewBoxElement == null)
				return;

			var item = ((TreeViewBoxControl.SelectedNode?.Tag as StiTreeItem));
			TreeViewBoxElement.SelectedValue = item?.Key;
			// An item without a key gives an empty string here while SelectedValue stays null.
			TreeViewBoxElement.SelectedKey = item?.Key != null ? item.Key.ToString() : "";
			TreeViewBoxElement.SelectedLabel = TreeViewBoxControl.SelectedNode?.Text;
			// A nested selected node is not in the top-level collection, so the index is -1.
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
		private void TreeViewBoxControl_AfterSelect(object sender, TreeViewEventArgs e)
		{
			UpdateSelectionProps();
			StartRefreshingFilter();
		}
		#endregion Handlers

		public StiOneTreeViewBoxElementControl(IStiElement element) : base(element)
		{
		}
	}
}
