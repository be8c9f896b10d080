/*
 * Creates the in-place image editor form, handing the component to it after an as-cast to
 * StiElement.
 */
namespace Stimulsoft.Dashboard.Design.Designers
{
    public class StiImageElementDesigner : StiElementDesigner
    {
        protected override Stimulsoft.Report.Design.Inplace.StiInplaceEditorForm CreateEditorForm(object component)
        {
            // For other types the as-cast yields null, not an exception.
            return new Editors.StiImageElementEditorForm(component as Dashboard.Components.StiElement);
        }

        public StiImageElementDesigner(Report.Design.IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
