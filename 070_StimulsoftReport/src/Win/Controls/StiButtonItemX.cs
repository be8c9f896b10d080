/*
 * A DotNetBar button item that draws itself with Stimulsoft theme colours, fully replacing the
 * base item's painting. Paint runs six steps in a fixed order: background, check mark, text,
 * image, drop-down arrow, then border. Each paint step gets its area from rectangles derived from
 * Bounds: GetContentRect feeds GetImageRect, and both feed GetTextRect and GetCheckedRect. Colours
 * come from StiUX lookups keyed on the nullable ControlTheme, chosen by Enabled, mouse and Checked
 * state. Most appearance setters store the value only when it changes and then call Invalidate.
 */
using System;
using System.Windows.Forms;
using Stimulsoft.Controls;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report;
using Stimulsoft.Base.Design;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Report.Win.Controls
{
    [ToolboxItem(false)]
    public class StiButtonItemX : ButtonItem, IStiVisualThemeControl, IStiControlTheme
    {
        #region IStiVisualThemeControl
        /// <summary>
        /// Theme passed to every StiUX colour lookup; null is passed through as is.
        /// </summary>
        private StiControlTheme? controlTheme = null;

        public void RefreshThemeColors()
        {
        }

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
        #endregion

        #region Properties
        /// <summary>
        /// Follows the base item's HasExpandPart rather than ShowArrow directly, so the arrow and
        /// its reserved space depend on what the base item reports.
        /// </summary>
        protected bool IsShowArrow
        {
            get
            {
                return this.HasExpandPart;
            }
        }

        /// <summary>
        /// True only for items hosted on a bar laid out vertically; such items hide their text and
        /// centre their image.
        /// </summary>
        protected bool IsOnVerticalBar
        {
            get
            {
                return this.Orientation == eOrientation.Vertical && IsOnBar;
            }
        }

        /// <summary>
        /// Menus and vertical bars always use a right-pointing arrow, whatever ArrowOrientation
        /// says.
        /// </summary>
        private bool IsRightArrow
        {
            get
            {
                return ArrowOrientation == StiArrowOrientation.Right || IsOnMenu || this.IsOnVerticalBar;
            }
        }

        private bool IsDownArrow
        {
            get
            {
                return !this.IsRightArrow;
            }
        }

        /// <summary>
        /// An item with no text and no arrow is laid out with its image centred in the content
        /// area.
        /// </summary>
        private bool IsImageOnly
        {
            get
            {
                return !this.IsShowArrow && string.IsNullOrEmpty(this.Text);
            }
        }

        /// <summary>
        /// Text-less item with an arrow; its image is centred in the space left after the arrow
        /// area.
        /// </summary>
        private bool IsImageWithArrow
        {
            get
            {
                return this.IsShowArrow && string.IsNullOrEmpty(this.Text);
            }
        }

        private bool drawBorder = false;
        [DefaultValue(false)]
        [Category("Stimulsoft")]
        public bool DrawBorder
        {
            get
            {
                return this.drawBorder;
            }
            set
            {
                if (this.drawBorder != value)
                {
                    this.drawBorder = value;
                    this.Invalidate();
                }
            }
        }

        private bool showMenuCheckBox = false;
        [DefaultValue(false)]
        [Category("Stimulsoft")]
        public bool ShowMenuCheckBox
        {
            get
            {
                return this.showMenuCheckBox;
            }
            set
            {
                if (this.showMenuCheckBox != value)
                {
                    this.showMenuCheckBox = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Width of the drop-down arrow area, tied to the system scroll bar width; a 17-pixel
        /// scroll bar gives 16.
        /// </summary>
        protected int DropDownButtonWidth
        {
            get
            {
                return SystemInformation.VerticalScrollBarWidth - 1;
            }
        }
        #endregion

        #region Properties.Override
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public override bool ShowArrow
        {
            get
            {
                return base.ShowArrow;
            }
            set
            {
                if (base.ShowArrow != value)
                {
                    base.ShowArrow = value;
                    this.Invalidate();
                }
            }
        }

        private eButtonTextAlignment textAlignment = eButtonTextAlignment.Left;
        [Category("Stimulsoft")]
        [DefaultValue(eButtonTextAlignment.Left)]
        public virtual eButtonTextAlignment TextAlignment
        {
            get
            {
                return this.textAlignment;
            }
            set
            {
                if (this.textAlignment != value)
                {
                    this.textAlignment = value;
                    this.Invalidate();
                }
            }
        }
        #endregion

        #region Properties.Stimulsoft
        private StiArrowOrientation arrowOrientation = StiArrowOrientation.Down;
        [Category("Stimulsoft")]
        [DefaultValue(StiArrowOrientation.Down)]
        public StiArrowOrientation ArrowOrientation
        {
            get
            {
                return this.arrowOrientation;
            }
            set
            {
                if (this.arrowOrientation != value)
                {
                    this.arrowOrientation = value;
                    this.Invalidate();
                }
            }
        }

        private StiFill backFill = StiFill.Default;
        [Category("Stimulsoft")]
        [DefaultValue(StiFill.Default)]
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
                    this.Invalidate();
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Fills the whole Bounds with the surface colour, so whatever was painted there before is
        /// covered.
        /// </summary>
        protected virtual void ClearBackgroundSurface(ItemPaintArgs e)
        {
            var g = e.Graphics;
            var bounds = this.Bounds;
            StiDrawing.FillRectangle(g, this.GetSurfaceColor(), bounds);
        }

        /// <summary>
        /// The surface is cleared over the full bounds first, then the state colour is drawn on
        /// top. On menus the state rectangle is inset by I1 on each side, so the highlight does not
        /// touch neighbouring menu items.
        /// </summary>
        protected virtual void PaintBackground(ItemPaintArgs e)
        {
            var g = e.Graphics;
            var bounds = this.Bounds;
            this.ClearBackgroundSurface(e);

            if (IsOnMenu)
            {
                bounds.Inflate(-StiScaleUI.I1, -StiScaleUI.I1);
            }

            StiButtonHelper.DrawButtonBackground(g, bounds, this.GetBackgroundColor());
        }

        protected virtual void PaintBorder(ItemPaintArgs e)
        {
            if (!this.DrawBorder)
            {
                return;
            }

            var g = e.Graphics;
            var bounds = this.Bounds;
            // Shrinking width and height by one keeps the right and bottom border lines inside
            // Bounds, since GDI+ outlines extend one pixel past the rectangle size.
            bounds.Width--;
            bounds.Height--;
            StiButtonHelper.DrawButtonBorder(g, bounds, this.GetBorderColor(), false, false, false, DashStyle.Solid);
        }

        /// <summary>
        /// Three cases. With ShowMenuCheckBox a real check box is drawn, either checked or
        /// unchecked. Without it, a checked menu item highlights its image slot and draws a tick.
        /// Checked items not on a menu show their state through GetBackgroundColor instead.
        /// </summary>
        protected virtual void PaintCheck(ItemPaintArgs e)
        {
            if (ShowMenuCheckBox)
            {
                if (this.Checked)
                {
                    PaintMenuCheckedState(e.Graphics);
                }
                else
                {
                    PaintMenuUncheckedState(e.Graphics);
                }
            }
            else if (IsOnMenu && this.Checked)
            {
                var g = e.Graphics;
                var rect = this.GetCheckedRect();

                // The slot highlight is skipped while hovering a text-only item, because the hover
                // background already covers it.
                if (!IsMouseOver || this.Image != null)
                {
                    StiButtonHelper.DrawButtonBackground(e.Graphics, rect, StiUX.GetItemBackgroundSelected((ControlTheme)));
                }

                // With an image the highlighted slot alone marks the state; PaintImage runs later
                // and draws the image on top of it.
                if (this.Image != null)
                {
                    return;
                }

                // Smoothing and pixel offset are restored in the finally block, so later paint
                // steps keep the Graphics settings they were given.
                var oldSmoothingMode = g.SmoothingMode;
                var oldPixelOffsetMode = g.PixelOffsetMode;

                try
                {
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                    var color = IsMouseOver ? StiUX.GetCheckBorderMouseOver((ControlTheme)) : StiUX.GetCheckBorder((ControlTheme));

                    // The tick is fitted into a square of side I8 centred in the checked
                    // rectangle.
                    var size = StiScaleUI.I8;
                    rect = new Rectangle(
                        rect.X + (rect.Width - size) / 2,
                        rect.Y + (rect.Height - size) / 2,
                        size,
                        size);

                    using (var pen = new Pen(color))
                    {
                        // Tick shape: from the left edge at 70% of the height, down to the bottom
                        // centre, then up to the top-right corner, drawn as two round-capped
                        // lines.
                        var p1 = new PointF(rect.X, rect.Y + rect.Height * 0.7f);
                        var p2 = new PointF(rect.X + rect.Width * 0.5f, rect.Bottom);
                        var p3 = new PointF(rect.Right, rect.Y);

                        pen.Width = StiScaleUI.I2;
                        pen.StartCap = LineCap.Round;
                        pen.EndCap = LineCap.Round;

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
        }

        /// <summary>
        /// Checked box: the whole rounded rectangle is filled with the border colour (or the focus
        /// colour), then a tick in the check background colour is drawn inside it, inset by I4.
        /// </summary>
        protected virtual void PaintMenuCheckedState(Graphics g)
        {
            var oldSmoothingMode = g.SmoothingMode;
            var oldPixelOffsetMode = g.PixelOffsetMode;

            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                var rect = GetCheckedRect();

                // Focus is handled here rather than in GetCheckForeground, which is called with
                // false so that it only picks between the disabled, hover and normal colours.
                var color = this.Focused ? StiUX.GetCheckBorderFocused(this.ControlTheme) : GetCheckForeground(false);
                using (var path = StiRoundedRectangleCreator.Create(rect, StiUX.DefaultCheckBoxCornerRadius))
                {
                    StiDrawing.FillPath(g, color, path);
                }

                rect.Inflate(-StiScaleUI.I4, -StiScaleUI.I4);

                using (var pen = new Pen(GetCheckBackground()))
                {
                    var p1 = new PointF(rect.X, rect.Y + rect.Height * 0.7f);
                    var p2 = new PointF(rect.X + rect.Width * 0.5f, rect.Bottom);
                    var p3 = new PointF(rect.Right, rect.Y);

                    pen.Width = StiScaleUI.I2;
                    pen.StartCap = LineCap.Round;
                    pen.EndCap = LineCap.Round;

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
        /// Unchecked box: filling the rounded rectangle with the border colour and then an inset
        /// plain rectangle with the background colour leaves a coloured ring. The ring is I1 wide,
        /// or I2 when focused.
        /// </summary>
        protected virtual void PaintMenuUncheckedState(Graphics g)
        {
            var oldSmoothingMode = g.SmoothingMode;
            var oldPixelOffsetMode = g.PixelOffsetMode;
            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                var rect = GetCheckedRect();

                var color = this.Focused ? StiUX.GetCheckBorderFocused(this.ControlTheme) : GetCheckForeground(false);
                using (var path = StiRoundedRectangleCreator.Create(rect, StiUX.DefaultCheckBoxCornerRadius))
                {
                    StiDrawing.FillPath(g, color, path);
                }

                var size = this.Focused ? -StiScaleUI.I2 : -StiScaleUI.I1;
                rect.Inflate(size, size);
                StiDrawing.FillRectangle(g, GetCheckBackground(), rect);
            }
            finally
            {
                g.PixelOffsetMode = oldPixelOffsetMode;
                g.SmoothingMode = oldSmoothingMode;
            }
        }

        /// <summary>
        /// Text is skipped when empty and on vertical bars, where the item shows only its image. An
        /// image above the text gives top-centred text with no wrapping. Otherwise the text is
        /// vertically centred and follows TextAlignment, and Center keeps the MiddleCenter default.
        /// </summary>
        protected virtual void PaintText(ItemPaintArgs e)
        {
            if (string.IsNullOrEmpty(this.Text))
            {
                return;
            }

            if (IsOnVerticalBar)
            {
                return;
            }

            var g = e.Graphics;
            var align = ContentAlignment.MiddleCenter;
            var wordWrap = true;

            if (ImagePosition == eImagePosition.Top)
            {
                align = ContentAlignment.TopCenter;
                wordWrap = false;
            }
            else if (TextAlignment == eButtonTextAlignment.Left)
            {
                align = ContentAlignment.MiddleLeft;
            }
            else if (TextAlignment == eButtonTextAlignment.Right)
            {
                align = ContentAlignment.MiddleRight;
            }

            var foreColor = this.GetForegroundColor();
            var flags = StiButtonHelper.GetTextWordWrapping(wordWrap) | StiButtonHelper.GetTextAlign(align);

            // TextRenderer draws with GDI, using the base item's font and the area GetTextRect
            // leaves beside or below the image.
            TextRenderer.DrawText(g, this.Text, GetFont(e), GetTextRect(), foreColor, flags);
        }

        /// <summary>
        /// A non-empty Symbol takes priority over Image and is drawn as a FontAwesome glyph.
        /// SymbolSize &gt; 0 selects a font of that size, otherwise the default symbol font is
        /// used.
        /// </summary>
        protected virtual void PaintImage(ItemPaintArgs e)
        {
            if (!string.IsNullOrEmpty(Symbol))
            {
                var g = e.Graphics;
                var color = Enabled ? SymbolColor : SymbolColorDisabled;
                var font = SymbolSize > 0 ? Symbols.GetFontAwesome(SymbolSize) : Symbols.FontAwesome;
                var rect = GetImageRect();

                using (var brush = new SolidBrush(color))
                using (var sf = new StringFormat())
                {
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;
                    // The glyph is measured and centred by hand inside the image rectangle, then
                    // moved down by I1.
                    var size = g.MeasureString(this.Symbol, font, rect.Size, sf);

                    var r = new RectangleF(
                        rect.X + (rect.Width - size.Width) / 2,
                        rect.Y + (rect.Height - size.Height) / 2,
                        size.Width,
                        size.Height);
                    r.Y += StiScaleUI.I1;

                    g.DrawString(this.Symbol, font, brush, r, sf);
                }
            }
            else
            {
                // GetImage is virtual, so subclasses can supply a different picture while keeping
                // this layout.
                var rect = GetImageRect();
                var image = GetImage();
                StiButtonHelper.DrawButtonImage(e.Graphics, rect, image, Enabled);
            }
        }

        /// <summary>
        /// Uses GetDownButtonRect for placement. The arrow points right on menus, on vertical bars
        /// and when ArrowOrientation is Right, and points down in every other case.
        /// </summary>
        protected virtual void PaintArrow(ItemPaintArgs e)
        {
            if (!this.IsShowArrow)
            {
                return;
            }

            var g = e.Graphics;
            var rect = GetDownButtonRect();
            if (this.IsDownArrow)
            {
                StiButtonHelper.DrawDownArrow(g, rect, this.Enabled, false, null);
            }
            else
            {
                StiButtonHelper.DrawRightArrow(g, rect, this.Enabled, null, null, null);
            }
        }

        protected virtual Color GetCheckBackground()
        {
            if (IsMouseOver)
            {
                return StiUX.GetCheckBackgroundMouseOver(this.ControlTheme);
            }
            else
            {
                return StiUX.GetCheckBackground(this.ControlTheme);
            }
        }

        /// <summary>
        /// Priority order: disabled, then focused (only when allowFocused is true), then hovered,
        /// then normal.
        /// </summary>
        protected virtual Color GetCheckForeground(bool allowFocused)
        {
            if (!this.Enabled)
            {
                return StiUX.GetCheckBorderDisabled(this.ControlTheme);
            }
            else if (this.Focused & allowFocused)
            {
                return StiUX.GetCheckBorderFocused(this.ControlTheme);
            }
            else if (IsMouseOver)
            {
                return StiUX.GetCheckBorderMouseOver(this.ControlTheme);
            }
            else
            {
                return StiUX.GetCheckBorder(this.ControlTheme);
            }
        }

        /// <summary>
        /// Inner area used by image and text layout. It is inset by I1 for image-on-top items and
        /// vertical-bar items, left at full bounds for items whose runtime type name is
        /// StiRibbonItemX, and otherwise inset by I2 on the left and top. The I20 width cut also
        /// reserves room on the right. If I2, I20 and I4 were 2, 20 and 4, bounds (0,0,100,24)
        /// would give (2,2,80,20).
        /// </summary>
        protected virtual Rectangle GetContentRect()
        {
            var rect = this.Bounds;
            if (this.ImagePosition == eImagePosition.Top)
            {
                rect.Inflate(-StiScaleUI.I1, -StiScaleUI.I1);
                return rect;
            }
            else if (this.GetType().Name == "StiRibbonItemX")
            {
                return rect;
            }
            else if (this.IsOnVerticalBar)
            {
                rect.Inflate(-StiScaleUI.I1, -StiScaleUI.I1);
                return rect;
            }
            else
            {
                return new Rectangle(
                    rect.X + StiScaleUI.I2,
                    rect.Y + StiScaleUI.I2,
                    rect.Width - StiScaleUI.I20,
                    rect.Height - StiScaleUI.I4);
            }
        }

        /// <summary>
        /// On a vertical bar with an arrow, the arrow sits in a strip of height I6 that ends I4
        /// above the bottom edge, across the full width. Every result is moved right by
        /// DropArrowShift.
        /// </summary>
        protected virtual Rectangle GetDownButtonRect()
        {
            if (this.IsOnVerticalBar && this.IsShowArrow)
            {
                return new Rectangle(
                    this.Bounds.X + this.DropArrowShift,
                    this.Bounds.Bottom - StiScaleUI.I10,
                    this.Bounds.Width,
                    StiScaleUI.I6);
            }

            var rect = this.Bounds;
            if (this.ImagePosition == eImagePosition.Top)
            {
                // Image-on-top items centre the arrow horizontally in a band of height I10 near
                // the bottom edge.
                rect.X += (rect.Width - this.DropDownButtonWidth) / 2;
                rect.Y = rect.Bottom - StiScaleUI.I12;
                rect.Width = this.DropDownButtonWidth;
                rect.Height = StiScaleUI.I10;
            }
            else
            {
                // Side layout puts the arrow at the right edge; with bounds right at 100 and a
                // 16-pixel arrow area it starts at 100 - 16 - I2 - 1. Text-less items move it back
                // right by I2 - 1.
                rect.X = rect.Right - this.DropDownButtonWidth - StiScaleUI.I2 - 1;
                if (this.IsImageWithArrow)
                {
                    rect.X += StiScaleUI.I2 - 1;
                }

                rect.Width = this.DropDownButtonWidth;
            }
            rect.X += this.DropArrowShift;

            return rect;
        }

        /// <summary>
        /// The menu check box is a square of DefaultCheckBoxSize, vertically centred and placed
        /// about I(23) in from the left. A small per-factor pixel correction is added: +4 at factor
        /// 1.0, +2 at 1.5, -2 at 3.0, and +1 for any factor not listed. Without a check box, the
        /// image slot shrunk by I1 is used.
        /// </summary>
        protected virtual Rectangle GetCheckedRect()
        {
            if (ShowMenuCheckBox)
            {
                var size = StiUX.DefaultCheckBoxSize;
                var rectChecked = new Rectangle(
                    this.Bounds.X,
                    this.Bounds.Y + (this.Bounds.Height - size) / 2,
                    size,
                    size);

                var margin = StiScaleUI.I(23);
                if (StiScaleUI.Factor == 1d)
                {
                    rectChecked.X += margin + 4;
                }
                else if (StiScaleUI.Factor == 1.25)
                {
                    rectChecked.X += margin + 3;
                }
                else if (StiScaleUI.Factor == 1.5)
                {
                    rectChecked.X += margin + 2;
                }
                else if (StiScaleUI.Factor == 2.25)
                {
                    rectChecked.X += margin;
                }
                else if (StiScaleUI.Factor == 2.5)
                {
                    rectChecked.X += margin - 1;
                }
                else if (StiScaleUI.Factor == 3d)
                {
                    rectChecked.X += margin - 2;
                }
                else
                {
                    rectChecked.X += margin + 1;
                }

                return rectChecked;
            }
            else
            {
                var rectChecked = GetImageRect();
                rectChecked.Inflate(-StiScaleUI.I1, -StiScaleUI.I1);
                return rectChecked;
            }
        }

        /// <summary>
        /// The image size is enlarged by SymbolIncrementSize when a Symbol is shown. Image-on-top
        /// items centre the image horizontally at the content top. Vertical-bar items centre it,
        /// and raise it to the top plus I2 when an arrow sits below.
        /// </summary>
        protected virtual Rectangle GetImageRect()
        {
            var rect = this.GetContentRect();
            var size = this.ImageSize;
            if (!string.IsNullOrEmpty(Symbol))
            {
                if (!this.SymbolIncrementSize.IsEmpty)
                {
                    size.Width += this.SymbolIncrementSize.Width;
                    size.Height += this.SymbolIncrementSize.Height;
                }
            }

            if (this.ImagePosition == eImagePosition.Top)
            {
                return new Rectangle(
                    rect.X + (rect.Width - size.Width) / 2,
                    rect.Y,
                    size.Width,
                    size.Height);
            }
            else if (this.IsOnVerticalBar)
            {
                if (this.IsShowArrow)
                {
                    return new Rectangle(
                        rect.X + (rect.Width - size.Width) / 2,
                        rect.Y + StiScaleUI.I2,
                        size.Width,
                        size.Height);
                }
                else
                {
                    return new Rectangle(
                        rect.X + (rect.Width - size.Width) / 2,
                        rect.Y + (rect.Height - size.Height) / 2,
                        size.Width,
                        size.Height);
                }
            }

            // Items that have text or an arrow get an extra I2 left indent.
            if (!this.IsImageOnly)
            {
                rect.X += StiScaleUI.I2;
                rect.Width -= StiScaleUI.I2;
            }

            // On menus the whole left column is returned, at full content height and as wide as
            // the image plus I12. That width is raised to the scaled MinimumSideBarWidthOnMenu
            // when it is positive, so images of different widths line up in one column.
            if (this.IsOnMenu)
            {
                var width = size.Width + StiScaleUI.I12;
                if (this.MinimumSideBarWidthOnMenu > 0)
                {
                    width = Math.Max(StiScaleUI.I(this.MinimumSideBarWidthOnMenu), width);
                }
                return new Rectangle(rect.X, rect.Y, width, rect.Height);
            }
            else if (this.IsImageWithArrow)
            {
                // Centred in the width left after subtracting two ButtonWidths for the arrow.
                // Example: content width 60, ButtonWidth 10 and image 16 give an X offset of (60 -
                // 20 - 16) / 2 = 12.
                var width = size.Width;
                var height = size.Height;
                return new Rectangle(
                    rect.X + (rect.Width - StiButtonHelper.ButtonWidth * 2 - width) / 2,
                    rect.Y + (rect.Height - height) / 2,
                    width,
                    height);
            }
            else if (this.IsImageOnly)
            {
                var width = size.Width;
                var height = size.Height;
                return new Rectangle(
                    rect.X + (rect.Width - width) / 2,
                    rect.Y + (rect.Height - height) / 2,
                    width,
                    height);
            }
            else
            {
                return new Rectangle(rect.X, rect.Y + (rect.Height - size.Height) / 2, size.Width, size.Height);
            }
        }

        /// <summary>
        /// Text starts I2 to the right of the image rectangle and ends at the content right edge,
        /// less ButtonWidth when an arrow is shown. Image-on-top items place text below the image,
        /// or use the whole content area when there is neither an image nor a symbol.
        /// </summary>
        protected virtual Rectangle GetTextRect()
        {
            var rect = this.GetContentRect();
            var imageRect = this.GetImageRect();

            if (this.ImagePosition == eImagePosition.Top)
            {
                if (this.Image == null && string.IsNullOrEmpty(Symbol))
                {
                    return rect;
                }
                else
                {
                    return new Rectangle(rect.X, imageRect.Bottom, rect.Width, rect.Bottom - imageRect.Bottom);
                }
            }

            if (IsShowArrow)
            {
                rect.Width -= StiButtonHelper.ButtonWidth;
            }

            // On menus the image rectangle is the full side column, so menu text always begins
            // after that column.
            rect = new Rectangle(imageRect.Right + StiScaleUI.I2, rect.Y, rect.Right - imageRect.Right, rect.Height);

            // Moves the text right past the check box: by 9 pixels at factor 1.0, otherwise by I5
            // + 1.
            if (this.ShowMenuCheckBox)
            {
                if (StiScaleUI.Factor == 1d)
                {
                    rect.X += 9;
                }
                else
                {
                    rect.X += StiScaleUI.I5 + 1;
                }
            }

            return rect;
        }

        /// <summary>
        /// Menu items use the theme item background; other items resolve BackFill against the
        /// theme.
        /// </summary>
        protected virtual Color GetSurfaceColor()
        {
            if (this.IsOnMenu)
            {
                return StiUX.GetItemBackground(this.ControlTheme);
            }
            else
            {
                return StiFillHelper.GetColor(this.BackFill, this.ControlTheme);
            }
        }
        
        protected virtual Color GetForegroundColor()
        {
            if (!this.Enabled)
            {
                return StiUX.GetItemForegroundDisabled(this.ControlTheme);
            }
            else
            {
                return StiUX.GetItemForeground(this.ControlTheme);
            }
        }
        
        /// <summary>
        /// Priority order: disabled gives transparent, then pressed, then hovered, then checked.
        /// Checked menu items are excluded because PaintCheck marks their state instead. Anything
        /// else is transparent, leaving the surface colour visible.
        /// </summary>
        protected virtual Color GetBackgroundColor()
        {
            if (!this.Enabled)
            {
                return Color.Transparent;
            }
            if (IsMouseDown)
            {
                return StiUX.GetItemBackgroundPressed(this.ControlTheme);
            }
            if (IsMouseOver)
            {
                return StiUX.GetItemBackgroundMouseOver(this.ControlTheme);
            }
            if (Checked && !IsOnMenu)
            {
                return StiUX.GetItemBackgroundSelected(this.ControlTheme);
            }            
            return Color.Transparent;
        }
        
        protected virtual Color GetBorderColor()
        {
            if (!this.Enabled)
            {
                return StiUX.GetInputBorderDisabled(this.ControlTheme);
            }
            if (this.IsMouseOver)
            {
                return StiUX.GetInputBorderMouseOver(this.ControlTheme);
            }

            return StiUX.GetInputBorder(this.ControlTheme);
        }

        protected Font GetFont(ItemPaintArgs e)
        {
            return base.GetFont(e, false);
        }

        protected virtual Image GetImage()
        {
            return this.Image;
        }
        #endregion

        #region Paint
        /// <summary>
        /// The order matters: the check highlight must come before the image so the image sits on
        /// top, and the border comes last so no other fill covers it.
        /// </summary>
        public override void Paint(ItemPaintArgs e)
        {
            this.PaintBackground(e);
            this.PaintCheck(e);
            this.PaintText(e);
            this.PaintImage(e);
            this.PaintArrow(e);
            this.PaintBorder(e);
        }
        #endregion
        
        #region Constructors
        public StiButtonItemX() : base()
        {            
        }

        public StiButtonItemX(string text)
            : base(text)
        {
        }

        public StiButtonItemX(string name, string text)
            : base(name, text)
        {
        }
        #endregion
    }
}
