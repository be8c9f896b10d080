/*
 * Supplies the designer's in-place editor for this element by building a
 * DorlaRelContentElementEditorForm around the given component.
 */
namespace Stimulsoft.Dashboard.Design.Designers
{
    public class DorlaRelContentElementDesigner : StiElementDesigner
    {
        protected override Stimulsoft.Report.Design.Inplace.StiInplaceEditorForm CreateEditorForm(object component)
        {
            // A component that is not a StiElement reaches the form as null.
            return new Editors.DorlaRelContentElementEditorForm(component as Dashboard.Components.StiElement);
        }

        public DorlaRelContentElementDesigner(Report.Design.IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
