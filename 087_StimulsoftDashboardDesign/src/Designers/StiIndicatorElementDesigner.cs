/*
 * Returns a StiIndicatorElementEditorForm as this designer's in-place editor, built from the
 * component viewed as a StiElement.
 */
namespace Stimulsoft.Dashboard.Design.Designers
{
    public class StiIndicatorElementDesigner : StiElementDesigner
    {
        protected override Stimulsoft.Report.Design.Inplace.StiInplaceEditorForm CreateEditorForm(object component)
        {
            // Components of any other type pass through as null.
            return new Editors.StiIndicatorElementEditorForm(component as Dashboard.Components.StiElement);
        }

        public StiIndicatorElementDesigner(Report.Design.IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
