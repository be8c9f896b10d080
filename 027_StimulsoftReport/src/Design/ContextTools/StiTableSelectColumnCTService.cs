/*
 * Adds a "select column" item to a table's context submenu. On click, it extends the selection to
 * every cell in each column from the leftmost to the rightmost selected column, over all rows. The
 * three-argument CreateMenuItem stores the table used by the handler. No undo point is saved, and
 * the table is not modified.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.Design.ContextTools;

public class StiTableSelectColumnCTService : StiCTService
{
	private StiTable table;

	public override StiPageType PageType => StiPageType.Page;

	public override string GroupCategory => "object";

	public override int Position => 95;

	private void SelectColumn_Click(object sender, EventArgs e)
	{
		// Cells stay selected; new cells are only added to the existing selection.
		StiComponentsCollection selectedComponentsOnPage = base.Designer.SelectedComponentsOnPage;
		Stack<int> stack = new Stack<int>();
		for (int i = 0; i < selectedComponentsOnPage.Count; i++)
		{
			// Column is the remainder of the row-major index. With ColumnCount 4, index 6 is in
			// column 2.
			int num = table.Components.IndexOf(selectedComponentsOnPage[i]);
			int num2 = num / table.ColumnCount;
			stack.Push(num - num2 * table.ColumnCount);
		}
		// Tracks both the largest and the smallest column. Pop throws if nothing is selected.
		int num3 = stack.Pop();
		int num4 = num3;
		while (stack.Count > 0)
		{
			int num5 = stack.Pop();
			if (num3 < num5)
			{
				num3 = num5;
			}
			if (num4 > num5)
			{
				num4 = num5;
			}
		}
		// Every column from the smallest to the largest is filled, including gaps between selected
		// columns. With ColumnCount 4, RowCount 3 and columns 1 to 2, this selects indices 1, 2,
		// 5, 6, 9 and 10.
		for (int j = 0; j < table.RowCount; j++)
		{
			for (int k = num4; k < num3 + 1; k++)
			{
				table.Components[j * table.ColumnCount + k].Select();
			}
		}
		base.Designer.Refresh();
	}

	public override Type GetInterfaceType()
	{
		return null;
	}

	public static StiTableSelectColumnCTService GetService()
	{
		return StiDesignerOptions.ContextMenu.FirstOrDefault((StiCTService c) => c.GetType() == typeof(StiTableSelectColumnCTService)) as StiTableSelectColumnCTService;
	}

	public override void CreateMenuItem(StiDesignerControl designer)
	{
	}

	public void CreateMenuItem(StiDesignerControl designer, StiButtonItemX menuItem, StiTable parent)
	{
		base.Designer = designer;
		table = parent;
		StiButtonItemX stiButtonItemX = new StiButtonItemX();
		stiButtonItemX.Text = StiLocalization.Get("MainMenu", "menuSelectColumn");
		stiButtonItemX.Image = StiReportDesignImages.Actions.SelectColumn(StiImageSize.Normal);
		stiButtonItemX.Click += SelectColumn_Click;
		menuItem.SubItems.Add(stiButtonItemX);
	}
}
