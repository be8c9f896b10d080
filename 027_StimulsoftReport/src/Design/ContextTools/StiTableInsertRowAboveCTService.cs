/*
 * Adds an "insert row above" item, which starts a new group, to a table's context submenu. On
 * click, it inserts a row above the topmost row that any selected cell occupies. The table is
 * taken from the three-argument CreateMenuItem and kept in a field for the handler, so that call
 * must come first.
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

public class StiTableInsertRowAboveCTService : StiCTService
{
	private StiTable table;

	public override StiPageType PageType => StiPageType.Page;

	public override string GroupCategory => "object";

	public override int Position => 96;

	public override Type GetInterfaceType()
	{
		return null;
	}

	public static StiTableInsertRowAboveCTService GetService()
	{
		return StiDesignerOptions.ContextMenu.FirstOrDefault((StiCTService c) => c.GetType() == typeof(StiTableInsertRowAboveCTService)) as StiTableInsertRowAboveCTService;
	}

	public override void CreateMenuItem(StiDesignerControl designer)
	{
	}

	public void CreateMenuItem(StiDesignerControl designer, StiButtonItemX menuItem, StiTable parent)
	{
		base.Designer = designer;
		table = parent;
		StiButtonItemX stiButtonItemX = new StiButtonItemX();
		// BeginGroup marks this item as the start of a new group in the submenu.
		stiButtonItemX.BeginGroup = true;
		stiButtonItemX.Text = StiLocalization.Get("MainMenu", "menuInsertRowAbove");
		stiButtonItemX.Image = StiReportDesignImages.Actions.InsertRowAbove(StiImageSize.Normal);
		stiButtonItemX.Click += InsertRowAbove_Click;
		menuItem.SubItems.Add(stiButtonItemX);
	}

	private void InsertRowAbove_Click(object sender, EventArgs e)
	{
		// Saves an undo point before the table is modified.
		base.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuInsertRowAbove"));
		StiComponentsCollection selectedComponentsOnPage = base.Designer.SelectedComponentsOnPage;
		Stack<int> stack = new Stack<int>();
		for (int i = 0; i < selectedComponentsOnPage.Count; i++)
		{
			StiComponent stiComponent = selectedComponentsOnPage[i];
			// Each selected component must implement IStiTableCell, or this cast throws
			// InvalidCastException.
			IStiTableCell stiTableCell = (IStiTableCell)stiComponent;
			int num;
			// For a joined cell, the row comes from its join component at index 0, not from the
			// cell itself. With ColumnCount 5, a join component at index 12 gives row 2.
			if (stiTableCell.Join)
			{
				num = table.Components.IndexOf(stiTableCell.GetJoinComponentByIndex(0));
				stack.Push(num / table.ColumnCount);
			}
			else
			{
				num = table.Components.IndexOf(stiComponent);
				stack.Push(num / table.ColumnCount);
			}
		}
		// An empty selection makes Pop throw. The loop keeps the smallest row, so rows 3 and 1
		// give 1, the topmost.
		int num2 = stack.Pop();
		while (stack.Count > 0)
		{
			int num3 = stack.Pop();
			if (num2 > num3)
			{
				num2 = num3;
			}
		}
		table.InsertRowAbove(num2);
		base.Designer.Refresh();
	}
}
