/*
 * Draws a WinForms button itself unless IsSystem is set, picking colors from the current state and
 * the optional ControlTheme. Property setters store a value only when it changes, then repaint,
 * recompute the width or call RefreshThemeColors. OnPaint draws the base background, then the
 * background shape, text, image and border in that order; each layer asks StiUX or StiFillHelper
 * for a color based on default status, enabled, pressed, mouse-over and focus. SetBoundsCore
 * overrides requested sizes for FixedHeight, AutoWidth and StiButtonPanel parents, and mouse down
 * and up toggle the pressed state.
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
	/// <summary>
	/// Provides a windows button control
	/// </summary>
	[ToolboxItem(false)]
	public class StiButton : Button, IStiVisualThemeControl, IStiControlTheme
    {
        /// <summary>
        /// Nullable theme that is passed as is to every StiUX and StiFillHelper color lookup in
        /// this class.
        /// </summary>
        private StiControlTheme? controlTheme;
        /// <summary>
        /// Gets or sets a specified theme color for button.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiControlTheme? ControlTheme
        {
            get
            {
                return controlTheme;
            }
            set
            {
                // Comparing first means assigning the current value again does not refresh the
                // theme colors.
                if (controlTheme != value)
                {
                    this.controlTheme = value;
                    RefreshThemeColors();
                }
            }
        }

		private Color? controlAccentColor;
        /// <summary>
        /// Gets or sets a specific accent color for button.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color? ControlAccentColor
        {
			get
			{
				return controlAccentColor;
			}
			set
			{
				if (controlAccentColor != value)
				{
					this.controlAccentColor = value;
					RefreshThemeColors();
				}
			}
		}

        public void RefreshThemeColors()
        {
        }

        /// <summary>
        /// Gets or sets the value indicating is it systerm theme or not.
        /// </summary>
        [System.ComponentModel.Category("Stimulsoft")]
		[System.ComponentModel.DefaultValue(false)]
		public bool IsSystem { get; set; }

        /// <summary>
        /// Combined with the form's AcceptButton in IsButtonDefault, this picks the Active color
        /// set for background, foreground and border.
        /// </summary>
        private bool isDefaultState;
        /// <summary>
        /// Gets or sets a value indicating whether this button is a default button.
        /// The default button will be fired when the user presses Enter
        /// </summary>
		[System.ComponentModel.Category("Stimulsoft")]
        [System.ComponentModel.DefaultValue(false)]
		public virtual bool IsDefaultState
        {
            get
            {
                return isDefaultState;
            }
            set
            {
                if (isDefaultState != value)
                {
                    isDefaultState = value;
                    Invalidate();
                }
            }
        }

        private bool fixedHeight;
        /// <summary>
        /// Gets or sets the height of the button to default
        /// </summary>
        [System.ComponentModel.Category("Stimulsoft")]
        [System.ComponentModel.DefaultValue(false)]
		public virtual bool FixedHeight
        {
            get
            {
                return fixedHeight;
            }
            set
            {
				if (fixedHeight != value)
				{
					fixedHeight = value;
					// Assigning Height passes through SetBoundsCore, which applies the FixedHeight
					// rule again, so a button docked left or right takes its parent's height
					// instead of the default.
					if (value) Height = StiUX.DefaultButtonHeight;
					Invalidate();
				}
            }
        }

        /// <summary>
        /// Hidden from the designer while keeping the base behaviour; AutoWidth is this class's own
        /// width sizing.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool AutoSize
        {
            get => base.AutoSize;
            set => base.AutoSize = value;
        }

        private bool autoWidth;
        /// <summary>
        /// Gets or sets a value indicating whether the button size is adjusted based on the size of its contents (automatically)
        /// </summary>
        [System.ComponentModel.Category("Stimulsoft")]
        [System.ComponentModel.DefaultValue(false)]
		public virtual bool AutoWidth
        {
            get
            {
                return autoWidth;
            }
            set
            {
                if (autoWidth != value)
                {
                    autoWidth = value;
                    // The width changes only while the text is non-empty, so switching AutoWidth
                    // on for an empty button keeps its current width.
                    RefreshAutoWidth();
                }
            }
        }

        private bool transparentBackground;
        /// <summary>
        /// Gets or sets a value indicating whether the button background is visible or transparent
        /// </summary>
        [System.ComponentModel.Category("Stimulsoft")]
        [System.ComponentModel.DefaultValue(false)]
		public virtual bool TransparentBackground
        {
            get
            {
                return transparentBackground;
            }
            set
            {
                if (transparentBackground != value)
                {
                    transparentBackground = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Read only for a non-default button that is enabled, not pressed, not under the mouse and
        /// not transparent.
        /// </summary>
        private StiFill backFill = StiFill.ButtonBackground;
        /// <summary>
        /// Gets or sets a value of the fill style of the button's background
        /// </summary>
        [System.ComponentModel.Category("Stimulsoft")]
        [System.ComponentModel.DefaultValue(StiFill.ButtonBackground)]
		public StiFill BackFill
        {
            get => backFill;
            set
            {
                if (backFill != value)
                {
                    backFill = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// When set, the whole drawing surface is cleared to this fill's color before the button
        /// shape is drawn on top.
        /// </summary>
        private StiFill? backgroundFill;
        /// <summary>
        /// Gets or sets a value of the fill style of the button's background
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiFill? BackgroundFill
        {
            get => backgroundFill;
            set
            {
                if (backgroundFill != value)
                {
                    backgroundFill = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// When false, both background and border are drawn with a corner radius of 0.
        /// </summary>
        private bool roundedBorder = true;
        /// <summary>
        /// Gets or sets a value indicating whether the button has a round corner
        /// </summary>
        [System.ComponentModel.Category("Stimulsoft")]
        [System.ComponentModel.DefaultValue(true)]
		public bool RoundedBorder
        {
            get => roundedBorder;
            set
            {
                if (roundedBorder != value)
                {
                    roundedBorder = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// A null value makes the background use StiUX.DefaultButtonCornerRadius, while the border
        /// call receives the nullable value itself.
        /// </summary>
        private float? cornerRadius;
        /// <summary>
        /// Gets or sets the round corner radius of the button
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float? CornerRadius
        {
            get => cornerRadius;
            set
            {
                if (cornerRadius != value)
                {
                    cornerRadius = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// When true and the border color is not transparent, PaintBorder passes false as the
        /// enabled flag to the border helper.
        /// </summary>
        private bool showBorder;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowBorder
        {
            get
            {
                return showBorder;
            }
            set
            {
                if (showBorder != value)
                {
                    showBorder = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Stored unscaled; GetCalculatedWidth scales it with StiScaleUI.I before comparing it to
        /// the text width.
        /// </summary>
        private int minAutoWidth;
        /// <summary>
        /// Gets or sets a value of the button's minimal width
        /// </summary>
        [DefaultValue(0)]
        [System.ComponentModel.Category("Stimulsoft")]
        public virtual int MinAutoWidth
        {
            get
            {
                return minAutoWidth;
            }
            set
            {
                if (minAutoWidth != value)
                {
                    minAutoWidth = value;
                    RefreshAutoWidth();
                }
            }
        }

        /// <summary>
        /// Gets a value indicates is it hot focus.
        /// </summary>
		[DefaultValue(true)]
		[System.ComponentModel.Category("Stimulsoft")]
		public virtual bool HotFocus { get; set; } = true;

        /// <summary>
        /// Set on mouse down and cleared on mouse up; it selects the pressed background color.
        /// </summary>
        private bool isPressed;

        /// <summary>
		/// Gets a value indicating whether the button is the accept button of its form or is in the default state.
		/// </summary>
		private bool IsButtonDefault
        {
            get
            {
                // FindForm returns null when the button is not on a form, and the null-conditional
                // then makes the comparison false, so only IsDefaultState counts.
                return FindForm()?.AcceptButton == this || IsDefaultState == true;
            }
        }

        /// <summary>
        /// Gets a values that indicates is button on style looking toolbar.
        /// </summary>
        protected virtual bool IsOnToolbar
        {
            get
            {
                return Parent is StiToolBar;
            }
        }

        /// <summary>
        /// Gets a value indicates whether button has focus.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected virtual bool IsFocused
        {
            get
            {
                // Focus on a toolbar button is ignored, so GetBorderColor does not give it a
                // focused border.
                return Focused && !IsOnToolbar;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor 
        { 
            get => base.ForeColor;
            set => base.ForeColor = value;
        }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Color BackColor
		{
			get => base.BackColor;
			set => base.BackColor = value;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new FlatStyle FlatStyle
        { 
            // The getter always reports Flat and the setter ignores its value and forces Flat;
            // being declared new, code holding a plain Button reference reaches the base property
            // instead.
            get => FlatStyle.Flat;
            set => base.FlatStyle = FlatStyle.Flat; 
        }

        /// <summary>
        /// Gets a value indicating whether a mouse is over the button.
        /// </summary>
        protected bool IsMouseOver => ClientRectangle.Contains(PointToClient(Cursor.Position));

        /// <summary>
        /// Gets a values indicating whether a button pressed or not.
        /// </summary>
        protected bool IsPressed
        {
            get
            {
                return isPressed;
            }
            set
            {
                // Invalidating makes the pressed or released background color show right away.
                if (isPressed != value)
                {
                    isPressed = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// When true, OnPaint runs the full base button paint under the custom layers instead of
        /// the base background only.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool UsePaintInsteadPaintBackgroundDrawing { get; set; }

        private void RefreshAutoWidth()
        {
            // Empty text leaves the width alone, so MinAutoWidth is not applied here either.
            if (AutoWidth && !String.IsNullOrEmpty(Text))
                Width = GetCalculatedWidth();
        }

        #region Methods.override
		/// <summary>
		/// Raised from WndProc; subscribers are optional because the call uses a null-conditional
		/// invoke.
		/// </summary>
		public event EventHandler MouseActivate;
		protected override void WndProc(ref Message m)
		{
			// For message number 33 the event fires before the base window procedure handles the
			// message.
			if (m.Msg == 33) MouseActivate?.Invoke(this, EventArgs.Empty);
			base.WndProc(ref m);
		}

		protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            // Base handling runs first; the IsPressed setter then invalidates so the pressed
            // background is drawn.
            IsPressed = true;
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            // Cleared on every mouse-up, including a release outside the button.
            IsPressed = false;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // New text changes the measured width that AutoWidth relies on.
            RefreshAutoWidth();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // The font changes TextRenderer's measurement, so the auto width is recomputed.
            RefreshAutoWidth();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // With AutoWidth on, SetBoundsCore has already forced the calculated width, so this
            // assignment normally repeats the current width.
            RefreshAutoWidth();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
			// System mode uses standard rendering only and skips every custom layer.
			if (IsSystem)
			{
				base.OnPaint(e);
				return;
			}

			// Either path first paints the parent-derived background so the layers below draw over
			// it.
			if (UsePaintInsteadPaintBackgroundDrawing)
				base.OnPaint(e);
			else
                base.OnPaintBackground(e);

			var g = e.Graphics;

            // The border is painted last so it sits over the background, text and image.
            PaintBackground(g);
            PaintText(g);
            PaintImage(g);
            PaintBorder(g);
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (FixedHeight)
            {
                // Only left and right docking stretch the button vertically, so only they take the
                // parent's height.
                var dock = (Dock == DockStyle.Left || Dock == DockStyle.Right);
                // A toolbar parent supplies its dockable area height; any other parent gives its
                // inner height, e.g. height 40 with top and bottom padding 4 gives 32; an undocked
                // button gets the default height.
                if (dock && Parent is StiToolBar parentToolBar)
                    height = parentToolBar.GetDockableRectangle().Height;
                else if (dock && Parent != null)
                    height = Parent.Height - Parent.Padding.Top - Parent.Padding.Bottom;
                else
                    height = StiUX.DefaultButtonHeight;
            }

            // Inside a StiButtonPanel the default height always wins, even when FixedHeight is
            // false or a docked height was computed above.
            if (Parent is StiButtonPanel)
                height = StiUX.DefaultButtonHeight;

            // Unlike RefreshAutoWidth, this applies even for empty text, giving the measured empty
            // width plus the scaled 24 padding, or MinAutoWidth if larger.
            if (AutoWidth) width = GetCalculatedWidth();

            base.SetBoundsCore(x, y, width, height, specified);
        }

        #endregion

        #region Methods

        protected virtual void PaintBackground(Graphics g)
        {
            // The cast is valid because the value was just checked for null.
            if (this.BackgroundFill != null)
                g.Clear(StiFillHelper.GetColor((StiFill)this.BackgroundFill, ControlTheme));

            if (RoundedBorder)
                StiButtonHelper.DrawButtonBackground(g, ClientRectangle, GetBackgroundColor(), CornerRadius ?? StiUX.DefaultButtonCornerRadius);
            else
                StiButtonHelper.DrawButtonBackground(g, ClientRectangle, GetBackgroundColor(), 0);

        }

        /// <summary>
        /// Paints the text on button.
        /// </summary>
        /// <param name="g">Graphics.</param>
        protected virtual void PaintText(Graphics g)
        {
            var rect = ClientRectangle;
            // Negative inflation shrinks the rectangle by StiScaleUI.I2 on every side; if that
            // were 2, a 100x30 client area would give a 96x26 text area at (2,2).
            rect.Inflate(-StiScaleUI.I2, -StiScaleUI.I2);

            PaintText(g, rect);
        }

        /// <summary>
        /// Overload taking an explicit rectangle, so subclasses can draw the text in a different
        /// area with the same colors and formatting.
        /// </summary>
        protected virtual void PaintText(Graphics g, Rectangle rect)
        {
            var foreColor = GetForegroundColor();

            using (var sf = new StringFormat())
            {
                // Horizontal and vertical alignment are both derived from the single TextAlign
                // value.
                sf.Alignment = StiButtonHelper.GetStringAlignment(TextAlign);
                sf.LineAlignment = StiButtonHelper.GetLineAlignment(TextAlign);
                // An ampersand in Text marks a mnemonic and is drawn as an underline under the
                // next character rather than shown literally.
                sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;

                // AutoEllipsis trims at a word boundary with an ellipsis; NoClip lets glyphs draw
                // past the layout rectangle.
                if (AutoEllipsis)
                {
                    sf.Trimming = StringTrimming.EllipsisWord;
                    sf.FormatFlags |= StringFormatFlags.NoClip;
                }

                StiDrawing.DrawString(g, Text, this.Font, foreColor, rect, sf);
            }
        }

        /// <summary>
        /// Paints the image on button.
        /// </summary>
        /// <param name="g">Graphics.</param>
        protected virtual void PaintImage(Graphics g)
        {
            // The image is positioned within the full client area by ImageAlign, and the Enabled
            // flag goes to the helper with it.
            StiButtonHelper.DrawButtonImage(g, ClientRectangle, Image, ImageAlign, Enabled);
        }

        /// <summary>
        /// Paints the border on button.
        /// </summary>
        /// <param name="g">Graphics.</param>
        protected virtual void PaintBorder(Graphics g)
        {
            var enabled = Enabled;
            var borderColor = GetBorderColor();

            // A visible border color combined with ShowBorder clears the enabled flag passed to
            // the helper.
            if (borderColor != Color.Transparent && ShowBorder)
                enabled = false;

            if (RoundedBorder)
                StiButtonHelper.DrawButtonBorder(g, ClientRectangle, borderColor, enabled, Focused && HotFocus, false, DashStyle.Solid, CornerRadius);
            else
                StiButtonHelper.DrawButtonBorder(g, ClientRectangle, borderColor, enabled, Focused && HotFocus, false, DashStyle.Solid, 0);
        }

        /// <summary>
        /// Gets a width auto width.
        /// </summary>
        /// <returns>Width.</returns>
        protected virtual int GetCalculatedWidth()
        {
            // Measured text width plus 24 scaled pixels of padding; e.g. text 60 px wide at scale
            // 1 gives 84.
            var tw = TextRenderer.MeasureText(Text, Font).Width + StiScaleUI.I(24);
            // The larger of the scaled minimum and the text width wins; with MinAutoWidth 100 the
            // example above returns 100.
            return StiScaleUI.I(MinAutoWidth) > tw ? StiScaleUI.I(MinAutoWidth) : tw;
        }

        private Color GetBackgroundColor()
        {
            // Default buttons check in priority order: disabled, pressed, mouse-over, then opaque
            // or transparent, so a pressed button under the mouse uses the pressed color.
            if (IsButtonDefault)
            {
                if (!Enabled)
                    return StiUX.GetButtonBackgroundActiveDisabled(ControlTheme);
                else if (IsPressed)
                    return StiUX.GetButtonBackgroundActivePressed(ControlTheme);
                else if (IsMouseOver)
                    return StiUX.GetButtonBackgroundActiveMouseOver(ControlTheme);
                else if (TransparentBackground == false)
                    return StiUX.GetButtonBackgroundActive(ControlTheme);
                else
                    return Color.Transparent;
            }

            // Same priority for ordinary buttons, except the resting opaque color comes from
            // BackFill.
            if (!Enabled)
                return StiUX.GetButtonBackgroundDisabled(ControlTheme);
            else if (IsPressed)
                return StiUX.GetButtonBackgroundPressed(ControlTheme);
            else if (IsMouseOver)
                return StiUX.GetButtonBackgroundMouseOver(ControlTheme);
            else if (TransparentBackground == false)
                return StiFillHelper.GetColor(BackFill, ControlTheme);
        
            return Color.Transparent;
        }

        protected Color GetForegroundColor()
        {
            // Pressed and hover states do not affect the text color; only default status and
            // Enabled matter.
            if (IsButtonDefault)
            {
                if (Enabled == false) return StiUX.GetButtonForegroundActiveDisabled(ControlTheme);
                return StiUX.GetButtonForegroundActive(ControlTheme);
            }
            else
            {
                if (Enabled == false) return StiUX.GetButtonForegroundDisabled(ControlTheme);
                return StiUX.GetButtonForeground(ControlTheme);
            }
        }

        protected virtual Color GetBorderColor()
        {
            // Disabled is checked first, so a disabled focused button still gets the disabled
            // border.
            if (Enabled == false) return StiUX.GetButtonBorderDisabled(ControlTheme);
            if (IsFocused && IsButtonDefault) return StiUX.GetButtonBorderActiveFocused(ControlTheme);
            if (IsFocused && !IsButtonDefault) return StiUX.GetButtonBorderFocused(ControlTheme);

            return StiUX.GetButtonBorder(ControlTheme);
        }

        #endregion

        /// <summary>
        /// Creates a new instance of the button control
        /// </summary>
        public StiButton()
        {
            // Runs after field initializers, so the theme refresh sees a null ControlTheme and
            // ControlAccentColor.
            RefreshThemeColors();

            // Double buffering keeps the several painting layers from flickering as they are drawn
            // one after another.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}
