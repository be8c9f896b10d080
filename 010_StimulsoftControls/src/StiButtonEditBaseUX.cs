/*
 * Builds a text editor with a clickable button at its right edge, drawn from a bitmap or from a
 * built-in arrow or dots icon. Mouse move, enter and leave handlers keep IsMouseOverButton in step
 * with the cursor, mouse down and up set and clear IsButtonPressed, and each change repaints.
 * OnPaint lets the base editor draw first and then paints the button over the rectangle from
 * GetButtonRect. GetContentRect narrows the text area by that button's width. A click anywhere on
 * the control raises ButtonClick only when the hover flag says the cursor is on the button.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;

#endregion Using directives

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiButtonEditBaseUX : StiEditBaseUX
    {
        #region Propreties
        /// <summary>
        /// One pixel narrower than the system vertical scroll bar, so the button follows the system
        /// setting; with a 17-pixel scroll bar the button is 16 pixels wide.
        /// </summary>
        protected int DropDownButtonWidth => SystemInformation.VerticalScrollBarWidth - 1;

        private bool showButton = true;
        [Category("Behavior")]
        [DefaultValue(true)]
        public virtual bool ShowButton
        {
            get
            {
                return showButton;
            }
            set
            {
                // Showing or hiding the button changes how much room the text box gets, so
                // SetPosTextBox runs before the repaint.
                if (showButton != value)
                {
                    showButton = value;
                    SetPosTextBox();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets the image to display on the button.
        /// </summary>
        /// 
        [DefaultValue(null)]
        public System.Drawing.Image ButtonBitmap { get; set; }

        /// <summary>
        /// Set by OnMouseDown and cleared by OnMouseUp; PaintButton uses it to choose colours and
        /// to decide whether to draw the left divider line.
        /// </summary>
        private bool isButtonPressed = false;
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

        StiButtonIconKind buttonIconKind = StiButtonIconKind.DropDownArrow;
        [DefaultValue(StiButtonIconKind.DropDownArrow)]
        public virtual StiButtonIconKind ButtonIconKind
        {
            get
            {
                return buttonIconKind;
            }
            set
            {
                if (buttonIconKind != value)
                {
                    buttonIconKind = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Tracked hover state; OnClick and OnMouseDown read it instead of querying the cursor
        /// again, so it is only as fresh as the last mouse move, enter or leave message.
        /// </summary>
        bool IsMouseOverButton_Value = false;
        protected virtual bool IsMouseOverButton
        {
            get
            {
                return this.IsMouseOverButton_Value;
            }
            set
            {
                if (this.IsMouseOverButton_Value != value)
                {
                    this.IsMouseOverButton_Value = value;
                    Invalidate();
                }
            }
        }
        #endregion

        #region Methods
        private bool GetIsMouseOverButton()
        {
            // Maps the screen cursor position into client coordinates before testing it against
            // the button rectangle, so it does not depend on event arguments.
            return GetButtonRect().Contains(PointToClient(Cursor.Position));
        }

        /// <summary>
        /// Returns rectangle for button painting
        /// </summary>
        /// <returns>Painting rectangle</returns>
        public virtual Rectangle GetButtonRect()
        {
            // Right-aligned with a one-pixel margin at the right, top and bottom; for a 120x21
            // control and a 16-pixel button this gives X=103, Y=1, 16 wide and 19 high.
            return new Rectangle(this.Width - DropDownButtonWidth - 1, 1, DropDownButtonWidth, this.Height - 2);
        }

        /// <summary>
        /// Returns a painting rectangle of field to input a text
        /// </summary>
        /// <returns>Painting rectangle</returns>
        protected override Rectangle GetContentRect()
        {
            // Starts from the client area inset by I2 on each side, then removes the button width
            // plus a further I2 gap, so the text area ends before the button.
            var cRect = new Rectangle(Base.StiScaleUI.I2, Base.StiScaleUI.I2, Width - Base.StiScaleUI.I4, Height - Base.StiScaleUI.I4);
            var bRect = GetButtonRect();
            bRect.Width += Base.StiScaleUI.I2;
            cRect.Width -= bRect.Width;
            return cRect;
        }

        /// <summary>
        /// Paints in layers: background fill, an optional translucent accent wash, a divider at the
        /// left edge, then the bitmap or the built-in icon on top.
        /// </summary>
        protected virtual void PaintButton(Graphics g, Rectangle buttonRect, Image buttonBitmap, StiButtonIconKind buttonIcon, bool isMouseOverButton, bool isButtonPressed)
        {
            Color buttonBackground = GetButtonBackground(isMouseOverButton, isButtonPressed);
            Color borderColor = GetBorderColor(isMouseOverButton, isButtonPressed);

            StiDrawing.FillRectangle(g, buttonBackground, buttonRect);

            // The wash appears when the button is hovered, or when the whole control is hovered
            // and AllowMouseOverBackground is set, but only in the dark theme and never while
            // pressed.
            if (isMouseOverButton || (IsMouseOver && this.AllowMouseOverBackground))
            {
                if (!isButtonPressed && StiUX.IsDark)
                {
                    StiDrawing.FillRectangle(g, StiUX.Accent.ChangeAlpha(50), buttonRect);
                }
            }

            if (isMouseOverButton || isButtonPressed)
            {
                StiDrawing.DrawLine(g, borderColor, buttonRect.X, buttonRect.Y, buttonRect.X, buttonRect.Bottom - 1);
            }

            if (buttonBitmap != null)
            {
                // Centres the bitmap in the button; a 16x16 bitmap in a 16x19 button lands at
                // offsets 0 and 1, while a bitmap larger than the button gets negative offsets and
                // overhangs it.
                var imgRect = new Rectangle(buttonRect.X + (buttonRect.Width - buttonBitmap.Width) / 2, buttonRect.Y + (buttonRect.Height - buttonBitmap.Height) / 2, buttonBitmap.Width, buttonBitmap.Height);
                if (Enabled)
                {
                    g.DrawImage(buttonBitmap, imgRect);
                }
                else
                {
                    Stimulsoft.Base.Drawing.StiControlPaint.DrawImageDisabled(g, buttonBitmap, imgRect);
                }
            }
            else
                DrawButtonIcon(g, buttonRect, buttonIcon);
        }

        private void DrawButtonIcon(Graphics g, Rectangle buttonRect, StiButtonIconKind iconKind)
        {
            // Any kind other than DropDownArrow falls through to the dots icon.
            if (iconKind == StiButtonIconKind.DropDownArrow)
                StiButtonHelper.DrawDownArrow(g, buttonRect, Enabled, ReadOnly);
            else
                StiButtonHelper.DrawDots(g, buttonRect, Enabled, ReadOnly);
        }
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the editor button is clicked
        /// </summary>
        [Category("Behavior")]
        public event EventHandler ButtonClick;
        #endregion

        #region Methods.Events
        /// <summary>
        /// Occurs when the editor button is clicked
        /// </summary>
        /// <param name="e">Event args</param>
        protected virtual void OnButtonClick(EventArgs e)
        {
            if (ButtonClick != null)
                ButtonClick(this, e);
        }

        /// <summary>
        /// Raises ButtonClick without any mouse input, going through OnButtonClick so that
        /// overrides of it still run.
        /// </summary>
        public void InvokeButtonClick(EventArgs e)
        {
            OnButtonClick(e);
        }
        #endregion

        #region Methods.Override
        protected override void OnPaint(PaintEventArgs p)
        {
            base.OnPaint(p);

            var g = p.Graphics;
            var rect = GetButtonRect();
            if (ShowButton)
            {
                // The as cast passes null for any ButtonBitmap that is not a Bitmap, so such
                // images fall back to the built-in icon.
                PaintButton(g, rect, this.ButtonBitmap as Bitmap, ButtonIconKind, IsMouseOverButton, IsButtonPressed);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // OnClick fires for the whole control; the hover flag decides whether the click also
            // counts as a button click.
            if (IsMouseOverButton)
                OnButtonClick(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only the left mouse button presses the edit button; a press that lands on the button
            // also takes focus.
            if ((e.Button & MouseButtons.Left) > 0)
            {
                // Assigning the hover state means a press on the text area leaves the button
                // unpressed.
                this.IsButtonPressed = IsMouseOverButton;
                if (IsMouseOverButton_Value)
                    Focus();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Only a left-button release clears the pressed look, matching the check in
            // OnMouseDown.
            if (IsButtonPressed && ((e.Button & MouseButtons.Left) > 0))
                IsButtonPressed = false;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            IsMouseOverButton = GetIsMouseOverButton();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            IsMouseOverButton = false;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Entering can put the cursor straight onto the button, so hover is computed here
            // rather than assumed false.
            IsMouseOverButton = GetIsMouseOverButton();
        }
        #endregion
    }
}
