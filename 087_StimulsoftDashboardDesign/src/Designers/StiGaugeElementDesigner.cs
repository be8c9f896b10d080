/*
 * Builds the in-place gauge editor form for a selected component, passing it on as a StiElement.
 */
namespace Stimulsoft.Dashboard.Design.Designers
{
    public class StiGaugeElementDesigner : StiElementDesigner
    {
        protected override Stimulsoft.Report.Design.Inplace.StiInplaceEditorForm CreateEditorForm(object component)
        {
            // A component that is not a StiElement arrives as null rather than throwing.
            return new Editors.StiGaugeElementEditorForm(component as Dashboard.Components.StiElement);
        }

        public StiGaugeElementDesigner(Report.Design.IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
