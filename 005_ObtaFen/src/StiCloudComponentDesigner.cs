using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;

namespace ObtaFen
{
    /// <summary>
    /// Base for the cloud designers; it keeps a typed StiDesignerControl that hides the base
    /// DesignerControl member.
    /// </summary>
    public class StiCloudComponentDesigner : Stimulsoft.Report.Components.Design.StiComponentDesigner
    {
        /// <summary>
        /// Gets Designer control
        /// </summary>
        public new StiDesignerControl DesignerControl;

        /// <summary>
        /// Creates a new instance of the StiCloudComponentDesigner class.
        /// </summary>
        public StiCloudComponentDesigner(StiDesignerControl designerControl)
            : base(designerControl)
        {
            // Keeps the typed reference so derived designers can reach cloud-only members such as
            // Parameters.
            this.DesignerControl = designerControl;
        }
    }
}
