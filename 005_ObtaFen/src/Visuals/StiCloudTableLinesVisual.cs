/*
 * Renders dashed guide lines across the current table selection of a page view's report designer.
 * Line positions come from StiTableHelper as hashtable keys and are clipped to the selected
 * rectangle, offset by the page margins.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report;
using System.Windows;
using System.Collections;
using System.Windows.Media;
using Stimulsoft.Report.Wpf;

namespace ObtaFen.Visuals
{
    internal sealed class StiCloudTableLinesVisual : StiCloudSelectionObjectVisual
    {
        #region Properties
        /// <summary>
        /// Must be set before rendering; while it is null nothing is drawn.
        /// </summary>
        public ObtaFen.Controls.StiCloudPageViewControl PageView;

        public override double ShowDuration => 0.3;

        public override double HideDuration => 0.3;
        #endregion

        #region OnRender
        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            if (PageView == null) return;

            StiPage page = PageView.Page;

            // The margins are converted with ConvertToHInches and pushed as a translation, so
            // StiTableHelper's coordinates are drawn relative to the page margins.
            double pageOffsetX = page.Unit.ConvertToHInches(page.Margins.Left);
            double pageOffsetY = page.Unit.ConvertToHInches(page.Margins.Top);
            dc.PushTransform(new TranslateTransform(pageOffsetX, pageOffsetY));

            Hashtable vLines = new Hashtable();
            Hashtable hLines = new Hashtable();

            // Only the keys are used, so each coordinate yields one line however many cells share
            // it.
            StiTableHelper.GetSelectedLines(page.Report.Designer, ref vLines, ref hLines, true, false);
            RectangleD rectangle = StiTableHelper.GetSelectedRectangle(page.Report.Designer, true, false);

            Pen pen = new Pen(StiDesignerControl.GlobalSelectionBrush, 1)
            {
                DashStyle = System.Windows.Media.DashStyles.Dash
            };

            foreach (double x in vLines.Keys)
            {
                // NaN coordinates are skipped.
                if (!double.IsNaN(x))
                {
                    Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawLine(dc, pen,
                        new System.Windows.Point(x, rectangle.Y),
                            new System.Windows.Point(x, rectangle.Bottom));
                }
            }

            foreach (double y in hLines.Keys)
            {
                if (!double.IsNaN(y))
                {
                    Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawLine(dc, pen,
                        new System.Windows.Point(rectangle.X, y),
                            new System.Windows.Point(rectangle.Right, y));
                }
            }

            // Pops the margin translation. The early return above happens before the push, so it
            // needs no matching pop.
            dc.Pop();
        }
        #endregion
    }
}
