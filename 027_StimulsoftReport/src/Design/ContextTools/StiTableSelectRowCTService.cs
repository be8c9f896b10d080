/*
 * Adds a "select row" item to a table's context submenu. On click, it selects every cell in every
 * row between the topmost and the lowest selected row. The table comes from the three-argument
 * CreateMenuItem and is stored in a field for the handler. It only changes the selection, so no
 * undo point is recorded.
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

public class StiTableSelectRowCTService : StiCTService
{
	private StiTable table;

	public override StiPageType PageType => StiPageType.Page;

	public override string GroupCategory => "object";

	public override int Position => 99;

	public override Type GetInterfaceType()
	{
		return null;
	}

	public static StiTableSelectRowCTService GetService()
	{
		return StiDesignerOptions.ContextMenu.FirstOrDefault((StiCTService c) => c.GetType() == typeof(StiTableSelectRowCTService)) as StiTableSelectRowCTService;
	}

	public override void CreateMenuItem(StiDesignerControl designer)
	{
	}

	public void CreateMenuItem(StiDesignerControl designer, StiButtonItemX menuItem, StiTable parent)
	{
		base.Designer = designer;
		table = parent;
		StiButtonItemX stiButtonItemX = new StiButtonItemX();
		stiButtonItemX.Text = StiLocalization.Get("MainMenu", "menuSelectRow");
		stiButtonItemX.Image = StiReportDesignImages.Actions.SelectRow(StiImageSize.Normal);
		stiButtonItemX.Click += SelectRow_Click;
		menuItem.SubItems.Add(stiButtonItemX);
	}

	private void SelectRow_Click(object sender, EventArgs e)
	{
		StiComponentsCollection selectedComponentsOnPage = base.Designer.SelectedComponentsOnPage;
		Stack<int> stack = new Stack<int>();
		for (int i = 0; i < selectedComponentsOnPage.Count; i++)
		{
			// Integer division by ColumnCount gives the row of the row-major index.
			int num = table.Components.IndexOf(selectedComponentsOnPage[i]);
			int num2 = num / table.ColumnCount;
			stack.Push(num2);
		}
		// Pop throws on an empty selection. The loop tracks the largest and the smallest row.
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
		// Rows are stored one after another, so the block of selected rows is one run of indices.
		// The walk starts at the first cell of the top row and steps by one. With ColumnCount 4
		// and rows 1 to 2, it selects indices 4 through 11.
		int num6 = num4 * table.ColumnCount;
		for (int j = num4; j < num3 + 1; j++)
		{
			for (int k = 0; k < table.ColumnCount; k++)
			{
				table.Components[num6].Select();
				num6++;
			}
		}
		base.Designer.Refresh();
	}
}
