/*
 * Hit-testing for vertical line primitives. A narrow strip of half-width delta around the line's
 * X, with delta = ConvertFromHInches(3 + vertLine.Size), counts as Move along the line's height
 * minus delta at each end; other points go to the standard handle test. PointInRect also folds the
 * base test's vertical and corner sizing into Move or horizontal sizing. Both methods finish with
 * the same filter: Move needs IsAllowMove, Select needs IsAllowSelect and any other action needs
 * IsAllowResize.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.WpfDesign.Designer;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfVerticalLinePrimitiveDesigner : StiWpfComponentDesigner
    {
        #region Methods
        public override StiAction GetActionFromPoint(double x, double y, StiComponent component)
        {
            // The component must be a StiVerticalLinePrimitive; the as-cast yields null otherwise
            // and vertLine.Size throws.
            StiVerticalLinePrimitive vertLine = component as StiVerticalLinePrimitive;
            double delta = component.Page.Unit.ConvertFromHInches(3f + vertLine.Size);
            RectangleD rect = component.ClientRectangle;

            var result = StiAction.None;
            // Example: delta 4 and a line at X = 100 spanning Y 0 to 200 give Move for 96 < x <
            // 104 and 4 < y < 196; the comparisons are strict, so points exactly on those limits
            // go to the handle test.
            if ((rect.Y + delta < y) && (rect.Bottom - delta > y) && (rect.X - delta < x) && (rect.X + delta > x))
                result = StiAction.Move;
            else
                result = StiActionUtils.PointInRect(component.Page.Unit.ConvertFromHInches(4), x, y, component.ClientRectangle, 
                    component.SelectRectangle, component.IsSelected, component.Locked || component.Inherited || !StiRestrictionsHelper.IsAllowChangePosition(component));

            // Here the handle test's actions are returned unchanged, with no folding of sizes as
            // PointInRect does.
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
            // Every remaining action is a sizing one, or None, and depends on resize permission.
            if (StiRestrictionsHelper.IsAllowResize(component)) return result; 
            return StiAction.None;
        }

        public override StiAction PointInRect(IStiDesignerBase designer, StiComponent comp, int x, int y)
        {
            StiVerticalLinePrimitive vertLine = comp as StiVerticalLinePrimitive;
            double delta = comp.Page.Unit.ConvertFromHInches(3f + vertLine.Size);
            // Screen integers become page coordinates; the strip is then checked against the
            // client rectangle moved to page space by ComponentToPage.
            double xPage = designer.XToPage(x);
            double yPage = designer.YToPage(y);

            var result = StiAction.None;
            RectangleD rect = comp.ComponentToPage(comp.ClientRectangle);
            if ((rect.Y + delta < yPage) && (rect.Bottom - delta > yPage) && (rect.X - delta < xPage) && (rect.X + delta > xPage))
                result = StiAction.Move;
            else
            {
                // The base test receives the raw screen coordinates, not xPage and yPage.
                result = base.PointInRect(designer, comp, x, y);
                switch (result)
                {
                    // Dragging the top or bottom handle moves the line instead of stretching it.
                    case StiAction.SizeTop:
                    case StiAction.SizeBottom:
                        {
                            result = StiAction.Move;
                            break;
                        }
                    // Left corners collapse to a plain left resize.
                    case StiAction.SizeLeftBottom:
                    case StiAction.SizeLeftTop:
                        {
                            result = StiAction.SizeLeft;
                            break;
                        }
                    // Right corners collapse to a plain right resize.
                    case StiAction.SizeRightBottom:
                    case StiAction.SizeRightTop:
                        {
                            result = StiAction.SizeRight;
                            break;
                        }
                }
            }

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
            // Resize permission covers the remaining sizing actions and None.
            if (StiRestrictionsHelper.IsAllowResize(comp)) return result;
            return StiAction.None;
        }
        #endregion

        #region Constructors

        public StiWpfVerticalLinePrimitiveDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
        #endregion

    }
}
