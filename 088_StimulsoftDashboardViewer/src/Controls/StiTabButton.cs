/*
 * A tab-style toggle button with an optional close cross at its right edge. Painting draws the
 * background, image and cross, then the text in a rectangle narrowed by the cross strip when it is
 * shown. Mouse movement decides whether the pointer is over the cross; only that strip is
 * repainted when this changes. A click over the cross raises CloseButtonClick instead of the
 * normal click. CalculateAutoWidth sizes the tab from its text, image and cross.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;

namespace Stimulsoft.Dashboard.Viewer.Controls
{
    #region StiTabButton

    [ToolboxItem(false)]
    public class StiTabButton : StiActionCheckBox
    {
        #region Fields

        /// <summary>
        /// Width of the strip kept at the right edge for the close cross, scaled for the UI; it is
        /// static, so every tab uses the same value for painting, hit-testing, invalidation and
        /// auto width.
        /// </summary>
        internal static int DefaultCloseButtonWidth = StiScaleUI.XXI(20);

        /// <summary>
        /// Backing field for IsMouseOverCloseButton; set it through the property so the cross is
        /// repainted.
        /// </summary>
        private bool isCloseButtonOver;

        #endregion

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowCloseButton { get; set; }

        /// <summary>
        /// The setter repaints the cross strip only when the value actually changes, so moving
        /// within one zone causes no repaint.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private bool IsMouseOverCloseButton
        {
            get => isCloseButtonOver;
            set
            {
                if (isCloseButtonOver != value)
                {
                    isCloseButtonOver = value;

                    InvalidateCloseButton();
                }
            }
        }

        #endregion

        #region Events

        public event EventHandler CloseButtonClick;

        #endregion

        #region Methods.Paint

        /// <summary>
        /// The cross is drawn before the text, and the text rectangle is narrowed only afterwards,
        /// so the text never runs under the cross strip.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Rectangle rect = new Rectangle(0, 0, Width, Height);

            Graphics g = e.Graphics;

            PaintBackground(g, rect);

            PaintImage(g, rect);

            PaintCloseButton(g, rect);

            if (ShowCloseButton)
                rect.Width -= DefaultCloseButtonWidth;

            PaintText(g, rect);
        }

        /// <summary>
        /// The pressed look is used while the tab is checked or physically pressed, and the hover
        /// look while the mouse is over it.
        /// </summary>
        protected override void PaintBackground(Graphics g, Rectangle rect)
        {
            Color color = Colors.GetBackColor(Checked || IsPressed, IsMouseOver);
            StiButtonHelper.DrawButtonBackground(g, rect, color);
        }

        /// <summary>
        /// The cross appears only while the pointer is over the tab and ShowCloseButton is set. It
        /// is centred in the strip: a 20-wide strip at x = 80 with a cross of size 7 puts the
        /// cross's left edge at 80 + (20 - 7) / 2.
        /// </summary>
        private void PaintCloseButton(Graphics g, Rectangle rect)
        {
            if (!IsMouseOver)
                return;

            if (!ShowCloseButton)
                return;

            var buttonRect = new Rectangle(rect.Right - DefaultCloseButtonWidth, rect.Y, DefaultCloseButtonWidth, rect.Height);

            var w = StiScaleUI.I7;
            var h = StiScaleUI.I7;

            var cross = new RectangleF(buttonRect.X + (buttonRect.Width - w) / 2, buttonRect.Y + (buttonRect.Height - h) / 2, w, h);

            // While the pointer is over the cross, a lighter patch inset by I2 on every side is
            // drawn behind it.
            if (IsMouseOverCloseButton)
            {
                var color1 = Colors.GetBackColor(Checked, IsMouseOverCloseButton);
                color1 = StiColorUtils.Light(color1, 20);
                var r = buttonRect;
                r.Inflate(-StiScaleUI.I2, -StiScaleUI.I2);
                StiButtonHelper.DrawButtonBackground(g, r, color1);
            }

            var color = Colors.GetForeColor(Checked || IsPressed, IsMouseOver);
            using var pen = new Pen(color, 1.7f);
            // The smoothing mode is restored in finally, so the text painted afterwards with the
            // same Graphics is not antialiased by accident.
            var old = g.SmoothingMode;
            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.DrawLine(pen, cross.X, cross.Y, cross.Right, cross.Bottom);
                g.DrawLine(pen, cross.Right, cross.Y, cross.X, cross.Bottom);
            }
            finally
            {
                g.SmoothingMode = old;
            }
        }

        /// <summary>
        /// Repaints only the cross strip, trimmed by one pixel at the top and bottom, instead of
        /// the whole tab.
        /// </summary>
        private void InvalidateCloseButton()
        {
            var rect = new Rectangle(Width - DefaultCloseButtonWidth - 1, 1, DefaultCloseButtonWidth, Height - 2);
            Invalidate(rect);
        }

        #endregion

        #region Methods       

        public void CalculateAutoWidth()
        {
            // The width is the measured text plus I2 plus the cross strip when shown. For example,
            // text 50 wide with I2 = 2 and a 20-wide strip gives 72; an image adds 24 more,
            // scaled.
            var width = TextRenderer.MeasureText(Text, Font).Width + StiScaleUI.I2 + (ShowCloseButton ? DefaultCloseButtonWidth : 0);
            if (Image != null)
                width += StiScale.I(24);

            Width = width;
        }

        #endregion

        #region Methods.Events

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Only the x coordinate is tested, and both ends are exclusive: with Width 100 and a
            // 20-wide strip, x from 81 to 99 counts as over the cross.
            if (ShowCloseButton)
                IsMouseOverCloseButton = (Width - DefaultCloseButtonWidth < e.X) && (e.X < Width);
        }

        protected override void OnMouseEnter(EventArgs eventargs)
        {
            base.OnMouseEnter(eventargs);

            // The whole tab is repainted because the cross is drawn only while the pointer is over
            // it.
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            // Clearing the flag on leave stops a later click from being taken as a close click.
            if (ShowCloseButton)
                IsMouseOverCloseButton = false;

            Invalidate();
        }

        protected override void OnClick(EventArgs e)
        {
            // A click over the cross skips base.OnClick, so the normal click handling does not run
            // for it.
            if (IsMouseOverCloseButton)
                CloseButtonClick?.Invoke(this, e);
            else
                base.OnClick(e);
        }

        #endregion

        public StiTabButton(StiControlColorCollection colors, Point position)
            : base(colors, position)
        {
            // The tab stays anchored to the left edge of its container, and AutoCheck is turned
            // off.
            Anchor = AnchorStyles.Left;
            AutoCheck = false;
        }
    }

    #endregion
}
