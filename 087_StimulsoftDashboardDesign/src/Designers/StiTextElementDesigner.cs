/*
 * Builds the in-place text editor form and, unlike the other element designers, overrides
 * IsAllowCenterWindow to answer true.
 */
namespace Stimulsoft.Dashboard.Design.Designers
{
    public class StiTextElementDesigner : StiElementDesigner
    {
        protected override Stimulsoft.Report.Design.Inplace.StiInplaceEditorForm CreateEditorForm(object component)
        {
            return new Editors.StiTextElementEditorForm(component as Dashboard.Components.StiElement);
        }

        public override bool IsAllowCenterWindow(object component)
        {
            // This returns true for every component, whatever its type or state.
            return true;
        }

        public StiTextElementDesigner(Report.Design.IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
