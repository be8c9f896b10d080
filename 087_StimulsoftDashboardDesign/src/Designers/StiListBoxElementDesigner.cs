/*
 * Supplies the list box element's in-place editor by wrapping the component, cast with as to
 * StiElement, in its editor form.
 */
namespace Stimulsoft.Dashboard.Design.Designers
{
    public class StiListBoxElementDesigner : StiElementDesigner
    {
        protected override Stimulsoft.Report.Design.Inplace.StiInplaceEditorForm CreateEditorForm(object component)
        {
            // Null reaches the form when the cast fails.
            return new Editors.StiListBoxElementEditorForm(component as Dashboard.Components.StiElement);
        }

        public StiListBoxElementDesigner(Report.Design.IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
