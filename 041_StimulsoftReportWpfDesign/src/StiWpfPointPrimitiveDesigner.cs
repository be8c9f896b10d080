/*
 * Hit-testing for point primitives where both tests return StiAction.None, so mouse clicks never
 * start a move, resize or selection of the primitive on the design surface.
 */
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.WpfDesign.Designer;
using System.Windows.Forms;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfPointPrimitiveDesigner : StiWpfComponentDesigner
    {
        #region Methods
        /// <summary>
        /// Ignores the point and the component; no action is ever reported.
        /// </summary>
        public override StiAction GetActionFromPoint(double x, double y, StiComponent component)
        {
            return StiAction.None;
        }

        /// <summary>
        /// Does not call the base test, so no position or restriction checks run.
        /// </summary>
        public override StiAction PointInRect(IStiDesignerBase designer, StiComponent comp, int x, int y)
        {
            return StiAction.None;
        }
        #endregion

        #region Constructors

        public StiWpfPointPrimitiveDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
        #endregion

    }
}
