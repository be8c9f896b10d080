/*
 * Supplies the shape element's in-place editor form, built from the component cast to StiElement.
 */
namespace Stimulsoft.Dashboard.Design.Designers
{
    public class StiShapeElementDesigner : StiElementDesigner
    {
        protected override Stimulsoft.Report.Design.Inplace.StiInplaceEditorForm CreateEditorForm(object component)
        {
            // A failed cast leaves the argument null.
            return new Editors.StiShapeElementEditorForm(component as Dashboard.Components.StiElement);
        }

        public StiShapeElementDesigner(Report.Design.IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
