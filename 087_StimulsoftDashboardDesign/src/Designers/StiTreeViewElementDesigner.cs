/*
 * Returns the tree view element's in-place editor form, built from the component as a StiElement.
 */
namespace Stimulsoft.Dashboard.Design.Designers
{
    public class StiTreeViewElementDesigner : StiElementDesigner
    {
        protected override Stimulsoft.Report.Design.Inplace.StiInplaceEditorForm CreateEditorForm(object component)
        {
            // A component of another type reaches the form as null.
            return new Editors.StiTreeViewElementEditorForm(component as Dashboard.Components.StiElement);
        }

        public StiTreeViewElementDesigner(Report.Design.IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
