/*
 * Hit-tests a vertical line in the report designer, deciding whether a point moves, selects or
 * resizes it. Both methods first test a narrow band around the line's left edge X, shortened at
 * each end by the same tolerance, and return Move inside it. Otherwise they fall back to the
 * general rectangle test. The chosen action is then turned into None when the component's
 * restrictions forbid it.
 */
#region using
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Design;
#endregion

namespace Stimulsoft.Report.Components.Design
{
	public class StiVerticalLinePrimitiveDesigner : StiComponentDesigner
	{
		#region Methods
        /// <summary>
        /// Works in the component's own coordinates. The tolerance grows with line thickness. With
        /// Size 1, the band reaches 4 units (converted by the page unit) on each side of X and
        /// leaves out 4 units at the top and bottom. Points near the ends therefore fall through to
        /// the general test.
        /// </summary>
        public override StiAction GetActionFromPoint(double x, double y, StiComponent component)
		{
            var line = component as StiVerticalLinePrimitive;
            double afterSpace = component.Page.Unit.ConvertFromHInches(3 + line.Size);

            RectangleD rect = component.ClientRectangle;
            StiAction action = StiAction.None;

            if (rect.Y + afterSpace < y && rect.Bottom - afterSpace > y 
                && rect.X - afterSpace < x && rect.X + afterSpace > x) 
                action = StiAction.Move;
            else 
                action = StiActionUtils.PointInRect(component.Page.Unit.ConvertFromHInches(4), x, y, component.ClientRectangle, component.SelectRectangle, 
                    component.IsSelected, component.Locked || component.Inherited || !StiRestrictionsHelper.IsAllowChangePosition(component));
             
            if (action == StiAction.Move)
            {
                if (!StiRestrictionsHelper.IsAllowMove(component))return StiAction.None;
                return action;
            }
            if (action == StiAction.Select)
            {
                if (!StiRestrictionsHelper.IsAllowSelect(component))return StiAction.None;
                return action;
            }
            else
            {
                // Every other result, None included, goes through the resize check, and None stays
                // None either way.
                if (!StiRestrictionsHelper.IsAllowResize(component))return StiAction.None;
                return action;
            }
		}
            
        /// <summary>
        /// Same test, but from mouse coordinates: x and y are turned into page units and the client
        /// rectangle into page space, so both sides of each comparison agree.
        /// </summary>
        public override StiAction PointInRect(StiDesigner designer, StiComponent comp, int x, int y)
        {
            var line = comp as StiVerticalLinePrimitive;
            double afterSpace = comp.Page.Unit.ConvertFromHInches(3 + line.Size);

            double xPage = StiConvert.XToPage(designer, x);
            double yPage = StiConvert.YToPage(designer, y);

            StiAction action = StiAction.None;
            
            RectangleD cr = comp.ComponentToPage(comp.ClientRectangle);

            if (cr.Y + afterSpace < yPage && cr.Bottom - afterSpace > yPage
                && cr.X - afterSpace < xPage && cr.X + afterSpace > xPage)
                action = StiAction.Move;
            else
            {
                action = base.PointInRect(designer, comp, x, y);
                // A vertical line has no width to change, so corner grips collapse to the top or
                // bottom grip and left or right grips become Move.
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
                if (!StiRestrictionsHelper.IsAllowMove(comp)) return StiAction.None;
                return action;
            }
            if (action == StiAction.Select)
            {
                if (!StiRestrictionsHelper.IsAllowSelect(comp)) return StiAction.None;
                return action;
            }
            else
            {
                if (!StiRestrictionsHelper.IsAllowResize(comp)) return StiAction.None;
                return action;
            }
        }
	    #endregion

		public StiVerticalLinePrimitiveDesigner(StiDesigner designer):base(designer)
		{
		}
	}
}
