/*
 * Hides the grid's own scroll bars behind themed DotNetBar scroll bars that mirror them. Layout,
 * scroll, row, column, data-source and resize events, plus any change to a native bar, call
 * UpdateScrollBars. It finds the grid's VScrollBar and HScrollBar among its child controls and
 * copies their bounds, range and value onto the overlays. Dragging an overlay scrolls the grid
 * back: the vertical value is treated as a pixel offset and turned into a row index, and the
 * horizontal value becomes HorizontalScrollingOffset. The isUpdatingScrollBars flag keeps these
 * two directions from feeding each other.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar.ScrollBar;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Database
{
    /// <summary>
    /// ToolboxItem(false) keeps the grid out of the designer toolbox.
    /// </summary>
    [ToolboxItem(false)]
    internal class StiThemedScrollDataGridView : StiDataGridView
    {
        #region Fields
        /// <summary>
        /// Overlay bars drawn over the native ones; they stay hidden until a visible native bar is
        /// found.
        /// </summary>
        private VScrollBarAdv verticalScrollBarAdv;
        private HScrollBarAdv horizontalScrollBarAdv;
        /// <summary>
        /// Filled with the scroll bar area colour and placed under the horizontal overlay, at the
        /// native horizontal bar's bounds.
        /// </summary>
        private Control horizontalBackground;
        /// <summary>
        /// Fills the square where both overlays meet, so no native area shows through there.
        /// </summary>
        private Control corner;

        /// <summary>
        /// Found lazily among Controls the first time an update runs, not in the constructor.
        /// </summary>
        private VScrollBar nativeVerticalScrollBar;
        private HScrollBar nativeHorizontalScrollBar;
        /// <summary>
        /// Reentrancy guard; the overlay Scroll handlers also read it and ignore events raised
        /// while values are being copied.
        /// </summary>
        private bool isUpdatingScrollBars;
        #endregion

        #region Methods
        private void CreateScrollBars()
        {
            this.verticalScrollBarAdv = new VScrollBarAdv { Visible = false, UseWidth = true };
            this.verticalScrollBarAdv.Scroll += this.VerticalScrollBarAdv_Scroll;

            this.horizontalScrollBarAdv = new HScrollBarAdv { Visible = false };
            this.horizontalScrollBarAdv.Scroll += this.HorizontalScrollBarAdv_Scroll;

            this.horizontalBackground = new Control { Visible = false, TabStop = false };
            this.corner = new Control { Visible = false, TabStop = false };

            // As child controls they share the grid's client coordinates with the native bars, so
            // native Bounds can be copied unchanged.
            this.Controls.Add(this.verticalScrollBarAdv);
            this.Controls.Add(this.horizontalScrollBarAdv);
            this.Controls.Add(this.horizontalBackground);
            this.Controls.Add(this.corner);

            StiScrollBarThemeHelper.ApplyTheme(this);
        }

        private void BindNativeScrollBars()
        {
            // The search stops for good once the vertical bar has been found; until then it runs
            // on each update.
            if (this.nativeVerticalScrollBar != null) return;

            // The first VScrollBar and the first HScrollBar in Controls are kept.
            foreach (Control control in this.Controls)
            {
                if (this.nativeVerticalScrollBar == null) this.nativeVerticalScrollBar = control as VScrollBar;
                if (this.nativeHorizontalScrollBar == null) this.nativeHorizontalScrollBar = control as HScrollBar;
            }

            WatchNativeScrollBar(this.nativeVerticalScrollBar);
            WatchNativeScrollBar(this.nativeHorizontalScrollBar);
        }

        /// <summary>
        /// These four events cover showing, moving, resizing and scrolling, so any change to a
        /// native bar re-syncs the overlays.
        /// </summary>
        private void WatchNativeScrollBar(ScrollBar scrollBar)
        {
            if (scrollBar == null) return;

            scrollBar.VisibleChanged += this.NativeScrollBar_Changed;
            scrollBar.SizeChanged += this.NativeScrollBar_Changed;
            scrollBar.LocationChanged += this.NativeScrollBar_Changed;
            scrollBar.ValueChanged += this.NativeScrollBar_Changed;
        }

        private void UpdateScrollBars()
        {
            // The null check covers layout or resize events raised by the base constructor before
            // CreateScrollBars has run.
            if (this.verticalScrollBarAdv == null || this.isUpdatingScrollBars) return;

            BindNativeScrollBars();
            this.isUpdatingScrollBars = true;

            try
            {
                // The background is placed before the horizontal overlay so the overlay's
                // BringToFront puts it on top. The corner comes last because it reads the Visible
                // state set by both calls.
                UpdateScrollBar(this.verticalScrollBarAdv, this.nativeVerticalScrollBar);
                UpdateHorizontalBackground();
                UpdateScrollBar(this.horizontalScrollBarAdv, this.nativeHorizontalScrollBar);
                UpdateCorner();
            }
            finally
            {
                this.isUpdatingScrollBars = false;
            }
        }

        private void UpdateScrollBar(ScrollBarAdv scrollBarAdv, ScrollBar nativeScrollBar)
        {
            if (nativeScrollBar == null || !nativeScrollBar.Visible)
            {
                scrollBarAdv.Visible = false;
                return;
            }

            scrollBarAdv.Bounds = nativeScrollBar.Bounds;
            scrollBarAdv.Minimum = nativeScrollBar.Minimum;
            scrollBarAdv.Maximum = nativeScrollBar.Maximum;
            scrollBarAdv.LargeChange = nativeScrollBar.LargeChange;
            // SmallChange is forced to at least 1 even when the native value is 0.
            scrollBarAdv.SmallChange = Math.Max(1, nativeScrollBar.SmallChange);
            // Clamps to [Minimum, Maximum - LargeChange + 1]. Example: range 0..1000 with
            // LargeChange 200 gives an upper bound of 801, so a native 950 becomes 801 and -5
            // becomes 0.
            scrollBarAdv.Value = Math.Min(
                Math.Max(nativeScrollBar.Value, scrollBarAdv.Minimum),
                Math.Max(scrollBarAdv.Minimum, scrollBarAdv.Maximum - scrollBarAdv.LargeChange + 1));

            scrollBarAdv.Visible = true;
            scrollBarAdv.BringToFront();
        }

        private void UpdateHorizontalBackground()
        {
            if (this.nativeHorizontalScrollBar == null || !this.nativeHorizontalScrollBar.Visible)
            {
                this.horizontalBackground.Visible = false;
                return;
            }

            this.horizontalBackground.BackColor = StiUX.ScrollBarArea;
            this.horizontalBackground.Bounds = this.nativeHorizontalScrollBar.Bounds;
            this.horizontalBackground.Visible = true;
            this.horizontalBackground.BringToFront();
        }

        private void UpdateCorner()
        {
            if (!this.verticalScrollBarAdv.Visible ||
                !this.horizontalScrollBarAdv.Visible)
            {
                this.corner.Visible = false;
                return;
            }

            this.corner.BackColor = StiUX.ScrollBarArea;
            // With the vertical overlay at x=480 (17 wide) and the horizontal one at y=300 (17
            // high), the corner is the 17x17 square at (480, 300).
            this.corner.Bounds = new Rectangle(
                this.verticalScrollBarAdv.Left,
                this.horizontalScrollBarAdv.Top,
                this.verticalScrollBarAdv.Width,
                this.horizontalScrollBarAdv.Height);
            this.corner.Visible = true;
            this.corner.BringToFront();
        }

        private void ScrollToRow(int rowIndex)
        {
            // Clamps into [0, RowCount-1]; with no rows this yields 0.
            rowIndex = Math.Max(0, Math.Min(rowIndex, this.RowCount - 1));

            try
            {
                this.FirstDisplayedScrollingRowIndex = rowIndex;
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Adds up visible row heights until the offset falls inside one. For heights 20, 20,
        /// hidden, 30, offset 45 passes 0..40, skips row 2 and returns 3. Past the end it returns
        /// the last index, and 0 when there are no rows.
        /// </summary>
        private int GetRowIndexByOffset(int offset)
        {
            int currentOffset = 0;

            for (int index = 0; index < this.RowCount; index++)
            {
                if (!this.Rows[index].Visible) continue;

                int rowHeight = this.Rows[index].Height;
                if (offset < currentOffset + rowHeight) return index;

                currentOffset += rowHeight;
            }

            return Math.Max(0, this.RowCount - 1);
        }
        #endregion

        #region event Handlers
        /// <summary>
        /// Each override lets the base class update the grid first, so the native bars already
        /// reflect the change when they are mirrored.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            UpdateScrollBars();
        }

        protected override void OnScroll(ScrollEventArgs e)
        {
            base.OnScroll(e);
            UpdateScrollBars();
        }

        protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
        {
            base.OnRowsAdded(e);
            UpdateScrollBars();
        }

        protected override void OnRowsRemoved(DataGridViewRowsRemovedEventArgs e)
        {
            base.OnRowsRemoved(e);
            UpdateScrollBars();
        }

        protected override void OnDataSourceChanged(EventArgs e)
        {
            base.OnDataSourceChanged(e);
            UpdateScrollBars();
        }

        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            base.OnColumnAdded(e);
            UpdateScrollBars();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateScrollBars();
        }

        /// <summary>
        /// Reapplies the theme to the whole grid whatever style is passed.
        /// </summary>
        public void StyleManagerStyleChanged(Controls.Win.DotNetBar.eDotNetBarStyle newStyle)
        {
            StiScrollBarThemeHelper.ApplyTheme(this);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // Deferred to the message loop so the native bars exist and are laid out before the
            // theme is applied and the first sync runs.
            BeginInvoke(new MethodInvoker(() =>
            {
                StiScrollBarThemeHelper.ApplyTheme(this);
                UpdateScrollBars();
            }));
        }

        private void VerticalScrollBarAdv_Scroll(object sender, ScrollEventArgs e)
        {
            // With no rows there is nothing to scroll to.
            if (this.isUpdatingScrollBars || this.RowCount == 0) return;

            ScrollToRow(GetRowIndexByOffset(e.NewValue));
        }

        private void HorizontalScrollBarAdv_Scroll(object sender, ScrollEventArgs e)
        {
            if (this.isUpdatingScrollBars) return;

            // Negative values are clamped to 0.
            this.HorizontalScrollingOffset = Math.Max(0, e.NewValue);
        }

        private void NativeScrollBar_Changed(object sender, EventArgs e)
        {
            UpdateScrollBars();
        }
        #endregion

        /// <summary>
        /// The base constructor runs first, then the overlays are created, then the grid is
        /// registered with StyleManager.
        /// </summary>
        public StiThemedScrollDataGridView()
        {
            CreateScrollBars();
            Stimulsoft.Controls.Win.DotNetBar.StyleManager.Register(this);
        }
    }
}
