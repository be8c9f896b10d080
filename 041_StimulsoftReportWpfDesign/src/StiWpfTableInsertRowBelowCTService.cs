/*
 * Builds a table context-menu item that inserts a row below the lowest selected row.
 * CreateMenuItem(designer, parent) must run first, because it stores the designer and table that
 * the click handler later reads. The one-argument override returns null. On click, an undo point
 * is saved, each selected cell is mapped to its row index, and a row is inserted after the largest
 * of them.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.WpfDesign.Images;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Stimulsoft.Report.WpfDesign
{
	public class StiWpfTableInsertRowBelowCTService : StiWpfCTService
	{
		#region Properties

		public override StiPageType PageType => StiPageType.Page;

		public override string GroupCategory => "object";

        public override int Position => 39;

		#endregion

		private StiTable table;

		#region Methods

		public override Type GetInterfaceType()
		{
			return null;
		}

		public static StiWpfTableInsertRowBelowCTService GetService()
		{
			// Returns the instance registered in the designer's context-menu list, matched by
			// exact type, or null if none is registered.
			return StiWpfDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiWpfTableInsertRowBelowCTService)) as StiWpfTableInsertRowBelowCTService;
		}

		public override StiMenuItem CreateMenuItem(StiWpfDesignerControl designer)
		{
			return null;
		}

		public StiMenuItem CreateMenuItem(StiWpfDesignerControl designer, StiTable parent)
		{
			this.designer = designer;
			this.table = parent;

			var miInsertRowBelow = new StiMenuItem
			{
				Header = StiLocalization.Get("MainMenu", "menuInsertRowBelow").Replace("&", "_"),
				Icon = StiDesignerWpfImages.Actions.InsertRowBelow().ToImage()
			};
			miInsertRowBelow.Click += miInsertRowBelow_Click;
			return miInsertRowBelow;
		}

		private void miInsertRowBelow_Click(object sender, RoutedEventArgs e)
		{
			designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuInsertRowBelow"), true);
			StiComponentsCollection selectedComponents = designer.SelectedComponentsOnPage;
			Stack<int> nums = new Stack<int>();

			for (int index = 0; index < selectedComponents.Count; index++)
			{
				StiComponent comp = selectedComponents[index];
				// Every selected component is cast to a table cell.
				var cell = (IStiTableCell)comp;
				if (cell.Join)
				{
					// A joined cell takes its row from the component returned by
					// GetJoinComponentByIndex(0). The row is the index divided by ColumnCount, so
					// with 4 columns index 9 is row 2.
					int smth = table.Components.IndexOf(cell.GetJoinComponentByIndex(0)) / table.ColumnCount;
					nums.Push(smth);
				}
				else
				{
					int smth = table.Components.IndexOf(comp) / table.ColumnCount;
					nums.Push(smth);
				}
			}

			// The stack is drained to find the largest row index.
			int maxValue = nums.Pop();

			while (nums.Count > 0)
			{
				int item = nums.Pop();
				if (maxValue < item) maxValue = item;
			}

			// The new row goes at one past the largest selected row. For example, selected rows 1
			// and 3 give position 4.
			table.InsertRowBelow(maxValue + 1);
			designer.Refresh();
		}

		#endregion
	}
}
