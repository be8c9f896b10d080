/*
 * Provides an edit control with a clickable button part on its right edge, drawn either as a
 * bitmap or as a built-in icon. The button occupies a fixed-width strip, and GetContentRect takes
 * that strip away from the content area. Mouse overrides keep two flags, hover and pressed; each
 * flag's setter repaints only when the value actually changes. OnPaint draws the background, the
 * content, the button and then the border, in that order. A click raises ButtonClick only when
 * ShowButton is on, the cursor is over the button and IsButtonClickable is true.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiEditBoxBase : StiEditBase
    {
        #region Properties
        /// <summary>
        /// Custom image for the button; when null, the icon chosen by ButtonIconKind is drawn
        /// instead.
        /// </summary>
        [DefaultValue(null)]
        [Category("Stimulsoft")]
        public Image ButtonBitmap { get; set; }

        private bool isButtonPressed;
        /// <summary>
        /// True while the left mouse button is held down over the button; the setter repaints only
        /// when the value flips, so the pressed background shows at once.
        /// </summary>
        protected bool IsButtonPressed
        {
            get
            {
                return this.isButtonPressed;
            }
            set
            {
                if (this.isButtonPressed != value)
                {
                    this.isButtonPressed = value;
                    this.Invalidate();
                }
            }
        }

        private StiButtonIconKind buttonIconKind;
        [DefaultValue(StiButtonIconKind.DropDownArrow)]
        [Category("Stimulsoft")]
        public virtual StiButtonIconKind ButtonIconKind
        {
            get
            {
                return this.buttonIconKind;
            }
            set
            {
                if (this.buttonIconKind != value)
                {
                    this.buttonIconKind = value;
                    this.Invalidate();
                }
            }
        }

        private bool isMouseOverButton;
        /// <summary>
        /// Updated by mouse move, enter and leave; OnPaint combines it with IsButtonClickable
        /// before passing it to PaintButton as the hover flag.
        /// </summary>
        protected virtual bool IsMouseOverButton
        {
            get
            {
                return this.isMouseOverButton;
            }
            set
            {
                if (this.isMouseOverButton != value)
                {
                    this.isMouseOverButton = value;
                    this.Invalidate();
                }
            }
        }

        private bool showButton = true;
        [Category("Stimulsoft")]
        [DefaultValue(true)]
        public virtual bool ShowButton
        {
            get
            {
                return this.showButton;
            }
            set
            {
                if (this.showButton != value)
                {
                    this.showButton = value;
                    this.SetInputLocation();
                    this.Invalidate();
                }
            }
        }
        #endregion

        /// <summary>
        /// Returns visibility status of the internal input control.
        /// </summary>
        protected override bool GetTextBoxVisibility()
        {
            // The inner text box is hidden whenever the control is disabled, even if
            // TextBoxVisible is true.
            return this.Enabled && this.TextBoxVisible;
        }

        /// <summary>
        /// Automatically determines whether the cursor is over the button
        /// </summary>
        private bool GetIsMouseOverButton()
        {
            // Converts the screen cursor position to client coordinates so the test works however
            // the event was raised, for example from OnMouseEnter where no point is passed.
            return this.GetButtonRect().Contains(this.PointToClient(Cursor.Position));
        }

        /// <summary>
        /// Returns rectangle of the button part.
        /// </summary>
        public virtual Rectangle GetButtonRect()
        {
            // Right-aligned strip with a one-pixel inset on the top, bottom and right. For Width
            // 100, Height 22 and a button width of 17, the result is X 82, Y 1, width 17, height
            // 20.
            return new Rectangle(this.Width - StiUX.DefaultDropDownButtonWidth - 1,
                1,
                StiUX.DefaultDropDownButtonWidth,
                this.Height - 2);
        }

        /// <summary>
        /// Starts from the full client area, or insets it by I2 on each side when there is a
        /// border, then removes the button width plus I2. For example, at I2 = 2 with Width 100 and
        /// a 17-wide button: 100 − 4 = 96, then 96 − 19 = 77.
        /// </summary>
        public override Rectangle GetContentRect()
        {
            var rect = this.BorderStyle == StiBorderStyle.None
                ? new Rectangle(0, 0, this.Width, this.Height)
                : new Rectangle(StiScaleUI.I2, StiScaleUI.I2, this.Width - StiScaleUI.I4, this.Height - StiScaleUI.I4);

            var buttonRect = this.GetButtonRect();
            buttonRect.Width += StiScaleUI.I2;
            rect.Width -= buttonRect.Width;

            return rect;
        }

        /// <summary>
        /// Draws the button part.
        /// </summary>
        /// <param name="g">Graphics to draw</param>
        protected virtual void PaintButton(
            Graphics g,
            Rectangle buttonRect,
            Image buttonBitmap,
            StiButtonIconKind buttonIcon,
            bool isMouseOverButton,
            bool isButtonPressed)
        {
            // DrawFrame button background.
            var background = this.GetButtonBackground(isMouseOverButton, isButtonPressed);
            StiDrawing.FillRectangle(g, background, buttonRect);

            // Draw default button image.
            if (buttonBitmap == null)
            {
                this.DrawButtonIcon(g, buttonRect, buttonIcon);
            }
            else
            {
                var drawRect = new Rectangle(
                    buttonRect.X + (buttonRect.Width - buttonBitmap.Width) / 2,
                    buttonRect.Y + (buttonRect.Height - buttonBitmap.Height) / 2,
                    buttonBitmap.Width,
                    buttonBitmap.Height);

                if (this.Enabled)
                {
                    g.DrawImage(buttonBitmap, drawRect);
                }
                else
                {
                    // A disabled control draws a greyed copy of the bitmap instead of the bitmap
                    // itself.
                    StiControlPaint.DrawImageDisabled(g, buttonBitmap, drawRect);
                }
            }
        }

        /// <summary>
        /// Returns the foreground color of the text in the control.
        /// </summary>
        public override Color GetForeground()
        {
            // A disabled control takes its text color from the theme; an enabled one uses
            // ForeColor.
            if (!this.IsEnabled)
            {
                return StiUX.GetInputForegroundDisabled(this.ControlTheme);
            }
            return this.ForeColor;
        }

        #region Methods.Painting
        private void DrawButtonIcon(Graphics g, Rectangle buttonRect, StiButtonIconKind iconKind)
        {
            // Passes Enabled and IsButtonReadOnly through so the helper can render the icon in its
            // disabled or read-only look.
            if (iconKind == StiButtonIconKind.DropDownArrow)
                StiButtonHelper.DrawDownArrow(g, buttonRect, this.Enabled, this.IsButtonReadOnly, this.ControlTheme);
            else
                StiButtonHelper.DrawDots(g, buttonRect, this.Enabled, this.IsButtonReadOnly, this.ControlTheme);
        }
        #endregion

        #region Events
        /// <summary>
        /// Raises when user click the button part.
        /// </summary>
        [Category("Stimulsoft")]
        public event EventHandler ButtonClick;

        /// <summary>
        /// Raises when user click the button part.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected virtual void OnButtonClick(EventArgs e)
        {
            this.ButtonClick?.Invoke(this, e);
        }

        /// <summary>
        /// Lets outside code raise ButtonClick exactly as a click on the button would, without any
        /// mouse hit test.
        /// </summary>
        public void InvokeButtonClick(EventArgs e)
        {
            this.OnButtonClick(e);
        }
        #endregion

        #region Events overrides
        protected override void OnPaint(PaintEventArgs p)
        {
            var g = p.Graphics;

            // DrawFrame background
            this.PaintBackground(g);

            // DrawFrame content
            this.PaintContent(p);

            if (this.ShowButton)
            {
                //DrawFrame button
                var buttonRect = this.GetButtonRect();
                // The `as Bitmap` cast turns any Image that is not a Bitmap into null, so such an
                // image falls back to the icon. Hover is drawn only when the button is clickable.
                this.PaintButton(g, buttonRect, this.ButtonBitmap as Bitmap, this.ButtonIconKind, this.IsMouseOverButton && this.IsButtonClickable, this.IsButtonPressed);
            }

            //DrawFrame border
            this.PaintBorder(g);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // ButtonClick fires after the normal Click, and only for clicks while the cursor is
            // over a visible, clickable button.
            if (this.ShowButton && this.IsMouseOverButton && this.IsButtonClickable)
            {
                this.OnButtonClick(e);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (((e.Button & MouseButtons.Left) > 0) && this.ShowButton)
            {
                // Pressing anywhere else with the left button clears the pressed state, because it
                // is set from the hover flag.
                this.IsButtonPressed = this.IsMouseOverButton;

                if (this.IsMouseOverButton)
                {
                    // Pressing the button part also moves focus to this control.
                    this.Focus();
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // Releasing the left button always ends the pressed state; the click itself is handled
            // in OnClick.
            if (this.ShowButton && this.IsButtonPressed && ((e.Button & MouseButtons.Left) > 0))
            {
                this.IsButtonPressed = false;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (this.ShowButton)
            {
                this.IsMouseOverButton = this.GetIsMouseOverButton();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            if (this.ShowButton)
            {
                // Leaving the control clears both flags so no hover or pressed look stays behind.
                this.IsMouseOverButton = false;
                this.IsButtonPressed = false;
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            if (this.ShowButton)
            {
                this.IsMouseOverButton = this.GetIsMouseOverButton();
            }
        }
        #endregion

        /// <summary>
        /// When false, the button still draws and tracks pressed state, but shows no hover and
        /// raises no ButtonClick from mouse clicks.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsButtonClickable { get; set; } = true;
    }
}
