/*
 * Hit-tests vertical line primitives so that the body of the line drags it and its ends resize it,
 * with restrictions applied last. Both overloads first test a strip around the line's left edge
 * that stops short of either end. Outside that strip, GetActionFromPoint uses StiActionUtils on
 * component coordinates. PointInRect instead uses the base designer on a page rectangle and folds
 * its eight resize handles into top, bottom or Move.
 */
namespace Stimulsoft.Report.SLDesign
{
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

    public class StiSLVerticalLinePrimitiveDesigner : StiComponentDesigner
    {
        #region Methods
        public override StiAction GetActionFromPoint(double x, double y, StiComponent component)
        {
            StiVerticalLinePrimitive line = (StiVerticalLinePrimitive)component;
            // The tolerance around the line is 3 + Size before conversion to page units.
            double allowDist = component.Page.Unit.ConvertFromHInches(3 + line.Size);

			RectangleD rect = component.ClientRectangle;
            StiAction actionPoint = StiAction.None;
			// Strict comparisons trim allowDist off both ends. With Y 100, height 50 and allowDist
			// 5, y must lie between 105 and 145 and x within 5 of rect.X, so the end zones stay
			// free for the resize handles.
			if (rect.Y + allowDist < y && rect.Bottom - allowDist > y &&
                rect.X - allowDist < x && rect.X + allowDist > x)
			{
				actionPoint = StiAction.Move;
			}
			else
			{
                actionPoint = StiActionUtils.PointInRect(component.Page.Unit.ConvertFromHInches(4), x, y, component.ClientRectangle, component.SelectRectangle,
                    component.IsSelected, component.Locked || component.Inherited || !StiRestrictionsHelper.IsAllowChangePosition(component));
			}

			if (actionPoint == StiAction.Move)
			{
                if (!StiRestrictionsHelper.IsAllowMove(component)) return StiAction.None;
			}
			else if (actionPoint == StiAction.Select)
			{
                if (!StiRestrictionsHelper.IsAllowSelect(component)) return StiAction.None;
			}
			else
			{
                // None also reaches this branch and is returned as None whatever IsAllowResize
                // says.
                if (!StiRestrictionsHelper.IsAllowResize(component)) return StiAction.None;
			}

			return actionPoint;
        }

		public override StiAction PointInRect(IStiDesignerBase designer, StiComponent comp, int x, int y)
		{
			StiVerticalLinePrimitive line = (StiVerticalLinePrimitive)comp;
			double allowDist = comp.Page.Unit.ConvertFromHInches(3 + line.Size);

			double xx = designer.XToPage(x);
			double yy = designer.YToPage(y);

            StiAction actionPoint = StiAction.None;
			// ComponentToPage puts the client rectangle in page coordinates to match xx and yy
			// from XToPage and YToPage.
			RectangleD rect = comp.ComponentToPage(comp.ClientRectangle);
			if (rect.Y + allowDist < yy && rect.Bottom - allowDist > yy &&
				rect.X - allowDist < xx && rect.X + allowDist > xx)
			{
				actionPoint = StiAction.Move;
			}
			else
			{
				actionPoint = base.PointInRect(designer, comp, x, y);

				// Corner handles become the end resize on the same side and side handles become
				// Move, so only the line's length can be resized.
				if (actionPoint == StiAction.ResizeTopLeft ||
					actionPoint == StiAction.ResizeTopRight)
				{
					actionPoint = StiAction.ResizeTop;
				}
				else if (actionPoint == StiAction.ResizeBottomLeft ||
					actionPoint == StiAction.ResizeBottomRight)
				{
					actionPoint = StiAction.ResizeBottom;
				}
				else if (actionPoint == StiAction.ResizeLeft ||
					actionPoint == StiAction.ResizeRight)
				{
					actionPoint = StiAction.Move;
				}
			}

			if (actionPoint == StiAction.Move)
			{
                if (!StiRestrictionsHelper.IsAllowMove(comp)) return StiAction.None;
			}
			else if (actionPoint == StiAction.Select)
			{
                if (!StiRestrictionsHelper.IsAllowSelect(comp)) return StiAction.None;
			}
			else
			{
                if (!StiRestrictionsHelper.IsAllowResize(comp)) return StiAction.None;
			}

			return actionPoint;
		}        
        #endregion

        #region ctor
		public StiSLVerticalLinePrimitiveDesigner(IStiDesignerBase designer) : base(designer)
        {
        }
        #endregion
    }
}
