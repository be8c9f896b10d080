/*
 * Designer for chart elements that answers CreateEditorForm with a chart editor form built on the
 * given component, cast to an element.
 */
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Design.Editors;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Inplace;

namespace Stimulsoft.Dashboard.Design.Designers;

public class StiChartElementDesigner : StiElementDesigner
{
	protected override StiInplaceEditorForm CreateEditorForm(object component)
	{
		return new StiChartElementEditorForm(component as StiElement);
	}

	public StiChartElementDesigner(IStiDesignerBase designer)
		: base(designer)
	{
	}
}
