/*
 * Draws the sort button on a dashboard element while it is being edited in the designer. Each
 * guard returns early, so the button appears only when the element allows user sorting, supports
 * user sorts, and is selected and focused in design mode. The components must also not be moving,
 * and the sort area must not be empty.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Data.Engine;
using System.Drawing;
using Stimulsoft.Dashboard.Viewer.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
    public static class StiSortElementGdiPainter
    {
        public static void PaintSortButton(System.Drawing.Graphics g, RectangleD rect, IStiElement element)
        {
            if (!StiSortMenuHelper.IsAllowUserSorting(element))
                return;

            var queryObj = element as IStiUserSorts;

            if (queryObj == null)
                return;

            var component = element as StiComponent;

            // Hides the button during component drag moves and outside design mode, even for a
            // selected component.
            if (!component.IsSelected || component.Report.Info.IsComponentsMoving || !((IStiQueryObject)element).IsDesigning)
                return;

            if (!StiInplaceEditorTitleElement.IsComponentFocused(component))
                return;

            var controlStyle = StiDashboardStyleHelper.GetControlStyle(element);

            var sortRect = StiInplaceEditorTitleElement.GetSimpleSortRect(rect, component).ToRectangle();
            if (sortRect.IsEmpty)
                return;

            var isDarkStyle = StiDashboardStyleHelper.IsDarkStyle(element);

            // A hover-style background is drawn only while the sort area itself has focus.
            if (StiInplaceEditorTitleElement.IsSortFocused(component))
                StiDrawing.FillRectangle(g, controlStyle.HotBackColor, sortRect);

            using (var image = StiDashboardDrawingImages.Actions.Sort(isDarkStyle))
            {
                // Centers the icon in the sort area: a 20-wide area and a 16-wide image give a
                // 2-unit offset.
                var pos = new RectangleD(
                    sortRect.X + (sortRect.Width - image.Width) / 2,
                    sortRect.Y + (sortRect.Height - image.Height) / 2,
                    image.Width,
                    image.Height).ToRectangle();

                g.DrawImage(image, pos);
            }
        }
    }
}
