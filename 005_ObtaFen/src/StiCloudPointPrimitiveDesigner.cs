using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace ObtaFen
{
    /// <summary>
    /// Provides the methods for changing the point in the report template.
    /// </summary>
    public class StiCloudPointPrimitiveDesigner : StiCloudComponentDesigner
    {
        /// <summary>
        /// The point primitive can never be moved, resized or selected by the mouse through this
        /// designer.
        /// </summary>
        public override StiAction GetActionFromPoint(double x, double y, Stimulsoft.Report.Components.StiComponent component)
        {
            return StiAction.None;
        }

        public override StiAction PointInRect(Stimulsoft.Report.Design.IStiDesignerBase designer, Stimulsoft.Report.Components.StiComponent comp, int x, int y)
        {
            return StiAction.None;
        }

        /// <summary>
        /// Creates a new instance of the StiCloudPointPrimitiveDesigner class.
        /// </summary>
        public StiCloudPointPrimitiveDesigner(StiDesignerControl designer)
            : base(designer)
        {
        }
    }
}
