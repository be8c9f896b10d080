/*
 * Produces the number box editor form used for in-place editing, given the component as a
 * StiElement.
 */
namespace Stimulsoft.Dashboard.Design.Designers
{
    public class StiNumberBoxElementDesigner : StiElementDesigner
    {
        protected override Stimulsoft.Report.Design.Inplace.StiInplaceEditorForm CreateEditorForm(object component)
        {
            // No type check is made here, so a mismatched component becomes null.
            return new Editors.StiNumberBoxElementEditorForm(component as Dashboard.Components.StiElement);
        }

        public StiNumberBoxElementDesigner(Report.Design.IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
