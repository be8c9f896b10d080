/*
 * A radio button that paints itself as a themed button when the theme is dark and Appearance is
 * Button. Its colors come from enabled, hover, pressed and checked state, with a translucent
 * accent fill and an accent border when checked, plus centred text and image. In every other case
 * default painting is used. Hover is read from the cursor when asked, and press state is tracked
 * from mouse down and up.
 */
using Stimulsoft.Base.Drawing;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiRadioButtonUX : RadioButton
    {
        #region Fields
        private bool isPressed;
        #endregion

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override System.Drawing.Color ForeColor
        {
            get
            {
                if (!StiUX.IsDark)
                    return base.ForeColor;
                else
                    return StiUX.InputForeground;
            }
            set
            {
                if (!StiUX.IsDark)
                    base.ForeColor = value;
            }
        }

        private bool IsMouseOver
        {
            get
            {
                // Computed from the current cursor position each time it is read, so it is correct
                // during painting without enter/leave tracking.
                return this.ClientRectangle.Contains(this.PointToClient(Cursor.Position));
            }
        }

        private bool IsPressed
        {
            get
            {
                return this.isPressed;
            }
            set
            {
                // Repaints only when the pressed state actually changes.
                if (this.isPressed != value)
                {
                    this.isPressed = value;
                    this.Invalidate();
                }
            }
        }
        #endregion

        #region Methods.override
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
        #endregion

        #region Methods
        protected override void OnPaint(PaintEventArgs e)
        {
            // Only the dark theme with Button appearance gets custom painting.
            if (!StiUX.IsDark || this.Appearance == Appearance.Normal)
            {
                base.OnPaint(e);
                return;
            }

            var g = e.Graphics;
            var rect = this.ClientRectangle;

            var backgroundColor = GetBackgroundColor();
            var foregroundColor = GetForegroundColor();

            StiDrawing.FillRectangle(g, backgroundColor, rect);

            if (this.Checked && StiUX.IsDark)
            {
                StiDrawing.FillRectangle(g, StiUX.Accent.ChangeAlpha(50), rect);
            }

            var flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak;

            if (!string.IsNullOrWhiteSpace(this.Text))
            {
                // Text is centred and word-wrapped. Empty or whitespace-only text is skipped.
                TextRenderer.DrawText(g, this.Text, this.Font, rect, foregroundColor, flags);
            }

            if (this.Image != null)
            {
                // The image is centred at its own size and drawn over the text. A disabled
                // rendering is used when the control is disabled.
                var imageRect = new Rectangle(
                    rect.X + (rect.Width - this.Image.Width) / 2,
                    rect.Y + (rect.Height - this.Image.Height) / 2,
                    this.Image.Width,
                    this.Image.Height);

                if (this.Enabled)
                    g.DrawImage(this.Image, imageRect);
                else
                    StiControlPaint.DrawImageDisabled(g, this.Image, imageRect);
            }

            // The border rectangle is one pixel narrower and shorter, so its right and bottom
            // lines stay within the client area.
            rect.Width--;
            rect.Height--;

            StiDrawing.DrawRectangle(g, GetBorderColor(), rect);
        }

        private Color GetBackgroundColor()
        {
            // The first match wins: disabled, then hover, then pressed. A pressed button still
            // under the cursor therefore gets the hover background.
            if (!this.Enabled)
                return StiUX.ButtonBackgroundDisabled;
            if (this.IsMouseOver)
                return StiUX.ButtonBackgroundMouseOver;
            if (this.IsPressed)
                return StiUX.ButtonBackgroundPressed;

            return StiUX.ButtonBackground;
        }

        private Color GetForegroundColor()
        {
            // Same order as the background, with Checked tested after pressed. A checked button
            // shows the checked text color only when it is enabled, not hovered and not pressed.
            if (!this.Enabled)
                return StiUX.ButtonForegroundDisabled;
            if (this.IsMouseOver)
                return StiUX.ButtonForegroundMouseOver;
            if (this.IsPressed)
                return StiUX.ButtonForegroundPressed;
            if (this.Checked)
                return StiUX.ButtonForegroundChecked;

            return StiUX.ButtonForeground;
        }
        #endregion

        #region Methods
        private Color GetBorderColor()
        {
            // Checked buttons get the accent border whatever the mouse state.
            if (this.Checked)
                return StiUX.Accent;

            return StiUX.ButtonBorder;
        }
        #endregion
    }
}
