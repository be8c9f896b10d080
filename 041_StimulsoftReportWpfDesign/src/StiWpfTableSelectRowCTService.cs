/*
 * Builds a table context-menu item that extends the current selection to whole rows.
 * CreateMenuItem(designer, parent) stores the designer and table that the click handler relies on.
 * The one-argument override returns null. On click, each selected cell's row is found, and then
 * every cell of every row from the top to the bottom selected row is selected. The designer is
 * refreshed afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.WpfDesign.Images;

namespace Stimulsoft.Report.WpfDesign
{
	public class StiWpfTableSelectRowCTService : StiWpfCTService
	{
		#region Properties

		public override StiPageType PageType => StiPageType.Page;

		public override string GroupCategory => "object";

        public override int Position => 43;

		#endregion

		private StiTable table;

		#region Methods

		public override Type GetInterfaceType()
		{
			return null;
		}

		public static StiWpfTableSelectRowCTService GetService()
		{
			return StiWpfDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiWpfTableSelectRowCTService)) as StiWpfTableSelectRowCTService;
		}

		public override StiMenuItem CreateMenuItem(StiWpfDesignerControl designer)
		{
			return null;
		}

		public StiMenuItem CreateMenuItem(StiWpfDesignerControl designer, StiTable parent)
		{
			this.designer = designer;
			this.table = parent;

			var miSelectRow = new StiMenuItem
			{
				Header = StiLocalization.Get("MainMenu", "menuSelectRow").Replace("&", "_"),
				Icon = StiDesignerWpfImages.Actions.SelectRow().ToImage()
			};
			miSelectRow.Click += miSelectRow_Click;
			return miSelectRow;
		}

		private void miSelectRow_Click(object sender, RoutedEventArgs e)
		{
			StiComponentsCollection selectedComponents = designer.SelectedComponentsOnPage;
			Stack<int> nums = new Stack<int>();

			for (int index = 0; index < selectedComponents.Count; index++)
			{
				// The row is the cell's index in Components divided by ColumnCount.
				nums.Push(table.Components.IndexOf(selectedComponents[index]) / table.ColumnCount);
			}

			// The smallest and largest rows bound the inclusive range to select.
			int maxValue = nums.Pop();
			int minValue = maxValue;

			while (nums.Count > 0)
			{
				int item = nums.Pop();
				if (maxValue < item) maxValue = item;
				if (minValue > item) minValue = item;
			}

			// The loop starts at the first cell of the top row and steps one cell at a time,
			// because the rows' cells sit next to each other. With 3 columns and rows 1 to 2,
			// indices 3 through 8 are selected.
			int index1 = minValue * table.ColumnCount;

			for (int iRow = minValue; iRow < maxValue + 1; iRow++)
			{
				for (int iCol = 0; iCol < table.ColumnCount; iCol++)
				{
					table.Components[index1].Select();
					index1++;
				}
			}

			// Redraws the designer so the new selection shows.
			designer.Refresh();
		}

		#endregion
	}
}
