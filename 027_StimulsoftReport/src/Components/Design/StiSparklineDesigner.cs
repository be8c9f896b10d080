/*
 * An in-place designer for sparkline components. It records an undo point on the first run, then
 * opens the sparkline editor form through the base designer.
 */
using System.Windows.Forms;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Inplace;

namespace Stimulsoft.Report.Components.Design
{
    public class StiSparklineDesigner : StiInplaceDesigner
    {
        public override DialogResult Design(StiComponent component)
        {
            // The undo point is labelled with the component's localized name and is saved only
            // when FirstRun is set.
            if (FirstRun)
                Designer.UndoRedoSave(component.LocalizedName, true);

            return base.Design(component);
        }

        protected override StiInplaceEditorForm CreateEditorForm(object component)
        {
            // If the object is not a StiSparkline, the `as` cast passes null to the form.
            return new StiSparklineEditorForm(component as StiSparkline);
        }

        public StiSparklineDesigner(IStiDesignerBase designer) : base(designer)
        {
        }
    }
}
