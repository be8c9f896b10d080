/*
 * Decides which mouse action applies over a report band in the WPF designer. Both methods build a
 * resize grip, compare the pointer with it and then with the band's selection rectangle, and
 * return a resize action, Move or None. GetActionFromPoint works in the component's own
 * coordinates. PointInRect takes screen pixels, converts them with the designer and maps the
 * rectangles to page coordinates. PointInRect also handles tables first.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.WpfDesign.Designer;
using Newtonsoft.Json;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfBandDesigner : StiWpfComponentDesigner
    {
        #region Methods
        /// <summary>
        /// The grip size is 10 converted from HInches into the page unit and then divided by 1.2.
        /// By default the grip is centered on the bottom edge and reaches sz above and sz below it.
        /// </summary>
        public override StiAction GetActionFromPoint(double x, double y, StiComponent component)
        {
            var designBand = component as StiBand;
            double sz = component.Page.Unit.ConvertFromHInches(10) / 1.2;

            RectangleD rect = component.SelectRectangle;
            RectangleD rectHor = new RectangleD(rect.Left + rect.Width / 2 - sz / 2, rect.Bottom - sz,
                sz, sz * 2);

            // A page footer docked to the bottom is resized from its top edge, so the grip moves
            // there as a centered square of side sz, and the move area becomes the client
            // rectangle.
            if (designBand is StiPageFooterBand && StiOptions.Engine.DockPageFooterToBottom)
            {
                rect = component.ClientRectangle;
                rectHor = new RectangleD(rect.Left + rect.Width / 2 - sz / 2, rect.Top - sz / 2, sz, sz);
            }

            // For cross bands the grip sits on the right edge at mid-height and is twice as wide
            // as it is tall; this replaces the footer case as well.
            if (designBand.IsCross)
            {
                rectHor = new RectangleD(component.ClientRectangle.Right - sz, component.ClientRectangle.Top + component.ClientRectangle.Height / 2 - sz / 2, sz * 2, sz);
            }

            // The grip is tested before the body, so a point inside both gives a resize action
            // rather than Move.
            if (rectHor.Contains(x, y))
            {
                if (component.IsCross)
                    return StiAction.SizeRight;

                else
                {
                    if (designBand is StiPageFooterBand && StiOptions.Engine.DockPageFooterToBottom)
                        return StiAction.SizeTop;

                    else
                        return StiAction.SizeBottom;
                }
            }

            if (rect.Contains(x, y))
                return StiAction.Move;

            return StiAction.None;
        }

        /// <summary>
        /// Same decision as GetActionFromPoint, but with a smaller grip based on 4 instead of 10,
        /// and with x and y given in designer pixels.
        /// </summary>
        public override StiAction PointInRect(IStiDesignerBase designer, StiComponent comp, int x, int y)
        {
            var designBand = comp as StiBand;
            double sz = comp.Page.Unit.ConvertFromHInches(4) / 1.2;

            RectangleD rect = comp.SelectRectangle;

            double mouseX = designer.XToPage(x);
            double mouseY = designer.YToPage(y);

            // For tables, a strip 0.2 tall just above the display rectangle selects a column, and
            // a strip 0.2 wide just left of it selects a row; these checks run before the band
            // grip.
            if (comp is StiTable)
            {
                RectangleD tableRect = comp.GetDisplayRectangle();
                if (mouseX > tableRect.X && mouseX < tableRect.Right && mouseY < tableRect.Y && mouseY > tableRect.Y - 0.2)
                    return StiAction.SelectColumn;

                if (mouseX > tableRect.X - 0.2 && mouseX < tableRect.X && mouseY > tableRect.Y && mouseY < tableRect.Bottom)
                    return StiAction.SelectRow;
            }

            RectangleD rectHor = new RectangleD(rect.Left + rect.Width / 2 - sz / 2, rect.Bottom - sz,
                sz, sz * 2);

            if (designBand is StiPageFooterBand && StiOptions.Engine.DockPageFooterToBottom)
            {
                rect = comp.ClientRectangle;
                rectHor = new RectangleD(rect.Left + rect.Width / 2 - sz / 2, rect.Top - sz / 2, sz, sz);
            }

            if (designBand.IsCross)
            {
                rectHor = new RectangleD(comp.ClientRectangle.Right - sz, comp.ClientRectangle.Top + comp.ClientRectangle.Height / 2 - sz / 2, sz * 2, sz);
            }

            // Both rectangles are built in component coordinates and then mapped to page
            // coordinates, so they can be compared with mouseX and mouseY.
            rectHor = comp.ComponentToPage(rectHor);
            rect = comp.ComponentToPage(rect);

            if (rectHor.Contains(mouseX, mouseY))
            {
                if (comp.IsCross)
                    return StiAction.SizeRight;

                else
                {
                    if (designBand is StiPageFooterBand && StiOptions.Engine.DockPageFooterToBottom)
                        return StiAction.SizeTop;

                    else
                        return StiAction.SizeBottom;
                }
            }

            if (rect.Contains(mouseX, mouseY))
                return StiAction.Move;

            return StiAction.None;
        }

        #endregion

        public StiWpfBandDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
