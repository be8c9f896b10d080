/*
 * Adds the quick button for a signature component. Its 9x9 icon is a bordered square holding three
 * short bars, gray on white normally and white on blue when selected. A click opens a context menu
 * tagged with the component.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using System.Windows.Media;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfSignatureQuickButton : StiWpfQuickButton
    {
        #region Properties
        public override string Name
        {
            get { return StiLocalization.Get("Components", "StiSignature"); }
        }
        #endregion

        #region Methods
        public override void DrawWpfImage(DrawingContext dc, double x, double y)
        {
            StiWpfDrawing.DrawRectangle(dc, Brushes.White, new Pen(Brushes.DimGray, 1), new System.Windows.Rect(x, y, 9, 9));

            // The three 1-unit-high bars sit at y+2, y+4 and y+6 with widths 5, 3 and 5, leaving a
            // 2-unit left margin inside the border. A null pen draws them as fill only.
            StiWpfDrawing.DrawRectangle(dc, Brushes.DimGray, null, new System.Windows.Rect(x + 2, y + 2, 5, 1));
            StiWpfDrawing.DrawRectangle(dc, Brushes.DimGray, null, new System.Windows.Rect(x + 2, y + 4, 3, 1));
            StiWpfDrawing.DrawRectangle(dc, Brushes.DimGray, null, new System.Windows.Rect(x + 2, y + 6, 5, 1));
        }

        public override void DrawWpfSelectedImage(DrawingContext dc, double x, double y)
        {
            StiWpfDrawing.DrawRectangle(dc, Brushes.Blue, new Pen(Brushes.White, 1), new System.Windows.Rect(x, y, 9, 9));

            // Same layout as the unselected image, with the colors inverted.
            StiWpfDrawing.DrawRectangle(dc, Brushes.White, null, new System.Windows.Rect(x + 2, y + 2, 5, 1));
            StiWpfDrawing.DrawRectangle(dc, Brushes.White, null, new System.Windows.Rect(x + 2, y + 4, 3, 1));
            StiWpfDrawing.DrawRectangle(dc, Brushes.White, null, new System.Windows.Rect(x + 2, y + 6, 5, 1));
        }

        public override void OnClick(System.Windows.Point pos, StiComponent component, IStiDesignerBase designer)
        {
            try
            {
                // Setting IsOpen in the initializer shows the menu at once. PlacementTarget is
                // null when the designer is not a UIElement.
                var menu = new StiContextMenu
                {
                    Tag = component,
                    PlacementTarget = designer as System.Windows.UIElement,
                    IsOpen = true
                };
            }
            catch (System.Exception e)
            {
                // Any exception from building or opening the menu is shown through the exception
                // provider instead of leaving the click handler.
                StiWpfExceptionProvider.Show(e);
            }
        }
        #endregion
    }
}
