/*
 * A WinForms check box that, unless IsSystem is set, draws itself. OnPaint paints the background,
 * then either a themed check square beside the text (Normal appearance) or a button face with
 * background, text, image and border (Button appearance). Each colour comes from StiUX or
 * StiFillHelper, keyed by ControlTheme and the state flags Enabled, IsPressed, IsMouseOver, focus
 * and Checked. The state setters invalidate, so the next paint shows the change. Mouse handlers
 * keep IsPressed and IsMouseOver current, and SetBoundsCore forces the height when FixedHeight is
 * on and the width when AutoWidth is on.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiCheckBox : CheckBox, IStiVisualThemeControl, IStiControlTheme
    {
        #region IStiControlTheme

        /// <summary>
        /// Theme passed to every StiUX colour lookup. Paint-time colours read it on each paint, and
        /// changing it re-applies ForeColor and BackColor through RefreshThemeColors.
        /// </summary>
        private StiControlTheme? controlTheme;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiControlTheme? ControlTheme
        {
            get
            {
                return this.controlTheme;
            }
            set
            {
                if (this.controlTheme != value)
                {
                    this.controlTheme = value;
                    RefreshThemeColors();
                }
            }
        }

        /// <summary>
        /// When set, it replaces the theme's focused check colour in the three check-state
        /// painters, and only while GetFocused is true. Null falls back to
        /// StiUX.GetCheckBorderFocused.
        /// </summary>
        private Color? controlAccentColor;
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
                    RefreshThemeColors();
                }
            }
        }

        /// <summary>
        /// In system mode ForeColor and BackColor are left as they are for the base rendering.
        /// Otherwise the text colour comes from the theme and the back colour is made transparent.
        /// </summary>
        public virtual void RefreshThemeColors()
        {
            if (IsSystem)
                return;

            this.ForeColor = StiUX.GetInputForeground(this.ControlTheme);
            this.BackColor = Color.Transparent;
        }

        #endregion

        #region Properties.Category("Stimulsoft")

        /// <summary>
        /// When true, OnPaint hands all drawing to the base CheckBox and RefreshThemeColors does
        /// nothing. Setting it does not repaint or re-apply colours by itself.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public bool IsSystem { get; set; }

        /// <summary>
        /// Source of the enabled text colour through StiFillHelper.GetColor. A disabled control
        /// uses the theme's disabled foreground instead.
        /// </summary>
        private StiFill foreFill = StiFill.ButtonForeground;
        [Category("Stimulsoft")]
        [DefaultValue(StiFill.ButtonForeground)]
        public StiFill ForeFill
        {
            get
            {
                return this.foreFill;
            }
            set
            {
                if (this.foreFill != value)
                {
                    this.foreFill = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Lowest-priority background colour, used only when the control is enabled, not pressed,
        /// not hovered and not checked. It is painted in Button appearance, or in Normal appearance
        /// when ShowBackground is true.
        /// </summary>
        private StiFill backFill = StiFill.ButtonBackground;
        [Category("Stimulsoft")]
        [DefaultValue(StiFill.ButtonBackground)]
        public StiFill BackFill
        {
            get
            {
                return this.backFill;
            }
            set
            {
                if (this.backFill != value)
                {
                    this.backFill = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// When true, SetBoundsCore throws away every requested height. The setter only
        /// invalidates, so a new value takes effect on the next bounds change.
        /// </summary>
        private bool fixedHeight = true;
        [Category("Stimulsoft")]
        [DefaultValue(true)]
        public virtual bool FixedHeight
        {
            get
            {
                return this.fixedHeight;
            }
            set
            {
                if (this.fixedHeight != value)
                {
                    this.fixedHeight = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// False makes GetFocused return false, so focus never changes the check, border or accent
        /// colours.
        /// </summary>
        private bool allowFocusedState = true;
        [Category("Stimulsoft")]
        [DefaultValue(true)]
        public virtual bool AllowFocusedState
        {
            get
            {
                return this.allowFocusedState;
            }
            set
            {
                if (this.allowFocusedState != value)
                {
                    this.allowFocusedState = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Only affects Normal appearance. Button appearance always paints the background.
        /// </summary>
        private bool showBackground = false;
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public virtual bool ShowBackground
        {
            get
            {
                return this.showBackground;
            }
            set
            {
                if (this.showBackground != value)
                {
                    this.showBackground = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// The setter recomputes the width at once. From then on SetBoundsCore replaces any
        /// requested width with GetCalculatedWidth.
        /// </summary>
        private bool autoWidth = false;
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public virtual bool AutoWidth
        {
            get
            {
                return this.autoWidth;
            }
            set
            {
                if (this.autoWidth != value)
                {
                    this.autoWidth = value;
                    RefreshAutoWidth();
                }
            }
        }

        /// <summary>
        /// Cached hover region. Empty means it must be measured again; RefreshIsMouseOver rebuilds
        /// it lazily, and text and font changes clear it.
        /// </summary>
        private Rectangle contentAreaRectangle = Rectangle.Empty;

        #endregion

        #region Properties.Browsable

        /// <summary>
        /// Always reports false and discards assignments, so size comes only from explicit bounds
        /// plus the FixedHeight and AutoWidth rules.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool AutoSize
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
        /// Hidden from the designer so the value is not serialized; RefreshThemeColors sets it from
        /// the theme.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        /// <summary>
        /// True only while the cursor lies inside contentAreaRectangle, which can be smaller than
        /// the whole control.
        /// </summary>
        protected bool IsMouseOver
        {
            get
            {
                return this.isMouseOver;
            }
            set
            {
                if (this.isMouseOver != value)
                {
                    this.isMouseOver = value;
                    Invalidate();
                }
            }
        }

        private bool isMouseOver = false;

        private BorderStyle borderStyle = BorderStyle.FixedSingle;
        [DefaultValue(BorderStyle.FixedSingle)]
        [Category("Stimulsoft")]
        public BorderStyle BorderStyle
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
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Reads the base value but discards every assignment made through this type.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new FlatStyle FlatStyle
        {
            get
            {
                return base.FlatStyle;
            }
            set
            {
            }
        }

        /// <summary>
        /// Declared with new, so it hides the base property only for callers that hold a
        /// StiCheckBox reference. It always reads false and ignores writes.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool UseVisualStyleBackColor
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
        /// True from any mouse-button press until its release. It takes priority over hover in both
        /// the background and the check colours.
        /// </summary>
        protected bool IsPressed
        {
            get { return this.isPressed; }
            set
            {
                if (this.isPressed != value)
                {
                    this.isPressed = value;
                    Invalidate();
                }
            }
        }

        private bool isPressed = false;

        #endregion

        #region Methods

        /// <summary>
        /// Padding enters GetCalculatedWidth, so the auto width must be recomputed.
        /// </summary>
        protected override void OnPaddingChanged(EventArgs e)
        {
            base.OnPaddingChanged(e);

            RefreshAutoWidth();
        }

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

        protected override void OnMouseMove(MouseEventArgs mevent)
        {
            base.OnMouseMove(mevent);

            // Entering the control does not mean entering the text area, so hover is tested again
            // on every move.
            RefreshIsMouseOver();
        }

        protected override void OnMouseLeave(EventArgs eventargs)
        {
            base.OnMouseLeave(eventargs);

            // Cleared without any geometry check, because the cursor has left the whole control.
            IsMouseOver = false;
        }

        protected override void OnMouseEnter(EventArgs eventargs)
        {
            base.OnMouseEnter(eventargs);

            RefreshIsMouseOver();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (IsSystem)
            {
                base.OnPaint(e);
            }
            else
            {
                // Only the background is painted here, not the base check box face; the custom
                // drawing goes on top.
                base.OnPaintBackground(e);

                var g = e.Graphics;

                // Normal appearance draws a check square and text; any other appearance draws a
                // push-button face.
                if (base.Appearance == Appearance.Normal)
                    PaintCheckBox(g);
                else
                    PaintButton(g);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            // The cache is cleared first so the next hover test measures the new text.
            ResetContentArea();
            RefreshAutoWidth();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);

            ResetContentArea();
            RefreshAutoWidth();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // With AutoWidth on, a resize to any other width is turned back into the calculated
            // width.
            RefreshAutoWidth();
        }

        /// <summary>
        /// Reads the global cursor position rather than event coordinates, so it also works from
        /// OnMouseEnter, which carries no position.
        /// </summary>
        private void RefreshIsMouseOver()
        {
            if (contentAreaRectangle.IsEmpty)
            {
                RefreshContentArea();
            }

            IsMouseOver = contentAreaRectangle.Contains(PointToClient(Cursor.Position));
        }

        private void RefreshContentArea()
        {
            var textSize = TextRenderer.MeasureText(this.Text, this.Font);
            // Anchored at the left edge whatever CheckAlign is. A text measured at 60 px gives a
            // rectangle of width 60 + I16 and the control's height at the time of measuring.
            contentAreaRectangle = new Rectangle(0, 0, textSize.Width + StiScaleUI.I16, Height);
        }

        private void ResetContentArea()
        {
            contentAreaRectangle = Rectangle.Empty;
        }

        /// <summary>
        /// The requested width and height are replaced whatever `specified` says. The new height is
        /// chosen in this order: docked Left or Right inside a StiToolBar takes the toolbar's
        /// dockable height; docked Left or Right inside another parent takes the parent's inner
        /// height; anything else takes StiUX.DefaultBoxHeight.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (this.FixedHeight)
            {
                var allowParentHeight = (this.Dock == DockStyle.Left) || (this.Dock == DockStyle.Right);

                if (allowParentHeight && this.Parent is StiToolBar parentToolbar)
                {
                    height = parentToolbar.GetDockableRectangle().Height;
                }
                else if (this.Parent != null && allowParentHeight)
                {
                    // Parent height less its vertical padding: a parent 40 high with 4 top and 4
                    // bottom padding gives 32.
                    height = this.Parent.Height - this.Parent.Padding.Top - this.Parent.Padding.Bottom;
                }
                else
                {
                    height = StiUX.DefaultBoxHeight;
                }
            }

            if (this.AutoWidth)
            {
                width = GetCalculatedWidth();
            }

            base.SetBoundsCore(x, y, width, height, specified);
        }

        /// <summary>
        /// Text width, then an I4 gap, then the check square, then the horizontal padding. A 50 px
        /// text with padding 2 on each side gives 50 + I4 + DefaultCheckBoxSize + 4.
        /// </summary>
        protected virtual int GetCalculatedWidth()
        {
            return TextRenderer.MeasureText(Text, Font).Width + StiScaleUI.I4 + StiUX.DefaultCheckBoxSize + Padding.Left + Padding.Right;
        }

        private void RefreshAutoWidth()
        {
            // Assigning Width passes through SetBoundsCore, which computes the same value again.
            if (this.AutoWidth)
                this.Width = GetCalculatedWidth();
        }

        #endregion

        #region Painting

        /// <summary>
        /// Background first, then text and image on top of it, and the border last so it lies over
        /// everything.
        /// </summary>
        protected virtual void PaintButton(Graphics g)
        {
            PaintBackground(g);
            PaintText(g);
            PaintImage(g);
            PaintBorder(g);
        }

        protected virtual void PaintCheckBox(Graphics g)
        {
            if (ShowBackground)
                PaintBackground(g);

            // The check is drawn before the text; the two do not overlap because GetTextRect sets
            // the text area beside the check.
            PaintCheck(g);
            PaintText(g);
        }

        /// <summary>
        /// Checked and Unchecked have their own painters; any other CheckState goes to the
        /// indeterminate painter.
        /// </summary>
        protected virtual void PaintCheck(Graphics g)
        {
            if (this.CheckState == CheckState.Checked)
            {
                PaintCheckedState(g);
            }
            else if (this.CheckState == CheckState.Unchecked)
            {
                PaintUncheckedState(g);
            }
            else
            {
                PaintIndeterminateState(g);
            }
        }

        /// <summary>
        /// Fills a rounded square in the focus or state colour, then strokes a two-segment tick in
        /// the check background colour inside the square shrunk by I4 per side. Smoothing modes are
        /// restored in finally so the later text drawing is not affected.
        /// </summary>
        protected virtual void PaintCheckedState(Graphics g)
        {
            var oldSmoothingMode = g.SmoothingMode;
            var oldPixelOffsetMode = g.PixelOffsetMode;
            try
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                var paintRect = GetCheckRect();

                // Focus takes precedence over the disabled and pressed colours here.
                // GetCheckForeground is called with false because the focused case is already
                // handled.
                var color = GetFocused()
                ? this.ControlAccentColor ?? StiUX.GetCheckBorderFocused(this.ControlTheme)
                : GetCheckForeground(false);

                using (var path = StiRoundedRectangleCreator.Create(paintRect, StiUX.DefaultCheckBoxCornerRadius))
                {
                    StiDrawing.FillPath(g, color, path);
                }

                paintRect.Inflate(-StiScaleUI.I4, -StiScaleUI.I4);

                using (var pen = new Pen(GetCheckBackground()))
                {
                    // Inner rect at (10,10) size 8×8 gives the tick points (10,15.6), (14,18) and
                    // (18,10).
                    var p1 = new PointF(paintRect.X, paintRect.Y + paintRect.Height * 0.7f);
                    var p2 = new PointF(paintRect.X + paintRect.Width * 0.5f, paintRect.Bottom);
                    var p3 = new PointF(paintRect.Right, paintRect.Y);

                    pen.Width = StiScaleUI.I2;
                    pen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                    pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;

                    g.DrawLine(pen, p1, p2);
                    g.DrawLine(pen, p2, p3);
                }
            }
            finally
            {
                g.PixelOffsetMode = oldPixelOffsetMode;
                g.SmoothingMode = oldSmoothingMode;
            }
        }

        /// <summary>
        /// Fills the rounded square in the border colour, then covers its inside with the check
        /// background, leaving only a ring.
        /// </summary>
        protected virtual void PaintUncheckedState(Graphics g)
        {
            var oldSmoothingMode = g.SmoothingMode;
            var oldPixelOffsetMode = g.PixelOffsetMode;
            try
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                var paintRect = GetCheckRect();

                var color = GetFocused()
                    ? this.ControlAccentColor ?? StiUX.GetCheckBorderFocused(this.ControlTheme)
                    : GetCheckForeground(false);

                using (var path = StiRoundedRectangleCreator.Create(paintRect, StiUX.DefaultCheckBoxCornerRadius))
                {
                    StiDrawing.FillPath(g, color, path);
                }

                // The ring is I2 thick when focused and I1 otherwise. The inner fill is a plain
                // rectangle, not a rounded one.
                var offset = GetFocused() ? -StiScaleUI.I2 : -StiScaleUI.I1;
                paintRect.Inflate(offset, offset);

                StiDrawing.FillRectangle(g, GetCheckBackground(), paintRect);
            }
            finally
            {
                g.PixelOffsetMode = oldPixelOffsetMode;
                g.SmoothingMode = oldSmoothingMode;
            }
        }

        /// <summary>
        /// Same square as the checked state, but the mark is one horizontal stroke across the
        /// middle of the inner rect.
        /// </summary>
        protected virtual void PaintIndeterminateState(Graphics g)
        {
            var oldSmoothingMode = g.SmoothingMode;
            var oldPixelOffsetMode = g.PixelOffsetMode;
            try
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                var paintRect = GetCheckRect();
                
                var color = GetFocused()
                ? this.ControlAccentColor ?? StiUX.GetCheckBorderFocused(this.ControlTheme)
                : GetCheckForeground(false);

                using (var path = StiRoundedRectangleCreator.Create(paintRect, StiUX.DefaultCheckBoxCornerRadius))
                {
                    StiDrawing.FillPath(g, color, path);
                }

                paintRect.Inflate(-StiScaleUI.I4, -StiScaleUI.I4);

                using (var pen = new Pen(GetCheckBackground()))
                {
                    var p1 = new PointF(paintRect.X, paintRect.Y + paintRect.Height * 0.5f);
                    var p2 = new PointF(paintRect.Right, paintRect.Y + paintRect.Height * 0.5f);

                    pen.Width = StiScaleUI.I2;
                    pen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                    pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;

                    g.DrawLine(pen, p1, p2);
                }
            }
            finally
            {
                g.PixelOffsetMode = oldPixelOffsetMode;
                g.SmoothingMode = oldSmoothingMode;
            }
        }

        protected virtual void PaintBackground(Graphics g)
        {
            // Covers the whole client rectangle, ignoring Padding.
            StiButtonHelper.DrawButtonBackground(g, this.ClientRectangle, GetBackgroundColor());
        }

        protected virtual void PaintText(Graphics g)
        {
            // Empty or whitespace-only text draws nothing.
            if (string.IsNullOrWhiteSpace(this.Text))
                return;

            var textColor = GetForegroundColor();
            // Wrapping follows AutoEllipsis and placement follows TextAlign, inside the rectangle
            // from GetTextRect.
            var flags = StiButtonHelper.GetTextWordWrapping(AutoEllipsis) | StiButtonHelper.GetTextAlign(this.TextAlign);
            var rect = GetTextRect();

            TextRenderer.DrawText(g, this.Text, this.Font, rect, textColor, flags);
        }

        protected virtual void PaintImage(Graphics g)
        {
            StiButtonHelper.DrawButtonImage(g, this.ClientRectangle, Image, Enabled);
        }

        protected virtual void PaintBorder(Graphics g)
        {
            // Any style other than None draws the same helper border.
            if (BorderStyle == BorderStyle.None)
                return;

            StiButtonHelper.DrawButtonBorder(g, this.ClientRectangle, GetBorderColor(), Enabled, GetFocused(), Checked);
        }

        /// <summary>
        /// Priority is disabled, then pressed, then hover, then checked, then BackFill.
        /// </summary>
        protected virtual Color GetBackgroundColor()
        {
            if (!Enabled)
                return StiUX.GetButtonBackgroundDisabled(this.ControlTheme);

            if (IsPressed)
                return StiUX.GetButtonBackgroundPressed(this.ControlTheme);

            if (this.IsMouseOver)
                return StiUX.GetButtonBackgroundMouseOver(this.ControlTheme);

            if (Checked)
                return StiUX.GetButtonBackgroundChecked(this.ControlTheme);

            return StiFillHelper.GetColor(this.BackFill, this.ControlTheme);
        }

        protected virtual Color GetForegroundColor()
        {
            if (!Enabled)
                return StiUX.GetButtonForegroundDisabled(this.ControlTheme);

            return StiFillHelper.GetColor(this.ForeFill, this.ControlTheme);
        }

        /// <summary>
        /// Checked outranks focus, so a focused checked button keeps the checked border colour.
        /// </summary>
        protected virtual Color GetBorderColor()
        {
            if (!Enabled)
                return StiUX.GetButtonBorderDisabled(this.ControlTheme);

            if (Checked)
                return StiUX.GetButtonBorderChecked(this.ControlTheme);

            if (GetFocused())
                return StiUX.GetButtonBorderFocused(this.ControlTheme);

            return StiUX.GetButtonBorder(this.ControlTheme);
        }

        /// <summary>
        /// Depends only on hover, not on Enabled or focus.
        /// </summary>
        protected virtual Color GetCheckBackground()
        {
            if (IsMouseOver)
                return StiUX.GetCheckBackgroundMouseOver(this.ControlTheme);

            return StiUX.GetCheckBackground(this.ControlTheme);
        }

        /// <summary>
        /// The focus colour applies only when allowFocused is true, and only after the disabled and
        /// pressed cases.
        /// </summary>
        protected virtual Color GetCheckForeground(bool allowFocused)
        {
            if (!Enabled)
                return StiUX.GetCheckBorderDisabled(this.ControlTheme);

            if (IsPressed)
                return StiUX.GetCheckBorderPressed(this.ControlTheme);

            if (GetFocused() && allowFocused)
                return StiUX.GetCheckBorderFocused(this.ControlTheme);

            if (IsMouseOver)
                return StiUX.GetCheckBorderMouseOver(this.ControlTheme);

            return StiUX.GetCheckBorder(this.ControlTheme);
        }

        /// <summary>
        /// ClientRectangle less Padding. A 100×24 client with padding left 2, top 3, right 4,
        /// bottom 1 gives X=2, Y=3, W=94, H=20.
        /// </summary>
        protected Rectangle GetClientRect()
        {
            var clientRect = this.ClientRectangle;

            clientRect.X += this.Padding.Left;
            clientRect.Width -= this.Padding.Left + this.Padding.Right;
            clientRect.Y += this.Padding.Top;
            clientRect.Height -= this.Padding.Top + this.Padding.Bottom;

            return clientRect;
        }

        /// <summary>
        /// A square of DefaultCheckBoxSize placed horizontally by the CheckAlign column. The Top,
        /// Middle and Bottom variants share one vertical position, computed from the padded bottom
        /// edge.
        /// </summary>
        protected virtual Rectangle GetCheckRect()
        {
            var clientRect = GetClientRect();
            var sideSize = StiUX.DefaultCheckBoxSize;

            if (this.IsLeftCheckAligned())
            {
                return new Rectangle(clientRect.X, (clientRect.Bottom - sideSize) / 2, sideSize, sideSize);
            }
            else if (this.IsRightCheckAligned())
            {
                return new Rectangle(clientRect.Right - sideSize, (clientRect.Bottom - sideSize) / 2, sideSize, sideSize);
            }
            else //is center aligned
            {
                return new Rectangle(clientRect.X + (clientRect.Width - sideSize) / 2, (clientRect.Bottom - sideSize) / 2, sideSize, sideSize);
            }
        }

        /// <summary>
        /// Button appearance gives the text the whole padded area. In Normal appearance the width
        /// loses the check's width; with a left check the text also starts I1 past the check's
        /// right edge.
        /// </summary>
        protected virtual Rectangle GetTextRect()
        {
            if (this.Appearance != Appearance.Normal)
            {
                return GetClientRect();
            }
            else
            {
                var clientRect = GetClientRect();
                var checkRect = GetCheckRect();

                if (this.IsLeftCheckAligned())
                {
                    clientRect.X = checkRect.Right + StiScaleUI.I1;
                    clientRect.Width -= checkRect.Width;
                }
                else
                {
                    // A right or centred check keeps X and also subtracts I2 from the width.
                    clientRect.Width -= checkRect.Width + StiScaleUI.I2;
                }

                // At scale factors below 1.5 the text box is raised by one pixel.
                if (StiScaleUI.Factor < 1.5)
                    clientRect.Y--;

                return clientRect;
            }
        }

        /// <summary>
        /// Only the three Left values count. TopCenter, MiddleCenter and BottomCenter fall to the
        /// centred branch in GetCheckRect.
        /// </summary>
        protected bool IsLeftCheckAligned()
        {
            return (this.CheckAlign == ContentAlignment.TopLeft) ||
                (this.CheckAlign == ContentAlignment.MiddleLeft) ||
                (this.CheckAlign == ContentAlignment.BottomLeft);
        }

        protected bool IsRightCheckAligned()
        {
            return (this.CheckAlign == ContentAlignment.TopRight) ||
                (this.CheckAlign == ContentAlignment.MiddleRight) ||
                (this.CheckAlign == ContentAlignment.BottomRight);
        }

        /// <summary>
        /// Focus changes the colours only when AllowFocusedState permits it.
        /// </summary>
        protected virtual bool GetFocused()
        {
            return this.Focused && AllowFocusedState;
        }

        #endregion

        #region Events

        public StiCheckBox()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // With FixedHeight on, SetBoundsCore turns this into the fixed height chosen for the
            // current dock and parent.
            Height = StiUX.DefaultBoxHeight;
            
            // IsSystem is still false here, so the theme colours are applied at construction.
            RefreshThemeColors();
        }

        #endregion
    }
}
