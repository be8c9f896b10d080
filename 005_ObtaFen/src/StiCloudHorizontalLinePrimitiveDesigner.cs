/*
 * Hit-tests a horizontal line. A thin zone along the line, excluding its ends, means Move;
 * elsewhere, the standard handle tests decide. The result is then filtered by the component's
 * restrictions. GetActionFromPoint works in component units. PointInRect converts mouse
 * coordinates to page space and, because a horizontal line only changes width, reduces the base
 * class's corner and vertical resize actions to horizontal sizing or Move.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;

namespace ObtaFen
{
    /// <summary>
    /// Provides the methods for changing the horizontal line in the report template.
    /// </summary>
    public class StiCloudHorizontalLinePrimitiveDesigner : StiCloudComponentDesigner
    {
        public override StiAction GetActionFromPoint(double x, double y, Stimulsoft.Report.Components.StiComponent component)
        {
            var horLine = component as StiHorizontalLinePrimitive;

            // Adding the line's Size to the tolerance widens the grab zone for thicker lines.
            double ds = component.Page.Unit.ConvertFromHInches(3 + horLine.Size);
            RectangleD rect = component.ClientRectangle;
            StiAction action;
            // The Move zone reaches ds above and below the line but stops ds short of each end,
            // leaving the ends for resize handles. For rect X 0, Y 10, Width 20 and ds 1, it
            // covers x in (1,19) and y in (9,11).
            if (rect.Y - ds < y &&
                rect.Y + ds > y &&
                rect.Right - ds > x &&
                rect.X + ds < x)
                action = StiAction.Move;
            else
                action = StiActionUtils.PointInRect(component.Page.Unit.ConvertFromHInches(4),
                                            x, y, component.ClientRectangle,
                                            component.SelectRectangle,
                                            component.IsSelected, component.Locked || component.Inherited || !StiRestrictionsHelper.IsAllowChangePosition(component));

            // Each kind of action is checked against its own restriction. Move needs IsAllowMove
            // and Select needs IsAllowSelect; if the check fails, the result is None.
            if (action == StiAction.Move)
            {
                if (!StiRestrictionsHelper.IsAllowMove(component))
                    return StiAction.None;

                return action;
            }
            if (action == StiAction.Select)
            {
                if (!StiRestrictionsHelper.IsAllowSelect(component))
                    return StiAction.None;

                return action;
            }
            // Every remaining action, including None, is treated as a resize and needs
            // IsAllowResize.
            if (!StiRestrictionsHelper.IsAllowResize(component))
                return StiAction.None;

            return action;
        }

        public override StiAction PointInRect(Stimulsoft.Report.Design.IStiDesignerBase designer, Stimulsoft.Report.Components.StiComponent comp, int x, int y)
        {
            var horLine = comp as StiHorizontalLinePrimitive;

            double ds = comp.Page.Unit.ConvertFromHInches(3 + horLine.Size);
            Stimulsoft.Report.Components.StiPage page = designer.Report.GetCurrentPage();
            double dx = page.Unit.ConvertFromHInches(x) - page.Margins.Left;
            double dy = page.Unit.ConvertFromHInches(y) - page.Margins.Top;


            StiAction action;
            // ComponentToPage puts the line's rectangle into the same page space as dx and dy.
            RectangleD rect = comp.ComponentToPage(comp.ClientRectangle);
            if (rect.Y - ds < dy &&
                rect.Y + ds > dy &&
                rect.Right - ds > dx &&
                rect.X + ds < dx)
                action = StiAction.Move;
            else
            {
                action = base.PointInRect(designer, comp, x, y);

                // Corner handles collapse to left or right sizing, and top or bottom handles
                // become Move, so dragging can never change the line's height.
                if (action == StiAction.SizeLeftTop || action == StiAction.SizeLeftBottom)
                    action = StiAction.SizeLeft;
                else if (action == StiAction.SizeRightTop || action == StiAction.SizeRightBottom)
                    action = StiAction.SizeRight;

                else if (action == StiAction.SizeTop || action == StiAction.SizeBottom)
                    action = StiAction.Move;
            }

            if (action == StiAction.Move)
            {
                if (!StiRestrictionsHelper.IsAllowMove(comp))
                    return StiAction.None;

                return action;
            }
            if (action == StiAction.Select)
            {
                if (!StiRestrictionsHelper.IsAllowSelect(comp))
                    return StiAction.None;

                return action;
            }
            if (!StiRestrictionsHelper.IsAllowResize(comp))
                return StiAction.None;

            return action;
        }

        /// <summary>
        /// Creates a new instance of the StiCloudHorizontalLinePrimitiveDesigner class.
        /// </summary>
        public StiCloudHorizontalLinePrimitiveDesigner(StiDesignerControl designer)
            : base(designer)
        {
        }
    }
}
