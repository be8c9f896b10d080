/*
 * Designer for date picker elements that answers CreateEditorForm with a date picker editor form
 * built on the component cast to an element.
 */
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Design.Editors;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Inplace;

namespace Stimulsoft.Dashboard.Design.Designers;

public class StiDatePickerElementDesigner : StiElementDesigner
{
	protected override StiInplaceEditorForm CreateEditorForm(object component)
	{
		return new StiDatePickerElementEditorForm(component as StiElement);
	}

	public StiDatePickerElementDesigner(IStiDesignerBase designer)
		: base(designer)
	{
	}
}
