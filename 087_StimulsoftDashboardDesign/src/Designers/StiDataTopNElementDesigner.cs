/*
 * Designer for data top-N elements that opens a top-N editor form for the component, giving the
 * form only the element.
 */
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Design.Editors;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Inplace;

namespace Stimulsoft.Dashboard.Design.Designers;

public class StiDataTopNElementDesigner : StiElementDesigner
{
	protected override StiInplaceEditorForm CreateEditorForm(object comp)
	{
		StiElement element = comp as StiElement;
		// The form gets no separate top-N object, only the element.
		return new StiDataTopNEditorForm(element, (IStiDataTopN)null);
	}

	public StiDataTopNElementDesigner(IStiDesignerBase designer)
		: base(designer)
	{
	}
}
