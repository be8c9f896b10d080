/*
 * Adds an "insert row below" item to a table's context submenu. On click, it inserts a row beneath
 * the lowest row that any selected cell occupies. The table comes from the three-argument
 * CreateMenuItem and is stored for the click handler, so that call must happen first.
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

public class StiTableInsertRowBelowCTService : StiCTService
{
	private StiTable table;

	public override StiPageType PageType => StiPageType.Page;

	public override string GroupCategory => "object";

	public override int Position => 96;

	public override Type GetInterfaceType()
	{
		return null;
	}

	public static StiTableInsertRowBelowCTService GetService()
	{
		return StiDesignerOptions.ContextMenu.FirstOrDefault((StiCTService c) => c.GetType() == typeof(StiTableInsertRowBelowCTService)) as StiTableInsertRowBelowCTService;
	}

	public override void CreateMenuItem(StiDesignerControl designer)
	{
	}

	public void CreateMenuItem(StiDesignerControl designer, StiButtonItemX menuItem, StiTable parent)
	{
		base.Designer = designer;
		table = parent;
		StiButtonItemX stiButtonItemX = new StiButtonItemX();
		stiButtonItemX.Text = StiLocalization.Get("MainMenu", "menuInsertRowBelow");
		stiButtonItemX.Image = StiReportDesignImages.Actions.InsertRowBelow(StiImageSize.Normal);
		stiButtonItemX.Click += InsertRowBelow_Click;
		menuItem.SubItems.Add(stiButtonItemX);
	}

	private void InsertRowBelow_Click(object sender, EventArgs e)
	{
		// Saves the undo point before the table is modified.
		base.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuInsertRowBelow"));
		StiComponentsCollection selectedComponentsOnPage = base.Designer.SelectedComponentsOnPage;
		Stack<int> stack = new Stack<int>();
		for (int i = 0; i < selectedComponentsOnPage.Count; i++)
		{
			StiComponent component = selectedComponentsOnPage[i];
			int num = table.Components.IndexOf(component);
			// Integer division of the row-major index gives the row. With ColumnCount 3, index 7
			// is in row 2.
			int num2 = num / table.ColumnCount;
			stack.Push(num2);
		}
		// Throws on an empty selection. The loop keeps the largest row.
		int num3 = stack.Pop();
		while (stack.Count > 0)
		{
			int num4 = stack.Pop();
			if (num3 < num4)
			{
				num3 = num4;
			}
		}
		// Passes the index just past the lowest selected row. Selected rows 1 and 3 give 4.
		table.InsertRowBelow(num3 + 1);
		base.Designer.Refresh();
	}
}
