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
    /// Flat button for toolbars. Besides the push button it can be a toggle button, a drop-down
    /// button, a separator or an empty space (see Style). The background and border show only
    /// while the button is pushed or under the mouse, unless DrawBorder is set.
    /// </summary>
    [ToolboxItem(false)]
    public class StiToolButton : StiButton
    {
        #region Fields
        private bool isMouseOver;
        #endregion

        #region Properties
        private StiToolBarButtonStyle style = StiToolBarButtonStyle.PushButton;
        [Category("Stimulsoft")]
        [DefaultValue(StiToolBarButtonStyle.PushButton)]
        public virtual StiToolBarButtonStyle Style
        {
            get
            {
                return style;
            }
            set
            {
                if (style != value)
                {
                    style = value;
                    Invalidate();
                }
            }
        }

        private bool pushed;
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public virtual bool Pushed
        {
            get
            {
                return pushed;
            }
            set
            {
                if (pushed != value)
                {
                    pushed = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// For a ToggleButton: when false, a click on a pushed button leaves it pushed; when true,
        /// the click releases it.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public bool AllowAllUp { get; set; }

        private bool drawBorder;
        /// <summary>
        /// Draws the border at all times, not only while the button is pushed or under the mouse.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(false)]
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

        private bool showArrow;
        /// <summary>
        /// Draws a drop-down arrow at the right edge. A DropDownButton always shows it.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public virtual bool ShowArrow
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

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDrawDropDownArrow
        {
            get
            {
                return ShowArrow;
            }
            set
            {
                ShowArrow = value;
            }
        }

        /// <summary>
        /// Menu shown below the button when it is clicked.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(null)]
        public ContextMenu DropDownMenu { get; set; }

        private bool draw3DButton;
        /// <summary>
        /// Draws a raised 3D border, sunken while the button is pushed, instead of the flat one.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public bool Draw3DButton
        {
            get
            {
                return draw3DButton;
            }
            set
            {
                if (draw3DButton != value)
                {
                    draw3DButton = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// The button takes part in drag and drop and shows its hover state while something is
        /// dragged over it.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public bool HotDragDrop
        {
            get
            {
                return AllowDrop;
            }
            set
            {
                AllowDrop = value;
            }
        }

        private bool IsArrowVisible => ShowArrow || Style == StiToolBarButtonStyle.DropDownButton;

        private bool IsSeparatorStyle => Style == StiToolBarButtonStyle.Separator || Style == StiToolBarButtonStyle.Space;

        private int ArrowWidth => StiScaleUI.I(12);
        #endregion

        #region Methods.Layout
        protected virtual Rectangle GetContentRect()
        {
            var rect = ClientRectangle;
            rect.Width--;
            rect.Height--;
            return rect;
        }

        protected virtual Size GetImageSize()
        {
            return Image != null ? Image.Size : Size.Empty;
        }

        /// <summary>
        /// The size the image takes when it is drawn with the given graphics.
        /// </summary>
        protected virtual Size GetImageSizeFull(Graphics g)
        {
            return GetImageSize();
        }

        private Rectangle GetArrowRect(Rectangle contentRect)
        {
            return new Rectangle(contentRect.Right - ArrowWidth, contentRect.Y, ArrowWidth, contentRect.Height);
        }

        protected StringFormat GetStringFormat()
        {
            var sf = new StringFormat
            {
                Alignment = string.IsNullOrEmpty(Text) || GetImageSize().IsEmpty ? StringAlignment.Center : StringAlignment.Near,
                LineAlignment = StringAlignment.Center,
                Trimming = StringTrimming.EllipsisCharacter,
                FormatFlags = StringFormatFlags.NoWrap,
                HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show
            };

            if (RightToLeft == RightToLeft.Yes)
                sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;

            return sf;
        }

        protected override int GetCalculatedWidth()
        {
            if (IsSeparatorStyle)
                return Width;

            int width = StiScaleUI.I8;

            using (var g = CreateGraphics())
            {
                var imageSize = GetImageSizeFull(g);
                if (!imageSize.IsEmpty)
                    width += imageSize.Width + StiScaleUI.I4;
            }

            if (!string.IsNullOrEmpty(Text))
                width += TextRenderer.MeasureText(Text, Font).Width + StiScaleUI.I4;

            if (IsArrowVisible)
                width += ArrowWidth;

            return Math.Max(width, StiScaleUI.I(MinAutoWidth));
        }
        #endregion

        #region Methods.Paint
        protected override void OnPaint(PaintEventArgs e)
        {
            if (IsSystem)
            {
                base.OnPaint(e);
                return;
            }

            // Only the parent background is drawn under the button, so it blends into the toolbar.
            base.OnPaintBackground(e);

            var g = e.Graphics;
            var contentRect = GetContentRect();

            PaintBackground(g);

            if (Style == StiToolBarButtonStyle.Space)
                return;

            if (Style == StiToolBarButtonStyle.Separator)
            {
                PaintSeparator(g, contentRect);
                return;
            }

            var rect = contentRect;
            if (IsArrowVisible)
            {
                PaintDropDownArrow(g, GetArrowRect(contentRect));
                rect.Width -= ArrowWidth;
            }

            var imageSize = GetImageSizeFull(g);
            if (!imageSize.IsEmpty)
            {
                Rectangle imageRect;
                if (string.IsNullOrEmpty(Text))
                {
                    imageRect = rect;
                    rect = Rectangle.Empty;
                }
                else
                {
                    imageRect = new Rectangle(rect.X + StiScaleUI.I4, rect.Y, imageSize.Width, rect.Height);
                    rect.X = imageRect.Right + StiScaleUI.I4;
                    rect.Width = contentRect.Width - (rect.X - contentRect.X) - (IsArrowVisible ? ArrowWidth : 0);
                }

                PaintImage(g, imageRect);
            }

            if (!rect.IsEmpty)
                PaintText(g, rect);

            PaintBorder(g);
        }

        protected override void PaintBackground(Graphics g)
        {
            if (BackgroundFill != null)
                g.Clear(StiFillHelper.GetColor((StiFill)BackgroundFill, ControlTheme));

            if (IsSeparatorStyle || !Enabled)
                return;

            if (Pushed)
                StiButtonHelper.DrawButtonBackground(g, GetContentRect(), StiUX.GetButtonBackgroundPressed(ControlTheme));

            else if (isMouseOver)
                StiButtonHelper.DrawButtonBackground(g, GetContentRect(), StiUX.GetButtonBackgroundMouseOver(ControlTheme));
        }

        /// <summary>
        /// Draws the image centred in imageRect.
        /// </summary>
        protected virtual void PaintImage(Graphics g, Rectangle imageRect)
        {
            DrawImage(g, imageRect);
        }

        protected virtual void DrawImage(Graphics g, Rectangle imageRect)
        {
            if (!string.IsNullOrEmpty(Symbol))
            {
                using (var brush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
                using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                    g.DrawString(Symbol, StiFontAwesome.Font, brush, imageRect, format);
            }
            else if (Image != null)
                StiButtonHelper.DrawButtonImage(g, imageRect, Image, Enabled);
        }

        /// <summary>
        /// A glyph of the icon font that the button draws in place of its image; empty draws the image.
        /// </summary>
        [DefaultValue("")]
        public string Symbol { get; set; } = string.Empty;

        protected override void PaintText(Graphics g, Rectangle rect)
        {
            if (string.IsNullOrEmpty(Text))
                return;

            using (var sf = GetStringFormat())
            {
                StiDrawing.DrawString(g, Text, Font, GetForegroundColor(), rect, sf);
            }
        }

        protected virtual void PaintDropDownArrow(Graphics g, Rectangle rect)
        {
            StiButtonHelper.DrawDownArrow(g, rect, Enabled, false, ControlTheme);
        }

        private void PaintSeparator(Graphics g, Rectangle rect)
        {
            using (var pen = new Pen(StiUX.GetSeparator(ControlTheme)))
            {
                if (rect.Width >= rect.Height)
                {
                    int y = rect.Y + rect.Height / 2;
                    g.DrawLine(pen, rect.X + StiScaleUI.I2, y, rect.Right - StiScaleUI.I2, y);
                }
                else
                {
                    int x = rect.X + rect.Width / 2;
                    g.DrawLine(pen, x, rect.Y + StiScaleUI.I4, x, rect.Bottom - StiScaleUI.I4);
                }
            }
        }

        /// <summary>
        /// The border shows while the button is pushed or under the mouse, or always with
        /// DrawBorder. In the designer an unbordered button gets a dashed outline so it can be
        /// found.
        /// </summary>
        protected override void PaintBorder(Graphics g)
        {
            var rect = GetContentRect();

            if (DesignMode && !DrawBorder)
            {
                StiButtonHelper.DrawButtonBorder(g, rect, StiUX.GetSeparator(ControlTheme), false, false, false, DashStyle.Dash);
                return;
            }

            if (IsSeparatorStyle)
                return;

            if (Draw3DButton)
            {
                ControlPaint.DrawBorder3D(g, ClientRectangle, Pushed ? Border3DStyle.SunkenOuter : Border3DStyle.RaisedInner);
                return;
            }

            if (DrawBorder || Pushed || (isMouseOver && Enabled))
                StiButtonHelper.DrawButtonBorder(g, rect, GetBorderColor(), Enabled, false, Pushed);
        }
        #endregion

        #region Methods.Mouse
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            isMouseOver = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            isMouseOver = false;
            Invalidate();
        }

        /// <summary>
        /// Separators and spaces raise no Click. A ToggleButton changes Pushed before Click is
        /// raised, so handlers read the new state.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (IsSeparatorStyle)
                return;

            if (Style == StiToolBarButtonStyle.ToggleButton && (!Pushed || AllowAllUp))
                Pushed = !Pushed;

            base.OnClick(e);

            DropDownMenu?.Show(this, new Point(0, Height));
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
            isMouseOver = true;
            Invalidate();
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
            isMouseOver = false;
            Invalidate();
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            isMouseOver = false;
            Invalidate();
        }
        #endregion

        public StiToolButton()
        {
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
    }
}
