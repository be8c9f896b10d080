/*
 * Designer for data sort elements that answers CreateEditorForm with a sort editor form built on
 * the component cast to an element.
 */
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Design.Editors;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Inplace;

namespace Stimulsoft.Dashboard.Design.Designers;

public class StiDataSortElementDesigner : StiElementDesigner
{
	protected override StiInplaceEditorForm CreateEditorForm(object comp)
	{
		StiElement element = comp as StiElement;
		return new StiDataSortEditorForm(element);
	}

	public StiDataSortElementDesigner(IStiDesignerBase designer)
		: base(designer)
	{
	}
}
