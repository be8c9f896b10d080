/*
 * Hit-testing for rectangle primitives where only a band along the outline reacts, leaving the
 * interior transparent to clicks. The band reaches gap outside and gap inside the client
 * rectangle, with gap = ConvertFromHInches(3 + rect.Size). Inside the band the standard handle
 * test runs and a miss becomes Move; then the action is kept only if the restriction helpers allow
 * it: Move needs IsAllowMove, Select needs IsAllowSelect and any other action needs IsAllowResize.
 * GetActionFromPoint takes coordinates already comparable with ClientRectangle, while PointInRect
 * converts integer screen coordinates with XToPage and YToPage first.
 */
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.WpfDesign.Designer;
using System.Windows.Forms;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfRectanglePrimitiveDesigner : StiWpfComponentDesigner
    {
        #region Methods
        public override StiAction GetActionFromPoint(double x, double y, StiComponent component)
        {
            // The component must be a StiRectanglePrimitive; the as-cast yields null otherwise and
            // rect.Size throws.
            StiRectanglePrimitive rect = component as StiRectanglePrimitive;
            double gap = component.Page.Unit.ConvertFromHInches(3f + rect.Size);
            RectangleD rectOuter = component.ClientRectangle;
            RectangleD rectInner = component.ClientRectangle;
            // RectangleD is a value, so inflating rectOuter and rectInner changes neither the
            // other copy nor the component.
            rectOuter.Inflate(gap, gap);
            rectInner.Inflate(-gap, -gap);

            var result = StiAction.None;

            // Example: ClientRectangle (0, 0, 100, 50) with gap 5 gives outer (-5, -5, 110, 60)
            // and inner (5, 5, 90, 40); point (50, 2) lies in the band, while (50, 25) lies inside
            // inner and returns None.
            if ((rectOuter.Contains(x, y)) && (!rectInner.Contains(x, y)))
            {
                // Handle tolerance is ConvertFromHInches(4); the last argument combines Locked,
                // Inherited and the position restriction into one flag for the handle test.
                result = StiActionUtils.PointInRect(component.Page.Unit.ConvertFromHInches(4), x, y, component.ClientRectangle,
                    component.SelectRectangle, component.IsSelected, component.Locked || component.Inherited || !StiRestrictionsHelper.IsAllowChangePosition(component));
                // Any point in the band that hits no handle still grabs the frame as a move.
                if (result == StiAction.None) 
                    result = StiAction.Move;
            }
            else
                return StiAction.None;

            // From here result is never None, because a None inside the band became Move.
            if (result == StiAction.Move)
            {
                if (StiRestrictionsHelper.IsAllowMove(component)) return result; 
                return StiAction.None;
            }
            if (result == StiAction.Select)
            {
                if (StiRestrictionsHelper.IsAllowSelect(component)) return result; 
                return StiAction.None;
            }
            // Every remaining action is a sizing one and depends on resize permission.
            if (StiRestrictionsHelper.IsAllowResize(component)) return result; 
            return StiAction.None;
        }

        public override StiAction PointInRect(IStiDesignerBase designer, StiComponent comp, int x, int y)
        {
            // Unlike GetActionFromPoint, a component whose position may not change reports nothing
            // at all.
            if (!StiRestrictionsHelper.IsAllowChangePosition(comp)) return StiAction.None;

            StiRectanglePrimitive rect = comp as StiRectanglePrimitive;
            double gap = comp.Page.Unit.ConvertFromHInches(3f + rect.Size);
            // Screen integers are turned into page coordinates before the band test; the base test
            // below gets the raw x and y.
            double xPage = designer.XToPage(x);
            double yPage = designer.YToPage(y);
            RectangleD rectOuter = comp.ClientRectangle;
            RectangleD rectInner = comp.ClientRectangle;
            rectOuter.Inflate(gap, gap);
            rectInner.Inflate(-gap, -gap);

            var result = StiAction.None;

            if ((rectOuter.Contains(xPage, yPage)) && (!rectInner.Contains(xPage, yPage)))
            {
                // Handle detection comes from the base component designer, not from
                // StiActionUtils.
                result = base.PointInRect(designer, comp, x, y);
                if (result == StiAction.None) result = StiAction.Move;
            }
            else
                return StiAction.None;

            // The same restriction filter as in GetActionFromPoint.
            if (result == StiAction.Move)
            {
                if (StiRestrictionsHelper.IsAllowMove(comp)) return result; 
                return StiAction.None;
            }
            if (result == StiAction.Select)
            {
                if (StiRestrictionsHelper.IsAllowSelect(comp)) return result; 
                return StiAction.None;
            }
            if (StiRestrictionsHelper.IsAllowResize(comp)) return result; 
            return StiAction.None;
        }
        #endregion

        #region Constructors

        public StiWpfRectanglePrimitiveDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
        #endregion

    }
}
