/*
 * A themed WinForms button that paints all of its own background, text, image, border and optional
 * drop-down arrow, taking its colours from StiUX for the current ControlTheme. Theme and accent
 * changes are pushed down to sub-items and then into the underlying ButtonItem's custom colours.
 * Sizing is handled in SetBoundsCore: FixedHeight forces the height, and AutoWidth swaps in a
 * width computed from text, image and arrow. Changes to Text, Font, Image, size or MinAutoWidth
 * call RefreshAutoWidth, so the computed width follows the content. OnPaint draws the layers in a
 * fixed order, and each later layer is drawn over the earlier ones.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Win.DotNetBar;

namespace Stimulsoft.Report.Win.Controls
{
    /// <summary>
    /// Represents the styled button control.
    /// </summary>
    [ToolboxItem(false)]
    public class StiButtonX : ButtonX, IStiVisualThemeControl, IStiSurfaceBackground, IStiControlTheme
    {
        #region ControlTheme

        /// <summary>
        /// Gets or sets the ControlTheme property value for the current control and all child controls.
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
                // Setting the same value again does nothing, so children are not updated and theme
                // colours are not re-applied.
                if (controlTheme != value)
                {
                    controlTheme = value;

                    // Only sub-items that implement IStiControlTheme get the new theme. Other
                    // items keep whatever they had.
                    foreach (IStiControlTheme item in SubItems.Cast<BaseItem>().Where(i => i is IStiControlTheme).Cast<IStiControlTheme>())
                    {
                        item.ControlTheme = value;
                    }

                    // The children are updated before this control's own ButtonItem colours are
                    // refreshed from the new theme.
                    RefreshThemeColors();
                }
            }
        }
        private StiControlTheme? controlTheme;

        /// <summary>
        /// Gets or sets the ControlAccentColor property value for the current control and all child controls.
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
                // Same pattern as ControlTheme: the accent goes to theme-aware sub-items, then
                // colours are refreshed. RefreshThemeColors reads only ControlTheme, so the accent
                // itself is not passed to ButtonItem here.
                if (controlAccentColor != value)
                {
                    controlAccentColor = value;

                    foreach (IStiControlTheme item in SubItems.Cast<BaseItem>().Where(i => i is IStiControlTheme).Cast<IStiControlTheme>())
                    {
                        item.ControlAccentColor = value;
                    }

                    RefreshThemeColors();
                }
            }
        }
        private Color? controlAccentColor;

        /// <summary>
        /// Copies the theme's background, item background, item border and separator colours into
        /// the ButtonItem's custom colour slots. Because it is public, it can be called again
        /// without changing the theme.
        /// </summary>
        public void RefreshThemeColors()
        {
            ButtonItem.CustomBackground = StiUX.GetBackground(ControlTheme);
            ButtonItem.CustomItemBackground = StiUX.GetItemBackground(ControlTheme);
            ButtonItem.CustomItemBorder = StiUX.GetItemBorder(ControlTheme);
            ButtonItem.CustomItemSeparator = StiUX.GetItemSeparator(ControlTheme);
        }

        #endregion

        #region ISurfaceBackground

        /// <summary>
        /// Gets or sets the SurfaceColor property value for the current control and all child controls.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color? SurfaceColor
        {
            get
            {
                return surfaceColor;
            }
            set
            {
                // A non-null SurfaceColor takes the place of FillBackground when PaintBackground
                // clears the control.
                if (surfaceColor != value)
                {
                    surfaceColor = value;
                    Invalidate();
                }
            }
        }
        private Color? surfaceColor;

        #endregion

        /// <summary>
        /// Draw the border of the InputControl, TextBoxControl, ComboBox and other controls.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public virtual bool InputBorder
        {
            get
            {
                return this.inputBorder;
            }
            set
            {
                if (this.inputBorder != value)
                {
                    this.inputBorder = value;
                    Invalidate();
                }
            }
        }
        private bool inputBorder;

        /// <summary>
        /// Can the Focus property of this button be set to true
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(true)]
        public virtual bool Focusable { get; set; } = true;

        /// <summary>
        /// Gets or sets a height of the control by a StiUX.DefaultButtonHeight.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(false)]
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

                    // Turning the flag on snaps the height to the default at once. Turning it off
                    // keeps the current height. While it is on, SetBoundsCore enforces the height
                    // on every bounds change.
                    if (value) Height = StiUX.DefaultButtonHeight;

                    Invalidate();
                }
            }
        }
        private bool fixedHeight;
        /// <summary>
        /// True only when the arrow is shown with no text, no image and a width under the scaled 30
        /// pixels. In that case GetDownButtonRect gives the arrow the whole client area.
        /// </summary>
        private bool IsArrowOnly => ShowArrow && string.IsNullOrEmpty(Text) && Image == null
            && Width < StiScaleUI.I(30);
        /// <summary>
        /// True for any button without an arrow and with empty text, whether or not an image is
        /// set.
        /// </summary>
        private bool IsImageOnly => ShowArrow == false && string.IsNullOrEmpty(Text);
        private bool IsImageWithArrow => ShowArrow && string.IsNullOrEmpty(Text);
        protected virtual bool IsOnToolbar => Parent is StiToolBar;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected virtual bool IsFocused
        {
            get
            {
                // A button counts as focused only if it has input focus, is not on a StiToolBar
                // and is Focusable. In the code shown, Focusable has no other effect than this.
                return Focused && IsOnToolbar == false && Focusable;
            }
        }


        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public override bool AutoSize
        {
            get
            {
                // The getter always reports false, so callers never see automatic sizing. The
                // setter still passes the value to the base class.
                return false;
            }
            set
            {
                base.AutoSize = value;
            }
        }

        [DefaultValue(0)]
        [Category("Stimulsoft")]
        public virtual int MinAutoWidth
        {
            get
            {
                return minAutoWidth;
            }
            set
            {
                // The minimum is scaled through StiScaleUI.I before it is compared with the
                // computed width.
                if (minAutoWidth != value)
                {
                    minAutoWidth = value;
                    RefreshAutoWidth();
                }
            }
        }
        private int minAutoWidth;

        public override Image Image
        {
            get
            {
                return base.Image;
            }
            set
            {
                // Assigning the same image object again does not recompute the width.
                if (base.Image != value)
                {
                    base.Image = value;
                    RefreshAutoWidth();
                }
            }
        }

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
                    // Switching AutoWidth on resizes the button at once. Switching it off keeps
                    // the width it last had.
                    autoWidth = value;
                    RefreshAutoWidth();
                }
            }
        }
        private bool autoWidth;

        [Category("Stimulsoft")]
        [DefaultValue(StiFill.Transparent)]
        public StiFill FillBackground
        {
            get
            {
                return fillBackground;
            }
            set
            {
                if (fillBackground != value)
                {
                    fillBackground = value;
                    Invalidate();
                }
            }
        }
        private StiFill fillBackground = StiFill.Transparent;

        [Category("Stimulsoft")]
        [DefaultValue(StiFill.Color)]
        public StiFill FillButton
        {
            get
            {
                return fillButton;
            }
            set
            {
                if (fillButton != value)
                {
                    fillButton = value;
                    Invalidate();
                }
            }
        }
        private StiFill fillButton = StiFill.Color;


        /// <summary>
        /// Gets or sets a value indicating whether draw border always.
        /// </summary>
        [DefaultValue(false)]
        [Category("Stimulsoft")]
        public bool DrawBorder
        {
            get
            {
                return drawBorder;
            }
            set
            {
                if (drawBorder != value)
                {
                    drawBorder = value;
                    Invalidate();
                }
            }
        }
        private bool drawBorder;
        /// <summary>
        /// True only when this button is its form's AcceptButton. With no parent form, FindForm
        /// returns null and the result is false.
        /// </summary>
        protected bool IsButtonDefault => FindForm()?.AcceptButton == this;
        /// <summary>
        /// The drop-down zone is one pixel narrower than the system vertical scroll bar. For
        /// example, a 17-pixel scroll bar gives a 16-pixel zone.
        /// </summary>
        private int DropDownButtonWidth => SystemInformation.VerticalScrollBarWidth - 1;

        /// <summary>
        /// Gets or sets a value indicating whether the drop-down arrow is shown.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public bool ShowArrow
        {
            get
            {
                return showArrow;
            }
            set
            {
                if (showArrow != value)
                {
                    showArrow = value;
                    Invalidate();
                }
            }
        }
        private bool showArrow;

        /// <summary>
        /// Gets or sets a value indicating whether Text is displayed in line to Image.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(true)]
        public bool TextInLine
        {
            get
            {
                return textInLine;
            }
            set
            {
                if (textInLine != value)
                {
                    textInLine = value;
                    Invalidate();
                }
            }
        }
        private bool textInLine = true;

        /// <summary>
        /// Gets or sets the direction of the drop-down arrow.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(StiArrowOrientation.Down)]
        public StiArrowOrientation ArrowOrientation
        {
            get
            {
                return arrowOrientation;
            }
            set
            {
                if (arrowOrientation != value)
                {
                    arrowOrientation = value;
                    Invalidate();
                }
            }
        }
        private StiArrowOrientation arrowOrientation = StiArrowOrientation.Down;


        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (FixedHeight)
            {
                // Any Left or Right dock is treated as toolbar-style stretching. The height then
                // fills the parent instead of using the default button height.
                var isToolbar = (this.Dock == DockStyle.Left || this.Dock == DockStyle.Right);
                if (isToolbar && Parent is StiToolBar toolBar)
                {
                    // On a StiToolBar, the height comes from the toolbar's dockable rectangle, so
                    // the toolbar decides the usable height.
                    height = toolBar.GetDockableRectangle().Height;
                }
                else if (isToolbar && Parent != null)
                {
                    // For other parents, the height is the parent's height minus its top and
                    // bottom padding. For example, a 40-pixel parent with 4 pixels of padding top
                    // and bottom gives 32.
                    height = this.Parent.Height - this.Parent.Padding.Top - this.Parent.Padding.Bottom;
                }
                else
                {
                    height = StiUX.DefaultButtonHeight;
                }
            }

            // The computed width replaces the requested width only when Text is empty. Text
            // buttons still resize through RefreshAutoWidth, which sets Width directly.
            if (string.IsNullOrEmpty(Text) && AutoWidth)
            {
                width = GetCalculatedWidth();
            }

            base.SetBoundsCore(x, y, width, height, specified);
        }

        private int GetCalculatedWidth()
        {
            int width = 0;

            if (IsImageOnly)
            {
                // An image-only button is made 1.3 times as wide as it is tall. For example, a
                // height of 24 gives (int)31.2 = 31.
                width = (int)(Height * 1.3);
            }
            else
            {
                var isTextEmpty = string.IsNullOrWhiteSpace(Text);

                if (isTextEmpty == false)
                {
                    int textWidth = TextRenderer.MeasureText(Text, Font).Width;

                    // Text adds its measured width plus scaled padding of 24. Assuming no scaling,
                    // text 50 pixels wide, an arrow, and a 16-pixel image give 50 + 24 +
                    // 2·ButtonWidth + 16 + 4.
                    width += textWidth + Stimulsoft.Base.StiScaleUI.I(24);
                }

                if (ShowArrow)
                {
                    width += StiButtonHelper.ButtonWidth * 2;
                }

                if (Image != null)
                {
                    // The gap next to the image is larger (I8) when there is no text and smaller
                    // (I4) when text is beside it.
                    width += Image.Width + (isTextEmpty ? StiScaleUI.I8 : StiScaleUI.I4);
                }
            }

            // Whatever was summed, the result never drops below the scaled MinAutoWidth. With no
            // text, image or arrow, the sum is 0 and the minimum alone sets the width.
            return Math.Max(Stimulsoft.Base.StiScaleUI.I(MinAutoWidth), width);
        }

        private void RefreshAutoWidth()
        {
            if (AutoWidth)
            {
                // Setting Width goes through SetBoundsCore again. There, the computed width is
                // also used whenever Text is empty.
                Width = GetCalculatedWidth();
            }
        }

        private Rectangle GetDownButtonRect()
        {
            var buttonRectangle = new Rectangle(0, 0, Width, Height);

            if (IsArrowOnly == false)
            {
                // The zone sits against the right edge, inset by I2 plus one pixel. Assuming I2 is
                // 2, a 100-pixel button with a 16-pixel zone puts it at X = 100 − 16 − 2 − 1 = 81.
                buttonRectangle.X = buttonRectangle.Right - DropDownButtonWidth - StiScaleUI.I2 - 1;
                buttonRectangle.Width = DropDownButtonWidth;
            }

            return buttonRectangle;
        }

        protected virtual void PaintBackground(Graphics g)
        {
            // FillBackground is resolved without a theme (null is passed here). A Transparent
            // result skips the clear, so the themed fill from OnPaint stays visible.
            var clipBounds = SurfaceColor ?? StiFillHelper.GetColor(FillBackground, null);

            if (clipBounds != Color.Transparent)
            {
                g.Clear(clipBounds);
            }

            var color = GetBackgroundColor();
            // A transparent button colour means no button shape is drawn, only the surface behind
            // it.
            if (color == Color.Transparent) return;

            StiButtonHelper.DrawButtonBackground(g, ClientRectangle, color);
        }

        protected virtual void PaintText(Graphics g)
        {
            var contentAlignment = ContentAlignment.MiddleCenter;
            // Left and Right map to the matching middle alignment. Every other TextAlignment value
            // keeps the centred default.
            if (TextAlignment == eButtonTextAlignment.Left) contentAlignment = ContentAlignment.MiddleLeft;
            else if (TextAlignment == eButtonTextAlignment.Right) contentAlignment = ContentAlignment.MiddleRight;

            var color = GetForegroundColor();
            // TextInLine chooses the word-wrapping flags. Those flags are combined with the
            // alignment flags for TextRenderer.
            var flags = StiButtonHelper.GetTextWordWrapping(TextInLine) | StiButtonHelper.GetTextAlign(contentAlignment);

            TextRenderer.DrawText(g, Text, Font, GetTextRect(), color, flags);
        }

        protected virtual void PaintImage(Graphics g)
        {
            StiButtonHelper.DrawButtonImage(g, GetImageRect(), Image, Enabled);
        }

        protected virtual void PaintBorder(System.Drawing.Graphics g)
        {
            var rect = ClientRectangle;

            // In the designer, a StiToolButtonX with DrawBorder off gets a dashed outline in the
            // theme's separator colour. This keeps an otherwise borderless tool button visible. No
            // normal border is drawn in that case.
            if (DesignMode && this.GetType().Name == "StiToolButtonX" && DrawBorder == false)
            {
                using (Pen pen = new Pen(StiUX.GetSeparator(ControlTheme)))
                {
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    g.DrawRectangle(pen, rect);
                }

                return;
            }

            // The parent check here still applies even if a subclass overrides IsOnToolbar, so
            // buttons on a StiToolBar never get the focused border look.
            bool isFocused = !(Parent is StiToolBar) && IsFocused;

            // The third argument is true when DrawBorder is off. This lets the helper choose how
            // the border is drawn when it is not forced on.
            StiButtonHelper.DrawButtonBorder(g, rect, GetBorderColor(), DrawBorder == false, isFocused, Checked);
        }

        private void PaintArrow(Graphics g)
        {
            if (ShowArrow == false) return;

            var rect = GetDownButtonRect();

            // Down uses its own helper. Up and Right share a signature with two null arguments,
            // and any other orientation value falls through to Right.
            if (ArrowOrientation == StiArrowOrientation.Down)
            {
                StiButtonHelper.DrawDownArrow(g, rect, Enabled, false, ControlTheme);
            }
            else if (ArrowOrientation == StiArrowOrientation.Up)
            {
                StiButtonHelper.DrawUpArrow(g, rect, Enabled, null, null, ControlTheme);
            }
            else
            {
                StiButtonHelper.DrawRightArrow(g, rect, Enabled, null, null, ControlTheme);
            }
        }

        private Rectangle GetContentRect()
        {
            // The content area is the client area inset by I2 on each side, so its size is reduced
            // by I4. Assuming no scaling, a 100×40 button gives (2, 2, 96, 36).
            return new Rectangle(StiScaleUI.I2, StiScaleUI.I2, Width - StiScaleUI.I4, Height - StiScaleUI.I4);
        }

        private Rectangle GetImageRect()
        {
            if (Image == null) return Rectangle.Empty;

            var contentRect = GetContentRect();

            if (TextInLine)
            {
                if (IsImageWithArrow)
                {
                    // With an arrow and no text, the image is centred in the width left after
                    // taking off two ButtonWidths, so it stays clear of the arrow zone.
                    return new Rectangle((Width - StiButtonHelper.ButtonWidth * 2 - Image.Width) / 2, (Height - Image.Height) / 2, Image.Width, Image.Height);
                }
                else if (IsImageOnly)
                {
                    return new Rectangle((Width - Image.Width) / 2, (Height - Image.Height) / 2, Image.Width, Image.Height);
                }
                else
                {
                    // With text beside it, the image sits at the left of the content area, padded
                    // by I2, and is centred vertically.
                    return new Rectangle(contentRect.X + StiScaleUI.I2, (Height - Image.Height) / 2, Image.Width, Image.Height);
                }
            }

            // Stacked layout: the image is centred horizontally, with its bottom edge on the
            // content area's vertical midline. Assuming no scaling, a 40-pixel button and a
            // 16-pixel image give Y = 2 + 18 − 16 = 4.
            return new Rectangle(contentRect.X + (contentRect.Width - Image.Width) / 2,
                contentRect.Y + contentRect.Height / 2 - Image.Height, Image.Width, Image.Height);
        }

        protected Rectangle GetTextRect()
        {
            var contentRect = GetContentRect();

            if (TextInLine)
            {
                if (ShowArrow)
                {
                    // The arrow's width plus padding is taken off the right side, so the text does
                    // not run under the arrow.
                    contentRect.Width -= StiButtonHelper.ButtonWidth + StiScaleUI.I4;
                }

                if (Image == null) return contentRect;

                var imageRect = GetImageRect();

                // Text starts I2 to the right of the image. The image width and I4 are taken off
                // the width that remains after the arrow was subtracted.
                return new Rectangle(imageRect.Right + StiScaleUI.I2, contentRect.Y, contentRect.Width - imageRect.Width - StiScaleUI.I4, contentRect.Height);
            }

            if (Image == null) return contentRect;

            // Stacked layout puts the text in the lower half of the content area, below the
            // image's midline. For a 36-pixel-high content area, that is Y = 20 with a height of
            // 18.
            return new Rectangle(contentRect.X, contentRect.Y + contentRect.Height / 2, contentRect.Width, contentRect.Height / 2);
        }

        protected virtual Color GetForegroundColor()
        {
            // The default (AcceptButton) button uses the "Active" palette. Its disabled state is
            // checked first, as it is for normal buttons.
            if (IsButtonDefault)
            {
                if (Enabled == false) return StiUX.GetButtonForegroundActiveDisabled(ControlTheme);
                return StiUX.GetButtonForegroundActive(ControlTheme);
            }

            if (Enabled == false) return StiUX.GetButtonForegroundDisabled(ControlTheme);
            return StiUX.GetButtonForeground(ControlTheme);
        }

        protected virtual Color GetBorderColor()
        {
            // The states are checked in priority order: disabled, checked, focused default button,
            // focused, normal. The first match wins. InputBorder switches each state from the
            // button palette to the input-control palette.
            if (Enabled == false)
            {
                return InputBorder == false
                    ? StiUX.GetButtonBorderDisabled(ControlTheme)
                    : StiUX.GetInputBorderDisabled(ControlTheme);
            }

            if (Checked)
            {
                // When checked, input-style borders use the plain input border colour, not a
                // special checked colour.
                return InputBorder == false
                    ? StiUX.GetButtonBorderChecked(ControlTheme)
                    : StiUX.GetInputBorder(ControlTheme);
            }

            if (IsFocused && IsButtonDefault)
            {
                return InputBorder == false
                    ? StiUX.GetButtonBorderActiveFocused(ControlTheme)
                    : StiUX.GetInputBorderFocused(ControlTheme);
            }

            if (IsFocused && IsButtonDefault == false)
            {
                return InputBorder == false
                    ? StiUX.GetButtonBorderFocused(ControlTheme)
                    : StiUX.GetInputBorderFocused(ControlTheme);
            }

            return InputBorder == false
                ? StiUX.GetButtonBorder(ControlTheme) 
                : StiUX.GetInputBorder(ControlTheme);
        }

        protected virtual Color GetBackgroundColor()
        {
            // For the default button, the order is disabled, pressed, mouse-over, checked, then
            // the plain active colour. So hover or press overrides the checked look.
            if (IsButtonDefault)
            {
                if (Enabled == false) return StiUX.GetButtonBackgroundActiveDisabled(ControlTheme);

                if (IsButtonPressed) return StiUX.GetButtonBackgroundActivePressed(ControlTheme);
                if (IsMouseOverButton) return StiUX.GetButtonBackgroundActiveMouseOver(ControlTheme);
                if (Checked) return StiUX.GetButtonBackgroundChecked(ControlTheme);

                return StiUX.GetButtonBackgroundActive(ControlTheme);
            }

            if (Enabled == false) return StiUX.GetButtonBackgroundDisabled(ControlTheme);

            if (IsButtonPressed) return StiUX.GetButtonBackgroundPressed(ControlTheme);
            if (IsMouseOverButton) return StiUX.GetButtonBackgroundMouseOver(ControlTheme);
            if (Checked) return StiUX.GetButtonBackgroundChecked(ControlTheme);

            // Normal buttons with no state colour use the FillButton fill resolved against the
            // theme. The default of Color leaves it to StiFillHelper.
            return StiFillHelper.GetColor(FillButton, ControlTheme);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            // The whole client area is first filled with the theme background, so transparent
            // fills further down show the theme colour.
            StiDrawing.FillRectangle(g, StiUX.GetBackground(ControlTheme), ClientRectangle);

            // Layer order matters: the background goes under the text and image, and the border
            // and arrow are drawn last so they stay on top.
            PaintBackground(g);
            PaintText(g);
            PaintImage(g);
            PaintBorder(g);
            PaintArrow(g);
        }

        /// <summary>
        /// Left empty so the base class paints no background. OnPaint covers the whole client area
        /// itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }


        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Text affects both the measured width and whether SetBoundsCore applies the computed
            // width, so it is recomputed after the base handling.
            RefreshAutoWidth();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // A new font changes the measured text width, so the auto width is recomputed.
            RefreshAutoWidth();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // A size change can alter Height, which the image-only width (1.3 × Height) depends
            // on, so the width is recomputed.
            RefreshAutoWidth();
        }
    }
}
