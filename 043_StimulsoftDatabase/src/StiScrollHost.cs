/*
 * Recolors DotNetBar scroll bars with the StiUX scroll bar colors, either one bar or each scroll
 * bar that sits directly inside a container. StiScrollHost hosts a single control. Attach makes
 * that control a child and the scroll override target, themes the existing scroll bars and listens
 * for size, non-client and scroll value changes. A corner control covers the bottom-right
 * rectangle whose size is the hosted control's non-client width and height. That corner is
 * recomputed on each of those events and on resize, and once more after the handle exists.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Controls.Win.DotNetBar.Controls;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Database
{
    internal static class StiScrollBarThemeHelper
    {
        /// <summary>
        /// A null bar does nothing. The inner bar may be null, in which case no colors are set. The
        /// whole control is still invalidated, and it is refreshed only while visible, so hidden
        /// bars repaint later.
        /// </summary>
        public static void ApplyTheme(ScrollBarAdv scrollBar)
        {
            if (scrollBar == null)
            {
                return;
            }

            var scrollBarCore = scrollBar.ScrollBar;

            if (scrollBarCore != null)
            {
                scrollBarCore.ScrollBarAreaColor = StiUX.ScrollBarArea;
                scrollBarCore.ScrollBarThumbColor = StiUX.ScrollBarThumb;
                scrollBarCore.ScrollBarArrowColor = StiUX.ScrollBarArrow;
            }

            scrollBar.InvalidateCore();

            if (scrollBar.Visible)
            {
                scrollBar.Refresh();
            }
        }

        /// <summary>
        /// Only direct children are scanned, with no recursion, so scroll bars nested deeper keep
        /// their old colors.
        /// </summary>
        public static void ApplyTheme(Control container)
        {
            if (container == null)
            {
                return;
            }

            foreach (Control control in container.Controls)
            {
                if (control is ScrollBarAdv scrollBar)
                {
                    ApplyTheme(scrollBar);
                }
            }
        }
    }

	[System.ComponentModel.ToolboxItem(false)]
    internal class StiScrollHost : ScrollbarControl
    {
        /// <summary>
        /// Created in the constructor and never null; it is hidden whenever there is nothing to
        /// cover.
        /// </summary>
        private readonly Control corner;
        /// <summary>
        /// Null until Attach; UpdateCorner treats null or disposed as "hide the corner".
        /// </summary>
        private Control hosted;

        /// <summary>
        /// The control must be non-null, since Dock is set on it first. Theming and scroll bar
        /// hooks apply to whatever ScrollBarAdv children exist at this point.
        /// </summary>
        public void Attach(Control control)
        {
            hosted = control;
            hosted.Dock = DockStyle.None;

            Controls.Add(hosted);
            ScrollOverrideControl = hosted;

            hosted.SizeChanged += Hosted_ScrollsChanged;
            WatchScrollBarsAppearance();

            if (hosted is IScrollBarOverrideSupport s)
            {
                s.NonClientSizeChanged += Hosted_ScrollsChanged;
                s.ScrollBarValueChanged += Hosted_ScrollBarValueChanged;
            }

            UpdateCorner();
        }

        private void WatchScrollBarsAppearance()
        {
            foreach (ScrollBarAdv scrollBar in Controls.OfType<ScrollBarAdv>())
            {
                StiScrollBarThemeHelper.ApplyTheme(scrollBar);
                // Removing before adding keeps one subscription per bar when this runs more than
                // once.
                scrollBar.VisibleChanged -= ScrollBar_VisibleChanged;
                scrollBar.VisibleChanged += ScrollBar_VisibleChanged;
            }
        }

        private void UpdateCorner()
        {
            if (hosted == null || hosted.IsDisposed)
            {
                corner.Visible = false;
                return;
            }

            // Outer size minus client size counts everything outside the client area, borders
            // included. Example: 200x100 outer with a 183x83 client gives sbW = sbH = 17, so the
            // corner is 17x17 at (Right-17, Bottom-17).
            int sbW = hosted.Width - hosted.ClientSize.Width;
            int sbH = hosted.Height - hosted.ClientSize.Height;

            // If either difference is zero or negative, there is no corner rectangle, so it is
            // hidden.
            if (sbW <= 0 || sbH <= 0)
            {
                corner.Visible = false;
                return;
            }

            corner.BackColor = hosted.BackColor;
            corner.Bounds = new Rectangle(hosted.Right - sbW, hosted.Bottom - sbH, sbW, sbH);
            corner.Visible = true;
            // The hosted control is a sibling in Controls, so the corner must be brought in front
            // of it to be seen.
            corner.BringToFront();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateCorner();
        }

        private void ScrollBar_VisibleChanged(object sender, EventArgs e)
        {
            StiScrollBarThemeHelper.ApplyTheme(sender as ScrollBarAdv);
        }

        private void Hosted_ScrollsChanged(object sender, EventArgs e)
        {
            UpdateCorner();
        }

        private void Hosted_ScrollBarValueChanged(object sender, ScrollValueChangedEventArgs e)
        {
            UpdateCorner();
        }

        /// <summary>
        /// The new style is ignored, because the colors always come from StiUX.
        /// </summary>
        public void StyleManagerStyleChanged(eDotNetBarStyle newStyle)
        {
            StiScrollBarThemeHelper.ApplyTheme(this);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Posted to the message loop, so theming and corner sizing run after handle creation
            // has returned rather than inside it.
            BeginInvoke((MethodInvoker)(() =>
            {
                StiScrollBarThemeHelper.ApplyTheme(this);
                UpdateCorner();
            }));
        }

        public StiScrollHost()
        {
            corner = new Control { Visible = false, TabStop = false };
            Controls.Add(corner);
            // Registering with the style manager is what lets StyleManagerStyleChanged re-theme
            // the child scroll bars.
            StyleManager.Register(this);
        }
    }
}
