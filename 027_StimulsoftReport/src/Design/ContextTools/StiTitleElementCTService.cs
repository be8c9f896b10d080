/*
 * Adds a checkable "Title" item to the dashboard context menu when a title element is selected.
 * The check mark shows whether the first selected title element's title is visible. On click, the
 * item's Checked state is copied to the title visibility of every selected title element.
 */
using System;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Report.Design.ContextTools;

public class StiTitleElementCTService : StiCTService
{
	public override StiPageType PageType => StiPageType.Dashboard;

	public override string GroupCategory => "Elements";

	public override int Position => 200;

	public override Type GetInterfaceType()
	{
		return typeof(IStiTitleElement);
	}

	public static StiTitleElementCTService GetService()
	{
		return StiDesignerOptions.ContextMenu.FirstOrDefault((StiCTService s) => s.GetType() == typeof(StiTitleElementCTService)) as StiTitleElementCTService;
	}

	public override void CreateMenuItem(StiDesignerControl designer)
	{
		base.Designer = designer;
		// Only the first selected title element decides the item's initial state.
		IStiTitleElement stiTitleElement = designer.GetSelected().ToList().Where((StiComponent c) => c is IStiTitleElement).Cast<IStiTitleElement>().FirstOrDefault();
		if (base.Designer == null || stiTitleElement == null)
		{
			return;
		}
		StiButtonItemX stiButtonItemX = new StiButtonItemX();
		stiButtonItemX.Text = Loc.Get("PropertyMain", "Title");
		// The item starts unchecked when the title is hidden or there is no Title object.
		stiButtonItemX.Checked = stiTitleElement.Title != null && stiTitleElement.Title.Visible;
		// Disabled when the first element has no Title, since there is nothing to show or hide.
		stiButtonItemX.Enabled = stiTitleElement.Title != null;
		// Clicking the item flips its own check mark, and the menu is set not to collapse on the
		// click.
		stiButtonItemX.AutoCheckOnClick = true;
		stiButtonItemX.AutoCollapseOnClick = false;
		stiButtonItemX.Click += Title_Click;
		designer.cmDesigner.SubItems.Add(stiButtonItemX);
	}

	private void Title_Click(object sender, EventArgs e)
	{
		try
		{
			StiButtonItemX item = sender as StiButtonItemX;
			base.Designer.UndoRedoSave(Loc.Get("PropertyMain", "Title"));
			// Elements without a Title are skipped. The others all receive the same visibility,
			// whatever their earlier state.
			base.Designer.GetSelected().ToList().Where((StiComponent c) => c is IStiTitleElement)
				.Cast<IStiTitleElement>()
				.Where((IStiTitleElement c) => c.Title != null)
				.ToList()
				.ForEach(delegate(IStiTitleElement c)
				{
					c.Title.Visible = item.Checked;
				});
			// Any exception from saving undo, applying visibility or redrawing is shown instead of
			// propagating.
			base.Designer.Builder.Redraw();
		}
		catch (Exception ex)
		{
			StiExceptionProvider.Show(ex);
		}
	}
}
