/*
 * Creates the in-place progress editor form for a component viewed as a StiElement.
 */
namespace Stimulsoft.Dashboard.Design.Designers
{
    public class StiProgressElementDesigner : StiElementDesigner
    {
        protected override Stimulsoft.Report.Design.Inplace.StiInplaceEditorForm CreateEditorForm(object component)
        {
            // This is an as-cast, so a wrong type yields null instead of an exception.
            return new Editors.StiProgressElementEditorForm(component as Dashboard.Components.StiElement);
        }

        public StiProgressElementDesigner(Report.Design.IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
