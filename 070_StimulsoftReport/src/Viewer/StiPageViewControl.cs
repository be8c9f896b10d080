using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// The view of the viewer: paints the pages laid out by the viewer control, scrolled by its
    /// scroll bars, and marks the components that the find bar found.
    /// </summary>
    [ToolboxItem(false)]
    public class StiPageViewControl : Panel
    {
        #region Properties
        /// <summary>
        /// Gets or sets the viewer control whose pages the view paints.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiViewerControl ViewerControl
        {
            get
            {
                return viewerControl;
            }
            set
            {
                if (viewerControl != null)
                {
                    viewerControl.VScrollBar.ValueChanged -= viewerControl.VerticalScrollBarValueChanged;
                    viewerControl.HScrollBar.ValueChanged -= viewerControl.HorizontalScrollBarValueChanged;
                }

                viewerControl = value;

                // The view follows the scroll bars of its viewer.
                if (value != null)
                {
                    value.VScrollBar.ValueChanged += value.VerticalScrollBarValueChanged;
                    value.HScrollBar.ValueChanged += value.HorizontalScrollBarValueChanged;
                }
            }
        }
        private StiViewerControl viewerControl;

        /// <summary>
        /// Gets or sets whether painting and the mouse are locked (while the report is rendered).
        /// </summary>
        [Browsable(false)]
        public bool IsLockPaint { get; set; }
        #endregion

        #region Methods
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            using (var brush = new SolidBrush(BackColor))
                g.FillRectangle(brush, e.ClipRectangle);

            var viewer = ViewerControl;
            var report = viewer?.CurrentReport;
            if (IsLockPaint || report?.RenderedPages == null) return;

            var pages = report.RenderedPages;
            for (var index = 0; index < pages.Count; index++)
            {
                var rect = viewer.GetPageRect(index);
                if (rect.IsEmpty || !rect.IntersectsWith(e.ClipRectangle)) continue;

                PaintPage(g, pages[index], rect, viewer.Zoom);
            }

            foreach (var rect in viewer.GetSelectedRects())
            {
                using (var pen = new Pen(Color.Red, 2))
                    g.DrawRectangle(pen, rect);
            }
        }

        /// <summary>
        /// Paints the page with the painters of the engine in the rectangle, with a shadow.
        /// </summary>
        internal static void PaintPage(Graphics g, StiPage page, Rectangle rect, double zoom)
        {
            using (var shadow = new SolidBrush(Color.FromArgb(60, Color.Black)))
                g.FillRectangle(shadow, rect.X + 3, rect.Y + 3, rect.Width, rect.Height);
            g.FillRectangle(Brushes.White, rect);

            var state = g.Save();
            var pageZoom = page.Zoom;
            try
            {
                g.SetClip(rect, CombineMode.Intersect);
                g.TranslateTransform(rect.X, rect.Y);
                page.Zoom = zoom;
                page.Paint(new StiPaintEventArgs(g, RectangleD.Empty));
            }
            catch
            {
            }
            finally
            {
                page.Zoom = pageZoom;
                g.Restore(state);
            }
            g.DrawRectangle(SystemPens.ControlDark, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            base.OnMouseDown(e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.Home:
                case Keys.End:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            ViewerControl?.ProcessViewKey(e.KeyCode);
        }
        #endregion

        public StiPageViewControl()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
        }
    }
}
