using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// The thumbnails panel of the viewer: small pictures of the pages in a column; a click on one
    /// shows its page.
    /// </summary>
    [ToolboxItem(false)]
    public class StiThumbsControl : Control
    {
        #region Fields
        internal StiViewerControl viewerControl;
        private int selectedIndex = -1;
        private const int ThumbWidth = 100;
        private const int Space = 10;
        #endregion

        #region Events
        /// <summary>
        /// Occurs after SelectedIndex has changed.
        /// </summary>
        public event EventHandler SelectedIndexChanged;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the index of the page selected.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(-1)]
        public int SelectedIndex
        {
            get
            {
                return selectedIndex;
            }
            set
            {
                if (selectedIndex == value) return;
                selectedIndex = value;
                Invalidate();
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private double ThumbZoom
        {
            get
            {
                var width = viewerControl?.GetMaxPageWidth() ?? 1;
                return Math.Min(ThumbWidth, Math.Max(ClientSize.Width - Space * 2, 10)) / width;
            }
        }

        private int ScrollOffset => viewerControl?.scrollBarThumbs != null ? viewerControl.scrollBarThumbs.Value : 0;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the bounds of the thumbnail of the page, scrolled.
        /// </summary>
        internal Rectangle GetThumbRect(int index)
        {
            var report = viewerControl?.CurrentReport;
            if (report?.RenderedPages == null || index < 0 || index >= report.RenderedPages.Count) return Rectangle.Empty;

            var zoom = ThumbZoom;
            var y = Space - ScrollOffset;
            for (var pageIndex = 0; pageIndex < report.RenderedPages.Count; pageIndex++)
            {
                var page = report.RenderedPages[pageIndex];
                var width = (int)(page.Unit.ConvertToHInches(page.PageWidth) * zoom);
                var height = (int)(page.Unit.ConvertToHInches(page.PageHeight) * zoom);
                if (pageIndex == index)
                    return new Rectangle((ClientSize.Width - width) / 2, y, width, height);
                y += height + Space;
            }
            return Rectangle.Empty;
        }

        /// <summary>
        /// Returns the height of all thumbnails.
        /// </summary>
        internal int GetContentHeight()
        {
            var count = viewerControl?.PageCount ?? 0;
            if (count == 0) return 0;
            var rect = GetThumbRect(count - 1);
            return rect.Bottom + ScrollOffset + Space;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(BackColor);
            var report = viewerControl?.CurrentReport;
            if (report?.RenderedPages == null) return;

            var zoom = ThumbZoom;
            for (var index = 0; index < report.RenderedPages.Count; index++)
            {
                var rect = GetThumbRect(index);
                if (!rect.IntersectsWith(e.ClipRectangle)) continue;

                StiPageViewControl.PaintPage(g, report.RenderedPages[index], rect, zoom);
                if (index == selectedIndex)
                {
                    using (var pen = new Pen(SystemColors.Highlight, 3))
                        g.DrawRectangle(pen, Rectangle.Inflate(rect, 2, 2));
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            var count = viewerControl?.PageCount ?? 0;
            for (var index = 0; index < count; index++)
            {
                if (!GetThumbRect(index).Contains(e.Location)) continue;

                SelectedIndex = index;
                viewerControl.CurrentPrintPage = index;
                break;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            Invalidate();
        }
        #endregion

        public StiThumbsControl()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = SystemColors.ControlDark;
        }
    }
}
