using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// The popup of the "multiple pages" button: a grid of pages in which the user points at how
    /// many pages across and down to show, and clicks.
    /// </summary>
    [ToolboxItem(false)]
    public class StiMultiPagesUserControl : UserControl
    {
        #region Fields
        internal StiViewerControl viewerControl;
        private int pageWidth;
        private int pageHeight;
        private const int Columns = 6;
        private const int Rows = 3;
        private const int Cell = 26;
        #endregion

        #region Methods
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            pageWidth = Math.Min(Columns, e.X / Cell + 1);
            pageHeight = e.Y < Rows * Cell ? e.Y / Cell + 1 : 0;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            pageWidth = pageHeight = 0;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left && pageWidth >= 1 && pageHeight >= 1)
                viewerControl?.SetZoomMultiplePages(pageWidth, pageHeight);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(BackColor);
            for (var column = 0; column < Columns; column++)
            {
                for (var row = 0; row < Rows; row++)
                {
                    var rect = new Rectangle(column * Cell + 4, row * Cell + 4, 20, 20);
                    if (column < pageWidth && row < pageHeight)
                        g.FillRectangle(SystemBrushes.Highlight, rect);
                    g.DrawRectangle(SystemPens.ControlDark, rect);
                    g.FillRectangle(Brushes.White, rect.X + 5, rect.Y + 3, 10, 14);
                    g.DrawRectangle(SystemPens.ControlDarkDark, rect.X + 5, rect.Y + 3, 10, 14);
                }
            }

            var text = pageWidth >= 1 && pageHeight >= 1
                ? string.Format(StiLocalization.Get("FormViewer", "ZoomXXPages"), pageWidth, pageHeight)
                : StiLocalization.Get("FormViewer", "ZoomXXPagesCancel");
            TextRenderer.DrawText(g, text, Font, new Rectangle(4, Rows * Cell + 4, Columns * Cell - 4, 20), ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
        #endregion

        public StiMultiPagesUserControl()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}
