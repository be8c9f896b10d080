using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Win.DotNetBar;

namespace Stimulsoft.Report.Design.Controls
{
    /// <summary>
    /// A control whose content (its other child controls) is larger than it: ScrollWidth and
    /// ScrollHeight give the size of the content, and the scroll bars move the content.
    /// </summary>
    [ToolboxItem(false)]
    public class StiScrollableControl : Control, IStiVisualThemeControl
    {
        #region Fields
        private int scrollWidth;
        private int scrollHeight;
        private int lastHorValue;
        private int lastVerValue;
        private bool inLayout;
        #endregion

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ScrollBarAdv HScrollBar { get; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ScrollBarAdv VScrollBar { get; }

        /// <summary>
        /// Gets how far the content stands to the left of its place because of the scroll (minus the scrolled width).
        /// </summary>
        public int ScrollLeft => -HScrollBar.Value;

        /// <summary>
        /// Gets how far the content stands above its place because of the scroll (minus the scrolled height).
        /// </summary>
        public int ScrollTop => -VScrollBar.Value;

        private bool autoScroll = true;
        /// <summary>
        /// Gets or sets whether the scroll bars show where the content is larger than the control.
        /// </summary>
        [DefaultValue(true)]
        public bool AutoScroll
        {
            get
            {
                return autoScroll;
            }
            set
            {
                autoScroll = value;
                UpdateScrollBars();
            }
        }

        /// <summary>
        /// Gets or sets the width of the content.
        /// </summary>
        [DefaultValue(0)]
        public int ScrollWidth
        {
            get
            {
                return scrollWidth;
            }
            set
            {
                scrollWidth = value;
                UpdateScrollBars();
            }
        }

        /// <summary>
        /// Gets or sets the height of the content.
        /// </summary>
        [DefaultValue(0)]
        public int ScrollHeight
        {
            get
            {
                return scrollHeight;
            }
            set
            {
                scrollHeight = value;
                UpdateScrollBars();
            }
        }

        /// <summary>
        /// Gets the part of the control that shows the content.
        /// </summary>
        [Browsable(false)]
        public Rectangle ContentRectangle
        {
            get
            {
                var width = ClientSize.Width - (VScrollBar.Visible ? VScrollBar.Width : 0);
                var height = ClientSize.Height - (HScrollBar.Visible ? HScrollBar.Height : 0);
                return new Rectangle(0, 0, Math.Max(0, width), Math.Max(0, height));
            }
        }
        #endregion

        #region Methods
        public virtual void RefreshThemeColors()
        {
        }

        /// <summary>
        /// Shows the scroll bars the content needs and keeps their values in range.
        /// </summary>
        private void UpdateScrollBars()
        {
            if (inLayout) return;
            inLayout = true;
            try
            {
                var size = ClientSize;
                var needHor = autoScroll && scrollWidth > size.Width;
                var needVer = autoScroll && scrollHeight > size.Height - (needHor ? HScrollBar.Height : 0);
                if (needVer && !needHor) needHor = scrollWidth > size.Width - VScrollBar.Width;

                HScrollBar.Visible = needHor;
                VScrollBar.Visible = needVer;

                var content = ContentRectangle;
                HScrollBar.Bounds = new Rectangle(0, size.Height - HScrollBar.Height, content.Width, HScrollBar.Height);
                VScrollBar.Bounds = new Rectangle(size.Width - VScrollBar.Width, 0, VScrollBar.Width, content.Height);

                SetRange(HScrollBar, scrollWidth, content.Width, needHor);
                SetRange(VScrollBar, scrollHeight, content.Height, needVer);
            }
            finally
            {
                inLayout = false;
            }
        }

        private static void SetRange(ScrollBarAdv bar, int content, int view, bool need)
        {
            if (!need)
            {
                bar.Value = 0;
                return;
            }
            bar.LargeChange = Math.Max(1, view);
            bar.SmallChange = Math.Max(1, view / 10);
            bar.Maximum = Math.Max(0, content);
        }

        /// <summary>
        /// Moves the content by the change of the scroll bars.
        /// </summary>
        private void ScrollBar_ValueChanged(object sender, EventArgs e)
        {
            var dx = lastHorValue - HScrollBar.Value;
            var dy = lastVerValue - VScrollBar.Value;
            lastHorValue = HScrollBar.Value;
            lastVerValue = VScrollBar.Value;
            if (dx == 0 && dy == 0) return;

            SuspendLayout();
            foreach (Control control in Controls)
            {
                if (control == HScrollBar || control == VScrollBar) continue;
                control.Location = new Point(control.Left + dx, control.Top + dy);
            }
            ResumeLayout(false);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateScrollBars();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            var bar = (ModifierKeys & Keys.Shift) != 0 ? HScrollBar : VScrollBar;
            if (!bar.Visible) return;
            var max = Math.Max(0, bar.Maximum - bar.LargeChange + 1);
            bar.Value = Math.Max(0, Math.Min(max, bar.Value - Math.Sign(e.Delta) * bar.SmallChange));
        }
        #endregion

        public StiScrollableControl()
        {
            HScrollBar = new ScrollBarAdv { Orientation = eOrientation.Horizontal, Height = SystemInformation.HorizontalScrollBarHeight, Visible = false };
            VScrollBar = new ScrollBarAdv { Orientation = eOrientation.Vertical, Width = SystemInformation.VerticalScrollBarWidth, Visible = false };
            HScrollBar.ValueChanged += ScrollBar_ValueChanged;
            VScrollBar.ValueChanged += ScrollBar_ValueChanged;
            Controls.Add(HScrollBar);
            Controls.Add(VScrollBar);
        }
    }
}
