/*
 * An owner-drawn Button for a wizard list. It shows a bold title in the upper half and an optional
 * Description in the lower half, over a themed background and border. OnPaint hands everything to
 * the base Button when IsSystem is set. Otherwise it paints the base look or only its background,
 * then PaintBackground, PaintText and PaintBorder, in that order, so the border lies on top.
 * Colors come from StiUX for the current ControlTheme, chosen by state: disabled, pressed, hovered
 * or focused. The appearance property setters repaint only when their value changes. SetBoundsCore
 * forces the standard button height inside a StiButtonPanel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiWizardAppsButton : Button, IStiVisualThemeControl, IStiControlTheme
    {
        #region Fields
        private StiControlTheme? controlTheme;
        private Color? controlAccentColor;
        #endregion

        #region Properties
        /// <summary>
        /// Passed to every StiUX color lookup; the setter calls RefreshThemeColors only when the
        /// value actually changes.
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

        public void RefreshThemeColors()
        {
        }

        /// <summary>
        /// When true, OnPaint draws the plain base Button and none of the custom background, text
        /// or border.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public bool IsSystem { get; set; } = false;

        /// <summary>
        /// Second line of text drawn below the title; null or empty draws nothing there.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(null)]
        public string Description { get; set; } = null;

        /// <summary>
        /// Passes through to the base; overridden only to hide it from the designer and
        /// serialization.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool AutoSize
        {
            get
            {
                return base.AutoSize;
            }
            set
            {
                base.AutoSize = value;
            }
        }

        private bool transparentBackground = false;
        /// <summary>
        /// When true and the button is enabled, not pressed and not hovered, the background color
        /// is Transparent instead of the BackFill color.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(false)]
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

        private StiFill backFill = StiFill.ButtonBackground;
        /// <summary>
        /// Source of the idle background color, resolved through StiFillHelper with the current
        /// theme; pressed, hovered and disabled states ignore it.
        /// </summary>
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

        private bool roundedBorder = true;
        /// <summary>
        /// When false, both background and border are drawn with radius 0 regardless of
        /// CornerRadius.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(true)]
        public bool RoundedBorder
        {
            get
            {
                return roundedBorder;
            }
            set
            {
                if (roundedBorder != value)
                {
                    roundedBorder = value;
                    Invalidate();
                }
            }
        }

        private float? cornerRadius;
        /// <summary>
        /// When null, the background falls back to DefaultButtonCornerRadius; the border helper
        /// receives the value as it is, null included.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float? CornerRadius
        {
            get
            {
                return cornerRadius;
            }
            set
            {
                if (cornerRadius != value)
                {
                    cornerRadius = value;
                    Invalidate();
                }
            }
        }

        private bool showBorder = false;
        /// <summary>
        /// When true and the border color is not Transparent, PaintBorder passes false as the
        /// enabled argument to the border helper.
        /// </summary>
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
        /// Always false, so the color methods below take their non-default palettes.
        /// </summary>
        private bool IsButtonDefault
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Virtual so subclasses can decide what counts as a toolbar host; here only a StiToolBar
        /// parent does.
        /// </summary>
        protected virtual bool IsOnToolbar
        {
            get
            {
                return Parent is StiToolBar;
            }
        }

        /// <summary>
        /// Focus is ignored on a toolbar, so a focused toolbar button keeps its normal border
        /// color.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected virtual bool IsFocused
        {
            get
            {
                return Focused && !IsOnToolbar;
            }
        }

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
        /// The getter always reports Flat and the setter forces the base style to Flat whatever
        /// value is assigned.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FlatStyle FlatStyle
        {
            get
            {
                return FlatStyle.Flat;
            }
            set
            {
                base.FlatStyle = FlatStyle.Flat;
            }
        }

        private bool isPressed;
        /// <summary>
        /// Read from the live cursor position on each call, so it is correct whenever painting
        /// happens.
        /// </summary>
        private bool IsMouseOver => ClientRectangle.Contains(PointToClient(Cursor.Position));

        /// <summary>
        /// Set by mouse down and cleared by mouse up; GetBackgroundColor reads it to choose the
        /// pressed color, and each change repaints.
        /// </summary>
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

        /// <summary>
        /// When true, the full base Button paint runs beneath the custom layers; when false, only
        /// the base background is painted.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool UsePaintInsteadPaintBackgroundDrawing { get; set; } = false;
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

        protected override void OnPaint(PaintEventArgs e)
        {
            // System buttons skip all custom layers and return after the base paint.
            if (IsSystem)
            {
                base.OnPaint(e);
                return;
            }

            if (UsePaintInsteadPaintBackgroundDrawing)
                base.OnPaint(e);
            else
                base.OnPaintBackground(e);

            Graphics g = e.Graphics;

            // Order matters: text goes over the background and the border last, so the border is
            // not covered.
            PaintBackground(g);
            PaintText(g);
            PaintBorder(g);
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Only the height is forced inside a StiButtonPanel; the requested width and position
            // are kept.
            if (this.Parent is StiButtonPanel)
            {
                height = StiUX.DefaultButtonHeight;
            }

            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected virtual void PaintBackground(Graphics g)
        {
            if (RoundedBorder)
            {
                // The same color lookup is used in both branches; only the corner radius differs.
                StiButtonHelper.DrawButtonBackground(g, ClientRectangle, GetBackgroundColor(), CornerRadius ?? StiUX.DefaultButtonCornerRadius);
            }
            else
            {
                StiButtonHelper.DrawButtonBackground(g, ClientRectangle, GetBackgroundColor(), 0);
            }
        }

        protected virtual void PaintText(Graphics g)
        {
            var foreColor = GetForegroundColor();

            var rect = this.ClientRectangle;

            // Layout example, if I2 is 2, I10 is 10 and I1 is 1: a 200 by 60 client area becomes
            // (2,2,196,56); the title gets (12,2,186,28) and the description (12,31,186,28), one
            // pixel below it and with the same size.
            rect.Inflate(-StiScaleUI.I2, -StiScaleUI.I2);

            Rectangle textRect = new Rectangle(
                rect.X + StiScaleUI.I10,
                rect.Y,
                rect.Width - StiScaleUI.I10,
                rect.Height / 2);

            Rectangle descriptionRect = new Rectangle(
                textRect.X,
                rect.Y + textRect.Height + StiScaleUI.I1,
                textRect.Width,
                textRect.Height);

            // The title uses a bold copy of Font, aligned bottom-left so it sits just above the
            // middle line; the copy is disposed after drawing.
            using (var titleFont = new Font(Font, FontStyle.Bold))
            using (var format = new StringFormat())
            {
                format.Alignment = StiButtonHelper.GetStringAlignment(ContentAlignment.BottomLeft);
                format.LineAlignment = StiButtonHelper.GetLineAlignment(ContentAlignment.BottomLeft);
                // Shows an ampersand in the text as an underlined mnemonic rather than printing
                // it.
                format.HotkeyPrefix = HotkeyPrefix.Show;
                // With AutoEllipsis on, the title stays on one line and is cut at a word boundary
                // with an ellipsis.
                if (AutoEllipsis)
                {
                    format.Trimming = StringTrimming.EllipsisWord;
                    format.FormatFlags |= StringFormatFlags.NoWrap;
                }

                StiDrawing.DrawString(g, Text, titleFont, foreColor, textRect, format);
            }

            // The description is aligned top-left so it starts just below the middle line, in the
            // normal Font and the same color as the title.
            if (!string.IsNullOrEmpty(Description))
            {
                using (var format = new StringFormat())
                {
                    format.Alignment = StiButtonHelper.GetStringAlignment(ContentAlignment.TopLeft);
                    format.LineAlignment = StiButtonHelper.GetLineAlignment(ContentAlignment.TopLeft);
                    format.HotkeyPrefix = HotkeyPrefix.Show;
                    if (AutoEllipsis)
                    {
                        format.Trimming = StringTrimming.EllipsisWord;
                        format.FormatFlags |= StringFormatFlags.NoWrap;
                    }

                    StiDrawing.DrawString(g, Description, Font, foreColor, descriptionRect, format);
                }
            }
        }

        protected virtual void PaintBorder(Graphics g)
        {
            // The enabled flag given to the border helper starts as Enabled and may be overridden
            // just below.
            bool enabled = this.Enabled;
            var borderColor = GetBorderColor();

            if (borderColor != Color.Transparent && ShowBorder)
                enabled = false;

            if (RoundedBorder)
            {
                // The helper gets the raw Focused state, while GetBorderColor uses IsFocused,
                // which is false on a toolbar.
                StiButtonHelper.DrawButtonBorder(
                    g,
                    ClientRectangle,
                    borderColor,
                    enabled,
                    Focused,
                    false,
                    DashStyle.Solid,
                    this.CornerRadius);
            }
            else
            {
                StiButtonHelper.DrawButtonBorder(
                    g,
                    ClientRectangle,
                    borderColor,
                    enabled,
                    Focused,
                    false,
                    DashStyle.Solid,
                    0);
            }
        }

        /// <summary>
        /// Returns the first match in this order: disabled, pressed, mouse over, then either the
        /// BackFill color or Transparent when TransparentBackground is set.
        /// </summary>
        private Color GetBackgroundColor()
        {
            if (IsButtonDefault)
            {
                if (!Enabled)
                {
                    return StiUX.GetButtonBackgroundActiveDisabled(this.ControlTheme);
                }
                else if (IsPressed)
                {
                    return StiUX.GetButtonBackgroundActivePressed(this.ControlTheme);
                }
                else if (IsMouseOver)
                {
                    return StiUX.GetButtonBackgroundActiveMouseOver(this.ControlTheme);
                }
                else if (!TransparentBackground)
                {
                    return StiUX.GetButtonBackgroundActive(this.ControlTheme);
                }
                else
                {
                    return Color.Transparent;
                }
            }
            else
            {
                if (!Enabled)
                {
                    return StiUX.GetButtonBackgroundDisabled(this.ControlTheme);
                }
                else if (IsPressed)
                {
                    return StiUX.GetButtonBackgroundPressed(this.ControlTheme);
                }
                else if (IsMouseOver)
                {
                    return StiUX.GetButtonBackgroundMouseOver(this.ControlTheme);
                }
                else if (!TransparentBackground)
                {
                    return StiFillHelper.GetColor(BackFill, this.ControlTheme);
                }
                else
                {
                    return Color.Transparent;
                }
            }
        }

        /// <summary>
        /// Text color depends only on Enabled; pressed and hover states don't change it.
        /// </summary>
        private Color GetForegroundColor()
        {
            if (IsButtonDefault)
            {
                if (!Enabled)
                {
                    return StiUX.GetButtonForegroundActiveDisabled(this.ControlTheme);
                }
                else
                {
                    return StiUX.GetButtonForegroundActive(this.ControlTheme);
                }
            }
            else
            {
                if (!Enabled)
                {
                    return StiUX.GetButtonForegroundDisabled(this.ControlTheme);
                }
                else
                {
                    return StiUX.GetButtonForeground(this.ControlTheme);
                }
            }
        }

        /// <summary>
        /// Disabled wins over focus; a focused button uses the focused border color, and every
        /// other enabled case uses the plain border color.
        /// </summary>
        protected virtual Color GetBorderColor()
        {
            if (!Enabled)
            {
                return StiUX.GetButtonBorderDisabled(this.ControlTheme);
            }
            else if (IsFocused && IsButtonDefault)
            {
                return StiUX.GetButtonBorderActiveFocused(this.ControlTheme);
            }
            else if (IsFocused && !IsButtonDefault)
            {
                return StiUX.GetButtonBorderFocused(this.ControlTheme);
            }
            else
            {
                return StiUX.GetButtonBorder(this.ControlTheme);
            }
        }
        #endregion
        public StiWizardAppsButton() : base()
        {
            this.RefreshThemeColors();
            // Double buffering avoids flicker from the layered background, text and border
            // drawing.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}
