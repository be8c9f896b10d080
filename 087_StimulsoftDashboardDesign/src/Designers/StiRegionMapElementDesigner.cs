/*
 * Returns the region map element editor form as the in-place editor for the given component.
 */
namespace Stimulsoft.Dashboard.Design.Designers
{
    public class StiRegionMapElementDesigner : StiElementDesigner
    {
        protected override Stimulsoft.Report.Design.Inplace.StiInplaceEditorForm CreateEditorForm(object component)
        {
            // The component is cast with as, so a component that is not a StiElement gives null.
            return new Editors.StiRegionMapElementEditorForm(component as Dashboard.Components.StiElement);
        }

        public StiRegionMapElementDesigner(Report.Design.IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
