/*
 * Paints a selection box. Larger boxes get a translucent fill in the designer's global selection
 * colour with a white border. Every non-empty box gets a thin outline in that colour.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Stimulsoft.Base.Drawing;
using ObtaFen.Tools;
using Stimulsoft.Report.Components;
using Point = System.Windows.Point;
using Rectangle = System.Windows.Shapes.Rectangle;
using Stimulsoft.Controls.Wpf.Helpers;

namespace ObtaFen.Visuals
{
    [DesignTimeVisible(false)]
    internal sealed class StiSelectionVisual : StiSelectionObjectVisual
    {
        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            // A zero-size box draws nothing. A box 4 units or smaller in either dimension gets
            // only the outline, without the fill or the 4-unit white stroke.
            if (rect.Width == 0 || rect.Height == 0)
                return;

            if (rect.Width > 4 && rect.Height > 4)
            {
                var globalSelectionColor = StiDesignerControl.GlobalSelectionBrush.Color;
                globalSelectionColor.A = 50;

                var pen = new Pen(new SolidColorBrush(Colors.White), 4);
                var brush = new SolidColorBrush(globalSelectionColor);
                StiWpfDrawing.DrawRectangle(dc, brush, pen, rect);
            }

            // The outline is drawn last so the 1-unit line sits on top of the white stroke.
            var selectionPen2 = new Pen(StiDesignerControl.GlobalSelectionBrush, 1);

            StiWpfDrawing.DrawRectangle(dc, null, selectionPen2, rect);
        }
    }
}
