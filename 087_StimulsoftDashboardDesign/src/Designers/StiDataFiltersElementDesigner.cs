/*
 * Designer for data filter elements that builds a filters editor form and passes it a flag
 * choosing the user filter mode.
 */
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Design.Editors;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Inplace;

namespace Stimulsoft.Dashboard.Design.Designers;

public class StiDataFiltersElementDesigner : StiElementDesigner
{
	/// <summary>
	/// The initializer's true is always overwritten by the constructor, so a designer built without
	/// the argument holds false.
	/// </summary>
	public bool IsUserFilterEditor { get; set; } = true;

	protected override StiInplaceEditorForm CreateEditorForm(object comp)
	{
		StiElement element = comp as StiElement;
		// The flag is read when the form is built, so changing it later affects only forms created
		// afterwards.
		return (StiInplaceEditorForm)(object)new StiDataFiltersEditorForm(element, IsUserFilterEditor);
	}

	public StiDataFiltersElementDesigner(IStiDesignerBase designer, bool isUserFilterEditor = false)
		: base(designer)
	{
		IsUserFilterEditor = isUserFilterEditor;
	}
}
