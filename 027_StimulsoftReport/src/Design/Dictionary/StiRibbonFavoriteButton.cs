/*
 * A clickable tile Control that draws an icon, a text line and a favourite glyph in its top-right
 * corner, and separates clicks on that glyph from clicks on the rest of the tile. OnMouseMove
 * records whether the pointer is inside favoriteRect, and OnClick reads that flag. A click inside
 * it flips isFavorite and raises FavoriteClick instead of the normal Click, and a click anywhere
 * else goes to base.OnClick. Hover and press flags drive the repaint as on a plain button. The two
 * glyph images are static fields shared by every instance, and nothing is drawn for the glyph
 * while the needed one is null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Design.Dictionary
{
    [ToolboxItem(false)]
    public class StiRibbonFavoriteButton : Control
    {
        #region Fields
        private bool isMouseOver = false;
        private bool isPressed= false;
        private bool isFavoriteMouseOver = false;
        /// <summary>
        /// Used both as the hit area tested in OnMouseMove and as the box the glyph is drawn into,
        /// so the clickable and visible regions always match.
        /// </summary>
        private Rectangle favoriteRect = new Rectangle(StiScaleUI.I(140, null), StiScaleUI.I9, StiScaleUI.I16, StiScaleUI.I16);

        /// <summary>
        /// favoriteIcon is shown while the tile is not a favourite and favoriteSelectIcon while it
        /// is; because both are static, assigning them once affects all tiles.
        /// </summary>
        public static Image favoriteIcon;
        public static Image favoriteSelectIcon;

        private bool isFavorite = false;

        #endregion

        #region Event
        /// <summary>
        /// Raised from OnClick after isFavorite has already been flipped, so a handler reading
        /// IsFavorite sees the new state.
        /// </summary>
        public event EventHandler FavoriteClick;
        #endregion
        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image Icon { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsFavorite
        {
            get
            {
                return this.isFavorite;
            }
            set
            {
                this.isFavorite = value;
                this.Invalidate();
            }
        }

        #endregion

        #region Methods
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            this.isMouseOver = true;
            // Reset on entry; it becomes accurate only after the first OnMouseMove inside the
            // control.
            this.isFavoriteMouseOver = false;
            this.Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.isMouseOver = false;
            isPressed = false;
            this.isFavoriteMouseOver = false;
            this.Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                isPressed = true;
                this.Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left)
            {
                isPressed = false;
                this.Invalidate();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // OnPaint does not read this flag, so no repaint is requested here; only OnClick uses
            // it.
            this.isFavoriteMouseOver = this.favoriteRect.Contains(e.Location);
        }

        protected override void OnClick(EventArgs e)
        {
            // A click inside favoriteRect toggles the favourite and raises only FavoriteClick. The
            // ordinary Click event is not raised, so the tile's main action does not run.
            if (this.isFavoriteMouseOver)
            {
                this.isFavorite = !this.isFavorite;
                FavoriteClick?.Invoke(this, EventArgs.Empty);
            }
            else
                base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);

            var gr = pevent.Graphics;
            // The tile body is inset by the StiScaleUI.I7 offset and has its own fixed size, so it
            // does not fill the control's whole client area.
            var rect = new Rectangle(StiScaleUI.I7, StiScaleUI.I7, StiScaleUI.I(151, null), StiScaleUI.I(47, null));
            Color color = StiUX.Background;

            // Pressed takes priority over hover, as on the toggle button, but it uses
            // ButtonBackground rather than a dedicated pressed colour.
            if (this.isPressed)
                color = StiUX.ButtonBackground;

            else if (isMouseOver)
                color = StiUX.ButtonBackgroundMouseOver;

            StiButtonHelper.DrawButtonBackground(gr, rect, color, StiUX.DefaultItemCornerRadius);
            StiButtonHelper.DrawButtonBorder(gr, rect, StiUX.ButtonBorder, false, false, false, System.Drawing.Drawing2D.DashStyle.Solid, null);


            if (this.Icon != null)
                gr.DrawImage(this.Icon, StiScaleUI.I18, StiScaleUI.I16, StiScaleUI.I(32, null), StiScaleUI.I(32, null));

            if (this.Text != null)
            {
                using (var brush = new SolidBrush(StiUX.ButtonForeground))
                {
                    using (var format = new StringFormat())
                    {
                        format.Alignment = StringAlignment.Near;
                        format.LineAlignment = StringAlignment.Center;

                        gr.DrawString(this.Text, this.Font, brush, new RectangleF(StiScaleUI.I(54, null), StiScaleUI.I16, StiScaleUI.I(91, null), StiScaleUI.I(32, null)), format);
                    }
                }
            }

            // The glyph is always shown for a favourite; for a non-favourite it appears only while
            // the tile is hovered or pressed. For example, an unmarked tile away from the pointer
            // shows no glyph.
            if (this.isFavorite || this.isMouseOver || this.isPressed)
            {
                // This local variable hides the static field of the same name, which is why the
                // unselected image is reached through the class name.
                var favoriteIcon = this.isFavorite ? favoriteSelectIcon : StiRibbonFavoriteButton.favoriteIcon;
                if (favoriteIcon != null)
                {
                    gr.DrawImage(favoriteIcon, this.favoriteRect);
                }        
            }
        }
        #endregion

        #region Methods.Constructor
        public StiRibbonFavoriteButton()
        {
            // The size is set at construction, and the tile and glyph coordinates in OnPaint
            // assume this size.
            this.Width = StiScaleUI.XXI(165);
            this.Height = StiScaleUI.YYI(61);
        }
        #endregion
    }
}
