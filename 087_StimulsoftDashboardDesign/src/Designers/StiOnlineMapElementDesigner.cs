/*
 * Maps an online map element to its in-place editor form, and passes the host designer to the base
 * designer through the constructor.
 */
namespace Stimulsoft.Dashboard.Design.Designers
{
    public class StiOnlineMapElementDesigner : StiElementDesigner
    {
        protected override Stimulsoft.Report.Design.Inplace.StiInplaceEditorForm CreateEditorForm(object component)
        {
            // A failed cast gives the form null.
            return new Editors.StiOnlineMapElementEditorForm(component as Dashboard.Components.StiElement);
        }

        public StiOnlineMapElementDesigner(Report.Design.IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
