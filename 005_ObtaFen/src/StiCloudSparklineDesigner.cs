using ObtaFen.Components;
using ObtaFen.Designer;
using Stimulsoft.Report.Components;

namespace ObtaFen
{
    /// <summary>
    /// Provides the methods for changing the sparkline in the report template.
    /// </summary>
    public class StiCloudSparklineDesigner : StiWpfInplaceDesigner
    {
        /// <summary>
        /// The sparkline editor gets only the component, not the designer; the designer is still
        /// cast to StiDesignerControl to find the owner window.
        /// </summary>
        protected override Designer.StiWpfInplaceEditorWindow CreateEditorForm(object component)
        {
            var sparklineEditor = new StiSparklineEditorWindow(component as Stimulsoft.Report.Components.StiSparkline);
            sparklineEditor.Owner = ((StiDesignerControl)this.Designer).Parameters.GetRootWindow();

            return sparklineEditor;
        }


        /// <summary>
        /// Creates a new instance of the StiCloudSparklineDesigner class.
        /// </summary>
        public StiCloudSparklineDesigner(Stimulsoft.Report.Design.IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
