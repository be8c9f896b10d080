/*
 * Draws a themed check box that paints itself: a check square with text when Appearance is Normal,
 * or a button face otherwise. OnPaint picks PaintCheckBox or PaintButton. Those call the Paint*
 * steps, which take their colors from Get* methods. The colors depend on ControlTheme, Enabled,
 * Checked, focus and the IsPressed and IsMouseOver flags, which the mouse handlers keep current.
 * SetBoundsCore fixes the size: it forces the height when FixedHeight is set and recomputes the
 * width from the text when AutoWidth is on. With IsSystem set, theme colors and custom painting
 * are skipped and the base CheckBox draws itself.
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
    #region StiCheckBox
    [ToolboxItem(false)]
    public class StiCheckBox : CheckBox, IStiVisualThemeControl, IStiControlTheme
    {
        #region Fields

        /// <summary>
        /// Hover hit area covering the text width plus a margin at full control height; Empty marks
        /// it stale so RefreshIsMouseOver rebuilds it on next use.
        /// </summary>
        private Rectangle contentAreaRectangle = Rectangle.Empty;

        /// <summary>
        /// Fill keys resolved against ControlTheme by StiFillHelper in GetForegroundColor and
        /// GetBackgroundColor.
        /// </summary>
        private StiFill foreFill = StiFill.ButtonForeground;

        private StiFill backFill = StiFill.ButtonBackground;

        /// <summary>
        /// While true, SetBoundsCore replaces any requested height; the setter only repaints, so a
        /// new value applies at the next bounds change.
        /// </summary>
        private bool fixedHeight = true;

        /// <summary>
        /// Combined with Focused in GetFocused, so false makes every paint step draw as unfocused.
        /// </summary>
        private bool allowFocusedState = true;

        /// <summary>
        /// Read only by PaintCheckBox; the button appearance always paints its background.
        /// </summary>
        private bool showBackground;

        private bool autoWidth;

        private bool isMouseOver;

        /// <summary>
        /// Hides the base property; only PaintBorder reads it, and None skips the border entirely.
        /// </summary>
        private BorderStyle borderStyle = BorderStyle.FixedSingle;

        private bool isPressed;

        #endregion

        #region IControlTheme

        private StiControlTheme? controlTheme = null;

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
                if (controlTheme != value)
                {
                    controlTheme = value;
                    // Colors are re-applied only on an actual change, so assigning the same theme
                    // costs nothing.
                    RefreshThemeColors();
                }
            }
        }

        private Color? controlAccentColor = null;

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
                    controlAccentColor = value;
                    RefreshThemeColors();
                }
            }
        }

        /// <summary>
        /// Takes ForeColor from the theme's input foreground and makes BackColor transparent so the
        /// parent shows through. With IsSystem set it returns early, leaving whatever colors the
        /// control already has.
        /// </summary>
        public virtual void RefreshThemeColors()
        {
            if (IsSystem)
                return;

            ForeColor = StiUX.GetInputForeground(ControlTheme);
            BackColor = Color.Transparent;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Switches OnPaint to base painting and bypasses RefreshThemeColors; the constructor has
        /// already applied theme colors before this can be set.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public bool IsSystem
        {
            get;
            set;
        }

        [Category("Stimulsoft")]
        [DefaultValue(StiFill.ButtonForeground)]
        public StiFill ForeFill
        {
            get
            {
                return foreFill;
            }
            set
            {
                if (foreFill != value)
                {
                    foreFill = value;
                    Invalidate();
                }
            }
        }

        [Category("Stimulsoft")]
        [DefaultValue(StiFill.ButtonBackground)]
        public StiFill BackFill
        {
            get
            {
                return backFill;
            }
            set
            {
                if (backFill != value)
                {
                    backFill = value;
                    Invalidate();
                }
            }
        }

        [Category("Stimulsoft")]
        [DefaultValue(true)]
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
                    Invalidate();
                }
            }
        }

        [Category("Stimulsoft")]
        [DefaultValue(true)]
        public virtual bool AllowFocusedState
        {
            get
            {
                return allowFocusedState;
            }
            set
            {
                if (allowFocusedState != value)
                {
                    allowFocusedState = value;
                    Invalidate();
                }
            }
        }

        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public virtual bool ShowBackground
        {
            get
            {
                return showBackground;
            }
            set
            {
                if (showBackground != value)
                {
                    showBackground = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Unlike the other flags, the setter resizes at once through RefreshAutoWidth instead of
        /// just repainting.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(false)]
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
                    RefreshAutoWidth();
                }
            }
        }

        /// <summary>
        /// Always reports false and ignores writes, so the base auto-size logic never resizes the
        /// control; width is driven only by AutoWidth.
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
                /* Stub */
            }
        }

        /// <summary>
        /// Hidden from the designer because RefreshThemeColors overwrites it from the theme.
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
        /// True only while the cursor is inside contentAreaRectangle, not anywhere in the control.
        /// </summary>
        protected bool IsMouseOver
        {
            get
            {
                return isMouseOver;
            }
            set
            {
                if (isMouseOver != value)
                {
                    isMouseOver = value;
                    Invalidate();
                }
            }
        }

        [DefaultValue(BorderStyle.FixedSingle)]
        [Category("Stimulsoft")]
        public new BorderStyle BorderStyle
        {
            get
            {
                return borderStyle;
            }
            set
            {
                if (borderStyle != value)
                {
                    borderStyle = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Reads the base value but ignores writes, so the style cannot be changed through this
        /// control.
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
                /* Stub */
            }
        }

        /// <summary>
        /// Always false with writes ignored, since the background is painted here rather than by
        /// visual styles.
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
                /* Stub */
            }
        }

        /// <summary>
        /// Held between mouse down and mouse up; changes the background and check border colors.
        /// </summary>
        protected bool IsPressed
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

        #region Handlers

        /// <summary>
        /// Padding is part of GetCalculatedWidth, so the auto width must be recomputed.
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

        /// <summary>
        /// Hover is recomputed on every move because the hit area can be narrower than the control.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs mevent)
        {
            base.OnMouseMove(mevent);

            RefreshIsMouseOver();
        }

        protected override void OnMouseLeave(EventArgs eventargs)
        {
            base.OnMouseLeave(eventargs);

            IsMouseOver = false;
        }

        protected override void OnMouseEnter(EventArgs eventargs)
        {
            base.OnMouseEnter(eventargs);

            RefreshIsMouseOver();
        }

        /// <summary>
        /// Calls OnPaintBackground instead of base OnPaint, so the native check box never draws. A
        /// custom face is painted on top of the background.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (IsSystem)
            {
                base.OnPaint(e);
                return;
            }

            base.OnPaintBackground(e);

            var g = e.Graphics;

            if (Appearance == System.Windows.Forms.Appearance.Normal)
                PaintCheckBox(g);
            else
                PaintButton(g);
        }

        /// <summary>
        /// Text changes alter the measured width, so the cached hit area is cleared and the auto
        /// width updated.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            ResetContentArea();
            RefreshAutoWidth();
        }

        /// <summary>
        /// A font change alters measured text, so the same cache reset and width update apply.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);

            ResetContentArea();
            RefreshAutoWidth();
        }

        /// <summary>
        /// Keeps the width pinned to the calculated value when something else resizes the control.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            RefreshAutoWidth();
        }
        
        /// <summary>
        /// Rebuilds the hit area lazily and converts the screen cursor position into client
        /// coordinates before testing it.
        /// </summary>
        private void RefreshIsMouseOver()
        {
            if (contentAreaRectangle.IsEmpty)
                RefreshContentArea();

            IsMouseOver = contentAreaRectangle.Contains(PointToClient(Cursor.Position));
        }

        /// <summary>
        /// Example: text measuring 50 px on a 24 px high control gives Rectangle(0, 0, 50 +
        /// StiScaleUI.I16, 24); it always starts at x 0, whatever CheckAlign or Padding are.
        /// </summary>
        private void RefreshContentArea()
        {
            var textSize = TextRenderer.MeasureText(Text, Font);
            contentAreaRectangle = new Rectangle(0, 0, textSize.Width + StiScaleUI.I16, Height);
        }

        private void ResetContentArea()
        {
            contentAreaRectangle = Rectangle.Empty;
        }

        /// <summary>
        /// Every bounds change passes through here. With FixedHeight, Left or Right docking takes
        /// the height from the StiToolBar dockable area, or else from the parent height minus its
        /// vertical padding; without a parent it uses StiUX.DefaultBoxHeight. Any other dock always
        /// uses DefaultBoxHeight. Example: a plain parent 40 px high with padding 4 and 4 gives 32.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (FixedHeight)
            {
                bool isVerticalDock = Dock == DockStyle.Left || Dock == DockStyle.Right;

                if (isVerticalDock)
                {
                    var toolbar = Parent as StiToolBar;
                    if (toolbar != null)
                    {
                        height = toolbar.GetDockableRectangle().Height;
                    }
                    else if (Parent != null)
                    {
                        height = Parent.Height - Parent.Padding.Top - Parent.Padding.Bottom;
                    }
                    else
                    {
                        height = StiUX.DefaultBoxHeight;
                    }
                }
                else
                {
                    height = StiUX.DefaultBoxHeight;
                }
            }

            // AutoWidth overrides whatever width the caller asked for.
            if (AutoWidth)
                width = GetCalculatedWidth();

            base.SetBoundsCore(x, y, width, height, specified);
        }

        /// <summary>
        /// Width is measured text + StiScaleUI.I4 + StiUX.DefaultCheckBoxSize + left and right
        /// padding. Example: 60 px text with padding 3 and 3 gives 60 + I4 + DefaultCheckBoxSize +
        /// 6.
        /// </summary>
        protected virtual int GetCalculatedWidth()
        {
            var textWidthWithPaddings = TextRenderer.MeasureText(Text, Font).Width + StiScaleUI.I4;
            return textWidthWithPaddings + StiUX.DefaultCheckBoxSize + Padding.Left + Padding.Right;
        }

        private void RefreshAutoWidth()
        {
            if (AutoWidth)
                Width = GetCalculatedWidth();
        }

        /// <summary>
        /// Order sets layering: background first, then text and image, border drawn last on top.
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

            PaintCheck(g);
            PaintText(g);
        }

        /// <summary>
        /// Any state other than Checked or Unchecked is drawn as indeterminate.
        /// </summary>
        protected virtual void PaintCheck(Graphics g)
        {
            if (CheckState == CheckState.Checked)
                PaintCheckedState(g);

            else if (CheckState == CheckState.Unchecked)
                PaintUncheckedState(g);

            else
                PaintIndeterminateState(g);
        }

        /// <summary>
        /// Smoothing and pixel offset modes are saved and restored in finally so later steps on the
        /// shared Graphics, such as PaintText, see the original settings. The square uses the
        /// accent or themed focus color when focused, else GetCheckForeground(false). A tick in the
        /// check background color is then drawn inside the square shrunk by I4 per side.
        /// </summary>
        protected virtual void PaintCheckedState(Graphics g)
        {
            var smoothingMode = g.SmoothingMode;
            var pixelOffsetMode = g.PixelOffsetMode;

            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                var checkRect = GetCheckRect();
                var checkForeColor = GetFocused() ? ControlAccentColor.GetValueOrDefault(StiUX.GetCheckBorderFocused(ControlTheme)) : GetCheckForeground(false);

                using (var path = StiRoundedRectangleCreator.Create(checkRect, StiUX.DefaultCheckBoxCornerRadius))
                    StiDrawing.FillPath(g, checkForeColor, path);

                checkRect.Inflate(-StiScaleUI.I4, -StiScaleUI.I4);

                using (var pen = new Pen(GetCheckBackground()))
                {
                    // Example: a shrunk rect of 10x10 at (3,3) gives start (3,10), middle (8,13)
                    // and end (13,3), forming the two strokes of the tick.
                    var startPoint = new PointF(checkRect.X, checkRect.Y + checkRect.Height * 0.7f);
                    var middlePoint = new PointF(checkRect.X + checkRect.Width * 0.5f, checkRect.Bottom);
                    var endPoint = new PointF(checkRect.Right, checkRect.Y);

                    pen.Width = StiScaleUI.I2;
                    pen.StartCap = LineCap.Round;
                    pen.EndCap = LineCap.Round;

                    g.DrawLine(pen, startPoint, middlePoint);
                    g.DrawLine(pen, middlePoint, endPoint);
                }
            }
            finally
            {
                g.PixelOffsetMode = pixelOffsetMode;
                g.SmoothingMode = smoothingMode;
            }
        }

        /// <summary>
        /// Fills the whole square with the border color, then fills a shrunk inner rect with the
        /// check background, leaving only an outline ring.
        /// </summary>
        protected virtual void PaintUncheckedState(Graphics g)
        {
            var smoothingMode = g.SmoothingMode;
            var pixelOffsetMode = g.PixelOffsetMode;

            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                var checkRect = GetCheckRect();
                var checkForeColor = GetFocused() ? ControlAccentColor.GetValueOrDefault(StiUX.GetCheckBorderFocused(ControlTheme)) : GetCheckForeground(false);

                using (var path = StiRoundedRectangleCreator.Create(checkRect, StiUX.DefaultCheckBoxCornerRadius))
                    StiDrawing.FillPath(g, checkForeColor, path);

                // Focus shrinks the inner rect by I2 instead of I1 per side, making the ring
                // thicker.
                var padding = GetFocused() ? -StiScaleUI.I2 : -StiScaleUI.I1;
                checkRect.Inflate(padding, padding);

                StiDrawing.FillRectangle(g, GetCheckBackground(), checkRect);
            }
            finally
            {
                g.PixelOffsetMode = pixelOffsetMode;
                g.SmoothingMode = smoothingMode;
            }
        }

        /// <summary>
        /// Same filled square as the checked state, but with a single horizontal bar across the
        /// vertical middle of the shrunk rect.
        /// </summary>
        protected virtual void PaintIndeterminateState(Graphics g)
        {
            var smoothingMode = g.SmoothingMode;
            var pixelOffsetMode = g.PixelOffsetMode;

            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                var checkRect = GetCheckRect();
                var checkForeColor = GetFocused() ? ControlAccentColor.GetValueOrDefault(StiUX.GetCheckBorderFocused(ControlTheme)) : GetCheckForeground(false);

                using (var path = StiRoundedRectangleCreator.Create(checkRect, StiUX.DefaultCheckBoxCornerRadius))
                    StiDrawing.FillPath(g, checkForeColor, path);

                checkRect.Inflate(-StiScaleUI.I4, -StiScaleUI.I4);

                using (var pen = new Pen(GetCheckBackground()))
                {
                    var startPoint = new PointF(checkRect.X, checkRect.Y + checkRect.Height * 0.5f);
                    var endPoint = new PointF(checkRect.Right, checkRect.Y + checkRect.Height * 0.5f);

                    pen.Width = StiScaleUI.I2;
                    pen.StartCap = LineCap.Round;
                    pen.EndCap = LineCap.Round;

                    g.DrawLine(pen, startPoint, endPoint);
                }
            }
            finally
            {
                g.PixelOffsetMode = pixelOffsetMode;
                g.SmoothingMode = smoothingMode;
            }
        }

        protected virtual void PaintBackground(Graphics g)
        {
            StiButtonHelper.DrawButtonBackground(g, ClientRectangle, GetBackgroundColor());
        }

        /// <summary>
        /// Blank or whitespace-only text draws nothing. The flags combine AutoEllipsis wrapping
        /// with the TextAlign alignment.
        /// </summary>
        protected virtual void PaintText(Graphics g)
        {
            if (string.IsNullOrWhiteSpace(Text))
                return;

            var textColor = GetForegroundColor();
            var textFlags = StiButtonHelper.GetTextWordWrapping(AutoEllipsis) | StiButtonHelper.GetTextAlign(TextAlign);
            var rect = GetTextRect();

            TextRenderer.DrawText(g, Text, Font, rect, textColor, textFlags);
        }

        /// <summary>
        /// Used only by the button appearance; the check box path never draws Image.
        /// </summary>
        protected virtual void PaintImage(Graphics g)
        {
            StiButtonHelper.DrawButtonImage(g, ClientRectangle, Image, Enabled);
        }

        protected virtual void PaintBorder(Graphics g)
        {
            if (BorderStyle == BorderStyle.None)
                return;

            StiButtonHelper.DrawButtonBorder(g, ClientRectangle, GetBorderColor(), Enabled, GetFocused(), Checked);
        }

        /// <summary>
        /// Priority is disabled, pressed, hover, checked, then BackFill. Example: a checked control
        /// under the mouse gets the hover color, not the checked color.
        /// </summary>
        protected virtual Color GetBackgroundColor()
        {
            if (!Enabled)
                return StiUX.GetButtonBackgroundDisabled(ControlTheme);

            if (IsPressed)
                return StiUX.GetButtonBackgroundPressed(ControlTheme);

            if (IsMouseOver)
                return StiUX.GetButtonBackgroundMouseOver(ControlTheme);

            if (Checked)
                return StiUX.GetButtonBackgroundChecked(ControlTheme);

            return StiFillHelper.GetColor(BackFill, ControlTheme);
        }

        /// <summary>
        /// Only Enabled changes the text color; hover, press and check state do not.
        /// </summary>
        protected virtual Color GetForegroundColor()
        {
            if (!Enabled)
                return StiUX.GetButtonForegroundDisabled(ControlTheme);

            return StiFillHelper.GetColor(ForeFill, ControlTheme);
        }

        /// <summary>
        /// Priority is disabled, checked, focused, then the normal border, so a checked control
        /// never shows the focus border.
        /// </summary>
        protected virtual Color GetBorderColor()
        {
            if (!Enabled)
                return StiUX.GetButtonBorderDisabled(ControlTheme);

            if (Checked)
                return StiUX.GetButtonBorderChecked(ControlTheme);

            if (GetFocused())
                return StiUX.GetButtonBorderFocused(ControlTheme);

            return StiUX.GetButtonBorder(ControlTheme);
        }

        /// <summary>
        /// Color of the inner area and of the tick or bar; only hover changes it.
        /// </summary>
        protected virtual Color GetCheckBackground()
        {
            if (IsMouseOver)
                return StiUX.GetCheckBackgroundMouseOver(ControlTheme);

            return StiUX.GetCheckBackground(ControlTheme);
        }

        /// <summary>
        /// Priority is disabled, pressed, focused if allowFocused, hover, normal. The paint methods
        /// pass false because they choose the focused color themselves.
        /// </summary>
        protected virtual Color GetCheckForeground(bool allowFocused)
        {
            if (!Enabled)
                return StiUX.GetCheckBorderDisabled(ControlTheme);

            if (IsPressed)
                return StiUX.GetCheckBorderPressed(ControlTheme);

            if (GetFocused() && allowFocused)
                return StiUX.GetCheckBorderFocused(ControlTheme);

            if (IsMouseOver)
                return StiUX.GetCheckBorderMouseOver(ControlTheme);

            return StiUX.GetCheckBorder(ControlTheme);
        }

        /// <summary>
        /// Example: a 100x24 client area with padding 2 on every side gives (2, 2, 96, 20).
        /// </summary>
        protected Rectangle GetClientRect()
        {
            var clientRect = ClientRectangle;
            clientRect.X += Padding.Left;
            clientRect.Width -= (Padding.Left + Padding.Right);
            clientRect.Y += Padding.Top;
            clientRect.Height -= (Padding.Top + Padding.Bottom);

            return clientRect;
        }

        /// <summary>
        /// Horizontal position follows the CheckAlign column (left, right, or anything else in the
        /// middle); the Top, Middle or Bottom row is ignored. Y is (clientRect.Bottom - checkSize)
        /// / 2, so a Bottom of 22 with size 14 gives y 4.
        /// </summary>
        protected virtual Rectangle GetCheckRect()
        {
            var clientRect = GetClientRect();
            var checkSize = StiUX.DefaultCheckBoxSize;

            if (IsLeftCheckAligned())
                return new Rectangle(clientRect.X, (clientRect.Bottom - checkSize) / 2, checkSize, checkSize);

            else if (IsRightCheckAligned())
                return new Rectangle(clientRect.Right - checkSize, (clientRect.Bottom - checkSize) / 2, checkSize, checkSize);

            return new Rectangle(clientRect.X + (clientRect.Width - checkSize) / 2, (clientRect.Bottom - checkSize) / 2, checkSize, checkSize);
        }

        /// <summary>
        /// The button appearance uses the whole padded area. With a left check, text starts I1 past
        /// the square and loses the square's width. Otherwise text keeps the left edge and loses
        /// the square width plus I2.
        /// </summary>
        protected virtual Rectangle GetTextRect()
        {
            if (Appearance != Appearance.Normal)
                return GetClientRect();

            var rect = GetClientRect();
            var checkRect = GetCheckRect();

            if (IsLeftCheckAligned())
            {
                rect.X = checkRect.Right + StiScaleUI.I1;
                rect.Width -= checkRect.Width;
            }
            else
            {
                rect.Width -= (checkRect.Width + StiScaleUI.I2);
            }

            // At scale factors below 1.5 the text is lifted by one pixel.
            if (StiScaleUI.Factor < 1.5)
            {
                rect.Y--;
            }

            return rect;
        }

        /// <summary>
        /// Top, Middle and Bottom variants count alike; only the column matters.
        /// </summary>
        protected bool IsLeftCheckAligned()
        {
            return CheckAlign == ContentAlignment.TopLeft || CheckAlign == ContentAlignment.MiddleLeft || CheckAlign == ContentAlignment.BottomLeft;
        }

        protected bool IsRightCheckAligned()
        {
            return CheckAlign == ContentAlignment.TopRight || CheckAlign == ContentAlignment.MiddleRight || CheckAlign == ContentAlignment.BottomRight;
        }

        /// <summary>
        /// Used by every paint step that distinguishes focus.
        /// </summary>
        protected virtual bool GetFocused()
        {
            return Focused && AllowFocusedState;
        }

        #endregion

        #region Ctor

        /// <summary>
        /// Optimized double buffering avoids flicker from the layered paint steps. Setting Height
        /// goes through SetBoundsCore. RefreshThemeColors applies the theme because IsSystem is
        /// still false at this point.
        /// </summary>
        public StiCheckBox()
            : base()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            Height = StiUX.DefaultBoxHeight;
            
            RefreshThemeColors();
        }

        #endregion
    }
    #endregion
}
