/*
 * Provides the shared look of themed input controls. The constructor turns on double-buffered
 * painting that redraws on resize, then pulls the current theme colors. OnPaint fills the
 * background and draws the border through PaintBackground and PaintBorder. Colors come from StiUX
 * through the Get* methods, which check the IsEnabled, IsReadOnly and IsFocused hooks in a fixed
 * priority, so derived controls change their appearance by overriding those hooks rather than the
 * paint code. Focus and mouse enter or leave events only record state and invalidate, leaving all
 * drawing to the next paint.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public abstract class StiControlBaseUX : Control, IStiVisualThemeControl
    {
        #region Methods

        /// <summary>
        /// Stores the theme colors in the base Control properties. In light theme these stored
        /// values are what ForeColor and BackColor return, because their own setters discard input.
        /// The constructor also calls this, so an override runs before the derived constructor
        /// body.
        /// </summary>
        public virtual void RefreshThemeColors()
        {
            base.ForeColor = StiUX.InputForeground;
            base.BackColor = StiUX.InputBackground;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Derived controls return true to get the hover background from GetBackground and
        /// GetButtonBackground, and the accent tint in PaintBackground.
        /// </summary>
        protected virtual bool AllowMouseOverBackground => false;
        
        private BorderStyle borderStyle = BorderStyle.FixedSingle;
        [DefaultValue(BorderStyle.FixedSingle)]
        public BorderStyle BorderStyle
        {
            get
            {
                return borderStyle;
            }
            set
            {
                // Repaints only on a real change; any value other than None draws the same border
                // in PaintBorder.
                if (borderStyle != value)
                {
                    borderStyle = value;
                    Invalidate();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor
        {
            // In dark theme the theme color wins; in light theme the value stored by
            // RefreshThemeColors is returned. The setter ignores every assignment, including the
            // designer's.
            get
            {
                return StiUX.IsDark ? StiUX.InputForeground : base.ForeColor;
            }
            set { }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            // Same rule as ForeColor, using the background theme colors.
            get
            {
                return StiUX.IsDark ? StiUX.InputBackground : base.BackColor;
            }
            set { }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsMouseOver { get; set; }

        /// <summary>
        /// IsEnabled, IsReadOnly and IsFocused are the hooks the Get* color methods consult;
        /// derived controls override them to report another source of state.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected virtual bool IsEnabled => Enabled;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected virtual bool IsReadOnly => false;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected virtual bool IsFocused => Focused;

        #endregion

        #region Methods.override
        protected override void OnPaint(PaintEventArgs p)
        {
            var g = p.Graphics;
            var rect = new Rectangle(0, 0, Width, Height);

            // The background goes first so the border lands on top of it; both get the full area
            // from 0,0.
            PaintBackground(g, rect);
            PaintBorder(g, rect);
        }

        protected override void OnSystemColorsChanged(EventArgs e)
        {
            base.OnSystemColorsChanged(e);

            StiColors.InitColors();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            IsMouseOver = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            IsMouseOver = false;
            Invalidate();
        }

        #endregion

        #region Paint

        protected virtual void PaintBackground(Graphics g, Rectangle rect)
        {
            StiDrawing.FillRectangle(g, GetBackground(), rect);

            // A 50-alpha accent wash is laid over the hover background, only in dark theme and
            // only for controls that allow it.
            if (IsMouseOver && AllowMouseOverBackground && StiUX.IsDark)
            {
                StiDrawing.FillRectangle(g, StiUX.Accent.ChangeAlpha(50), rect);
            }
        }

        protected virtual void PaintBorder(Graphics g, Rectangle rect)
        {
            if (BorderStyle == BorderStyle.None)
                return;

            // Highlighted while hovered or focused; this reads Focused and Enabled directly, not
            // the IsFocused and IsEnabled hooks.
            StiControlPaint.DrawBorder(g, rect, IsMouseOver || Focused, Enabled, true);
        }

        protected virtual Color GetForeground()
        {
            // Priority: disabled beats read-only, which beats the themed ForeColor.
            if (!IsEnabled) return StiUX.InputForegroundDisabled;
            if (IsReadOnly) return StiUX.InputForegroundReadOnly;

            return this.ForeColor;
        }

        protected virtual Color GetBackground()
        {
            if (!IsEnabled)
                return StiUX.InputBackgroundDisabled;

            if (IsReadOnly)
                return StiUX.InputBackgroundReadOnly;

            if (IsMouseOver && AllowMouseOverBackground)
            {
                return StiUX.InputBackgroundMouseOver;
            }

            return this.BackColor;
        }

        /// <summary>
        /// Order matters: disabled, then read-only, then whole-control hover (when allowed), then
        /// pressed, then hover over the button itself. For example, an enabled, editable control
        /// with AllowMouseOverBackground false, hovered, with the button pressed, returns
        /// InputButtonBackgroundPressed.
        /// </summary>
        protected virtual Color GetButtonBackground(bool isMouseOverButton, bool isButtonPressed)
        {
            if (!IsEnabled)
                return StiUX.InputBackgroundDisabled;

            if (IsReadOnly)
                return StiUX.InputButtonBackgroundReadOnly;

            if (IsMouseOver && AllowMouseOverBackground)
            {
                return StiUX.InputBackgroundMouseOver;
            }

            if (isButtonPressed)
            {
                return StiUX.InputButtonBackgroundPressed;
            }

            if (isMouseOverButton)
            {
                return StiUX.InputBackgroundMouseOver;
            }

            return StiUX.InputBackground;
        }

        protected virtual Color GetBorderColor(bool isMouseOverButton, bool isButtonPressed)
        {
            if (!IsEnabled)
                return StiUX.InputBorderDisabled;

            // Hovering the button or having focus gives the accent border; read-only has no border
            // color of its own.
            if (isMouseOverButton || IsFocused)
            {
                return StiUX.Accent;
            }

            return StiUX.InputBorder;
        }

        protected virtual Color GetGlyphColor()
        {
            if (!IsEnabled)
                return StiUX.InputGlyphDisabled;

            if (IsReadOnly)
                return StiUX.InputGlyphReadOnly;

            return StiUX.InputGlyph;
        }

        protected virtual Rectangle GetContentRect()
        {
            // Insets the rectangle by 2 on each side: a 100 by 21 control gives (2, 2, 96, 17).
            return new Rectangle(2, 2, Width - 4, Height - 4);
        }

        [Browsable(false)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
            }
        }
        #endregion

        #region Constructor
        public StiControlBaseUX()
        {
            // ResizeRedraw repaints the whole control on resize, and AllPaintingInWmPaint with
            // DoubleBuffer paints off-screen in one pass. Selectable and TabStop let the control
            // take focus from the keyboard.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.Selectable, true);

            TabStop = true;

            RefreshThemeColors();
        }

        #endregion
    }
}
