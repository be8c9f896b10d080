/*
 * Hit-tests a rectangle primitive in the designer so that only a band around its outline reacts to
 * the mouse, not its hollow interior. GetActionFromPoint works on page coordinates, and
 * PointInRect works on designer mouse coordinates, which it converts to page units first. Both
 * build the same ring: the client rectangle grown outward and shrunk inward by a margin of 3 plus
 * the primitive's Size, converted with the page unit's ConvertFromHInches. A point inside the ring
 * gets the base hit-test action, or Move if that finds nothing. The action is then filtered
 * through the move, select or resize restriction checks.
 */
using StiBase = Stimulsoft.Base;

namespace Stimulsoft.Report.Components.Design
{
    /// <summary>
    /// Defines a component designer StiRectanglePrimitiveDesigner
    /// </summary>
    public class StiRectanglePrimitiveDesigner: StiComponentDesigner
    {
        #region Methods
        /// <summary>
        /// Returns the action by specified coordinates.
        /// </summary>
        /// <param name="x">X coordinate.</param>
        /// <param name="y">Y coordinate.</param>
        /// <param name="component">Object.</param>
        /// <returns>Action.</returns>
        public override StiBase.Drawing.StiAction GetActionFromPoint(double x, double y, StiComponent component)
        {
            StiRectanglePrimitive vrc = component as StiRectanglePrimitive;
            // The margin grows with the line size: with Size 2 it is ConvertFromHInches(5) on each
            // side of the border, so thicker lines get a wider clickable band.
            double size = component.Page.Unit.ConvertFromHInches(3 + vrc.Size);
            StiBase.Drawing.RectangleD rect = component.ClientRectangle;
            StiBase.Drawing.RectangleD rect1 = component.ClientRectangle;
            // The outer rectangle is grown and the inner one shrunk, so together they mark out the
            // ring around the border.
            rect.Inflate(size, size);
            rect1.Inflate(-size, -size);
            StiBase.Drawing.StiAction action = StiBase.Drawing.StiAction.None;
            // Points outside the outer rectangle or inside the inner one return None at once, so
            // the interior of the shape is not hit.
            if (rect.Contains(x, y) && !rect1.Contains(x, y))
            {
                // The handle tolerance is ConvertFromHInches(4), and the last argument is true
                // when the component is locked, inherited or may not change position.
                action = StiBase.Drawing.StiActionUtils.PointInRect(
                    component.Page.Unit.ConvertFromHInches(4), 
                    x, y, 
                    component.ClientRectangle, 
                    component.SelectRectangle,
                    component.IsSelected, 
                    component.Locked || component.Inherited || !StiRestrictionsHelper.IsAllowChangePosition(component));

                // Inside the ring but not on a handle, the point counts as grabbing the border, so
                // it defaults to Move.
                if (action == StiBase.Drawing.StiAction.None)
                    action = StiBase.Drawing.StiAction.Move;
            }
            else
                return StiBase.Drawing.StiAction.None;

            // Move needs IsAllowMove, Select needs IsAllowSelect, and any other action, meaning
            // sizing, needs IsAllowResize; a refused action becomes None.
            if (action == StiBase.Drawing.StiAction.Move)
            {
                if (!StiRestrictionsHelper.IsAllowMove(component)) return StiBase.Drawing.StiAction.None;
                else return action;
            }
            else if (action == StiBase.Drawing.StiAction.Select)
            {
                if (!StiRestrictionsHelper.IsAllowSelect(component)) return StiBase.Drawing.StiAction.None;
                else return action;
            }
            else
            {
                if (!StiRestrictionsHelper.IsAllowResize(component)) return StiBase.Drawing.StiAction.None;
                else return action;
            }
        }

        /// <summary>
        /// Unlike GetActionFromPoint, this returns None at once when the component may not change
        /// position, before any geometry is checked.
        /// </summary>
        public override StiBase.Drawing.StiAction PointInRect(Stimulsoft.Report.Design.StiDesigner designer, StiComponent comp, int x, int y)
        {
            if (!StiRestrictionsHelper.IsAllowChangePosition(comp)) return StiBase.Drawing.StiAction.None;

            StiRectanglePrimitive vrc = comp as StiRectanglePrimitive;
            double size = comp.Page.Unit.ConvertFromHInches(3 + vrc.Size);

            // The mouse coordinates are converted to page units so they can be compared with
            // ClientRectangle.
            double dx = Stimulsoft.Report.Design.StiConvert.XToPage(designer, x);
            double dy = Stimulsoft.Report.Design.StiConvert.YToPage(designer, y);

            StiBase.Drawing.RectangleD rect = comp.ClientRectangle;
            StiBase.Drawing.RectangleD rect1 = comp.ClientRectangle;
            rect.Inflate(size, size);
            rect1.Inflate(-size, -size);

            StiBase.Drawing.StiAction action = StiBase.Drawing.StiAction.None;
            if (rect.Contains(dx, dy) && !rect1.Contains(dx, dy))
            {
                // The base hit test receives the original mouse coordinates x and y, not the
                // converted ones.
                action = base.PointInRect(designer, comp, x, y);
                if (action == StiBase.Drawing.StiAction.None)
                    action = StiBase.Drawing.StiAction.Move;
            }
            else
                return StiBase.Drawing.StiAction.None;

            if (action == StiBase.Drawing.StiAction.Move)
            {
                if (!StiRestrictionsHelper.IsAllowMove(comp)) return StiBase.Drawing.StiAction.None;
                else return action;
            }
            else if (action == StiBase.Drawing.StiAction.Select)
            {
                if (!StiRestrictionsHelper.IsAllowSelect(comp)) return StiBase.Drawing.StiAction.None;
                else return action;
            }
            else
            {
                if (!StiRestrictionsHelper.IsAllowResize(comp)) return StiBase.Drawing.StiAction.None;
                else return action;
            }
        }
        #endregion

        public StiRectanglePrimitiveDesigner(Stimulsoft.Report.Design.StiDesigner designer)
            : base(designer)
        {
        }
    }
}
