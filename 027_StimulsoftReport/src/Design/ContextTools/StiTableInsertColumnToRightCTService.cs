/*
 * Adds an "insert column to the right" item to a table's context submenu. On click, it inserts a
 * column after the rightmost column that any selected cell occupies. The three-argument
 * CreateMenuItem stores the table in a field for the click handler to read, so it must run first.
 * The single-argument override adds nothing.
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

public class StiTableInsertColumnToRightCTService : StiCTService
{
	private StiTable table;

	public override StiPageType PageType => StiPageType.Page;

	public override string GroupCategory => "object";

	public override int Position => 91;

	public override Type GetInterfaceType()
	{
		return null;
	}

	public static StiTableInsertColumnToRightCTService GetService()
	{
		// Matches the exact runtime type, so a subclass instance is not returned. Returns null
		// when none is registered.
		return StiDesignerOptions.ContextMenu.FirstOrDefault((StiCTService c) => c.GetType() == typeof(StiTableInsertColumnToRightCTService)) as StiTableInsertColumnToRightCTService;
	}

	public override void CreateMenuItem(StiDesignerControl designer)
	{
	}

	public void CreateMenuItem(StiDesignerControl designer, StiButtonItemX menuItem, StiTable parent)
	{
		base.Designer = designer;
		table = parent;
		StiButtonItemX stiButtonItemX = new StiButtonItemX();
		stiButtonItemX.Text = StiLocalization.Get("MainMenu", "menuInsertColumnToRight");
		stiButtonItemX.Image = StiReportDesignImages.Actions.InsertColumnToRight(StiImageSize.Normal);
		stiButtonItemX.Click += InsertColumnToRight_Click;
		menuItem.SubItems.Add(stiButtonItemX);
	}

	private void InsertColumnToRight_Click(object sender, EventArgs e)
	{
		// The undo step is recorded before the table changes, so the insertion can be undone as
		// one step.
		base.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuInsertColumnToRight"));
		StiComponentsCollection selectedComponentsOnPage = base.Designer.SelectedComponentsOnPage;
		Stack<int> stack = new Stack<int>();
		for (int i = 0; i < selectedComponentsOnPage.Count; i++)
		{
			// Cells are stored row by row. With ColumnCount 4, index 9 gives row 9 / 4 = 2 and
			// column 9 - 2 * 4 = 1. The component's own index is used whether or not it is joined.
			int num = table.Components.IndexOf(selectedComponentsOnPage[i]);
			int num2 = num / table.ColumnCount;
			stack.Push(num - num2 * table.ColumnCount);
		}
		// Pop throws InvalidOperationException if nothing is selected. The loop keeps the largest
		// column, so columns 1 and 3 give 3.
		int num3 = stack.Pop();
		while (stack.Count > 0)
		{
			int num4 = stack.Pop();
			if (num3 < num4)
			{
				num3 = num4;
			}
		}
		table.InsertColumnToRight(num3);
		base.Designer.Refresh();
	}
}
