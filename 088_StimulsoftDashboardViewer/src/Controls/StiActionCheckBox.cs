/*
 * Draws a small owner-painted toggle button over the WinForms CheckBox. It paints three layers in
 * order: a background that depends on state, then either a font-icon symbol or an image, then the
 * caption. The shared StiControlColorCollection supplies every color, and IsMouseOver, IsPressed
 * and Checked choose among them. Setting Colors binds the collection to the control and calls the
 * RefreshImageOrIcon hook when the icon set changes; subclasses override that hook to load their
 * picture through SetImageOrIcon. The control is created hidden, at a scaled 22 by 22 size,
 * anchored top-right.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Helpers;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Viewer.Controls
{
    [ToolboxItem(false)]
    public class StiActionCheckBox : CheckBox
    {
        #region Properties
        private StiControlColorCollection colors;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiControlColorCollection Colors
        {
            get
            {
                return this.colors;
            }
            set
            {
                // Assigning the same instance again does nothing, so there is no icon reload and
                // no repaint.
                if (value == this.colors)
                    return;

                // Compared before the swap. On the first assignment from the constructor the old
                // side is null, so the icon is refreshed; after that, only a different icon set
                // triggers it.
                var refreshImage = this.colors?.IconSet !=  value?.IconSet;
                this.colors = value;
                // Binding the collection to this control copies its back and fore colors onto the
                // control straight away.
                this.colors.Control = this;

                if (refreshImage)
                    this.RefreshImageOrIcon();

                this.Invalidate();
            }
        }

        /// <summary>
        /// Worked out from the live cursor position at each call rather than from enter and leave
        /// events, so every paint reflects where the cursor is at that moment.
        /// </summary>
        protected bool IsMouseOver => ClientRectangle.Contains(PointToClient(Cursor.Position));

        /// <summary>
        /// Set by OnMouseDown and cleared by OnMouseUp; the painters treat it like a hot or
        /// selected state.
        /// </summary>
        protected bool IsPressed { get; set; }

        private string toolTip;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string ToolTip
        {
            get
            {
                return this.toolTip;
            }
            set
            {
                if (this.toolTip == value)
                    return;

                this.toolTip = value;
                // The tooltip is registered with the enclosing viewer's shared tooltip; when no
                // viewer is found, only the field changes.
                StiDashboardViewerHelper.FindViewer(this)?.ToolTipActionButtons.SetToolTip(this, value);
            }
        }

        /// <summary>
        /// Text drawn in the StiFontAwesome font; when non-empty it takes the place of Image in
        /// PaintImage and pushes the caption further right.
        /// </summary>
        private string symbol = "";

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string Symbol
        {
            get
            {
                return this.symbol;
            }
            set
            {
                if (value != this.symbol)
                {
                    this.symbol = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Font size for the symbol; zero or less falls back to the default StiFontAwesome font.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public float SymbolSize { get; set; }

        #endregion

        #region Drawing

        protected override void OnPaint(PaintEventArgs e)
        {
            // Only the base background is painted, so the stock CheckBox rendering never runs; the
            // three layers below each draw over the previous one.
            base.OnPaintBackground(e);

            var rect = new Rectangle(0, 0, this.Width, this.Height);
            var g = e.Graphics;

            this.PaintBackground(g, rect);
            this.PaintImage(g, rect);
            this.PaintText(g, rect);
        }

        /// <summary>
        /// Left empty so the background is painted only once, from OnPaint.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// Centers the image in rect, or pins it to the left at StiScaleUI.I2 when there is a
        /// caption. For example, a 16 by 16 image in a 22 by 22 button lands at (3, 3). The
        /// graphics state is saved and restored so the clip does not carry into later layers.
        /// </summary>
        private void PaintImageObject(Graphics g, Rectangle rect)
        {
            var g2 = g.Save();

            try
            {
                g.SetClip(rect);

                var imgPoint = new System.Drawing.Point(
                    (rect.Width - this.Image.Width) / 2,
                    (rect.Height - this.Image.Height) / 2);

                if (!string.IsNullOrEmpty(this.Text))
                    imgPoint.X = StiScaleUI.I2;

                g.DrawImage(this.Image, new Rectangle(imgPoint.X, imgPoint.Y, this.Image.Width, this.Image.Height));
            }
            finally
            {
                g.Restore(g2);
            }
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            this.IsPressed = true;
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            this.IsPressed = false;
        }

        protected virtual void PaintBackground(Graphics g, Rectangle rect)
        {
            // Only the hot back color is requested here: mouse-over, checked and pressed all map
            // to it, so the selected and hot-selected back colors are never used by this painter.
            var c = this.Colors.GetBackColor(false, this.IsMouseOver || this.Checked || this.IsPressed);

            StiDrawing.FillRectangle(g, c, rect);
        }

        protected void PaintImage(Graphics g, Rectangle rect)
        {
            // A symbol takes priority over Image; with neither, nothing is drawn.
            if (!string.IsNullOrEmpty(this.Symbol))
            {
                this.PaintSymbolIcon(g, rect);
                return;
            }

            if (this.Image == null)
                return;

            this.PaintImageObject(g, rect);
            return;
        }

        protected virtual void PaintSymbolIcon(Graphics g, Rectangle imageRect)
        {
            // A 16-unit box scaled through StiScaleUI, centered like PaintImageObject does, or
            // moved to the left when there is a caption.
            var xy = new System.Drawing.Point(
                (imageRect.Width - StiScaleUI.XXI(16d)) / 2,
                (imageRect.Height - StiScaleUI.YYI(16d)) / 2);

            if (!string.IsNullOrEmpty(this.Text))
                xy.X = StiScaleUI.I2;

            imageRect = new Rectangle(xy.X, xy.Y, StiScaleUI.XXI(16d), StiScaleUI.YYI(16d));

            // Pressed counts as selected for the symbol color, and mouse-over also lightens it by
            // 20.
            var c = this.Colors.GetForeColor(this.IsPressed, this.IsMouseOver);
            if (this.IsMouseOver)
                c = c.Light(20);

            var font = this.SymbolSize > 0
                ? StiFontAwesome.Get(this.SymbolSize)
                : StiFontAwesome.Font;

            var iconRect = imageRect;
            // The layout area is grown by StiScaleUI.I2 on every side before measuring, which
            // gives the glyph room beyond the 16-unit box.
            iconRect.Inflate(StiScaleUI.I2, StiScaleUI.I2);

            using (var b = new SolidBrush(c))
            using (var sf = new StringFormat())
            {
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;

                // The measured size is centered inside iconRect and then nudged down by
                // StiScaleUI.I1 before drawing.
                var size = g.MeasureString(this.Symbol, font, iconRect.Size, sf);
                var symbolRect = new RectangleF(
                    iconRect.X + (iconRect.Width - size.Width) / 2f,
                    iconRect.Y + (iconRect.Height - size.Height) / 2f,
                    size.Width,
                    size.Height);

                symbolRect.Y += StiScaleUI.I1;
                g.DrawString(this.Symbol, font, b, symbolRect, sf);
            }
        }

        protected void PaintText(Graphics g, Rectangle rect)
        {
            if (string.IsNullOrEmpty(this.Text))
                return;

            var g2 = g.Save();

            // The caption starts after the left margin plus the symbol's scaled 18-unit slot, or
            // after the image width plus another margin. It stops one margin short of the right
            // edge and one pixel short of the bottom.
            var left = StiScaleUI.I2;
            if (!string.IsNullOrEmpty(this.Symbol))
                left += StiScaleUI.XXI(18d);
            else if (this.Image != null)
                left += this.Image.Width + StiScaleUI.I2;

            var r = new Rectangle(left, rect.Y, rect.Width - left - StiScaleUI.I2, rect.Height - 1);

            try
            {
                g.SetClip(r);
                // Unlike the background, the text uses the selected fore color when checked or
                // pressed, and the hot variant on mouse-over.
                var c = this.Colors.GetForeColor(this.Checked || this.IsPressed, this.IsMouseOver);
                
                TextRenderer.DrawText(g, this.Text, this.Font, r, c);
            }
            finally
            {
                g.Restore(g2);
            }
        }

        internal void SetImageOrIcon(StiSymbolIcon icon, System.Drawing.Image image)
        {
            this.Image = image;
        }

        internal void SetImageOrIcon(StiSymbolIcon icon, Images.StiDashboardViewerImages.GetImageDelegate image)
        {
            // The delegate is asked for the picture that matches the current icon set and the
            // light or dark theme of Colors, so Colors must already be set.
            this.Image = image(this.Colors.IconSet, Colors.IsDarkMode ? StiControlTheme.Dark : StiControlTheme.Light);
        }

        internal void RefreshToolTip()
        {
            // Checked stands for multi-select filter mode and unchecked for single-select; both
            // parts of the text are localized.
            this.ToolTip = this.Checked
                ? Loc.GetMain("FilterMode") + ": " + Loc.GetEnum("StiItemSelectionModeMulti")
                : Loc.GetMain("FilterMode") + ": " + Loc.GetEnum("StiItemSelectionModeOne");
        }

        public StiActionCheckBox(StiControlColorCollection colors, System.Drawing.Point? position = null)
        {
            // Resizing forces a full repaint, and the control cannot take focus or be tabbed to.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.Selectable, false);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // Goes through the setter, which binds the colors and, because the old value is null,
            // calls RefreshImageOrIcon.
            this.Colors = colors;
            this.Appearance = Appearance.Button;
            this.Anchor = AnchorStyles.Top | AnchorStyles.Right;

            if (position != null)
                this.Location = (System.Drawing.Point)position;

            // The scaled size is fixed here whatever the position; the control stays hidden until
            // a caller shows it.
            this.Width = (int)StiScaleUI.XX(22d);
            this.Height = (int)StiScaleUI.YY(22d);
            this.TabStop = false;
            this.Visible = false;
        }

        /// <summary>
        /// Hook for loading the subclass's image or symbol; the Colors setter calls it when the
        /// icon set changes.
        /// </summary>
        public virtual void RefreshImageOrIcon()
        {
        }
    }
}
