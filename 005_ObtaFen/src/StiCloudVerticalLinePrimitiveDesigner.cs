/*
 * Hit-tests vertical line primitives in the report designer, mapping a pointer position to move,
 * select, resize or no action. Both methods treat a narrow vertical band around the line, inset
 * from its two ends, as the move area. Outside that band they fall back to generic rectangle
 * testing. Finally they cancel the action when the component's restrictions forbid it. PointInRect
 * takes screen coordinates, converts them to page units, and reduces corner and side handles to
 * vertical-only resizing or moving.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;

namespace ObtaFen
{
	public class StiCloudVerticalLinePrimitiveDesigner : StiCloudComponentDesigner
	{
		#region Methods
		public override StiAction GetActionFromPoint(double x, double y, StiComponent component)
		{
			var vlinePrimitive = component as StiVerticalLinePrimitive;
			// The tolerance grows with line thickness: for Size 1 it is 3 + 1 = 4 HInches,
			// converted into page units.
			double border = component.Page.Unit.ConvertFromHInches(3 + vlinePrimitive.Size);
			var rect = component.ClientRectangle;
			var action = StiAction.None;

			// Matches points within plus or minus border of the line's X and strictly inside the
			// rectangle shrunk by border at top and bottom. This leaves the end points to generic
			// testing, where they can become resize handles.
			if (((rect.Y + border < y) && (rect.Bottom - border > y) && (rect.X - border < x) && (rect.X + border > x)))
				action = StiAction.Move;
			else
				action = StiActionUtils.PointInRect(component.Page.Unit.ConvertFromHInches(4), x, y, component.ClientRectangle, component.SelectRectangle, component.IsSelected, component.Locked || component.Inherited || !StiRestrictionsHelper.IsAllowChangePosition(component));

			// Move and Select each have their own permission check; every other result, including
			// None, is checked as a resize.
			if (action == StiAction.Move)
			{
				if (!StiRestrictionsHelper.IsAllowMove(component))
					action = StiAction.None;
			}
            else if (action == StiAction.Select)
            {
                if (!StiRestrictionsHelper.IsAllowSelect(component))
                    action = StiAction.None;
            }
            else
            {
                if (!StiRestrictionsHelper.IsAllowResize(component))
                    action = StiAction.None;
			}

			return action;
		}

		public override StiAction PointInRect(IStiDesignerBase designer, StiComponent comp, int x, int y)
		{
			var vlinePrimitive = comp as StiVerticalLinePrimitive;
			double border = comp.Page.Unit.ConvertFromHInches(3 + vlinePrimitive.Size);

			var page = designer.Report.GetCurrentPage();
			// Converts the pointer to page units and subtracts the margins, matching the rectangle
			// that ComponentToPage returns.
			double px = page.Unit.ConvertFromHInches(x) - page.Margins.Left;
			double py = page.Unit.ConvertFromHInches(y) - page.Margins.Top;

			var rect = comp.ComponentToPage(comp.ClientRectangle);

			StiAction action;
			if ((rect.Y + border < py) && (rect.Bottom - border > py) && (rect.X - border < px) && (rect.X + border > px))
			{
				action = StiAction.Move;
			}
			else
			{
				action = base.PointInRect(designer, comp, x, y);
				// A vertical line only resizes at its ends: corner handles become top or bottom
				// resizing, and side handles become a move.
				switch (action)
				{
					case StiAction.SizeLeftTop:
					case StiAction.SizeRightTop:
						action = StiAction.SizeTop;
						break;
					case StiAction.SizeLeftBottom:
					case StiAction.SizeRightBottom:
						action = StiAction.SizeBottom;
						break;
					case StiAction.SizeLeft:
					case StiAction.SizeRight:
						action = StiAction.Move;
						break;
				}
			}

			if (action == StiAction.Move)
			{
				if (!StiRestrictionsHelper.IsAllowMove(comp))
					action = StiAction.None;
			}
			else if (action == StiAction.Select)
			{
				if (!StiRestrictionsHelper.IsAllowSelect(comp))
					action = StiAction.None;
			}
			else
			{
				if (!StiRestrictionsHelper.IsAllowResize(comp))
					action = StiAction.None;
			}

			return action;
		}
		#endregion

		public StiCloudVerticalLinePrimitiveDesigner(StiDesignerControl designer)
			: base(designer)
		{
		}
	}
}
