/*
 * Produces the tree view box editor form used for in-place editing of the given component.
 */
namespace Stimulsoft.Dashboard.Design.Designers
{
    public class StiTreeViewBoxElementDesigner : StiElementDesigner
    {
        protected override Stimulsoft.Report.Design.Inplace.StiInplaceEditorForm CreateEditorForm(object component)
        {
            // The as-cast turns any component that is not a StiElement into null.
            return new Editors.StiTreeViewBoxElementEditorForm(component as Dashboard.Components.StiElement);
        }

        public StiTreeViewBoxElementDesigner(Report.Design.IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
