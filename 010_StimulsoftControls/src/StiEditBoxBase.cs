/*
 * Adds a clickable button, either a drop-down arrow, dots or a bitmap, at the right edge of the
 * editor. It also narrows the content rectangle so that Input stops short of the button. Mouse
 * overrides keep IsMouseOverButton and IsButtonPressed up to date; they receive events both
 * directly and forwarded from Input, and they test the cursor's screen position, not the event
 * coordinates. OnPaint draws the button between the content and the border, and OnClick raises
 * ButtonClick when the cursor is over a clickable, visible button.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    #region StiEditBoxBase
    /// <summary>
    /// Button editor with button.
    /// </summary>
    [ToolboxItem(false)]
    public class StiEditBoxBase : StiEditBase
    {
        /// <summary>
        /// Pressed and hover flags; their properties repaint only when the value changes.
        /// </summary>
        private bool isButtonPressed;
        private StiButtonIconKind buttonIconKind;
        private bool showButton = true;
        private bool isMouseOverButton;

        #region Properties
        /// <summary>
        /// When false, the button shows no hover highlight and OnClick never raises ButtonClick.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsButtonClickable { get; set; } = true;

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

                    Invalidate();
                }
            }
        }

        [DefaultValue(null)]
        [Category("Stimulsoft")]
        public Image ButtonBitmap { get; set; }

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
                    Invalidate();
                }
            }
        }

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
                    Invalidate();
                }
            }
        }

        private bool GetIsMouseOverButton()
        {
            // Uses Cursor.Position rather than event coordinates, so the result is correct even
            // for events forwarded from Input.
            return this.GetButtonRect().Contains(PointToClient(Cursor.Position));
        }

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
                    // Relayout and repaint after toggling the button.
                    SetInputLocation();
                    Invalidate();
                }
            }
        }
        #endregion

        #region Methods

        protected override bool GetTextBoxVisibility()
        {
            return Enabled && TextBoxVisible;
        }

        public virtual Rectangle GetButtonRect()
        {
            // The button hugs the right edge, inset by one pixel. For example, Width 100 with a
            // button width of 15 gives x 84, y 1 and height Height - 2.
            return new Rectangle(Width - 1 - StiUX.DefaultDropDownButtonWidth, 1, StiUX.DefaultDropDownButtonWidth, Height - 2);
        }

        public override Rectangle GetContentRect()
        {
            var r = BorderStyle == BorderStyle.None ?
                new Rectangle(0, 0, Width, Height) :
                new Rectangle(StiScaleUI.I2, StiScaleUI.I2, Width - StiScaleUI.I4, Height - StiScaleUI.I4);

            Rectangle rButton = GetButtonRect();
            // The button strip plus I2 is removed from the content width, so Input ends before the
            // button.
            rButton.Width = rButton.Width + StiScaleUI.I2;

            r.Width = r.Width - rButton.Width;

            return r;
        }

        protected virtual void PaintButton(Graphics g,
            Rectangle buttonRect, Image buttonBitmap, StiButtonIconKind buttonIcon, bool isMouseOverButton, bool isButtonPressed)
        {
            var backColor = GetButtonBackground(isMouseOverButton, isButtonPressed);

            StiDrawing.FillRectangle(g, backColor, buttonRect);

            if (buttonBitmap == null)
            {
                DrawButtonIcon(g, buttonRect, buttonIcon);
            }
            else
            {
                // Centres the bitmap in the button. For example, a 20x22 button and a 16x16 bitmap
                // give offsets of 2 and 3.
                var r = new Rectangle(
                    buttonRect.X + (buttonRect.Width - buttonBitmap.Width) / 2,
                    buttonRect.Y + (buttonRect.Height - buttonBitmap.Height) / 2,
                    buttonBitmap.Width,
                    buttonBitmap.Height);

                // When disabled, the bitmap is drawn through DrawImageDisabled instead.
                if (Enabled) g.DrawImage(buttonBitmap, r);
                else StiControlPaint.DrawImageDisabled(g, buttonBitmap, r);
            }
        }

        public override Color GetForeground()
        {
            // Uses the theme's disabled colour when not enabled, and ForeColor otherwise.
            return !this.IsEnabled ? StiUX.GetInputForegroundDisabled(this.ControlTheme) : this.ForeColor;
        }

        #region Draw Icon
        void DrawButtonIcon(Graphics g, Rectangle buttonRect, StiButtonIconKind iconKind)
        {
            if (iconKind == StiButtonIconKind.DropDownArrow)
            {
                // DropDownArrow draws an arrow; every other kind draws dots.
                StiButtonHelper.DrawDownArrow(g, buttonRect, Enabled, IsButtonReadOnly, this.ControlTheme);
            }
            else
            {
                StiButtonHelper.DrawDots(g, buttonRect, Enabled, IsButtonReadOnly, this.ControlTheme);
            }
        }
        #endregion

        #endregion

        #region Events
        [Category("Stimulsoft")]
        public event EventHandler ButtonClick;
        protected virtual void OnButtonClick(EventArgs e)
        {
            this.ButtonClick?.Invoke(this, e);
        }

        public void InvokeButtonClick(EventArgs e)
        {
            this.OnButtonClick(e);
        }
        #endregion       

        #region Methods.Paint
        protected override void OnPaint(PaintEventArgs p)
        {
            var g = p.Graphics;
            this.PaintBackground(g);
            this.PaintContent(p);

            if (this.ShowButton)
            {
                var buttonRect = this.GetButtonRect();
                // Hover highlighting is shown only when the button is clickable; a non-Bitmap
                // ButtonBitmap becomes null here and falls back to the icon.
                this.PaintButton(g, buttonRect, this.ButtonBitmap as Bitmap,
                    this.ButtonIconKind, this.IsMouseOverButton && this.IsButtonClickable, this.IsButtonPressed);
            }

            this.PaintBorder(g);
        }
        #endregion

        #region Methods.OverrideEvents
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // IsMouseOverButton is the hover state from the last mouse event, so clicks in the
            // text area never raise ButtonClick.
            if (this.ShowButton && this.IsMouseOverButton && this.IsButtonClickable)
            {
                OnButtonClick(e);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if ((e.Button & MouseButtons.Left) > 0 && this.ShowButton)
            {
                // A left press marks the button pressed only when the cursor is over it, and
                // pressing it moves focus to the editor.
                this.IsButtonPressed = this.IsMouseOverButton;

                if (this.IsMouseOverButton)
                {
                    this.Focus();
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (this.ShowButton && this.IsButtonPressed)
            {
                if ((e.Button & MouseButtons.Left) > 0)
                {
                    // Only releasing the left button clears the pressed state.
                    this.IsButtonPressed = false;
                }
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
                // Leaving the control cancels both hover and press, so a drag off the button
                // leaves no stuck highlight.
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

        #region Designer generated code
        /// <summary>
        /// Creates new button editor.
        /// </summary>
        public StiEditBoxBase() : base()
        {
        }
        #endregion
    }
    #endregion
}
