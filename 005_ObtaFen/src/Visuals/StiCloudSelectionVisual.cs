/*
 * Paints a selection highlight for a designer object. A translucent fill with a white border is
 * drawn first, and then a thinner outline in the global selection color.
 */
using System.Windows.Media;
using System.Windows;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;

namespace ObtaFen.Visuals
{
    internal sealed class StiCloudSelectionVisual : StiCloudSelectionObjectVisual
    {
        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            if (rect.Width == 0 || rect.Height == 0)
                return;

            // Rectangles 4 units or less in either dimension get only the outline.
            if (rect.Width > 4 && rect.Height > 4)
            {
                System.Windows.Media.Color fillColor = StiDesignerControl.GlobalSelectionBrush.Color;
                // Color is a struct, so setting alpha here changes only this local copy and not
                // the shared brush.
                fillColor.A = 50;

                Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, new SolidColorBrush(fillColor),
                      new Pen(new SolidColorBrush(System.Windows.Media.Colors.White), 4), rect);
            }

            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(dc, null,
             new Pen(StiDesignerControl.GlobalSelectionBrush, 2), rect);
        }
    }
}
