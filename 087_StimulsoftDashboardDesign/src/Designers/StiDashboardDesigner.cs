/*
 * Designer for a whole dashboard that builds a dashboard editor form for the component and lets
 * the editor window be centered.
 */
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Design.Editors;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Inplace;

namespace Stimulsoft.Dashboard.Design.Designers;

public class StiDashboardDesigner : StiElementDesigner
{
	protected override StiInplaceEditorForm CreateEditorForm(object component)
	{
		return new StiDashboardEditorForm(component as StiDashboard);
	}

	/// <summary>
	/// Returns true for any component, with no check of its state.
	/// </summary>
	public override bool IsAllowCenterWindow(object component)
	{
		return true;
	}

	public StiDashboardDesigner(IStiDesignerBase designer)
		: base(designer)
	{
	}
}
