/*
 * Owner-drawn toolbar-style button. OnPaint leaves out the default background and draws four
 * layers in order: background, then an image or font symbol, then text, then an optional border.
 * Colors come from a shared StiControlColorCollection. Mouse down, up and leave toggle a pressed
 * flag that the painters read, while hover is worked out from the cursor position each time it is
 * read. Assigning Colors links the collection back to this control and asks the subclass to reload
 * its image through RefreshImageOrIcon when the icon set changes. The constructor sizes the button
 * to a scaled square and leaves it hidden and out of the tab order.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Viewer.Images;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Viewer.Controls
{
    [ToolboxItem(false)]
    public abstract class StiActionButton : Button, IStiActionButton
    {
        #region Props
        /// <summary>
        /// Unscaled edge length in pixels; the constructor scales it separately for each axis with
        /// StiScaleUI.XX and YY.
        /// </summary>
        public const int ButtonSize = 22;

        private StiControlColorCollection colors;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiControlColorCollection Colors
        {
            get
            {
                return colors;
            }
            set
            {
                if (value == colors)
                    return;

                // Compared before the field is replaced, while the old icon set can still be read;
                // the null-conditional reads treat a missing collection as having a null icon set.
                var needRefreshImageOrIcon = colors?.IconSet != value?.IconSet;

                colors = value;
                colors.Control = this;

                if (needRefreshImageOrIcon)
                {
                    // Runs after the field is replaced, so the refresh sees the new collection and
                    // its IconSet.
                    RefreshImageOrIcon();
                }

                Invalidate();
            }
        }

        /// <summary>
        /// Evaluated on every read by mapping Cursor.Position into client coordinates; no hover
        /// field is stored or updated by mouse events.
        /// </summary>
        private bool IsMouseOver => ClientRectangle.Contains(PointToClient(Cursor.Position));

        /// <summary>
        /// Set by OnMouseDown and cleared by OnMouseUp and OnMouseLeave; changing it does not
        /// itself request a repaint.
        /// </summary>
        private bool IsPressed { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string ToolTip { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool DrawBorder { get; set; }

        /// <summary>
        /// A non-empty value makes PaintImage draw this text in the Font Awesome font instead of
        /// Image, and moves the start of the caption in PaintText.
        /// </summary>
        private string symbol = "";
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Symbol
        {
            get
            {
                return symbol;
            }
            set
            {
                if (value != symbol)
                {
                    symbol = value;

                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Zero or a negative value uses StiFontAwesome.Font; a positive value asks StiFontAwesome
        /// for a font of that size.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float SymbolSize { get; set; }
        #endregion

        #region Override
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Full control bounds from the origin; each painter derives its own sub-rectangle from
            // it.
            var rect = new System.Drawing.Rectangle(0, 0, Width, Height);
            var g = e.Graphics;

            // Later layers draw over earlier ones, so the border ends on top; the background must
            // come first because OnPaintBackground draws nothing.
            PaintBackground(g, rect);
            PaintImage(g, rect);
            PaintText(g, rect);
            PaintBorder(g, rect);
        }

        /// <summary>
        /// Left empty so the base class paints no background; PaintBackground fills the whole
        /// rectangle during OnPaint instead.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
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

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            IsPressed = false;
        }

        /// <summary>
        /// Calls the given delegate with the current icon set and a Dark or Light theme chosen from
        /// Colors.IsDarkMode, and stores the returned image in Image.
        /// </summary>
        internal void SetImageOrIcon(StiDashboardViewerImages.GetImageDelegate image)
        {
            Image = image(Colors.IconSet, Colors.IsDarkMode ? StiControlTheme.Dark : StiControlTheme.Light);
        }

        /// <summary>
        /// Raises Click from code through InvokeOnClick with empty event args.
        /// </summary>
        public void InvokeClick()
        {
            InvokeOnClick(this, EventArgs.Empty);
        }
        #endregion

        #region Methods
        protected virtual void PaintBackground(Graphics g, System.Drawing.Rectangle rect)
        {
            // In light mode the pressed color from the collection is replaced by a fixed gray;
            // dark mode keeps the collection's pressed color.
            var backColor = Colors.GetBackColor(IsPressed, IsMouseOver);

            if (!colors.IsDarkMode)
            {
                if (IsPressed)
                {
                    backColor = StiColor.Get("bbbbbb");
                }
            }

            StiDrawing.FillRectangle(g, backColor, rect);
        }

        protected virtual void PaintBorder(Graphics g, System.Drawing.Rectangle rect)
        {
            if (!DrawBorder)
                return;

            // The border reuses the idle foreground color at alpha 128, about half opacity.
            var borderColor = Colors.GetForeColor(false, false);
            borderColor = Color.FromArgb(128, borderColor);

            // Width and height shrink by one so the outline stays inside the control; a 22x22
            // button gets an outline rectangle of 21x21 starting at the origin.
            var b = new System.Drawing.Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            StiDrawing.DrawRectangle(g, borderColor, b);
        }

        /// <summary>
        /// Symbol takes priority over Image; with neither set nothing is drawn here.
        /// </summary>
        private void PaintImage(Graphics g, System.Drawing.Rectangle rect)
        {
            if (!string.IsNullOrEmpty(Symbol))
            {
                PaintSymbolIcon(g, rect);
            }
            else if (Image != null)
            {
                PaintImageObject(g, rect);
            }
        }

        private void PaintSymbolIcon(Graphics g, System.Drawing.Rectangle imageRect)
        {
            // Centers a scaled 16x16 box; at 100% scale in a 22-pixel button the offset is (22 -
            // 16) / 2 = 3 on each axis. With a caption the icon moves to the left margin instead.
            var imageLocation = new Point((imageRect.Width - StiScaleUI.XXI(16)) / 2, (imageRect.Height - StiScaleUI.YYI(16)) / 2);
            if (!string.IsNullOrEmpty(Text))
            {
                imageLocation.X = StiScaleUI.I2;
            }
            imageRect = new System.Drawing.Rectangle(imageLocation.X, imageLocation.Y, StiScaleUI.XXI(16), StiScaleUI.YYI(16));

            var foreColor = Colors.GetForeColor(IsPressed, IsMouseOver);
            // On hover the color is lightened by 20 beyond what GetForeColor returns for the hover
            // state.
            if (IsMouseOver)
            {
                foreColor = StiColorUtils.Light(foreColor, 20);
            }
            var font = SymbolSize > 0 ? StiFontAwesome.Get(SymbolSize) : StiFontAwesome.Font;

            var rect = imageRect;
            // The measuring area grows by I2 on each side, so a glyph slightly larger than the
            // 16-pixel box is still centered and not cut off.
            rect.Inflate(StiScaleUI.I2, StiScaleUI.I2);

            using (var brush = new SolidBrush(foreColor))
            {
                using (var sf = new StringFormat())
                {
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;

                    var size = g.MeasureString(Symbol, font, rect.Size, sf);
                    var iconRect = new RectangleF(rect.X + (rect.Width - size.Width) / 2, rect.Y + (rect.Height - size.Height) / 2, size.Width, size.Height);
                    // After centering, the glyph is shifted down by I1.
                    iconRect.Y += StiScaleUI.I1;
                    
                    g.DrawString(Symbol, font, brush, iconRect, sf);
                }
            }
        }

        private void PaintImageObject(Graphics g, System.Drawing.Rectangle rect)
        {
            // The graphics state is saved so the clip set below is undone in finally, even if
            // drawing throws.
            var graphState = g.Save();
            try
            {
                g.SetClip(rect);

                // The image keeps its own size and is centered, or placed at the left margin when
                // there is a caption; the clip keeps a large image inside the control.
                var imageLocation = new Point((rect.Width - Image.Width) / 2, (rect.Height - Image.Height) / 2);
                if (!string.IsNullOrEmpty(Text))
                {
                    imageLocation.X = StiScaleUI.I2;
                }

                g.DrawImage(Image, new System.Drawing.Rectangle(imageLocation.X, imageLocation.Y, Image.Width, Image.Height));
            }
            finally
            {
                g.Restore(graphState);
            }
        }

        private void PaintText(Graphics g, System.Drawing.Rectangle rect)
        {
            if (string.IsNullOrEmpty(Text))
                return;

            var graphState = g.Save();

            // The caption starts after a left margin, plus 18 scaled pixels when a symbol is
            // shown, or plus the image width and another margin when an image is shown.
            int textRectLeft = StiScaleUI.I2;
            if (!string.IsNullOrEmpty(Symbol))
            {
                textRectLeft += StiScaleUI.XXI(18);
            }
            else if (Image != null)
            {
                textRectLeft += Image.Width + StiScaleUI.I2;
            }

            // A right margin of I2 is also taken off, and the height is one pixel less than the
            // control's.
            var textRect = new System.Drawing.Rectangle(textRectLeft, rect.Y, rect.Width - textRectLeft - StiScaleUI.I2, rect.Height - 1);
            try
            {
                g.SetClip(textRect);

                var foreColor = Colors.GetForeColor(IsPressed, IsMouseOver);
                PaintTextInternal(g, textRect, foreColor);
            }
            finally
            {
                g.Restore(graphState);
            }
        }

        /// <summary>
        /// Virtual hook for subclasses to change how the caption is drawn inside the already
        /// clipped text rectangle.
        /// </summary>
        protected virtual void PaintTextInternal(Graphics g, System.Drawing.Rectangle textRect, Color foreColor)
        {
            TextRenderer.DrawText(g, Text, Font, textRect, foreColor);
        }

        public StiActionButton(StiControlColorCollection colors, Point? position = null)
        {
            // ResizeRedraw repaints the whole control on resize; Selectable set to false keeps the
            // button from taking focus when clicked.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // Assigned through the setter, so the collection is linked to this control, and
            // RefreshImageOrIcon runs here when the new icon set differs from null.
            Colors = colors;
            Anchor = AnchorStyles.Right | AnchorStyles.Top;
            if (position.HasValue)
            {
                Location = position.Value;
            }
            Width = (int)StiScaleUI.XX(ButtonSize);
            Height = (int)StiScaleUI.YY(ButtonSize);
            TabStop = false;
            // Starts hidden; the code that owns the button decides when to show it.
            Visible = false;
        }
        #endregion

        /// <summary>
        /// Called by the Colors setter whenever the icon set changes, so derived buttons can reload
        /// their image.
        /// </summary>
        public abstract void RefreshImageOrIcon();
    }
}
