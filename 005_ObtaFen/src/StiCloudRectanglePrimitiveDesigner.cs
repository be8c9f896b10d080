/*
 * Hit-tests a rectangle primitive so that only a band around its border reacts to the pointer;
 * points inside or outside that band return None. Within the band, standard handle tests pick a
 * resize action, and anything else becomes Move. The result is then filtered by the component's
 * restrictions. GetActionFromPoint uses component units, while PointInRect converts integer mouse
 * coordinates to page units, less the margins.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;

namespace ObtaFen
{
    /// <summary>
    /// Provides the methods for changing the rectangle in the report template.
    /// </summary>
    public class StiCloudRectanglePrimitiveDesigner : StiCloudComponentDesigner
    {
        public override StiAction GetActionFromPoint(double x, double y, Stimulsoft.Report.Components.StiComponent component)
        {
            var line = component as StiRectanglePrimitive;

            double ds = component.Page.Unit.ConvertFromHInches(3 + line.Size);
            RectangleD outerRect = component.ClientRectangle;
            RectangleD innerRect = component.ClientRectangle;
            // This builds the hit ring from two rectangles. For ClientRectangle 0,0,10,10 and ds
            // 1, the outer rectangle is −1,−1,12,12 and the inner one is 1,1,8,8. A point at (5,5)
            // falls inside the inner one and returns None, while (0.5,5) lies on the border.
            outerRect.Inflate(ds, ds);
            innerRect.Inflate(-ds, -ds);

            StiAction action;
            if (outerRect.Contains(x, y) && !innerRect.Contains(x, y))
            {
                action = StiActionUtils.PointInRect(component.Page.Unit.ConvertFromHInches(4), 
                                            x, y, component.ClientRectangle, 
                                            component.SelectRectangle, 
                                            component.IsSelected, component.Locked || component.Inherited || !StiRestrictionsHelper.IsAllowChangePosition(component));
                // A border point that is not on a handle still counts as Move, so the whole edge
                // can be dragged.
                if (action == StiAction.None)
                    action = StiAction.Move;
            }
            else
                return StiAction.None;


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
            // Anything that is neither Move nor Select is a resize here and needs IsAllowResize.
            if (!StiRestrictionsHelper.IsAllowResize(component))
                return StiAction.None;

            return action;
        }

        public override StiAction PointInRect(Stimulsoft.Report.Design.IStiDesignerBase designer, Stimulsoft.Report.Components.StiComponent comp, int x, int y)
        {
            // If position changes are not allowed, the method returns None before any geometry is
            // computed.
            if (!StiRestrictionsHelper.IsAllowChangePosition(comp))
                return StiAction.None;

            var line = comp as StiRectanglePrimitive;

            double ds = comp.Page.Unit.ConvertFromHInches(3 + line.Size);
            Stimulsoft.Report.Components.StiPage page = designer.Report.GetCurrentPage();
            double dx = page.Unit.ConvertFromHInches(x) - page.Margins.Left;
            double dy = page.Unit.ConvertFromHInches(y) - page.Margins.Top;

                RectangleD outerRect = comp.ClientRectangle;
                RectangleD innerRect = comp.ClientRectangle;
                outerRect.Inflate(ds, ds);
                innerRect.Inflate(-ds, -ds);

            StiAction action;
            // Only the border ring is tested; the base class's handle detection runs only inside
            // it, and None from the base again becomes Move.
            if (outerRect.Contains(dx, dy) && !innerRect.Contains(dx, dy))
            {
                action = base.PointInRect(designer, comp, x, y);
                if (action == StiAction.None)
                    action = StiAction.Move;
            }
            else
                return StiAction.None;
            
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
        /// Creates a new instance of the StiCloudRectanglePrimitiveDesigner class.
        /// </summary>
        public StiCloudRectanglePrimitiveDesigner(StiDesignerControl designer)
            : base(designer)
        {
        }
    }
}
