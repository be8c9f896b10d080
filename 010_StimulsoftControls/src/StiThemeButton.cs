/*
 * A fixed-size square toggle button based on CheckBox, drawn as a rounded swatch. OnPaint paints
 * the parent background, then shows Image (or SelectedImage while hovered) or a fill color. It
 * then draws an outline whose color depends on Checked, plus an inner ring when checked or
 * focused. SetBoundsCore keeps the control square at DefaultButtonHeight whatever size is asked
 * for. Mouse down and up toggle a pressed flag that forces a repaint. Hover is read from the
 * cursor position at paint time rather than tracked through events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiThemeButton : CheckBox
    {
        #region Properties
        /// <summary>
        /// Always reports Transparent and ignores assignments; it is also hidden from the designer
        /// and not serialized.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get
            {
                return Color.Transparent;
            }
            set
            {
            }
        }

        /// <summary>
        /// Drawn instead of Image while the mouse is over the button; when it is null, Image is
        /// used in every state.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(null)]
        public Image SelectedImage { get; set; }

        private bool isPressed;
        /// <summary>
        /// Computed on each read from the current cursor position, so it reflects the pointer at
        /// the moment of painting, not the last mouse event.
        /// </summary>
        private bool IsMouseOver => ClientRectangle.Contains(PointToClient(Cursor.Position));

        /// <summary>
        /// Repaints only when the value actually changes, so repeated mouse events with the same
        /// state don't cause extra invalidation.
        /// </summary>
        private bool IsPressed
        {
            get
            {
                return isPressed;
            }
            set
            {
                if (isPressed != value)
                {
                    isPressed = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Always reports false and ignores assignments; hidden from the designer and not
        /// serialized.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool UseVisualStyleBackColor
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// Fill used when there is no Image and the mouse is not over the button; SelectedFillColor
        /// replaces it while hovered.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(typeof(Color), "52, 88, 151")]
        public Color FillColor { get; set; } = Color.FromArgb(52, 88, 151);

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(typeof(Color), "52, 88, 151")]
        public Color SelectedFillColor { get; set; } = Color.FromArgb(52, 88, 151);
        #endregion

        #region Methods
        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            IsPressed = true;
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            IsPressed = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Paints only the background, not the base check box glyph or text, so the custom
            // drawing below is all that shows.
            base.OnPaintBackground(e);
            
            var graph = e.Graphics;
            var oldSmoothingMode = graph.SmoothingMode;
            var oldPixelOffsetMode = graph.PixelOffsetMode;

            graph.SmoothingMode = SmoothingMode.AntiAlias;
            graph.PixelOffsetMode = PixelOffsetMode.Half;

            // The drawing square matches the fixed size set in SetBoundsCore.
            var rect = new Rectangle(0, 0, StiUX.DefaultButtonHeight, StiUX.DefaultButtonHeight);

            using (var path = StiRoundedRectangleCreator.Create(rect, new StiCornerRadius(StiUX.DefaultButtonCornerRadius), 1f))
            {
                if (this.Image != null)
                {
                    // The image is stretched to fill the whole square.
                    graph.DrawImage(this.IsMouseOver && this.SelectedImage != null ? this.SelectedImage : this.Image, new Rectangle(0, 0, StiUX.DefaultButtonHeight, StiUX.DefaultButtonHeight));
                }
                else
                {
                    using (var fillBrush = new SolidBrush(this.IsMouseOver ? this.SelectedFillColor : this.FillColor))
                    {
                        graph.FillPath(fillBrush, path);
                    }
                }

                // Inner rectangle inset by one scaled pixel on each side, so if I1 is 1 and I2 is
                // 2 a square 24 wide gives one from 1 to 23.
                var borderRect = new Rectangle(
                    StiScaleUI.I1,
                    StiScaleUI.I1,
                    StiUX.DefaultButtonHeight - StiScaleUI.I2,
                    StiUX.DefaultButtonHeight - StiScaleUI.I2);

                // The outer outline takes one color when checked and another when not, always one
                // scaled pixel wide.
                using (var borderPen = new Pen(this.Checked ? Color.FromArgb(242, 148, 54) : Color.FromArgb(146, 146, 146), StiScaleUI.I1))
                {
                    graph.DrawPath(borderPen, path);
                }

                // Checked takes precedence over focus: a checked button shows only the checked
                // ring, even when focused.
                if (this.Checked)
                {
                    using (var checkedBorderPath = StiRoundedRectangleCreator.Create(borderRect, new StiCornerRadius(1), 1f))
                    using (var checkedBorderPen = new Pen(Color.FromArgb(255, 226, 148), StiScaleUI.I2))
                    {
                        graph.DrawPath(checkedBorderPen, checkedBorderPath);
                    }
                }
                else if (this.Focused)
                {
                    using (var focusedBorderPath = StiRoundedRectangleCreator.Create(borderRect, new StiCornerRadius(1), 1f))
                    using (var focusedBorderPen = new Pen(StiUX.GetInputBorderFocused(), StiScaleUI.I2))
                    {
                        graph.DrawPath(focusedBorderPen, focusedBorderPath);
                    }
                }
            }

            // Restores the smoothing and pixel offset modes so later drawing on the same Graphics
            // is not affected.
            graph.PixelOffsetMode = oldPixelOffsetMode;
            graph.SmoothingMode = oldSmoothingMode;
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Discards the requested width and height, so any resize, for example to 100 by 40,
            // leaves a DefaultButtonHeight square at the requested location.
            base.SetBoundsCore(x, y, StiUX.DefaultButtonHeight, StiUX.DefaultButtonHeight, specified);
        }
        #endregion
        public StiThemeButton()
        {
            // Double buffering makes repaints on hover and press draw off-screen first, which
            // avoids flicker.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}
