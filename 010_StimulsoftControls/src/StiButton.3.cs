/*
 * A WinForms button that draws itself: unless IsSystem is set, OnPaint stacks four layers over the
 * base background, in order background, text, image and border. Each color comes from StiUX or
 * StiFillHelper for the current ControlTheme and is chosen by state: disabled first, then pressed,
 * then hover, then the resting color. The set of colors used depends on whether the button counts
 * as the form's default. Property setters act only when the value changes, then either repaint or
 * recompute the width. SetBoundsCore overrides the requested height and width on every bounds
 * change, so FixedHeight, AutoWidth and a StiButtonPanel parent win over sizes set by layout or
 * the designer.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiButton : Button, IStiVisualThemeControl, IStiControlTheme
    {
        #region IStiControlTheme
        /// <summary>
        /// Theme passed to every color lookup in this class; assigning a different value calls
        /// RefreshThemeColors.
        /// </summary>
        private StiControlTheme? controlTheme = null;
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
                    this.RefreshThemeColors();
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

        public void RefreshThemeColors()
        {

        }
        #endregion

        /// <summary>
        /// When true, OnPaint hands everything to the base Button, so none of the fills, theme
        /// colors or borders below are drawn.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public bool IsSystem { get; set; }

        /// <summary>
        /// Makes the button use the "Active" color set even when it is not the form's AcceptButton;
        /// read through IsButtonDefault.
        /// </summary>
        private bool isDefaultState;
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public virtual bool IsDefaultState
        {
            get 
            {
                return this.isDefaultState;
            }
            set 
            {
                if (this.isDefaultState != value)
                {
                    this.isDefaultState = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Turning this on snaps Height to StiUX.DefaultButtonHeight at once, and SetBoundsCore
        /// keeps overriding later height requests; turning it off leaves the current height as it
        /// is.
        /// </summary>
        private bool fixedHeight;
        [Category("Stimulsoft")]
        [DefaultValue(false)]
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
                    if (value)
                        Height = StiUX.DefaultButtonHeight;
                    Invalidate();
                }
            }
        }
        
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

        private bool autoWidth;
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
        /// Applies only in the last branch of GetBackgroundColor, so the disabled, pressed and
        /// hover colors still paint over a transparent button.
        /// </summary>
        private bool transparentBackground;
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public virtual bool TransparentBackground
        {
            get
            {
                return this.transparentBackground;
            }
            set
            {
                if (this.transparentBackground != value)
                {
                    this.transparentBackground = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Resting fill for a non-default button; a default button uses the Active background
        /// instead.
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
        /// When set, the whole surface is cleared to this color before the button shape is drawn,
        /// so the area outside the rounded corners shows it.
        /// </summary>
        private StiFill? backgroundFill = null;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiFill? BackgroundFill
        {
            get
            {
                return this.backgroundFill;
            }
            set
            {
                if (this.backgroundFill != value)
                {
                    this.backgroundFill = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// When false, a radius of 0 goes to both the background and the border, and CornerRadius
        /// is ignored.
        /// </summary>
        private bool roundedBorder = true;
        [Category("Stimulsoft")]
        [DefaultValue(true)]
        public bool RoundedBorder
        {
            get
            {
                return this.roundedBorder;
            }
            set
            {
                if (this.roundedBorder != value)
                {
                    this.roundedBorder = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Combined with Focused, not IsFocused, for the focus flag given to DrawButtonBorder, so
        /// focused toolbar buttons still pass true.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(true)]
        public virtual bool HotFocus { get; set; } = true; 

        /// <summary>
        /// When null, the background uses StiUX.DefaultButtonCornerRadius, while PaintBorder passes
        /// null through unchanged.
        /// </summary>
        private float? cornerRadius = null;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float? CornerRadius
        {
            get
            {
                return this.cornerRadius;
            }
            set
            {
                if (this.cornerRadius != value)
                {
                    this.cornerRadius = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// When true and the border color is not Transparent, PaintBorder passes false as the
        /// enabled argument to DrawButtonBorder.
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
                if (this.showBorder != value)
                {
                    this.showBorder = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Given in unscaled units; GetCalculatedWidth scales it with StiScaleUI.I before comparing
        /// it with the measured width.
        /// </summary>
        private int minAutoWidth = 0;
        [DefaultValue(0)]
        [Category("Stimulsoft")]
        public virtual int MinAutoWidth
        {
            get
            {
                return this.minAutoWidth;
            }
            set
            {
                if (this.minAutoWidth != value)
                {
                    this.minAutoWidth = value;
                    RefreshAutoWidth();
                }
            }
        }
        
        /// <summary>
        /// True when the owning form's AcceptButton is this button or IsDefaultState is set; with
        /// no form, FindForm yields null and only IsDefaultState decides.
        /// </summary>
        private bool IsButtonDefault
        {
            get
            {
                return FindForm()?.AcceptButton == this || IsDefaultState;
            }
        }

        /// <summary>
        /// Checks only the direct parent, so a button nested deeper inside a StiToolBar does not
        /// count.
        /// </summary>
        protected virtual bool IsOnToolbar
        {
            get
            {
                return Parent is StiToolBar;
            }
        }

        /// <summary>
        /// Leaves out toolbar buttons, so GetBorderColor gives them the plain border even while
        /// they have focus.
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
        /// The getter always reports Flat and the setter ignores its value, so the base button
        /// stays flat whatever is assigned.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new FlatStyle FlatStyle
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

        /// <summary>
        /// Read from the live cursor position at paint time, not tracked through enter and leave
        /// events, so the hover color matches where the cursor is when a repaint happens.
        /// </summary>
        private bool IsMouseOver
        {
            get
            {
                return ClientRectangle.Contains(PointToClient(Cursor.Position));
            }
        }

        private bool isPressed;
        /// <summary>
        /// Set on a press with any mouse button and cleared on release; only a change triggers a
        /// repaint.
        /// </summary>
        private bool IsPressed
        {
            get
            {
                return this.isPressed;
            }
            set
            {
                if (this.isPressed != value)
                {
                    this.isPressed = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Chooses whether the full base OnPaint or only OnPaintBackground runs beneath the custom
        /// layers.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool UsePaintInsteadPaintBackgroundDrawing { get; set; }

        public event EventHandler MouseActivate;
        /// <summary>
        /// Raises MouseActivate when the message id equals 0x21; the message is passed to the base
        /// handler in every case, after the event.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x21)
            {
                if (MouseActivate != null)
                    MouseActivate(this, EventArgs.Empty);
            }
            base.WndProc(ref m);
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
        /// Text, font and size changes all go through RefreshAutoWidth, so an auto-width button
        /// re-measures itself.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            RefreshAutoWidth();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            RefreshAutoWidth();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            RefreshAutoWidth();
        }

        /// <summary>
        /// The border is drawn last, so it sits on top of the image and text.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (IsSystem)
            {
                base.OnPaint(e);
                return;
            }

            if (UsePaintInsteadPaintBackgroundDrawing)
                base.OnPaint(e);
            else
                base.OnPaintBackground(e);

            var g = e.Graphics;
            PaintBackground(g);
            PaintText(g);
            PaintImage(g);
            PaintBorder(g);
        }

        /// <summary>
        /// Runs for every bounds change, including layout, docking and the designer. With
        /// FixedHeight and docking to Left or Right, the height fills the toolbar's dockable
        /// rectangle or the parent's height minus its vertical padding (parent 40 with padding 4
        /// and 4 gives 32); with no parent it falls back to the default. A StiButtonPanel parent
        /// forces the default height even without FixedHeight. AutoWidth replaces the width here
        /// even when Text is empty.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (FixedHeight)
            {
                var isVerticalDock = Dock == DockStyle.Left || Dock == DockStyle.Right;
                if (isVerticalDock)
                {
                    var toolbar = Parent as StiToolBar;
                    if (toolbar != null)
                        height = toolbar.GetDockableRectangle().Height;
                    else
                        height = Parent?.Height - Parent?.Padding.Top - Parent?.Padding.Bottom ?? StiUX.DefaultButtonHeight;
                }
                else
                    height = StiUX.DefaultButtonHeight;
            }

            if (Parent is StiButtonPanel)
                height = StiUX.DefaultButtonHeight;

            if (AutoWidth)
                width = GetCalculatedWidth();
            
            base.SetBoundsCore(x, y, width, height, specified);            
        }

        /// <summary>
        /// Draws a background whose color is chosen by GetBackgroundColor, with the corner radius
        /// set by RoundedBorder and CornerRadius.
        /// </summary>
        protected virtual void PaintBackground(Graphics g)
        {
            if (BackgroundFill != null)
                g.Clear(StiFillHelper.GetColor(BackgroundFill.Value, ControlTheme));

            if (RoundedBorder)
                StiButtonHelper.DrawButtonBackground(g, ClientRectangle, GetBackgroundColor(), CornerRadius ?? StiUX.DefaultButtonCornerRadius);
            else
                StiButtonHelper.DrawButtonBackground(g, ClientRectangle, GetBackgroundColor(), 0f);
        }

        /// <summary>
        /// Shrinks the client area by StiScaleUI.I2 on every side so the text does not touch the
        /// border.
        /// </summary>
        protected virtual void PaintText(Graphics g)
        {
            var clientRectangle = ClientRectangle;
            clientRectangle.Inflate(-StiScaleUI.I2, -StiScaleUI.I2);
            PaintText(g, clientRectangle);
        }

        /// <summary>
        /// The text is drawn in the foreground color for the current state, with its position taken
        /// from TextAlign. HotkeyPrefix.Show draws the &amp; mnemonic as an underline. With
        /// AutoEllipsis the text stays on one line and is trimmed at a word with an ellipsis.
        /// </summary>
        protected virtual void PaintText(Graphics g, Rectangle rect)
        {
            var color = GetForegroundColor();

            using (var stringFormat = new StringFormat())
            {
                stringFormat.Alignment = StiButtonHelper.GetStringAlignment(TextAlign);
                stringFormat.LineAlignment = StiButtonHelper.GetLineAlignment(TextAlign);
                stringFormat.HotkeyPrefix = HotkeyPrefix.Show;
                if (AutoEllipsis)
                {
                    stringFormat.Trimming = StringTrimming.EllipsisWord;
                    stringFormat.FormatFlags |= StringFormatFlags.NoWrap;
                }
                
                StiDrawing.DrawString(g, Text, Font, color, rect, stringFormat);
            }
        }

        /// <summary>
        /// The image uses the whole client rectangle and ImageAlign, independent of the text inset,
        /// and the Enabled state is passed along.
        /// </summary>
        protected virtual void PaintImage(Graphics g)
        {
            StiButtonHelper.DrawButtonImage(g, ClientRectangle, Image, ImageAlign, Enabled);
        }

        /// <summary>
        /// Draws the border in the color GetBorderColor picks, with a rounded or square outline set
        /// by RoundedBorder.
        /// </summary>
        protected virtual void PaintBorder(Graphics g)
        {
            var isEnable = Enabled;
            var borderColor = GetBorderColor();
            if (borderColor != Color.Transparent && ShowBorder)
                isEnable = false;

            if (RoundedBorder)
                StiButtonHelper.DrawButtonBorder(g, ClientRectangle, borderColor, isEnable, (Focused && HotFocus), false, DashStyle.Solid, CornerRadius);
            else
                StiButtonHelper.DrawButtonBorder(g, ClientRectangle, borderColor, isEnable, (Focused && HotFocus), false, DashStyle.Solid, new float?(0f));
        }

        protected virtual int GetCalculatedWidth()
        {
            var width = TextRenderer.MeasureText(Text, Font).Width + StiScaleUI.I(24);
            return (StiScaleUI.I(MinAutoWidth) > width) ? StiScaleUI.I(MinAutoWidth) : width;
        }

        /// <summary>
        /// Skips empty text, so a blank button keeps its width here, although SetBoundsCore still
        /// applies AutoWidth on the next bounds change.
        /// </summary>
        private void RefreshAutoWidth()
        {
            if (AutoWidth && !string.IsNullOrEmpty(Text)) 
                Width = GetCalculatedWidth();
        }

        /// <summary>
        /// Checks states in a fixed order: disabled beats pressed, pressed beats hover, and hover
        /// beats the resting color or transparency. The default and non-default branches differ
        /// only in their palette; the non-default resting color comes from BackFill.
        /// </summary>
        private Color GetBackgroundColor()
        {
            if (IsButtonDefault)
            {
                if (!Enabled)
                    return StiUX.GetButtonBackgroundActiveDisabled(ControlTheme);
                if (IsPressed)
                    return StiUX.GetButtonBackgroundActivePressed(ControlTheme);
                if (IsMouseOver)
                    return StiUX.GetButtonBackgroundActiveMouseOver(ControlTheme);
                if (!TransparentBackground)
                    return StiUX.GetButtonBackgroundActive(ControlTheme);
                return Color.Transparent;
            }
            else
            {
                if (!Enabled)
                    return StiUX.GetButtonBackgroundDisabled(ControlTheme);
                if (IsPressed)
                    return StiUX.GetButtonBackgroundPressed(ControlTheme);
                if (IsMouseOver)
                    return StiUX.GetButtonBackgroundMouseOver(ControlTheme);
                if (!TransparentBackground)
                    return StiFillHelper.GetColor(BackFill, ControlTheme);
                return Color.Transparent;
            }
        }

        /// <summary>
        /// Depends only on whether the button is the default and whether it is enabled; pressing
        /// and hovering do not change the text color.
        /// </summary>
        protected Color GetForegroundColor()
        {
            if (IsButtonDefault)
            {
                if (!Enabled)
                    return StiUX.GetButtonForegroundActiveDisabled(ControlTheme);
                return StiUX.GetButtonForegroundActive(ControlTheme);
            }
            else
            {
                if (!Enabled)
                    return StiUX.GetButtonForegroundDisabled(ControlTheme);
                return StiUX.GetButtonForeground(ControlTheme);
            }
        }

        /// <summary>
        /// Disabled wins over focus. A focused default button gets the active focused border,
        /// another focused button gets the plain focused border, and all other cases get the normal
        /// border.
        /// </summary>
        protected virtual Color GetBorderColor()
        {
            if (!Enabled)
                return StiUX.GetButtonBorderDisabled(ControlTheme);

            if (IsFocused && IsButtonDefault)
                return StiUX.GetButtonBorderActiveFocused(ControlTheme);

            if (IsFocused && !IsButtonDefault)
                return StiUX.GetButtonBorderFocused(ControlTheme);

            return StiUX.GetButtonBorder(ControlTheme);
        }

        /// <summary>
        /// Double buffering lets the several paint layers reach the screen as one frame instead of
        /// flickering in turn.
        /// </summary>
        public StiButton()
        {
            RefreshThemeColors();
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }
    }
}
