/*
 * Builds the range selector's in-place editor form, passing the component through as a StiElement.
 */
namespace Stimulsoft.Dashboard.Design.Designers
{
    public class StiRangeSelectorElementDesigner : StiElementDesigner
    {
        protected override Stimulsoft.Report.Design.Inplace.StiInplaceEditorForm CreateEditorForm(object component)
        {
            // Other component types are handed on as null.
            return new Editors.StiRangeSelectorElementEditorForm(component as Dashboard.Components.StiElement);
        }

        public StiRangeSelectorElementDesigner(Report.Design.IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
