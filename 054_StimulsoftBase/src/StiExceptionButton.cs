/*
 * An owner-drawn WinForms button that paints its own rounded background, focus border, optional
 * image and centered text in place of the standard look. The mouse enter, leave, down and up
 * handlers set two flags and invalidate, so OnPaint picks a pressed, hover or normal fill. A
 * second set of colours is used when IsContinueButton is true. Text changes resize the control
 * through RefreshAutoWidth.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Base
{
    [ToolboxItem(false)]
    public sealed class StiExceptionButton : Button
    {
        #region Fields
        /// <summary>
        /// Set only by the mouse handlers below. Both can be true at once while the button is held
        /// under the cursor.
        /// </summary>
        private bool isMouseOver = false;
        private bool isPressed = false;
        private bool isDefaultState = false;
        #endregion

        #region Properties
        /// <summary>
        /// Switches the fill, focus border and text to the "Active" colour variants. It has no
        /// setter logic, so the change shows on the next repaint.
        /// </summary>
        [DefaultValue(false)]
        public bool IsContinueButton { get; set; } = false;

        /// <summary>
        /// When false, no focus border is drawn even while the control has focus.
        /// </summary>
        [DefaultValue(true)]
        [Category("Stimulsoft")]
        public bool HotFocus { get; set; } = true;

        [DefaultValue(true)]
        [Category("Stimulsoft")]
        public bool AutoWidth { get; set; } = true;

        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public bool IsDefaultState
        {
            get
            {
                return this.isDefaultState;
            }
            set
            {
                // Repaints only on an actual change, so assigning the same value costs nothing.
                if (this.isDefaultState != value)
                {
                    this.isDefaultState = value;
                    Invalidate();
                }
            }
        }
        #endregion

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            RefreshAutoWidth();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            this.isMouseOver = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.isMouseOver = false;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            this.isPressed = true;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            this.isPressed = false;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            var graph = pevent.Graphics;
            // Clearing with BackColor makes the corners outside the rounded path show the
            // control's own background.
            graph.Clear(this.BackColor);

            var rect = new RectangleD(0, 0, Width, Height);

            // The previous modes are restored in the finally block, so the image and text drawn
            // afterwards use the caller's original modes.
            var prevSmoothMode = graph.SmoothingMode;
            var prevPixelOffsetMode = graph.PixelOffsetMode;

            try
            {
                graph.SmoothingMode = SmoothingMode.AntiAlias;
                graph.PixelOffsetMode = PixelOffsetMode.Half;

                using (var path = StiRoundedRectangleCreator.Create(rect.ToRectangle(), 3, 1))
                {
                    if (this.IsContinueButton)
                    {
                        // Pressed is tested before mouse-over because both flags are set while the
                        // button is held down under the cursor.
                        if (this.isPressed)
                            StiDrawing.FillPath(graph, StiUX.GetButtonBackgroundActivePressed(), path);

                        else if (this.isMouseOver)
                            StiDrawing.FillPath(graph, StiUX.GetButtonBackgroundActiveMouseOver(), path);

                        else
                            StiDrawing.FillPath(graph, StiUX.GetButtonBackgroundActive(), path);
                    }
                    else
                    {
                        if (this.isPressed)
                            StiDrawing.FillPath(graph, StiUX.GetButtonBackgroundPressed(), path);

                        else if (this.isMouseOver)
                            StiDrawing.FillPath(graph, StiUX.GetButtonBackgroundMouseOver(), path);

                        else
                            StiDrawing.FillPath(graph, StiUX.GetButtonBackground(), path);
                    }
                }

                if (this.Focused && this.HotFocus)
                {
                    // Inset and pen width grow together with the UI scale. At a factor of 1.25 the
                    // border is inset 1 and drawn 2 wide. At 2.0 it is inset 2 and drawn 4 wide.
                    var offset = StiScaleUI.Factor < 1.75 ? 1 : 2;
                    rect.Inflate(-offset, -offset);
                    var borderColor = this.IsContinueButton ? StiUX.GetButtonBorderActiveFocused() : StiUX.GetButtonBorderFocused();

                    if (this.IsContinueButton)
                        graph.PixelOffsetMode = PixelOffsetMode.Half;

                    using (var path = StiRoundedRectangleCreator.Create(rect.ToRectangle(), 2, 1))
                    {
                        StiDrawing.DrawPath(graph, borderColor, path, StiScaleUI.Factor < 1.75 ? 2 : 4);
                    }
                }
            }
            finally
            {
                graph.PixelOffsetMode = prevPixelOffsetMode;
                graph.SmoothingMode = prevSmoothMode;
            }

            var textRect = new RectangleF(0, 0, Width, Height);

            if (this.Image != null)
            {
                var imageWidth = this.Image.Width;
                var imageHeight = this.Image.Height;

                // With no text the image is centered. For example, an 80x30 button with a 16x16
                // image draws it at (32,7).
                if (string.IsNullOrEmpty(this.Text))
                    graph.DrawImage(this.Image, (Width - imageWidth) / 2, (Height - imageHeight) / 2, imageWidth, imageHeight);

                else
                {
                    // With text, the image sits a scaled 8 pixels from the left edge and the text
                    // area starts right after it. At scale 1 with a 16 wide image, textRect.X is
                    // 24 and the width is Width minus 24, and the text is centered in that
                    // remainder.
                    var offset = StiScaleUI.I(8);
                    graph.DrawImage(this.Image, offset, (Height - imageHeight) / 2, imageWidth, imageHeight);

                    textRect.X = offset + imageWidth;
                    textRect.Width -= textRect.X;
                }
            }

            if (!string.IsNullOrEmpty(this.Text))
            {
                using (var brush = new SolidBrush(this.IsContinueButton ? StiUX.GetButtonForegroundActive() : StiUX.GetButtonForeground()))
                using (var format = new StringFormat())
                {
                    format.LineAlignment = StringAlignment.Center;
                    format.Alignment = StringAlignment.Center;

                    graph.DrawString(this.Text, this.Font, brush, textRect, format);
                }
            }
        }

        public void RefreshAutoWidth()
        {
            // When AutoWidth is off or the text is empty, the current Width is left as it is.
            if (this.AutoWidth && !string.IsNullOrEmpty(this.Text))
            {
                // The width is the measured text plus scaled padding of 24, with a scaled floor of
                // 100. At scale 1, text measuring 50 gives 74, which becomes 100. Text measuring
                // 120 gives 144.
                var width = TextRenderer.MeasureText(this.Text, this.Font).Width + StiScaleUI.I(24);
                Width = Math.Max(width, StiScaleUI.I(100));
            }
        }

        public StiExceptionButton() : base()
        {
            // Double buffering keeps the frequent invalidations from the mouse handlers from
            // flickering.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}
