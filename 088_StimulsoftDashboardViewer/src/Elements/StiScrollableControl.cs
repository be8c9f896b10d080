/*
 * Scrollable container that paints the element's style background itself when it is opaque and
 * leaves a translucent one to the default Windows Forms painting. The constructor turns on double
 * buffering, redraw on resize and transparent back colours. Overriding ScrollToControl keeps the
 * view where it is when a child control gets focus.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Viewer.Elements
{
    [ToolboxItem(false)]
    public class StiScrollableControl : ScrollableControl
    {
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IStiElement Element { get; set; }

        private bool IsTransparent
        {
            get
            {
                // Any alpha below 255 counts as transparent; the colour is looked up again on
                // every background paint.
                return StiDashboardStyleHelper.GetBackColor(this.Element, null, true).A != 255;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (this.IsTransparent)
                base.OnPaintBackground(e);
            else
                DrawBackground(e);
        }

        private void DrawBackground(PaintEventArgs e)
        {
            var rect = new Rectangle(0, 0, Width, Height);
            var brushColor = StiDashboardStyleHelper.GetBackColor(this.Element, null, true);
            StiRoundedBackgroundGdiPainter.PaintBackground(e.Graphics, rect, null, null, brushColor, StiButtonShapeType.Rectangle, true, 1);
        }

        protected override Point ScrollToControl(Control activeControl)
        {
            // Returning the current position means no scrolling happens when focus moves to a
            // child that is partly out of view.
            return this.AutoScrollPosition;
        }

        public StiScrollableControl(IStiElement element)
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            // Together with the double-buffering style, all painting happens in WM_PAINT, avoiding
            // a separate erase pass.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            this.Element = element;
        }
    }
}
