/*
 * Offers a text format item in the page context menu whenever a selected component supports both
 * text and text formatting. Clicking it opens the format editor on the first selected component
 * that supports formatting. After OK, that component's resulting TextFormat is copied to every
 * selected formatted component. CreateMenuItem records the designer and the matching component on
 * the base service. The click handler reads the designer and the current selection afresh.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Components.TextFormats.Design;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.ContextTools;
using Stimulsoft.Report.Design.Images;
namespace Stimulsoft.Report.Design.ContextTools;

public class StiTextFormatCTService : StiCTService
{
	public override StiPageType PageType => StiPageType.Page;

	public override string GroupCategory => "Tools";

	public override int Position => 100;

	/// <summary>
	/// Every failure in the click path goes to StiExceptionProvider.Show instead of escaping the
	/// handler.
	/// </summary>
	private void TextFormat_Click(object sender, EventArgs e)
	{
		try
		{
			// The undo point is saved before the dialog opens, so it exists even if the dialog is
			// cancelled.
			base.Designer.UndoRedoSave(StiLocalization.Get("FormFormatEditor", "TextFormat"));
			StiComponentsCollection selected = base.Designer.GetSelected();
			StiComponent stiComponent = null;
			// Picks the first selected component that supports formatting. This one need not also
			// implement IStiText.
			foreach (StiComponent item in selected)
			{
				if (item is IStiTextFormat)
				{
					stiComponent = item;
					break;
				}
			}
			// CreateMenuItem offers the item only when a selected component implements
			// IStiTextFormat, so stiComponent is found here.
			using (StiTextFormatEditorForm stiTextFormatEditorForm = new StiTextFormatEditorForm((stiComponent as IStiTextFormat)!, base.Designer))
			{
				// Makes the editor owned by the designer's window when the report has a designer
				// with a control. Otherwise the dialog opens without an owner.
				if (stiComponent.Report.Designer != null && stiComponent.Report.Designer.DesignerControl != null)
				{
					stiComponent.Report.Designer.DesignerControl.AddOwnedForm(stiTextFormatEditorForm);
				}
				if (((Form)stiTextFormatEditorForm).ShowDialog() == DialogResult.OK)
				{
					// Each formatted selected component, the edited one included, receives a
					// Clone() of the edited component's TextFormat.
					foreach (StiComponent item2 in selected)
					{
						if (item2 is IStiTextFormat)
						{
							((IStiTextFormat)item2).TextFormat = (StiFormatService)((IStiTextFormat)stiComponent).TextFormat.Clone();
						}
					}
					base.Designer.Refresh();
				}
			}
			// Runs whether the dialog ended with OK or not.
			base.Designer.Builder.Redraw();
		}
		catch (Exception ex)
		{
			StiExceptionProvider.Show(ex);
		}
	}

	public override Type GetInterfaceType()
	{
		return typeof(IStiText);
	}

	public static StiTextFormatCTService GetService()
	{
		return StiDesignerOptions.ContextMenu.FirstOrDefault((StiCTService c) => c.GetType() == typeof(StiTextFormatCTService)) as StiTextFormatCTService;
	}

	public override void CreateMenuItem(StiDesignerControl designer)
	{
		base.Designer = designer;
		// The item is added only when some selected component implements IStiText and
		// IStiTextFormat. The first such component is kept in Component.
		StiComponentsCollection selected = designer.GetSelected();
		// Cleared first, so a component found on an earlier opening of the menu does not remain
		// when nothing matches now.
		base.Component = null;
		foreach (StiComponent item in selected)
		{
			if (item is IStiText && item is IStiTextFormat)
			{
				base.Component = item;
				break;
			}
		}
		if (base.Component == null)
		{
			return;
		}
		StiButtonItemX stiButtonItemX = new StiButtonItemX();
		stiButtonItemX.Text = StiLocalization.Get("MainMenu", "menuContextTextFormat");
		stiButtonItemX.Image = StiReportDesignImages.Actions.TextFormat(StiImageSize.Normal);
		stiButtonItemX.Click += TextFormat_Click;
		// The item goes straight into the designer's main context menu, not into a submenu.
		designer.cmDesigner.SubItems.Add(stiButtonItemX);
	}
}
