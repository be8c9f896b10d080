/*
 * Works out which designer action a pointer position over a band triggers: a resize grip gives a
 * sizing action, the rest of the band gives Move, and anything else gives None. GetActionFromPoint
 * takes coordinates already in the component's units. PointInRect converts integer mouse
 * coordinates to page coordinates, adds table row and column selection strips, and maps the
 * rectangles onto the page. Both methods place the grip the same way and test it before the band
 * body.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace ObtaFen
{
    /// <summary>
    /// Provides the methods for changing the band in the report template.
    /// </summary>
    public class StiCloudBandDesigner : StiCloudComponentDesigner
    {
        public override StiAction GetActionFromPoint(double x, double y, Stimulsoft.Report.Components.StiComponent component)
        {
            var band = component as Stimulsoft.Report.Components.StiBand;
            
            // The grip's size ds comes from a fixed amount in the page's units. By default the
            // grip is ds wide and 2·ds tall, centred on the bottom edge. For rect Left 0, Width
            // 10, Bottom 5 and ds 1, it spans x 4.5–5.5 and y 4–6.
            double ds = component.Page.Unit.ConvertFromHInches(10) / 1.2;
            RectangleD rect = component.SelectRectangle;
            RectangleD arrowRect = new RectangleD(rect.Left + rect.Width / 2 - ds / 2, rect.Bottom - ds, ds, ds * 2);
            if (band is Stimulsoft.Report.Components.StiPageFooterBand && Stimulsoft.Report.StiOptions.Engine.DockPageFooterToBottom)
            {
                // A page footer docked to the bottom is tested against ClientRectangle. Its grip
                // is a ds square centred on the top edge, which matches the SizeTop result below.
                rect = component.ClientRectangle;
                arrowRect = new RectangleD(rect.Left + rect.Width / 2 - ds / 2, rect.Top - ds / 2, ds, ds);
            }
            // For a cross band, this replaces both earlier placements. The grip is 2·ds wide and
            // is centred on the right edge at mid-height.
            if (band.IsCross)
                arrowRect = new RectangleD(component.ClientRectangle.Right - ds, component.ClientRectangle.Top + component.ClientRectangle.Height / 2 - ds / 2, ds * 2, ds);

            // The grip is tested before the body, so a point inside both resizes rather than
            // moves. A cross band always reports SizeRight.
            if (arrowRect.Contains(x, y))
            {
                if (component.IsCross)
                    return StiAction.SizeRight;
                if (band is Stimulsoft.Report.Components.StiPageFooterBand && Stimulsoft.Report.StiOptions.Engine.DockPageFooterToBottom)
                    return StiAction.SizeTop;
                return StiAction.SizeBottom;
            }
            if (rect.Contains(x, y))
                return StiAction.Move;
            return StiAction.None;
        }

        public override StiAction PointInRect(Stimulsoft.Report.Design.IStiDesignerBase designer, Stimulsoft.Report.Components.StiComponent comp, int x, int y)
        {
            var band = comp as Stimulsoft.Report.Components.StiBand;

            // The base size is smaller here than in GetActionFromPoint, so grips found from raw
            // mouse positions are narrower.
            double ds = comp.Page.Unit.ConvertFromHInches(4) / 1.2;
            RectangleD committedBoundsD = comp.SelectRectangle;

            Stimulsoft.Report.Components.StiPage page = DesignerControl.Report.GetCurrentPage();
            // The mouse coordinates are converted to page units and offset by the margins, so they
            // share the space of the page-mapped rectangles below.
            double dx = page.Unit.ConvertFromHInches(x) - page.Margins.Left;
            double dy = page.Unit.ConvertFromHInches(y) - page.Margins.Top;

            if (comp is Stimulsoft.Report.Components.Table.StiTable)
            {
                RectangleD tableRect = comp.GetDisplayRectangle();

                RectangleD lChangePos = new RectangleD(tableRect.X, tableRect.Y, tableRect.Width, 0.2);
                // The strict comparisons define a strip 0.2 high just above the table's top edge,
                // spanning its width; the height of lChangePos itself is not used. For a table at
                // X 1, Y 2, Width 5, x in (1,6) and y in (1.8,2) selects a column.
                if (dx > lChangePos.X &&
                    dx < lChangePos.Right &&
                    dy < lChangePos.Y &&
                    dy > lChangePos.Y - 0.2)
                {
                    return StiAction.SelectColumn;
                }

                RectangleD tChangePos = new RectangleD(tableRect.X, tableRect.Y, 0.2, tableRect.Height);
                // Like the column test, but for a 0.2-wide strip just left of the table's left
                // edge.
                if (dx > tChangePos.X - 0.2 &&
                    dx < tChangePos.X &&
                    dy > tChangePos.Y &&
                    dy < tChangePos.Bottom)
                {
                    return StiAction.SelectRow;
                }
            }


            RectangleD crossD = new RectangleD(committedBoundsD.Left + committedBoundsD.Width / 2 - ds / 2, committedBoundsD.Bottom - ds, ds, ds * 2);

            if (band is Stimulsoft.Report.Components.StiPageFooterBand && Stimulsoft.Report.StiOptions.Engine.DockPageFooterToBottom)
            {
                committedBoundsD = comp.ClientRectangle;
                crossD = new RectangleD(committedBoundsD.Left + committedBoundsD.Width / 2 - ds / 2, committedBoundsD.Top - ds / 2, ds, ds);
            }
            if (band.IsCross)
                crossD = new RectangleD(comp.ClientRectangle.Right - ds, comp.ClientRectangle.Top + comp.ClientRectangle.Height / 2 - ds / 2, ds * 2, ds);

            // Without this mapping, the grip and body would be compared in component space against
            // page-space dx and dy.
            crossD = comp.ComponentToPage(crossD);
            committedBoundsD = comp.ComponentToPage(committedBoundsD);

            if (crossD.Contains(dx, dy))
            {
                if (comp.IsCross)
                    return StiAction.SizeRight;
                if (band is Stimulsoft.Report.Components.StiPageFooterBand && Stimulsoft.Report.StiOptions.Engine.DockPageFooterToBottom)
                    return StiAction.SizeTop;
                return StiAction.SizeBottom;
            }
            if (committedBoundsD.Contains(dx, dy))
                return StiAction.Move;
            return StiAction.None;
        }

        /// <summary>
        /// Creates a new instance of the StiCloudBandDesigner class.
        /// </summary>
        public StiCloudBandDesigner(StiDesignerControl designer)
            : base(designer)
        {
        }
    }
}
