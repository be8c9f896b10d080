/*
 * Hit-tests horizontal line primitives in the designer. A band around the line, whose half-height
 * is 3 plus the line size converted from HInches, counts as Move; any other point falls back to
 * the general rectangle hit-test. Each method then filters the action through the restriction
 * helpers. PointInRect also reduces the inherited resize handles to left and right only.
 */
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.WpfDesign.Designer;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfHorizontalLinePrimitiveDesigner : StiWpfComponentDesigner
    {
        #region Methods
        /// <summary>
        /// The Move band is inset by sz at each end, so points near the ends fall through to the
        /// handle test and can resize the line.
        /// </summary>
        public override StiAction GetActionFromPoint(double x, double y, StiComponent component)
        {
            var hiLine = component as StiHorizontalLinePrimitive;
            double sz = component.Page.Unit.ConvertFromHInches(3f + hiLine.Size);

            var rect = component.ClientRectangle;
            var action = StiAction.None;
            if ((rect.Y - sz < y) && (rect.Y + sz > y) && (rect.Right - sz > x) && (rect.X + sz < x))
                action = StiAction.Move;
            else {
                // The fallback uses a 4-unit grip and treats the line as fixed when it is locked,
                // inherited, or not allowed to change position.
                action = StiActionUtils.PointInRect(component.Page.Unit.ConvertFromHInches(4), x, y,
                    component.ClientRectangle, component.SelectRectangle, component.IsSelected, component.Locked || component.Inherited || !StiRestrictionsHelper.IsAllowChangePosition(component));
            }

            // Move needs move permission and Select needs select permission; every other action,
            // the resize handles included, needs resize permission, and None comes back as None
            // either way.
            if (action == StiAction.Move) {
                if (!StiRestrictionsHelper.IsAllowMove(component))
                    return StiAction.None;

                return action;
            }

            if (action == StiAction.Select) {
                if (!StiRestrictionsHelper.IsAllowSelect(component))
                    return StiAction.None;

                return action;
            }

            if (!StiRestrictionsHelper.IsAllowResize(component)) {
                return StiAction.None;
            }

            return action;
        }

        /// <summary>
        /// Works like GetActionFromPoint, but takes designer pixels, maps the client rectangle to
        /// page coordinates and falls back to the inherited PointInRect.
        /// </summary>
        public override StiAction PointInRect(IStiDesignerBase designer, StiComponent comp, int x, int y)
        {
            var hiLine = comp as StiHorizontalLinePrimitive;
            double sz = comp.Page.Unit.ConvertFromHInches(3f + hiLine.Size);

            double mouseX = designer.XToPage(x);
            double mouseY = designer.YToPage(y);

            var action = StiAction.None;

            var rect = comp.ComponentToPage(comp.ClientRectangle);

            if ((rect.Y - sz < mouseY) && (rect.Y + sz > mouseY) && (rect.Right - sz > mouseX) && (rect.X + sz < mouseX))
                action = StiAction.Move;
            else {
                action = base.PointInRect(designer, comp, x, y);

                // Corner handles become plain left or right sizing, and top or bottom handles
                // become Move, so the line is only resized along its length.
                switch (action) {
                    case StiAction.SizeLeftTop:
                    case StiAction.SizeLeftBottom:
                        action = StiAction.SizeLeft;
                        break;

                    case StiAction.SizeRightTop:
                    case StiAction.SizeRightBottom:
                        action = StiAction.SizeRight;
                        break;
                    case StiAction.SizeTop:
                    case StiAction.SizeBottom:
                        action = StiAction.Move;
                        break;
                }
            }

            if (action == StiAction.Move) {
                if (!StiRestrictionsHelper.IsAllowMove(comp))
                    return StiAction.None;

                return action;
            }

            if (action == StiAction.Select) {
                if (!StiRestrictionsHelper.IsAllowSelect(comp))
                    return StiAction.None;

                return action;
            }

            if (!StiRestrictionsHelper.IsAllowResize(comp)) {
                return StiAction.None;
            }

            return action;
        }
        #endregion

        public StiWpfHorizontalLinePrimitiveDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
