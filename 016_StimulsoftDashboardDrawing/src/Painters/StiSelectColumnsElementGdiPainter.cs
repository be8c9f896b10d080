/*
 * Draws the select-columns button over a table element in the designer. It returns early unless
 * the element is a table component that is selected, being designed, not being moved and focused.
 * It also returns early when the title element gives an empty button rectangle. The button's
 * background is highlighted with the style's hot colour only while the button itself is focused.
 * The icon is then centred in the button, with the dark or light version chosen by the dashboard
 * style.
 */
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
    public static class StiSelectColumnsElementGdiPainter
    {
        public static void PaintSelectColumnsButton(System.Drawing.Graphics g, Base.Drawing.RectangleD rect, IStiElement element)
        {
            if (!(element is IStiTableElement))
                return;

            var comp = element as Report.Components.StiComponent;

            if (!comp.IsSelected || comp.Report.Info.IsComponentsMoving || !element.IsDesigning)
                return;

            if (!Report.Design.StiInplaceEditorTitleElement.IsComponentFocused(comp))
                return;

            var controlStyle = Report.Dashboard.Styles.StiDashboardStyleHelper.GetControlStyle(element);
            var selectionButtonRect = Report.Design.StiInplaceEditorTitleElement.GetSimpleSelectColumnsRect(rect, comp).ToRectangle();

            if (selectionButtonRect.IsEmpty)
                return;

            var isDarkStyle = Report.Dashboard.Styles.StiDashboardStyleHelper.IsDarkStyle(element);

            if (Report.Design.StiInplaceEditorTitleElement.IsSelectColumnsFocused(comp))
                Base.Drawing.StiDrawing.FillRectangle(g, controlStyle.HotBackColor, selectionButtonRect);

            // The image is disposed right after drawing, so each paint fetches a fresh copy.
            using (var selectionButtonImage = Viewer.Images.StiDashboardDrawingImages.Actions.ColumnSelection(isDarkStyle))
            {
                // Centres the icon in the button. A button 24 wide at x 100 with a 16-wide image
                // gives 100 + (24 - 16) / 2 = 104.
                var imageRect = new Base.Drawing.RectangleD(
                    selectionButtonRect.X + (selectionButtonRect.Width - selectionButtonImage.Width) / 2,
                    selectionButtonRect.Y + (selectionButtonRect.Height - selectionButtonImage.Height) / 2,
                    selectionButtonImage.Width,
                    selectionButtonImage.Height).ToRectangle();

                g.DrawImage(selectionButtonImage, imageRect);
            }
        }
    }
}
