/*
 * Builds a table context-menu item that extends the current selection to whole columns.
 * CreateMenuItem(designer, parent) stores the designer and table that the click handler uses. The
 * one-argument override returns null. On click, every selected cell's column index is found, and
 * then every cell from the leftmost to the rightmost selected column is selected in each row.
 * Unlike the insert service, no undo point is saved.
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
	public class StiWpfTableSelectColumnCTService : StiWpfCTService
	{
		#region Properties

		public override StiPageType PageType => StiPageType.Page;

		public override string GroupCategory => "object";

        public override int Position => 42;

		#endregion

		private StiTable table;

		#region Methods

		public override Type GetInterfaceType()
		{
			return null;
		}

		public static StiWpfTableSelectColumnCTService GetService()
		{
			return StiWpfDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiWpfTableSelectColumnCTService)) as StiWpfTableSelectColumnCTService;
		}

		public override StiMenuItem CreateMenuItem(StiWpfDesignerControl designer)
		{
			return null;
		}

		public StiMenuItem CreateMenuItem(StiWpfDesignerControl designer, StiTable parent)
		{
			this.designer = designer;
			this.table = parent;

			var miSelectColumn = new StiMenuItem
			{
				Header = StiLocalization.Get("MainMenu", "menuSelectColumn").Replace("&", "_"),
				Icon = StiDesignerWpfImages.Actions.SelectColumn().ToImage()
			};
			miSelectColumn.Click += miSelectColumn_Click;
			return miSelectColumn;
		}

		private void miSelectColumn_Click(object sender, RoutedEventArgs e)
		{
			StiComponentsCollection selectedComponents = designer.SelectedComponentsOnPage;
			Stack<int> nums = new Stack<int>();

			for (int index = 0; index < selectedComponents.Count; index++)
			{
				int rem = table.Components.IndexOf(selectedComponents[index]);
				int divi = rem / table.ColumnCount;
				// The column is the index minus the row start, which is the remainder after
				// dividing by ColumnCount. With 4 columns, index 9 gives 9 − 8 = 1.
				nums.Push(rem - (divi * table.ColumnCount));
			}

			// The smallest and largest columns bound the range to select.
			int maxValue = nums.Pop();
			int minValue = maxValue;

			while (nums.Count > 0)
			{
				int item = nums.Pop();
				if (maxValue < item) maxValue = item;
				if (minValue > item) minValue = item;
			}

			// The range is inclusive and has no gaps. Selected columns 1 and 3 also select column
			// 2, in every row.
			for (int nRow = 0; nRow < table.RowCount; nRow++)
			{
				for (int iCol = minValue; iCol < maxValue + 1; iCol++)
				{
					// Cells are addressed row by row, at ColumnCount × row + column.
					table.Components[(table.ColumnCount * nRow) + iCol].Select();
				}
			}

			designer.Refresh();
		}

		#endregion
	}
}
