/*
 * Provides a button that follows the StiUX theme: in the light theme it paints as a standard
 * system button, and in the dark theme it does all painting itself. Colour properties are
 * overridden so the dark palette wins, and assigned colours are kept only for the light theme.
 * RefreshThemeColors, called from the constructor, copies the palette into FlatAppearance. Mouse
 * down and up toggle a pressed flag, and focus changes swap the border colour, each followed by a
 * repaint.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;

#endregion Using directives

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiButtonUX : Button, IStiVisualThemeControl
    {
        #region Methods
        /// <summary>
        /// Only the constructor calls this here, so FlatAppearance holds the theme current at
        /// creation until it is called again.
        /// </summary>
        public void RefreshThemeColors()
        {
            if (StiUX.IsDark)
            {
                this.FlatAppearance.BorderColor = StiUX.ButtonBorder;
                this.FlatAppearance.MouseDownBackColor = StiUX.ButtonBackgroundPressed;
                this.FlatAppearance.MouseOverBackColor = StiUX.ButtonBackgroundMouseOver;
                this.FlatAppearance.CheckedBackColor = StiUX.ButtonBackgroundChecked;
                this.UseVisualStyleBackColor = false;
                base.BackColor = StiUX.ButtonBackground;
            }
            else
            {
                // The light branch only turns visual-style back colour on; FlatAppearance colours
                // set by an earlier dark pass stay as they were.
                this.UseVisualStyleBackColor = true;
            }
        }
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

                return StiUX.ButtonForeground;
            }
            set
            {
                if (!StiUX.IsDark)
                    base.ForeColor = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override System.Drawing.Color BackColor
        {
            get
            {
                // In the dark theme this returns the accent colour while focused and the normal
                // button background otherwise; in the light theme it always returns white,
                // whatever was assigned.
                if (StiUX.IsDark)
                {
                    if (!Focused)
                        return StiUX.ButtonBackground;

                    return StiUX.Accent;
                }

                return Color.White;
            }
            set
            {
                if (!StiUX.IsDark)
                    base.BackColor = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new FlatStyle FlatStyle
        {
            get
            {
                if (StiUX.IsDark)
                    return FlatStyle.Flat;
                else
                    return FlatStyle.System;
            }
            set
            {
                if (StiUX.IsDark)
                    value = FlatStyle.Flat;
                else
                    value = FlatStyle.System;

                base.FlatStyle = value;
            }
        }

        /// <summary>
        /// Computed from the live cursor position on each read rather than tracked through enter
        /// and leave events.
        /// </summary>
        bool IsMouseOver
        {
            get
            {
                return ClientRectangle.Contains(PointToClient(Cursor.Position));
            }
        }

        bool isPressed = false;
        bool IsPressed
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
        #endregion

        #region Methods.Paint
        protected override void OnPaint(PaintEventArgs e)
        {
            // In the light theme the base button paints, so the rest of this method runs only in
            // the dark theme.
            if (!StiUX.IsDark)
            {
                base.OnPaint(e);
                return;
            }

            var gr = e.Graphics;
            var rect = ClientRectangle;
            var background = GetBackgroundColor();
            var foreground = GetForegroundColor();

            StiDrawing.FillRectangle(gr, background, rect);

            // A default button gets a translucent accent wash, alpha 50, over its background.
            if (this.IsDefault && StiUX.IsDark)
            {
                StiDrawing.FillRectangle(gr, StiUX.Accent.ChangeAlpha(50), rect);
            }

            // Text is centred and wraps at word breaks; an image, if any, is also centred and
            // drawn afterwards, so it sits on top of the text.
            var textFlags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak;
            TextRenderer.DrawText(gr, Text, Font, rect, foreground, textFlags);

            if (Image != null)
            {
                var imgRect = new Rectangle(rect.X + (rect.Width - Image.Width) / 2, rect.Y + (rect.Height - Image.Height) / 2, Image.Width, Image.Height);
                if (Enabled)
                    gr.DrawImage(Image, imgRect);
                else
                    Base.Drawing.StiControlPaint.DrawImageDisabled(gr, Image, imgRect);
            }

            // Shrinking by one pixel keeps the right and bottom border edges inside the client
            // area, because DrawRectangle covers Width+1 by Height+1 pixels.
            rect.Width--;
            rect.Height--;
            using (var borderPen = new Pen(GetBorderColor()))
            {
                if (Focused)
                {
                    // An inset alignment makes the 2-pixel focus border grow inward instead of
                    // being cut off at the edge.
                    borderPen.Width = 2f;
                    borderPen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
                }

                gr.DrawRectangle(borderPen, rect);
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            if (StiUX.IsDark)
            {
                // Keeps FlatAppearance's border in step with focus; the dark OnPaint draws its own
                // border from GetBorderColor.
                this.FlatAppearance.BorderColor = StiUX.Accent;
                this.Invalidate();
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            if (StiUX.IsDark)
            {
                this.FlatAppearance.BorderColor = StiUX.ButtonBorder;
                this.Invalidate();
            }
        }
        #endregion

        #region Methods
        private Color GetBackgroundColor()
        {
            // The checks run in order, so disabled beats hover and hover beats pressed; a button
            // pressed under the cursor shows the hover colour.
            if (!Enabled)
                return StiUX.ButtonBackgroundDisabled;

            if (IsMouseOver)
                return StiUX.ButtonBackgroundMouseOver;

            if (IsPressed)
                return StiUX.ButtonBackgroundPressed;

            return StiUX.ButtonBackground;
        }

        private Color GetForegroundColor()
        {
            if (!Enabled)
                return StiUX.ButtonForegroundDisabled;

            if (IsMouseOver)
                return StiUX.ButtonForegroundMouseOver;

            if (IsPressed)
                return StiUX.ButtonForegroundPressed;

            return StiUX.ButtonForeground;
        }

        private Color GetBorderColor()
        {
            // Focus and default state both give the accent border, and any other state uses the
            // plain button border.
            if (Focused)
                return StiUX.Accent;

            if (IsDefault)
                return StiUX.Accent;

            return StiUX.ButtonBorder;
        }
        #endregion

        public StiButtonUX()
        {
            RefreshThemeColors();
        }
    }
}
