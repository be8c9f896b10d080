/*
 * Adds a quick button that selects every component on a band. Its icon is two overlapping squares,
 * gray normally and blue when selected. A click selects the band's contents, clears the current
 * page's selection flag and refreshes the designer.
 */
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Exceptions;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfSelectAllQuickButton : StiWpfQuickButton
	{
        public override string Name
        {
            get
            {
                return StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuEditSelectAll")); 
            }
        }

        public override void DrawWpfImage(DrawingContext dc, double x, double y)
        {
            var color = Colors.LightGray;
            // Alpha 100 of 255 makes the front square semi-transparent, so the back square shows
            // through where the two 7x7 squares overlap at a 2-unit offset.
            color.A = 100;

            StiWpfDrawing.DrawRectangle(dc, Brushes.LightGray, new Pen(Brushes.DimGray, 1), new Rect(x, y, 7, 7));
            StiWpfDrawing.DrawRectangle(dc, new SolidColorBrush(color), new Pen(Brushes.DimGray, 1), new Rect(x + 2, y + 2, 7, 7));
        }

        public override void DrawWpfSelectedImage(DrawingContext dc, double x, double y)
        {
            var color = Colors.Blue;
            color.A = 100;

            StiWpfDrawing.DrawRectangle(dc, Brushes.Blue, new Pen(Brushes.White, 1), new Rect(x, y, 7, 7));
            StiWpfDrawing.DrawRectangle(dc, new SolidColorBrush(color), new Pen(Brushes.White, 1), new Rect(x + 2, y + 2, 7, 7));
        }

        public override void OnClick(System.Windows.Point pos, StiComponent component, IStiDesignerBase designer)
        {
            // The component must be a band, because the result of the as-cast is used without a
            // check.
            var band = component as StiBand;
            band.SelectAll();

            // The page's own selection flag is cleared after the band's contents are selected, and
            // Refresh follows so the designer redraws with the new selection.
            designer.Report.GetCurrentPage().IsSelected = false;
            designer.Refresh();
        }
    }
}
