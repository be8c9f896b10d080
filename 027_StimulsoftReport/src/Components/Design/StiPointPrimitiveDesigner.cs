/*
 * Makes point primitives inert to the mouse in the designer. Both hit tests always return
 * StiAction.None, so this designer never lets the pointer select, move or resize them.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Components.Design
{
	public class StiPointPrimitiveDesigner : StiComponentDesigner
	{
		#region Methods.override
        public override StiAction GetActionFromPoint(double x, double y, StiComponent component, bool forGetDesigner = false)
		{
            return StiAction.None;
		}

        public override StiAction PointInRect(Report.Design.IStiDesignerBase designer, StiComponent comp, int x, int y)
		{
            return StiAction.None;
		}
		#endregion
		
        public StiPointPrimitiveDesigner(Report.Design.IStiDesignerBase designer) : 
            base(designer)
		{}
	}
}
