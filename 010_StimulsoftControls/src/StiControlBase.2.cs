/*
 * Provides a themed base for input-style controls. It picks foreground, background, border and
 * glyph colors from the theme and from the enabled, read-only, hover and focus state, then paints
 * a rounded background and a border over it. Setting the theme, accent color, null-state check box
 * or IgnoreReadOnlyColors calls RefreshThemeColors, which writes theme colors into the base colors
 * and passes the theme on to the check box. ShowNullState adds or removes a check box; while it is
 * unchecked the value counts as null and the color getters show the disabled look. Derived classes
 * lay out children in SetInputLocation, which runs on resize and when ShowNullState changes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public abstract class StiControlBase : ContainerControl, IStiVisualThemeControl, IStiSurfaceBackground, IStiControlTheme
    {
        #region Fields
        private BorderStyle borderStyle = BorderStyle.FixedSingle;

        /// <summary>
        /// Null is passed as is to the StiUX color lookups, which all take this value as their
        /// theme argument.
        /// </summary>
        private StiControlTheme? controlTheme = null;
        private Color? controlAccentColor = null;

        /// <summary>
        /// This is used only when a border is drawn, as the fill beneath the rounded background.
        /// </summary>
        private Color? surfaceColor = null;
        /// <summary>
        /// It is created when ShowNullState turns on and disposed when it turns off.
        /// </summary>
        private StiCheckBox nullStateCheckBox;

        private bool ignoreReadOnlyColors = false;
        private bool showNullState = false;
        #endregion

        #region IStiVisualThemeControl
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual StiControlTheme? ControlTheme
        {
            get
            {
                return this.controlTheme;
            }
            set
            {
                // The comparison skips a redundant refresh when the same value is set again.
                if (this.controlTheme != value)
                {
                    this.controlTheme = value;
                    this.RefreshThemeColors();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color? ControlAccentColor
        {
            get
            {
                return this.controlAccentColor;
            }
            set
            {
                if (this.controlAccentColor != value)
                {
                    this.controlAccentColor = value;
                    this.RefreshThemeColors();
                }
            }
        }

        /// <summary>
        /// This writes through base.ForeColor and base.BackColor, so the colors are stored even
        /// when OverrideColors makes this class's setters ignore assignments. Because the
        /// constructor calls this method, an override runs before a derived constructor's body.
        /// </summary>
        public virtual void RefreshThemeColors()
        {
            base.ForeColor = StiUX.GetInputForeground(this.ControlTheme);
            base.BackColor = StiUX.GetInputBackground(this.ControlTheme);

            // The check box is null until ShowNullState creates it.
            if (this.NullStateCheckBox != null)
                this.NullStateCheckBox.ControlTheme = this.ControlTheme;
        }
        #endregion

        #region IStiSurfaceBackground
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Color? SurfaceColor
        {
            get
            {
                return this.surfaceColor;
            }
            set
            {
                if (this.surfaceColor != value)
                {
                    this.surfaceColor = value;
                    this.Invalidate();
                }
            }
        }
        #endregion

        #region Properties
        protected StiCheckBox NullStateCheckBox
        {
            get
            {
                return this.nullStateCheckBox;
            }
            set
            {
                if (this.nullStateCheckBox != value)
                {
                    this.nullStateCheckBox = value;
                    // Refreshing here hands the current theme to a newly assigned check box.
                    this.RefreshThemeColors();
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual bool AllowMouseOverBackground => false;

        /// <summary>
        /// Being on a toolbar turns off the focused look through IsFocused.
        /// </summary>
        protected virtual bool IsOnToolbar => Parent is StiToolBar;

        [DefaultValue(BorderStyle.FixedSingle)]
        [Category("Stimulsoft")]
        public virtual BorderStyle BorderStyle
        {
            get
            {
                return this.borderStyle;
            }
            set
            {
                if (this.borderStyle != value)
                {
                    this.borderStyle = value;
                    this.Invalidate();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor
        {
            get
            {
                // With OverrideColors true, the stored color is ignored and the theme color is
                // read fresh on each call.
                if (this.OverrideColors)
                    return StiUX.GetInputForeground(this.ControlTheme);
                else
                    return base.ForeColor;
            }
            set
            {
                // Both setters store the value only when OverrideColors is false.
                if (!OverrideColors)
                    base.ForeColor = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get
            {
                if (this.OverrideColors)
                    return StiUX.GetInputBackground(this.ControlTheme);
                else
                    return base.BackColor;
            }
            set
            {
                if (!this.OverrideColors)
                    base.BackColor = value;
            }
        }

        [Browsable(false)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            // Assignments through this property are discarded.
            set
            {
            }
        }

        protected virtual bool OverrideColors => true;

        /// <summary>
        /// A derived class returns false here to skip the refresh in the constructor.
        /// </summary>
        protected virtual bool RefreshThemeColorsOnStart => true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsMouseOver
        {
            get;
            set;
        }

        /// <summary>
        /// Null state counts as disabled, so the color getters below show disabled colors while the
        /// check box is unchecked.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected virtual bool IsEnabled => Enabled && !IsNullState;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected virtual bool IsReadOnly => false;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected virtual bool IsButtonReadOnly => false;

        /// <summary>
        /// Focus shows only when HotFocus is on and the control is not on a StiToolBar.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected virtual bool IsFocused => Focused && HotFocus && !IsOnToolbar;

        [DefaultValue(true)]
        [Category("Stimulsoft")]
        public virtual bool HotFocus { get; set; } = true;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IgnoreReadOnlyColors
        {
            get
            {
                return this.ignoreReadOnlyColors;
            }
            set
            {
                if (value != this.ignoreReadOnlyColors)
                {
                    this.ignoreReadOnlyColors = value;
                    this.RefreshThemeColors();
                    this.Invalidate();
                }
            }
        }

        [DefaultValue(false)]
        [Category("Stimulsoft")]
        public bool ShowNullState
        {
            get
            {
                return this.showNullState;
            }
            set
            {
                if (this.showNullState != value)
                {
                    this.showNullState = value;

                    // The check box must exist, or be gone, before SetInputLocation lays out the
                    // children.
                    if (value)
                        this.CreateNullStateCheckBox();
                    else
                        this.DisposeNullStateCheckBox();

                    this.SetInputLocation();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsNullState
        {
            get
            {
                // This is true only when a check box exists and is unchecked. Without a check box
                // it is false and the setter does nothing. Checked means the value is present,
                // hence the inversions.
                return NullStateCheckBox != null && !NullStateCheckBox.Checked;
            }
            set
            {
                if (NullStateCheckBox != null)
                    NullStateCheckBox.Checked = !value;
            }
        }
        #endregion

        #region Methods.Virtual
        protected virtual void SetInputLocation()
        {
        }

        protected virtual void SetNullStateCheckBoxLocation()
        {
            try
            {
                // The check box is centered vertically in the inset content rect, two scaled
                // pixels from its left. For a rect top of 3, height 18 and box size 14, the top is
                // 3 + (18 - 14) / 2 = 5.
                var rect = GetContentRectInternal();

                if (this.NullStateCheckBox != null)
                {
                    this.NullStateCheckBox.Top = (int)(rect.Top + (rect.Height - Base.Drawing.StiUX.DefaultCheckBoxSize) / 2);
                    this.NullStateCheckBox.Left = rect.Left + StiScaleUI.I2;
                    this.NullStateCheckBox.Width = Base.Drawing.StiUX.DefaultCheckBoxSize;
                    this.NullStateCheckBox.Height = Base.Drawing.StiUX.DefaultCheckBoxSize;
                }
            }
            catch
            {
            }
        }

        protected virtual void PaintBackground(Graphics g)
        {
            // Without a border, the whole client area gets the state background.
            if (this.BorderStyle == BorderStyle.None)
                StiDrawing.FillRectangle(g, this.GetBackground(), this.ClientRectangle);
            else
            {
                // With a border, the client area is first filled with SurfaceColor (or the
                // background if none is set), so the corners outside the rounded shape show that
                // color. The rounded background is then drawn on top.
                StiDrawing.FillRectangle(g, this.SurfaceColor == null ? this.GetBackground() : this.SurfaceColor.Value, this.ClientRectangle);
                StiButtonHelper.DrawButtonBackground(g, this.ClientRectangle, this.GetBackground(), Base.Drawing.StiUX.DefaultInputBoxCornerRadius);
            }
        }

        protected virtual void PaintBorder(Graphics g)
        {
            if (this.BorderStyle == BorderStyle.None)
                return;

            // Hover changes the border color, and a transparent result skips drawing the border.
            var borderColor = this.GetBorderColor(this.IsMouseOver, false);
            if (borderColor == Color.Transparent)
                return;

            StiListBoxHelper.PaintBorder(g, this.ClientRectangle, borderColor, this.IsFocused, DashStyle.Solid, null);
        }

        public virtual Color GetForeground()
        {
            // Order matters: disabled or null state beats read-only, which beats the stored
            // ForeColor. IgnoreReadOnlyColors skips only the read-only step.
            if (!IsEnabled)
                return StiUX.GetInputForegroundDisabled(this.ControlTheme);

            if (IsReadOnly && !IgnoreReadOnlyColors)
                return StiUX.GetInputForegroundReadOnly(this.ControlTheme);

            return this.ForeColor;
        }

        public virtual Color GetBackground()
        {
            if (!IsEnabled)
                return StiUX.GetInputBackgroundDisabled(this.ControlTheme);

            // With AllowMouseOverBackground true, the read-only color is skipped, so such controls
            // keep the normal or hover color while read-only.
            if (IsReadOnly && !AllowMouseOverBackground && !IgnoreReadOnlyColors)
                return StiUX.GetInputBackgroundReadOnly(this.ControlTheme);

            if (IsMouseOver && AllowMouseOverBackground)
                return StiUX.GetInputBackgroundMouseOver(this.ControlTheme);

            return BackColor;
        }

        protected virtual Color GetButtonBackground(bool isMouseOverButton, bool isButtonPressed)
        {
            // The first match wins: disabled, read-only button, read-only control unless the
            // button is hovered, control hover when allowed, pressed, hovered button, then the
            // default. With AllowMouseOverBackground true and the pointer over the control, the
            // hover color is returned before the pressed check is reached.
            if (!IsEnabled)
                return StiUX.GetInputBackgroundDisabled(this.ControlTheme);

            if (IsButtonReadOnly && !IgnoreReadOnlyColors)
                return StiUX.GetInputButtonBackgroundReadOnly(this.ControlTheme);

            if (IsReadOnly && !IgnoreReadOnlyColors && !isMouseOverButton)
                return StiUX.GetInputBackgroundReadOnly(this.ControlTheme);

            if (IsMouseOver && AllowMouseOverBackground)
                return StiUX.GetInputBackgroundMouseOver(this.ControlTheme);

            if (isButtonPressed)
                return StiUX.GetInputButtonBackgroundPressed(this.ControlTheme);

            if (isMouseOverButton)
                return StiUX.GetInputBackgroundMouseOver(this.ControlTheme);

            return StiUX.GetInputBackground(this.ControlTheme);
        }

        protected virtual Color GetBorderColor(bool isMouseOver, bool isButtonPressed)
        {
            if (!IsEnabled)
                return StiUX.GetInputBorderDisabled(this.ControlTheme);

            // Focus beats hover, and a ControlAccentColor replaces the theme's focused border
            // color.
            if (this.IsFocused)
                return this.ControlAccentColor ?? StiUX.GetInputBorderFocused(this.ControlTheme);

            if (isMouseOver)
                return StiUX.GetInputBorderMouseOver(this.ControlTheme);

            return StiUX.GetInputBorder(this.ControlTheme);
        }

        protected virtual Color GetButtonArrowColor(bool isMouseOverButton, bool isButtonPressed)
        {
            if (!IsEnabled)
                return StiUX.GetInputGlyphDisabled(this.ControlTheme);

            if (IsReadOnly && !IgnoreReadOnlyColors)
                return StiUX.GetInputGlyphReadOnly(this.ControlTheme);

            return StiUX.GetInputGlyph(this.ControlTheme);
        }

        protected virtual Rectangle GetContentRectInternal()
        {
            // A border insets the content by 3 scaled pixels on each side. With I3 at 3 and I6 at
            // 6, a 100×24 control gives (3, 3, 94, 18).
            if (this.BorderStyle != BorderStyle.None)
                return new Rectangle(StiScaleUI.I3, StiScaleUI.I3, this.Width - StiScaleUI.I6, this.Height - StiScaleUI.I6);
            else
                return new Rectangle(0, 0, this.Width, this.Height);
        }

        public virtual Rectangle GetContentRect()
        {
            Rectangle rect = GetContentRectInternal();

            if (this.NullStateCheckBox != null && this.NullStateCheckBox.Visible)
            {
                // Right is in client coordinates, so X is pushed past the check box by its right
                // edge and Width shrinks by the same amount, keeping the content's right edge
                // fixed. For example, X 3 and Width 94 with Right 19 become 22 and 75.
                rect.X += NullStateCheckBox.Right;
                rect.Width -= NullStateCheckBox.Right;
            }

            return rect;
        }
        #endregion

        #region Methods
        private void CreateNullStateCheckBox()
        {
            try
            {
                // This assignment goes through the property setter, which refreshes theme colors
                // so the new check box gets the current theme.
                this.NullStateCheckBox = new StiCheckBox();
                // The check box starts checked, so turning ShowNullState on leaves the value
                // non-null.
                this.NullStateCheckBox.Checked = true;
                this.NullStateCheckBox.FixedHeight = false;
                this.NullStateCheckBox.AllowFocusedState = false;
                this.NullStateCheckBox.CheckedChanged += new EventHandler(NullStateCheckBox_CheckedChanged);
                // The check box is parented here; its position is left to
                // SetNullStateCheckBoxLocation.
                this.Controls.Add(NullStateCheckBox);
            }
            catch
            {
            }
        }

        private void DisposeNullStateCheckBox()
        {
            if (this.NullStateCheckBox != null)
            {
                try
                {
                    if (this.Controls.Contains(this.NullStateCheckBox))
                        this.Controls.Remove(this.NullStateCheckBox);

                    // Unhooking the handler means this control no longer receives the check box's
                    // CheckedChanged.
                    this.NullStateCheckBox.CheckedChanged -= new EventHandler(NullStateCheckBox_CheckedChanged);
                    this.NullStateCheckBox.Dispose();
                    // Clearing through the setter also runs RefreshThemeColors.
                    this.NullStateCheckBox = null;
                }
                catch
                {
                }
            }
        }
        #endregion

        #region Methods.override
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
                this.DisposeNullStateCheckBox();
        }
        #endregion

        #region Handlers
        private void NullStateCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Colors depend on IsNullState, so a toggle both raises NullStateChanged and repaints.
            this.OnNullStateChanged(EventArgs.Empty);
            this.Invalidate();
        }

        [Category("Stimulsoft")]
        public event EventHandler NullStateChanged;

        protected virtual void OnNullStateChanged(EventArgs e)
        {
            if (this.NullStateChanged != null)
                this.NullStateChanged(this, e);
        }

        /// <summary>
        /// This lets outside code raise NullStateChanged without toggling the check box.
        /// </summary>
        public void InvokeNullStateChanged(EventArgs e)
        {
            this.OnNullStateChanged(e);
        }
        #endregion

        #region Events
        protected override void OnSizeChanged(EventArgs e)
        {
            // Layout runs before base raises SizeChanged, so its subscribers see the children
            // already placed.
            this.SetInputLocation();
            base.OnSizeChanged(e);
        }

        protected override void OnPaint(PaintEventArgs p)
        {
            var g = p.Graphics;

            // The background is painted first and the border over it. base.OnPaint is not called,
            // so handlers attached to the Paint event are not invoked.
            this.PaintBackground(g);
            this.PaintBorder(g);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Repainting is needed because the border color follows IsFocused.
            this.Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            this.Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            // IsMouseOver drives the hover border and background, so a repaint follows.
            this.IsMouseOver = true;
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            this.IsMouseOver = false;
            this.Invalidate();
        }
        #endregion

        public StiControlBase()
        {
            // Double buffering with all painting in WM_PAINT avoids flicker, ResizeRedraw repaints
            // on any resize, and Selectable with TabStop makes the control focusable.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.Selectable, true);
            this.TabStop = true;

            if (this.RefreshThemeColorsOnStart)
                this.RefreshThemeColors();
        }
    }
}
