/*
 * Hit-tests rectangle primitives so that only a band around their border reacts to the pointer,
 * while points well inside the frame return None. Both overloads build the same band from the line
 * Size. When no handle is hit on the band they fall back to Move, and then they veto the action
 * through StiRestrictionsHelper. GetActionFromPoint takes coordinates already in page units and
 * asks StiActionUtils for handles; PointInRect converts screen points with XToPage and YToPage and
 * asks the base designer.
 */
using System.Windows.Browser;
using Stimulsoft.Base.Drawing;

using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Units;
using StiAction = Stimulsoft.Base.Drawing.StiAction;

namespace Stimulsoft.Report.SLDesign
{
	public class StiSLRectanglePrimitiveDesigner : StiComponentDesigner
	{
		#region Methods
		public override StiAction GetActionFromPoint(double x, double y, StiComponent component)
		{
			StiRectanglePrimitive rect = (StiRectanglePrimitive)component;

			// Half-width of the band is 3 + Size before conversion to page units, so Size 2 gives
			// 5 on each side of the edge.
			double dist = component.Page.Unit.ConvertFromHInches(3 + rect.Size);

			RectangleD innerRect = component.ClientRectangle;
			RectangleD outerRect = component.ClientRectangle;
			
			// innerRect ends up larger and outerRect smaller than the client rectangle; a hit lies
			// in the first but not the second, which is a band 2 * dist wide straddling the
			// border.
			innerRect.Inflate(dist, dist);
			outerRect.Inflate(-dist, -dist);

			if (innerRect.Contains(x, y))
			{
				if (!outerRect.Contains(x, y))
				{
                    // The handle tolerance is a fixed 4 before conversion, and a locked, inherited
                    // or position-restricted component is passed to StiActionUtils as locked.
                    StiAction action = StiActionUtils.PointInRect(component.Page.Unit.ConvertFromHInches(4), x, y, component.ClientRectangle, component.SelectRectangle,
                        component.IsSelected, component.Locked || component.Inherited || !StiRestrictionsHelper.IsAllowChangePosition(component));
		 
					// A point on the band but off every handle drags the whole frame.
					if (action == StiAction.None)
					{		                
						action = StiAction.Move;
					}
                    
                    if (action == StiAction.Move)
                    {
                        if (!StiRestrictionsHelper.IsAllowMove(component)) return StiAction.None;
                    }
                    else if (action == StiAction.Select)
                    {
                        if (!StiRestrictionsHelper.IsAllowSelect(component)) return StiAction.None;
                    }
                    else
                    {
                        // Every action that reaches this branch is one of the resize kinds, so it
                        // is gated by IsAllowResize.
                        if (!StiRestrictionsHelper.IsAllowResize(component)) return StiAction.None;
                    }

					return action;
				}
			}		
			return StiAction.None;		
		}

		public override StiAction PointInRect(IStiDesignerBase designer, StiComponent comp, int x, int y)
		{		
			// A component whose position may not change is rejected before any geometry is
			// computed.
			if (!StiRestrictionsHelper.IsAllowChangePosition(comp)) return StiAction.None;

			StiRectanglePrimitive rect = (StiRectanglePrimitive)comp;

			double dist = comp.Page.Unit.ConvertFromHInches(3 + rect.Size);

			double xx = designer.XToPage(x);
			double yy = designer.YToPage(y);

			RectangleD innerRect = comp.ClientRectangle;
			RectangleD outerRect = comp.ClientRectangle;
			
			innerRect.Inflate(dist, dist);
			outerRect.Inflate(-dist, -dist);

			if (innerRect.Contains(xx, yy))
			{
				if (!outerRect.Contains(xx, yy))
				{
					// The base designer receives the raw screen x and y, not the converted xx and
					// yy.
					StiAction action = base.PointInRect(designer, comp, x, y);
					
					if (action == StiAction.None)
					{								
						action = StiAction.Move;
					}
                    
                    if (action == StiAction.Move)
                    {
                        if (!StiRestrictionsHelper.IsAllowMove(comp)) return StiAction.None;
                    }
                    else if (action == StiAction.Select)
                    {
                        if (!StiRestrictionsHelper.IsAllowSelect(comp)) return StiAction.None;
                    }
                    else
                    {
                        if (!StiRestrictionsHelper.IsAllowResize(comp)) return StiAction.None;
                    }

					return action;
				}	
			}
		
			return StiAction.None;		
		}

		#endregion

		#region ctor
		public StiSLRectanglePrimitiveDesigner(IStiDesignerBase designer) : base(designer)
		{
		}
		#endregion
	}
}
