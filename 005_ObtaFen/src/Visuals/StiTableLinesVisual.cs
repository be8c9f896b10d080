/*
 * Draws dashed guide lines through the selected table's cell boundaries. The lines span the
 * selected rectangle and are offset by the page margins.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using ObtaFen.Controls;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Units;

namespace ObtaFen.Visuals
{
    [DesignTimeVisible(false)]
    internal sealed class StiTableLinesVisual : StiSelectionObjectVisual
    {
        public StiPageViewControl PageView;

        public override double HideDuration => 0.3d;

        public override double ShowDuration => 0.3d;

        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            if (PageView == null)
                return;

            // The margins are converted to hundredths of an inch and pushed as a translation, so
            // coordinates from the table helper land inside the margin area.
            var page = PageView.Page;
            var pageLeft = page.Unit.ConvertToHInches(page.Margins.Left);
            var pageTop = page.Unit.ConvertToHInches(page.Margins.Top);

            dc.PushTransform(new TranslateTransform(pageLeft, pageTop));
            Hashtable hashX = new Hashtable();
            Hashtable hashY = new Hashtable();
            StiTableHelper.GetSelectedLines(page.Report.Designer, ref hashX, ref hashY, true, false);
            var rect4 = StiTableHelper.GetSelectedRectangle(page.Report.Designer, true, false);

            var pen2 = new Pen(StiDesignerControl.GlobalSelectionBrush, 1) { DashStyle = DashStyles.Dash };
            // Coordinates are hashtable keys, so a boundary shared by several cells is drawn once,
            // and NaN entries are skipped. X keys become vertical lines across the rectangle's
            // height; Y keys become horizontal lines across its width.
            foreach (double x in hashX.Keys)
            {
                if (!double.IsNaN(x))
                    StiWpfDrawing.DrawLine(dc, pen2, new Point(x, rect4.Y), new Point(x, rect4.Bottom));
            }

            foreach (double x in hashY.Keys)
            {
                if (!double.IsNaN(x))
                    StiWpfDrawing.DrawLine(dc, pen2, new Point(rect4.X, x), new Point(rect4.Right, x));
            }

            // Removes the margin translation pushed above; every push must be paired with this
            // pop.
            dc.Pop();
        }
    }
}
