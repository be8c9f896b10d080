/*
 * A themed radio button that paints itself unless IsSystem is set, in which case standard WinForms
 * painting is used. With Appearance.Normal it draws an anti-aliased circle and the text; otherwise
 * it draws a button-style background, text, image and border through StiButtonHelper. Colours come
 * from StiUX for the current ControlTheme and are chosen from Enabled, pressed, hover, Checked and
 * Focused. The pressed and hover setters repaint only when their value changes. Hover counts only
 * over a lazily measured text area, and SetBoundsCore applies the fixed height and optional auto
 * width on every size change.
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
    [ToolboxItem(false)]
    public class StiRadioButton : RadioButton,
        IStiVisualThemeControl,
        IStiControlTheme
    {
        #region Fields
        private StiControlTheme? controlTheme = null;
        private Color? controlAccentColor = null;
        /// <summary>
        /// Empty means the area has not been measured yet. RefreshIsMouseOver measures it on
        /// demand, and text or font changes reset it.
        /// </summary>
        private Rectangle contentAreaRectangle = Rectangle.Empty;
        private bool autoWidth = false;

        private bool isMouseOver = false;
        private bool isPressed = false;
        #endregion

        #region Properties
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
                    RefreshThemeColors();
                }
            }
        }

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
        /// With IsSystem set, the stored colours are left alone. Otherwise the base fore colour
        /// comes from the theme and the base back colour is set to Transparent, which the
        /// constructor's style permits.
        /// </summary>
        public virtual void RefreshThemeColors()
        {
            if (!IsSystem)
            {
                base.ForeColor = StiUX.GetInputForeground(ControlTheme);
                base.BackColor = Color.Transparent;
            }
        }

        [Category(StiPropertyCategories.Stimulsoft)]
        [DefaultValue(false)]
        public bool IsSystem { get; set; } = false;

        [Category(StiPropertyCategories.Stimulsoft)]
        [DefaultValue(true)]
        public virtual bool FixedHeight { get; set; } = true;

        [Category(StiPropertyCategories.Stimulsoft)]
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
        /// The getter ignores the stored value and always returns the theme foreground; the setter
        /// writes only the base value.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor
        {
            get
            {
                return StiUX.GetInputForeground(ControlTheme);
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
            // Always Transparent; assignments are discarded.
            get
            {
                return Color.Transparent;
            }
            set
            {

            }
        }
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

        private bool IsPressed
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

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new FlatStyle FlatStyle
        {
            // These new members hide the base ones only for callers typed as StiRadioButton or a
            // subclass. Through a RadioButton reference, the base property is still reached and
            // can be set.
            get
            {
                return base.FlatStyle;
            }
            set
            {

            }
        }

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
        #endregion

        #region Events
        protected override void OnPaddingChanged(EventArgs e)
        {
            base.OnPaddingChanged(e);
            // Padding is part of GetCalculatedWidth, so a padding change recomputes the auto
            // width.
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
            // Hover is re-evaluated on every move because the active area can be narrower than the
            // control. A cursor on the empty right part does not count as hover.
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
        #endregion

        #region Handlers
        protected override void OnPaint(PaintEventArgs e)
        {
            if (IsSystem)
            {
                base.OnPaint(e);
                return;
            }

            base.OnPaintBackground(e);
            var g = e.Graphics;

            if (Appearance == Appearance.Normal)
            {
                PaintRadioButton(g);
            }
            else
            {
                PaintButton(g);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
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
            RefreshAutoWidth();
        }
        #endregion

        #region Methods
        private void RefreshIsMouseOver()
        {
            if (contentAreaRectangle.IsEmpty)
                RefreshContentArea();

            // The cursor position is converted to client coordinates and tested against the
            // content area.
            IsMouseOver = contentAreaRectangle.Contains(PointToClient(Cursor.Position));
        }

        private void RefreshContentArea()
        {
            using (CreateGraphics())
            {
                // The area starts at x=0 and spans the measured text width plus StiScaleUI.I16,
                // using the control's height at the time of measuring. For example, text 50 wide
                // gives an area 50 + I16 wide.
                var sizeText = TextRenderer.MeasureText(Text, Font);
                contentAreaRectangle = new Rectangle(0, 0, sizeText.Width + StiScaleUI.I16, Height);
            }
        }

        private void ResetContentArea()
        {
            // Forces the next hover test to re-measure the area.
            contentAreaRectangle = Rectangle.Empty;
        }

        protected override void SetBoundsCore(
            int x, 
            int y, 
            int width, 
            int height, 
            BoundsSpecified specified)
        {
            // The height is forced whatever was requested. Docked top or bottom inside a
            // StiToolBar, it takes the toolbar's dockable height. Docked top or bottom in another
            // parent, it takes the parent's height minus its vertical padding, so a 40-high parent
            // with padding 4 and 4 gives 32. In every other case it uses StiUX.DefaultBoxHeight.
            if (FixedHeight)
            {
                bool isDockStyleTopOrBottom = Dock == DockStyle.Top || Dock == DockStyle.Bottom;

                if (isDockStyleTopOrBottom && (Parent is StiToolBar stiToolBar))
                    height = stiToolBar.GetDockableRectangle().Height;

                else if (isDockStyleTopOrBottom && Parent != null)
                    height = Parent.Height - Parent.Padding.Top - Parent.Padding.Bottom;

                else
                    height = StiUX.DefaultBoxHeight;
            }

            // Width requests are overridden too while AutoWidth is on, so the measured width
            // always wins.
            if (AutoWidth)
                width = GetCalculatedWidth();

            base.SetBoundsCore(
                x,
                y,
                width,
                height,
                specified);
        }

        protected virtual int GetCalculatedWidth()
        {
            // Measured text width, plus a StiScaleUI.I4 gap, plus StiUX.DefaultCheckBoxSize for
            // the glyph, plus left and right padding.
            return TextRenderer.MeasureText(Text, Font).Width +
                StiScaleUI.I4 +
                StiUX.DefaultCheckBoxSize +
                Padding.Left +
                Padding.Right;
        }

        private void RefreshAutoWidth()
        {
            // Assigning Width goes through SetBoundsCore, which also applies the FixedHeight rule.
            if (AutoWidth)
                Width = GetCalculatedWidth();
        }
        #endregion

        #region PaintMethods
        private void PaintButton(Graphics g)
        {
            // Order matters: background first, text and image over it, and the border last so it
            // sits on top.
            PaintBackground(g);
            PaintText(g);
            PaintImage(g);
            PaintBorder(g);
        }

        private void PaintRadioButton(Graphics g)
        {
            PaintCheck(g);
            PaintText(g);
        }

        private void PaintCheck(Graphics g)
        {
            // The previous smoothing mode is restored in finally, so later painting on the same
            // Graphics is not left anti-aliased, even if drawing throws.
            var previousSmoothingMode = g.SmoothingMode;
            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                var rect = GetCheckRect();
                var bkColor = GetCheckBackground();

                // The outline uses the focus-aware colour and is StiScaleUI.I2 thick when focused,
                // otherwise I1. The dot brush passes allowFocused false, so focus never changes
                // the dot colour.
                using (var pn = new Pen(GetCheckForeground(true), Focused ? StiScaleUI.I2 : StiScaleUI.I1))
                using (var bkBrush = new SolidBrush(bkColor))
                using (var sbBrush = new SolidBrush(GetCheckForeground(false)))
                {
                    g.FillEllipse(bkBrush, rect);
                    g.DrawEllipse(pn, rect);

                    if (Checked)
                    {
                        // The dot is the circle shrunk by StiScaleUI.I3 on every side: a circle of
                        // size s gives a dot of size s − 2·I3.
                        rect.Inflate(-StiScaleUI.I3, -StiScaleUI.I3);
                        g.FillEllipse(sbBrush, rect);
                    }
                }
            }
            finally
            {
                g.SmoothingMode = previousSmoothingMode;
            }
        }

        protected virtual void PaintBackground(Graphics g)
        {
            StiButtonHelper.DrawButtonBackground(g, ClientRectangle, GetBackgroundColor());
        }

        protected virtual void PaintText(Graphics g)
        {
            // Null, empty or whitespace text draws nothing.
            if (string.IsNullOrWhiteSpace(Text))
                return;

            var color = GetForegroundColor();
            // StiButtonHelper turns AutoEllipsis and TextAlign into TextRenderer flags.
            var flags = StiButtonHelper.GetTextWordWrapping(AutoEllipsis) | StiButtonHelper.GetTextAlign(TextAlign);
            var rect = GetTextRect();

            TextRenderer.DrawText(g, Text, Font, rect, color, flags);
        }

        protected virtual void PaintImage(Graphics g)
        {
            StiButtonHelper.DrawButtonImage(g, ClientRectangle, Image, Enabled);
        }

        protected virtual void PaintBorder(Graphics g)
        {
            StiButtonHelper.DrawButtonBorder(g, ClientRectangle, GetBorderColor(), Enabled, Focused, Checked);
        }
        #endregion

        #region GetColorMethods
        /// <summary>
        /// The first match wins: disabled, pressed, hover, checked, then the plain background.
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

            return StiUX.GetButtonBackground(ControlTheme);
        }

        protected virtual Color GetForegroundColor()
        {
            if (!Enabled)
                return StiUX.GetButtonForegroundDisabled(ControlTheme);

            return StiUX.GetButtonForeground(ControlTheme);
        }

        protected virtual Color GetBorderColor()
        {
            if (!Enabled)
                return StiUX.GetButtonBorderDisabled(ControlTheme);

            if (Checked)
                return StiUX.GetButtonBorderChecked(ControlTheme);

            if (Focused)
                return StiUX.GetButtonBorderFocused(ControlTheme);

            return StiUX.GetButtonBorder(ControlTheme);
        }

        /// <summary>
        /// The circle fill reacts only to hover; enabled, pressed and checked states do not change
        /// it.
        /// </summary>
        protected virtual Color GetCheckBackground()
        {
            if (IsMouseOver)
                return StiUX.GetCheckBackgroundMouseOver(ControlTheme);

            return StiUX.GetCheckBackground(ControlTheme);
        }

        /// <summary>
        /// Priority is disabled, pressed, focused (only when allowFocused is true), hover, then the
        /// normal check border.
        /// </summary>
        protected virtual Color GetCheckForeground(bool allowFocused)
        {
            if (!Enabled)
                return StiUX.GetCheckBorderDisabled(ControlTheme);

            if (IsPressed)
                return StiUX.GetCheckBorderPressed(ControlTheme);

            if (Focused && allowFocused)
                return StiUX.GetCheckBorderFocused(ControlTheme);

            if (IsMouseOver)
                return StiUX.GetCheckBorderMouseOver(ControlTheme);

            return StiUX.GetCheckBorder(ControlTheme);
        }
        #endregion

        #region ElementRects
        protected Rectangle GetClientRect()
        {
            // ClientRectangle shrunk by Padding. For example, 100×24 with padding 2 on every side
            // gives (2, 2, 96, 20).
            var rect = ClientRectangle;
            rect.X = rect.X + Padding.Left;
            rect.Width = rect.Width - (Padding.Left + Padding.Right);
            rect.Y = rect.Y + Padding.Top;
            rect.Height = rect.Height - (Padding.Top + Padding.Bottom);

            return rect;
        }

        private Rectangle GetCheckRect()
        {
            var rectClient = GetClientRect();
            var size = StiUX.DefaultRadioButtonSize;

            // The glyph sits StiScaleUI.I2 in from the padded edge on its side. Its top is (padded
            // bottom − size) / 2: with a bottom of 24 and a size of 14, y = (24 − 14) / 2 = 5.
            if (IsLeftCheckAligned())
            {
                return new Rectangle(
                    rectClient.X + StiScaleUI.I2,
                    (rectClient.Bottom - size) / 2,
                    size,
                    size);
            }
            else
            {
                return new Rectangle(
                    rectClient.Right - size - StiScaleUI.I2,
                    (rectClient.Bottom - size) / 2,
                    size,
                    size);
            }
        }

        private Rectangle GetTextRect()
        {
            // Button appearance has no check glyph, so the text uses the whole padded area.
            if (Appearance != Appearance.Normal)
                return GetClientRect();

            var rect = GetClientRect();
            var rectCheck = GetCheckRect();

            // On the left, the text starts StiScaleUI.I2 past the glyph, while the width shrinks
            // only by the glyph width. On the right, the width shrinks by the glyph width plus I2.
            if (IsLeftCheckAligned())
            {
                rect.X = rectCheck.Right + StiScaleUI.I2;
                rect.Width -= rectCheck.Width;
            }
            else
            {
                rect.Width -= rectCheck.Width + StiScaleUI.I2;
            }

            return rect;
        }

        private bool IsLeftCheckAligned()
        {
            // Only the three left alignments count as left; centre and right alignments all put
            // the check on the right.
            return (CheckAlign == ContentAlignment.MiddleLeft) || (CheckAlign == ContentAlignment.TopLeft) || (CheckAlign == ContentAlignment.BottomLeft);
        }
        #endregion

        #region Constructors
        public StiRadioButton()
        {
            // Must come before RefreshThemeColors, which assigns Color.Transparent to the base
            // BackColor. WinForms throws on a transparent back colour without this style.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // Goes through SetBoundsCore, so the FixedHeight and AutoWidth rules apply from the
            // start.
            Height = StiUX.DefaultBoxHeight;
            RefreshThemeColors();
        }
        #endregion
    }
}
