/*
 * Custom-drawn ButtonX. OnPaint ignores the base rendering and paints in a fixed order: a theme
 * fill, the optional FillBackground and a state-dependent button background, then text, image,
 * border and an optional drop-down arrow. Colors come from StiUX and are chosen by disabled,
 * pressed, hovered, checked and focused state, with a separate palette when the button is its
 * form's AcceptButton. Layout is computed on each paint: GetContentRect insets the client area,
 * GetImageRect places the image inside it, and GetTextRect places the text relative to that image.
 * When AutoWidth is on, changes to text, font, size, image or MinAutoWidth reassign Width from
 * GetCalculatedWidth, and SetBoundsCore enforces FixedHeight, and the calculated width for
 * text-less buttons, on every bounds change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Color = System.Drawing.Color;
using HorizontalAlignment = System.Windows.Forms.HorizontalAlignment;
using ContentAlignment = System.Drawing.ContentAlignment;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public class StiButtonX : ButtonX, IStiVisualThemeControl
    {		
        public void RefreshThemeColors()
        {
            
        }
		
		#region Properties

        /// <summary>
        /// Applied to the Graphics only while PaintImage draws the image; the previous mode is
        /// restored right after.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Drawing.Drawing2D.InterpolationMode ImageInterpolationMode { get; set; }

        /// <summary>
        /// When false, IsFocused stays false, so neither the focus border color nor the focus flag
        /// for DrawButtonBorder is used, even while the control has input focus.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(true)]
        public virtual bool Focusable { get; set; } = true;

        private bool inputBorder = false;
        /// <summary>
        /// Makes GetBorderColor pick from the Input* border colors instead of the Button* border
        /// colors in every state.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public virtual bool InputBorder
        {
            get 
            { 
                return inputBorder;
            }
            set 
            {
                if (inputBorder != value)
                {
                    inputBorder = value;
                    Invalidate();
                }
            }
        }

        private bool fixedHeight = false;
        /// <summary>
        /// Turning this on assigns Height, which itself passes through SetBoundsCore; from then on
        /// every bounds change replaces the requested height there. Turning it off keeps the
        /// current height.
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

                    if (value)
                        Height = StiUX.DefaultButtonHeight;
                    
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// True for a narrow button with an arrow but no text and no image; GetDownButtonRect then
        /// gives the arrow the whole control instead of a strip at the right.
        /// </summary>
        private bool IsArrowOnly
        {
            get { return ShowArrow && string.IsNullOrEmpty(Text) && Image == null && Width < StiScaleUI.I(30); }
        }

        /// <summary>
        /// Holds for any text-less button without an arrow, whether or not Image is set;
        /// GetCalculatedWidth then sizes it from Height alone.
        /// </summary>
        private bool IsImageOnly
        {
            get { return !ShowArrow && string.IsNullOrEmpty(Text); }
        }

        private bool IsImageWithArrow
        {
            get { return ShowArrow && string.IsNullOrEmpty(Text); }
        }

        /// <summary>
        /// IsFocused uses this to suppress the focus look. PaintBorder also tests Parent directly,
        /// so overriding this does not bring back the focus flag on a StiToolBar.
        /// </summary>
        protected virtual bool IsOnToolbar
        {
            get { return Parent is StiToolBar; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected virtual bool IsFocused
        {
            get { return Focused && !IsOnToolbar && Focusable; }
        }

        /// <summary>
        /// Always reports false whatever was assigned; the setter still stores the value in the
        /// base class. Automatic width is handled by AutoWidth and MinAutoWidth instead.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public override bool AutoSize
        {
            get { return false; }
            set { base.AutoSize = value; }
        }

        private int minAutoWidth = 0;
        /// <summary>
        /// Unscaled lower bound for the automatic width; GetCalculatedWidth scales it with
        /// StiScaleUI.I before comparing. Zero sets no minimum, because the calculated width is
        /// never negative.
        /// </summary>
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
                if (minAutoWidth != value)
                {
                    minAutoWidth = value;
                    RefreshAutoWidth();
                }
            }
        }

        /// <summary>
        /// Only an actually different image triggers RefreshAutoWidth, since the image width is
        /// part of the calculated width.
        /// </summary>
        public override Image Image
        {
            get 
            { 
                return base.Image;
            }
            set 
            {
                if (base.Image != value)
                {
                    base.Image = value;
                    RefreshAutoWidth();
                }
            }
        }

        private bool autoWidth = false;
        /// <summary>
        /// Enabling recalculates Width at once; disabling keeps the last calculated width.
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
        /// Cleared over the whole surface before the button shape is drawn; when it resolves to
        /// transparent, the StiUX.Background fill from OnPaint shows through instead.
        /// </summary>
        private StiFill fillBackground;
        [Category("Stimulsoft")]
        [DefaultValue(default(StiFill))]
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

        /// <summary>
        /// Used only for the normal state of a button that is not the AcceptButton; all other
        /// states take StiUX colors. A transparent value leaves the button shape unpainted.
        /// </summary>
        private StiFill fillButton = StiFill.Default;
        [Category("Stimulsoft")]
        [DefaultValue(StiFill.Default)]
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

        /// <summary>
        /// Suppresses the dashed design-time outline of a StiToolButtonX and changes the flag
        /// passed to DrawButtonBorder.
        /// </summary>
        private bool drawBorder = false;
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
		
        /// <summary>
        /// False when there is no form, because the null-conditional yields null, which never
        /// equals this.
        /// </summary>
        protected bool IsButtonDefault
        {
            get { return FindForm()?.AcceptButton == this; }
        }

        /// <summary>
        /// Follows the system vertical scroll bar width, one pixel narrower; a 17-pixel scroll bar
        /// gives a 16-pixel arrow strip.
        /// </summary>
        private int DropDownButtonWidth => SystemInformation.VerticalScrollBarWidth - 1;

        private bool showArrow = false;
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public bool ShowArrow
        {
            get { return showArrow; }
            set
            {
                if (showArrow != value)
                {
                    showArrow = value;
                    Invalidate();
                }
            }
        }
        
        /// <summary>
        /// True puts image and text side by side; false stacks the image in the upper half and the
        /// text in the lower half of the content area. It also selects the word-wrapping flags for
        /// the text.
        /// </summary>
        private bool textInLine = true;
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

        /// <summary>
        /// Down and Up draw those arrows; any other value draws a right arrow.
        /// </summary>
        private StiArrowOrientation arrowOrientation = StiArrowOrientation.Down;
        [Category("Stimulsoft")]
        [DefaultValue(StiArrowOrientation.Down)]
        public StiArrowOrientation ArrowOrientation
        {
            get { return arrowOrientation; }
            set
            {
                if (arrowOrientation != value)
                {
                    arrowOrientation = value;
                    Invalidate();
                }
            }
        }

		#endregion

        /// <summary>
        /// Width, Height, Dock and layout changes all pass through here, so the FixedHeight and
        /// AutoWidth rules apply to every resize.
        /// </summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (FixedHeight)
            {
                // A side-docked button takes the usable height of its container: the toolbar's
                // dockable rectangle, or the parent height minus its top and bottom padding. Every
                // other case uses the standard button height.
                var dockedToSide = Dock == DockStyle.Left || Dock == DockStyle.Right;
                if (dockedToSide && Parent is StiToolBar toolbar)
                {
                    height = toolbar.GetDockableRectangle().Height;
                }
                else if (dockedToSide && Parent != null)
                    height = Parent.Height - Parent.Padding.Top - Parent.Padding.Bottom;
                else
                    height = StiUX.DefaultButtonHeight;
            }

            // Only text-less buttons are forced here; for buttons with text, RefreshAutoWidth
            // reapplies the width from OnTextChanged, OnFontChanged and OnSizeChanged.
            if (string.IsNullOrEmpty(Text) && AutoWidth)
            {
                width = GetCalculatedWidth();
            }
            
            base.SetBoundsCore(x, y, width, height, specified);
        }

        /// <summary>
        /// An image-only button gets 1.3 times its height, e.g. Height 24 gives (int)31.2 = 31.
        /// Otherwise the width is a sum: the measured text plus a scaled 24 when the text is not
        /// blank, two ButtonWidth for an arrow, and the image width plus a scaled gap, which is
        /// wider (I8 instead of I4) when there is no text. The result is then raised to the scaled
        /// MinAutoWidth if that is larger.
        /// </summary>
        private int GetCalculatedWidth()
        {
            var calcWidth = 0;
            if (IsImageOnly)
            {
                calcWidth = (int)(Height * 1.3);
            }
            else
            {
                // True when Text is null, empty or whitespace, so whitespace-only text adds no
                // text width and counts as no text for the image gap.
                bool hasTextWithoutOnlyArrow = string.IsNullOrWhiteSpace(Text);

                if (!hasTextWithoutOnlyArrow)
                {
                    calcWidth += TextRenderer.MeasureText(Text, Font).Width + StiScaleUI.I(24);
                }

                if (ShowArrow)
                {
                    calcWidth += StiButtonHelper.ButtonWidth * 2;
                }

                if (Image != null)
                {
                    calcWidth += Image.Width + (hasTextWithoutOnlyArrow ? StiScaleUI.I8 : StiScaleUI.I4);
                }   
            }

            if (StiScaleUI.I(MinAutoWidth) > calcWidth)
                return StiScaleUI.I(MinAutoWidth);

            return calcWidth;
        }

        /// <summary>
        /// Does nothing while AutoWidth is off.
        /// </summary>
        private void RefreshAutoWidth()
        {
            if (AutoWidth)
            {
                Width = GetCalculatedWidth();
            }
        }

        /// <summary>
        /// Returns a rectangle in control coordinates. An arrow-only button draws its arrow in the
        /// whole control; otherwise the arrow gets a strip DropDownButtonWidth wide that ends I2 +
        /// 1 pixels before the right edge.
        /// </summary>
        private Rectangle GetDownButtonRect()
        {
            var buttonRect = new Rectangle(0, 0, Width, Height);

            if (!IsArrowOnly)
            {
                buttonRect.X = buttonRect.Right - DropDownButtonWidth - StiScaleUI.I2 - 1;
                buttonRect.Width = DropDownButtonWidth;
            }

            return buttonRect;
        }

		#region PaintMethods

        protected virtual void PaintBackground(Graphics g)
        {
            // Clear fills the entire drawing surface and replaces the StiUX.Background fill laid
            // down by OnPaint.
            var backgroundColor = StiFillHelper.GetColor(FillBackground);
            if (backgroundColor != Color.Transparent)
                g.Clear(backgroundColor);

            //Background
            var buttonColor = GetBackgroundColor();
            // A transparent state color, such as a transparent FillButton in the normal state,
            // leaves the button shape undrawn over the background.
            if (buttonColor == Color.Transparent)
                return;

            StiButtonHelper.DrawButtonBackground(g, ClientRectangle, buttonColor);
        }
		
        /// <summary>
        /// Only Left and Right from the base TextAlignment are honored, both centered vertically;
        /// every other value draws centered. The text is laid into GetTextRect, which already
        /// leaves room for the image and the arrow.
        /// </summary>
        protected virtual void PaintText(Graphics g)
        {
            ContentAlignment textAlignment = ContentAlignment.MiddleCenter;
            if (base.TextAlignment == eButtonTextAlignment.Left)
            {
                textAlignment = ContentAlignment.MiddleLeft;
            }
            else if (base.TextAlignment == eButtonTextAlignment.Right)
            {
                textAlignment = ContentAlignment.MiddleRight;
            }

            //Text
            Color textColor = GetForegroundColor();

            var wordWrapping = StiButtonHelper.GetTextWordWrapping(TextInLine) | StiButtonHelper.GetTextAlign(textAlignment);

            TextRenderer.DrawText(g, Text, Font, GetTextRect(), textColor, wordWrapping);
        }

        protected virtual void PaintImage(Graphics g)
        {
            // The mode is saved and restored in finally, so the border and arrow painted later on
            // the same Graphics keep the caller's mode even if drawing the image throws.
            var imageInterpolationMode = g.InterpolationMode;

            try
            {
                g.InterpolationMode = ImageInterpolationMode;

                // Without ImageFixedSize the image is drawn at its own size; otherwise the
                // overload taking the fixed size is used.
                if (ImageFixedSize.IsEmpty)
                    StiButtonHelper.DrawButtonImage(g, GetImageRect(), Image, Enabled);
                else
                    StiButtonHelper.DrawButtonImage(g, GetImageRect(), ImageFixedSize, Image, Enabled);
            }
            finally
            {
                g.InterpolationMode = imageInterpolationMode;
            }
        }

        protected virtual void PaintBorder(Graphics g)
        {
            var rect = ClientRectangle;

            // The rectangle shrinks by one pixel because DrawRectangle covers width + 1 by height
            // + 1 pixels, which would push the right and bottom edges outside the control.
            if (DesignMode && this is StiToolButtonX && !DrawBorder)
            {
                using (var pen = new Pen(StiUX.Separator))
                {
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    rect.Width--;
                    rect.Height--;

                    g.DrawRectangle(pen, rect);
                }
            }
            else
            {
                // Focus is never signaled on a StiToolBar, even if a subclass overrides
                // IsOnToolbar.
                var hasFocus = !(Parent is StiToolBar) && IsFocused;
                StiButtonHelper.DrawButtonBorder(g, rect, GetBorderColor(), (!DrawBorder && Enabled), hasFocus, Checked);
            }
        }

        private void PaintArrow(Graphics g)
        {
            if(!ShowArrow) return;
            
            // Drawn last in OnPaint, so the arrow lies above the border, text and image.
            var downButtonRect = GetDownButtonRect();

            if (ArrowOrientation == StiArrowOrientation.Down)
                StiButtonHelper.DrawDownArrow(g, downButtonRect, Enabled);
            else if (ArrowOrientation == StiArrowOrientation.Up)
                StiButtonHelper.DrawUpArrow(g, downButtonRect, Enabled);
            else
                StiButtonHelper.DrawRightArrow(g, downButtonRect, Enabled);
        }
        #endregion

        #region GetRectangle

        /// <summary>
        /// Client area inset by I2 on each side; with I2 = 2 and I4 = 4, a 100 x 24 button gives
        /// (2, 2, 96, 20).
        /// </summary>
        private Rectangle GetContentRect()
        {
            return new Rectangle(StiScaleUI.I2, StiScaleUI.I2, Width - StiScaleUI.I4, Height - StiScaleUI.I4);
        }

        private Rectangle GetImageRect()
        {
            if(Image == null)
                return Rectangle.Empty;

            var contentRect = GetContentRect();

            // ImageFixedSize overrides the image's own size, matching the size PaintImage draws
            // with.
            var size = new Size(Image.Width, Image.Height);
            if (!ImageFixedSize.IsEmpty)
                size = ImageFixedSize;

            if (TextInLine)
            {
                if (IsImageWithArrow)
                {
                    // Centered in the width left after reserving two ButtonWidth for the arrow,
                    // and centered vertically in the whole control.
                    return new Rectangle((Width - StiButtonHelper.ButtonWidth * 2 - size.Width) / 2, (Height - size.Height) / 2, size.Width, size.Height);
                }

                if (IsImageOnly)
                {
                    // Centered in the whole control; Width 40, Height 24 and a 16 x 16 image give
                    // (12, 4, 16, 16).
                    return new Rectangle((Width -  size.Width) / 2, (Height - size.Height) / 2, size.Width, size.Height);
                }

                // With text beside it, the image is left-aligned I2 inside the content area and
                // centered vertically.
                return new Rectangle(contentRect.X + StiScaleUI.I2, (Height - size.Height) / 2, size.Width, size.Height);
            }

            // Stacked layout: centered horizontally, with its bottom edge at the vertical middle
            // of the content area, where the lower-half text rectangle from GetTextRect begins.
            return new Rectangle(contentRect.X + (contentRect.Width - size.Width) / 2, contentRect.Y + contentRect.Height / 2 - size.Height, size.Width, size.Height);
        }

        protected Rectangle GetTextRect()
        {
            var clientRect = GetContentRect();

            if (TextInLine)
            {
                if (ShowArrow)
                {
                    clientRect.Width -= StiButtonHelper.ButtonWidth;
                }

                if (Image == null)
                {
                    return clientRect;
                }

                var imageRect = GetImageRect();
                // Text starts I2 right of the image and narrows by the image width plus I4; with
                // content X 2 and I2 = 2, a 16-wide image at X 4 ends at 20, so the text starts at
                // 22.
                return new Rectangle(imageRect.Right + StiScaleUI.I2, clientRect.Y, clientRect.Width - imageRect.Width - StiScaleUI.I4, clientRect.Height);
            }

            if (Image == null)
            {
                return clientRect;
            }
            
            // Stacked layout: the text takes the lower half of the content area below the image.
            return new Rectangle(clientRect.X, clientRect.Y + clientRect.Height / 2, clientRect.Width, clientRect.Height / 2);
        }
        #endregion

        #region GetColors
        /// <summary>
        /// The AcceptButton uses the Active foreground pair and any other button the plain pair;
        /// within each, disabled takes precedence.
        /// </summary>
        protected virtual Color GetForegroundColor()
        {
            if (IsButtonDefault)
            {
                if (!Enabled)
                    return StiUX.ButtonForegroundActiveDisabled;
                return StiUX.ButtonForegroundActive;

            }

            if (!Enabled) 
                return StiUX.ButtonForegroundDisabled;
            return StiUX.ButtonForeground;
        }

        /// <summary>
        /// States are checked in order: disabled, checked, focused, normal. InputBorder swaps each
        /// result for the Input palette, where the checked and normal states share InputBorder and
        /// both focus cases share InputBorderFocused.
        /// </summary>
        protected virtual Color GetBorderColor()
        {
            if (!Enabled)
            {
                if (!InputBorder)
                    return StiUX.ButtonBorderDisabled;
                return StiUX.InputBorderDisabled;
            }

            if (Checked)
            {
                if (!InputBorder)
                    return StiUX.ButtonBorderChecked;
                return StiUX.InputBorder;
            }

            if (IsFocused && IsButtonDefault)
            {
                if (!InputBorder)
                    return StiUX.ButtonBorderActiveFocused;
                return StiUX.InputBorderFocused;
            }
            
            if (IsFocused && !IsButtonDefault)
            {
                if (!InputBorder)
                    return StiUX.ButtonBorderFocused;
                return StiUX.InputBorderFocused;
            }

   
            if (!InputBorder)
                return StiUX.ButtonBorder;
            return StiUX.InputBorder;
        }

        /// <summary>
        /// States are checked in order: disabled, pressed, mouse over, checked. After that, the
        /// AcceptButton falls back to its active color and any other button to FillButton.
        /// </summary>
        protected virtual Color GetBackgroundColor()
        {
            if (IsButtonDefault)
            {
                if (!Enabled) return StiUX.ButtonBackgroundActiveDisabled;
                if (IsButtonPressed) return StiUX.ButtonBackgroundActivePressed;
                if (IsMouseOverButton) return StiUX.ButtonBackgroundActiveMouseOver;
                if (Checked) return StiUX.ButtonBackgroundChecked;

                return StiUX.ButtonBackgroundActive;
            }

            if (!Enabled) return StiUX.ButtonBackgroundDisabled;
            if (IsButtonPressed) return StiUX.ButtonBackgroundPressed;
            if (IsMouseOverButton) return StiUX.ButtonBackgroundMouseOver;
            if (Checked) return StiUX.ButtonBackgroundChecked;

            return StiFillHelper.GetColor(FillButton);
        }
        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            var graphics = e.Graphics;
            // The theme fill comes first so that transparent FillBackground and button colors
            // still leave a painted surface; each later step draws over the earlier ones.
            StiDrawing.FillRectangle(graphics, StiUX.Background, ClientRectangle);

            PaintBackground(graphics);
            PaintText(graphics);
            PaintImage(graphics);
            PaintBorder(graphics);
            PaintArrow(graphics);
        }
        
        /// <summary>
        /// Left empty so no base background is painted; OnPaint covers the whole client area
        /// itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {

        }

        /// <summary>
        /// Text and font both change the measured text width, so the automatic width is recomputed
        /// after the base handling.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            RefreshAutoWidth();
        }

        protected override void OnFontChanged(System.EventArgs e)
        {
            base.OnFontChanged(e);
            RefreshAutoWidth();
        }

        /// <summary>
        /// With AutoWidth on, this replaces any width assigned from outside with the calculated one
        /// after each resize.
        /// </summary>
        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            RefreshAutoWidth();
        }
    }
}
