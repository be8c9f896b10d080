/*
 * Decides which designer mouse action (move, select, resize or none) applies to a horizontal line
 * primitive at a given point. Both methods treat a thin band along the line's top edge as a move
 * zone and otherwise fall back to ordinary rectangle hit-testing. The result is then reduced to
 * None when the component's restrictions forbid that kind of action.
 */
namespace Stimulsoft.Report.Components.Design
{
	/// <summary>
	/// Summary description for StiHorizontalLinePrimitiveDesigner.
	/// </summary>
	public class StiHorizontalLinePrimitiveDesigner : StiComponentDesigner
	{
		#region methods
		/// <summary>
		/// Gets an action from the specified point.
		/// </summary>
		public override Stimulsoft.Base.Drawing.StiAction GetActionFromPoint(double x, double y, StiComponent component)
		{
			StiHorizontalLinePrimitive linePrimitive = component as StiHorizontalLinePrimitive;
			// The tolerance is 3 hundredths of an inch plus the line Size, converted to page
			// units; for example, Size 1 gives 4 hundredths of an inch on each side of the edge.
			double deltaY = component.Page.Unit.ConvertFromHInches(3f + linePrimitive.Size);
			Stimulsoft.Base.Drawing.RectangleD r = component.ClientRectangle;
			Stimulsoft.Base.Drawing.StiAction res = Stimulsoft.Base.Drawing.StiAction.None;

            // The point is a Move only when it lies within deltaY above or below r.Y and is inset
            // by deltaY from both ends, which leaves the ends free for resize hits.
            if ((r.Y - deltaY < y) && (r.Y + deltaY > y) && (r.Right - deltaY > x) && (r.X + deltaY < x))
			{
				res = Stimulsoft.Base.Drawing.StiAction.Move;
			}
			else
			{
				// Outside the band, the hit test falls back to a fixed 4-hundredths-inch
				// tolerance. Locked, inherited or position-restricted components are flagged in
				// the last argument.
				res = Stimulsoft.Base.Drawing.StiActionUtils.PointInRect(component.Page.Unit.ConvertFromHInches(4f), //для лучшей работы с компонентом
					x, y, component.ClientRectangle, component.SelectRectangle,
					component.IsSelected,
					component.Locked || component.Inherited || (!StiRestrictionsHelper.IsAllowChangePosition(component)));
			}

			// Each action kind is checked against its own permission, and every action other than
			// Move or Select is treated as a resize.
			if (res == Stimulsoft.Base.Drawing.StiAction.Move)
			{
				if (!StiRestrictionsHelper.IsAllowMove(component))
					return Stimulsoft.Base.Drawing.StiAction.None;

				return res;
			}
			else if (res == Stimulsoft.Base.Drawing.StiAction.Select)
			{
				if (!StiRestrictionsHelper.IsAllowSelect(component))
					return Stimulsoft.Base.Drawing.StiAction.None;

				return res;
			}
			else
			{
				if (!StiRestrictionsHelper.IsAllowResize(component))
					return Stimulsoft.Base.Drawing.StiAction.None;

				return res;
			}
		}

		
		/// <summary>
		/// Determines in rectangle region point.
		/// </summary>
		public override Stimulsoft.Base.Drawing.StiAction PointInRect(Stimulsoft.Report.Design.StiDesigner designer, StiComponent comp, int x, int y)
		{
			StiHorizontalLinePrimitive linePrimitive = comp as StiHorizontalLinePrimitive;
			double deltaY = comp.Page.Unit.ConvertFromHInches(3f + linePrimitive.Size);

			// Mouse coordinates are converted to page space so they match the rectangle that
			// ComponentToPage produces below.
			double ptrX = Stimulsoft.Report.Design.StiConvert.XToPage(designer, x);
			double ptrY = Stimulsoft.Report.Design.StiConvert.YToPage(designer, y);

			Stimulsoft.Base.Drawing.StiAction res = Stimulsoft.Base.Drawing.StiAction.None;

			Stimulsoft.Base.Drawing.RectangleD r = comp.ComponentToPage(comp.ClientRectangle);
			if ((r.Y - deltaY < ptrY) && (r.Y + deltaY > ptrY) && (r.Right - deltaY > ptrX) && (r.X + deltaY < ptrX))
			{
				res = Stimulsoft.Base.Drawing.StiAction.Move;
			}
			else
			{
				res = base.PointInRect(designer, comp, x, y);
				// A horizontal line resizes only along its length, so corner handles collapse to
				// left or right sizing and top or bottom handles become a move.
				switch (res)
				{
					case Stimulsoft.Base.Drawing.StiAction.SizeLeftTop:
					case Stimulsoft.Base.Drawing.StiAction.SizeLeftBottom:
						res = Stimulsoft.Base.Drawing.StiAction.SizeLeft;
						break;

					case Stimulsoft.Base.Drawing.StiAction.SizeRightTop:
					case Stimulsoft.Base.Drawing.StiAction.SizeRightBottom:
						res = Stimulsoft.Base.Drawing.StiAction.SizeRight;
						break;

					case Stimulsoft.Base.Drawing.StiAction.SizeTop:
					case Stimulsoft.Base.Drawing.StiAction.SizeBottom:
						res = Stimulsoft.Base.Drawing.StiAction.Move;
						break;
				}
			}

			if (res == Stimulsoft.Base.Drawing.StiAction.Move)
			{
				if (!StiRestrictionsHelper.IsAllowMove(comp))
					return Stimulsoft.Base.Drawing.StiAction.None;

				return res;
			}
			else if (res == Stimulsoft.Base.Drawing.StiAction.Select)
			{
				if (!StiRestrictionsHelper.IsAllowSelect(comp))
					return Stimulsoft.Base.Drawing.StiAction.None;

				return res;
			}
			else
			{
				// The left and right sizes from the switch, and any other base action, are gated
				// by the resize permission.
				if (!StiRestrictionsHelper.IsAllowResize(comp))
					return Stimulsoft.Base.Drawing.StiAction.None;

				return res;
			}
		}
		#endregion

		public StiHorizontalLinePrimitiveDesigner(Stimulsoft.Report.Design.StiDesigner designer) : base(designer)
		{
		}
	}
}
