/*
 * Decides what a mouse position over a horizontal line primitive means in the designer: move,
 * select, resize or nothing. Both methods first test a band around the line's top edge, whose
 * half-height grows with the line's Size, and report Move there. Other points use the generic
 * rectangle hit test. Each result is then filtered by StiRestrictionsHelper, so a forbidden move,
 * select or resize becomes StiAction.None.
 */
using System.Windows.Forms;
using System.Drawing;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.Components.Design
{
	public class StiHorizontalLinePrimitiveDesigner : StiComponentDesigner
	{
		/// <summary>
		/// Returns action for point on the component.
		/// </summary>
		/// <param name="x">X bound</param>
		/// <param name="y">Y bound</param>
		public override StiAction GetActionFromPoint(double x, double y, StiComponent component, bool forGetDesigner = false)
		{
			var style = component as StiHorizontalLinePrimitive;
			// Half-height of the grab band: Size 1 gives 3+1 = 4 HInches, converted to page units.
			double scale = component.Page.Unit.ConvertFromHInches(3 + style.Size);
			RectangleD rect = component.ClientRectangle;
			// The band spans rect.Y ± scale and excludes scale at each end, which leaves the ends
			// to the resize handles of the generic test.
			StiAction action;
			//test for DragStartPoint
			if ((rect.Y - scale < y) && (rect.Y + scale > y) && (rect.Right - scale > x) && (rect.X + scale < x)) action = StiAction.Move;
			else
				action = StiActionUtils.PointInRect(
					component.Page.Unit.ConvertFromHInches(4),
					x,
					y,
					component.ClientRectangle,
					component.SelectRectangle,
					component.IsSelected,
					component.Locked || component.Inherited || !StiRestrictionsHelper.IsAllowChangePosition(component));

			// With forGetDesigner set, a Move survives even when moving is not allowed.
			if (action == StiAction.Move)
			{
				if (!StiRestrictionsHelper.IsAllowMove(component) && !forGetDesigner) 
					return StiAction.None;

				return action;
			}

			if (action == StiAction.Select)
			{
				if (!StiRestrictionsHelper.IsAllowSelect(component)) 
					return StiAction.None;

				return action;
			}

			// Every remaining action, resize handles and None alike, is checked here, and None
			// stays None either way.
			if (!StiRestrictionsHelper.IsAllowResize(component)) 
				return StiAction.None;

			return action;
		}
		
		/// <summary>
		/// Returns action for point on the component.
		/// x, y - device bounds - this bounds are used for graphics
		/// </summary>
		/// <param name="x">X pixel</param>
		/// <param name="y">Y pixel</param>
		/// <returns>Action for this point</returns>
		public override StiAction PointInRect(IStiDesignerBase designer, StiComponent comp, int x, int y)
		{
			StiHorizontalLinePrimitive style = comp as StiHorizontalLinePrimitive;
			double scale = comp.Page.Unit.ConvertFromHInches(3 + style.Size);
			// Converts device pixels to page coordinates so they compare with the page-space
			// rectangle below.
			double xx = designer.XToPage(x);
			double yy = designer.YToPage(y);
			StiAction rectResult;
			RectangleD rect = comp.ComponentToPage(comp.ClientRectangle);
			//test for DragStartPoint
			if ((rect.Y - scale < yy) && (rect.Y + scale > yy) && (rect.Right - scale > xx) && (rect.X + scale < xx)) rectResult = StiAction.Move;
			else
			{
				// The generic hit test is given the raw pixels; its result is then narrowed to
				// horizontal actions.
				rectResult = base.PointInRect(designer, comp, x, y);
				switch (rectResult)
				{
					// Corner handles become plain left or right resizing, since only the line's
					// horizontal extent is resized here.
					case StiAction.SizeLeftTop:
					case StiAction.SizeLeftBottom:
						rectResult = StiAction.SizeLeft;
						break;

					case StiAction.SizeRightTop:
					case StiAction.SizeRightBottom:
						rectResult = StiAction.SizeRight;
						break;

					// Grabbing the top or bottom edge moves the line instead of changing its
					// height.
					case StiAction.SizeTop:
					case StiAction.SizeBottom:
						rectResult = StiAction.Move;
						break;
				}
			}

			// Unlike GetActionFromPoint, there is no forGetDesigner bypass here, so a disallowed
			// move always returns None.
			if (rectResult == StiAction.Move)
			{
				if (!StiRestrictionsHelper.IsAllowMove(comp)) 
					return StiAction.None;

				return rectResult;
			}

			if (rectResult == StiAction.Select)
			{
				if (!StiRestrictionsHelper.IsAllowSelect(comp)) 
					return StiAction.None;

				return rectResult;
			}

			if (!StiRestrictionsHelper.IsAllowResize(comp)) 
				return StiAction.None;

			return rectResult;
		}
		
		public StiHorizontalLinePrimitiveDesigner(IStiDesignerBase designer)
			: base(designer)
		{
		}
	}	
}
