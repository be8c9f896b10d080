/*
 * Hit-tests rectangle primitives so that only a band around the outline responds to the mouse, not
 * the interior. Both methods build that band from the client rectangle, grown and shrunk by 3 plus
 * the primitive's Size, converted from HInches to page units. A point inside the band takes the
 * action from the shared rectangle hit test, defaulting to Move. Restriction checks for move,
 * select or resize then filter the result. GetActionFromPoint takes page coordinates, while
 * PointInRect takes screen coordinates and converts them through the designer.
 */
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
namespace Stimulsoft.Report.Components.Design
{
	public class StiRectanglePrimitiveDesigner : StiComponentDesigner
	{
		#region Methods.override
        public override StiAction GetActionFromPoint(double x, double y, StiComponent component, bool forGetDesigner = false)
		{
			var curObj = component as StiRectanglePrimitive;
            // For example, Size 2 gives a margin of 5 HInches, so the band reaches 5 outside and 5
            // inside the outline before conversion.
            double value = component.Page.Unit.ConvertFromHInches(3 + curObj.Size);

            var border = component.ClientRectangle;
            border.Inflate(value, value);

			var border1 = component.ClientRectangle;
            border1.Inflate(-value, -value);

			StiAction value1;

			if (border.Contains(x, y) && !border1.Contains(x, y))
			{
                // Uses a 4-HInch margin and treats locked, inherited or position-restricted
                // components as fixed; None inside the band means the outline itself was hit, so
                // it becomes Move.
                value1 = StiActionUtils.PointInRect(component.Page.Unit.ConvertFromHInches(4), x, y, component.ClientRectangle, 
                    component.SelectRectangle, component.IsSelected, component.Locked || component.Inherited || !StiRestrictionsHelper.IsAllowChangePosition(component));
                if (value1 == StiAction.None)
                    value1 = StiAction.Move;
            }
			else
				return StiAction.None;


			if (value1 == StiAction.Move)
			{
                // When forGetDesigner is set, a move-restricted component still reports Move.
                if (!StiRestrictionsHelper.IsAllowMove(component) && !forGetDesigner) return StiAction.None;
				return value1;
			}
			
			else if (value1 == StiAction.Select)
			{
                if (!StiRestrictionsHelper.IsAllowSelect(component)) return StiAction.None;
				return value1;
			}

            // Any other action, such as a resize handle, needs resize permission.
            if (!StiRestrictionsHelper.IsAllowResize(component)) return StiAction.None;
			return value1;
		}

        public override StiAction PointInRect(Report.Design.IStiDesignerBase designer, StiComponent comp, int x, int y)
		{
			StiComponent curObj = (StiComponent)comp;

            // Position restrictions reject the point before any geometry is computed.
            if (!StiRestrictionsHelper.IsAllowChangePosition(comp)) return StiAction.None;

			var curPrim = comp as StiRectanglePrimitive;
            double value = comp.Page.Unit.ConvertFromHInches(3 + curPrim.Size);
						
			// Screen x and y are converted to page space for the band test, while the base hit
			// test below still receives the raw values.
			double curX = designer.XToPage(x); 
			double curY = designer.YToPage(y); 
			
            var border = curObj.ClientRectangle;
            border.Inflate(value, value);

			var border1 = curObj.ClientRectangle;
            border1.Inflate(-value, -value);

			StiAction value1;

			if (border.Contains(curX, curY) && !border1.Contains(curX, curY))
			{
                value1 = base.PointInRect(designer, comp, x, y);
				if (value1 == StiAction.None) 
					value1 = StiAction.Move;
			}
			else
				return StiAction.None;


			if (value1 == StiAction.Move)
			{
                if (!StiRestrictionsHelper.IsAllowMove(comp)) return StiAction.None;
				return value1;
			}
			
			else if (value1 == StiAction.Select)
			{
                if (!StiRestrictionsHelper.IsAllowSelect(comp)) return StiAction.None;
				return value1;
			}

            if (!StiRestrictionsHelper.IsAllowResize(comp)) return StiAction.None;
			return value1;
		}
		#endregion

        public StiRectanglePrimitiveDesigner(Report.Design.IStiDesignerBase designer) : 
            base(designer)
		{}
	}
}
