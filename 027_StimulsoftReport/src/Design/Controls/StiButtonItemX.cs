/*
 * A toolbar and menu button item that paints itself entirely, without calling the base painting,
 * in the fixed layer order set by Paint. The layout methods derive every rectangle from Bounds:
 * GetContentRect comes first, GetImageRect builds on it, and GetTextRect builds on both, while
 * GetDownButtonRect works independently and feeds both the arrow and the marker dot. Colors are
 * looked up from StiUX or StiFillHelper at paint time according to the enabled, pressed, hover and
 * checked state. Each appearance setter calls Invalidate only when the value actually changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Controls
{
	[ToolboxItem(false)]
	public class StiButtonItemX :
		Stimulsoft.Controls.Win.DotNetBar.ButtonItem,
		IStiVisualThemeControl
	{
		#region IStiVisualThemeControl
		/// <summary>
		/// Nothing to refresh here: the item caches no theme colors, and the ones it uses are
		/// fetched each time it paints.
		/// </summary>
		public void RefreshThemeColors()
		{
		}
		#endregion

		#region Properties
		protected bool IsShowArrow
		{
			get
			{
                // The arrow is shown while the item has an expand part: ShowArrow is set, or it
                // has visible sub-items and is not on a menu.
                return this.HasExpandPart;
			}
		}

		/// <summary>
		/// When this is true, PaintText draws nothing, the image is centered horizontally, and the
		/// drop-down arrow becomes a short strip along the bottom edge.
		/// </summary>
		protected bool IsOnVerticalBar
		{
			get
			{
				return this.Orientation == Stimulsoft.Controls.Win.DotNetBar.eOrientation.Vertical && this.IsOnBar;
			}
		}

		/// <summary>
		/// Menu items and vertical-bar items always get a right-pointing arrow, whatever
		/// ArrowOrientation is set to.
		/// </summary>
		private bool IsRightArrow
		{
			get
			{
				return (this.ArrowOrientation == StiArrowOrientation.Right) || this.IsOnMenu || this.IsOnVerticalBar;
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
		/// An item with neither an arrow nor text keeps the full Bounds as its content and centers
		/// its image in it.
		/// </summary>
		private bool IsImageOnly
		{
			get
			{
				return !IsShowArrow && (string.IsNullOrEmpty(Text));
			}
		}

		/// <summary>
		/// An item with an arrow but no text centers its image in the space left once two
		/// ButtonWidths are set aside for the arrow.
		/// </summary>
		private bool IsImageWithArrow
		{
			get
			{
				return IsShowArrow && (string.IsNullOrEmpty(Text));
			}
		}

		/// <summary>
		/// Read only by PaintBorder, which returns early while this is false.
		/// </summary>
		private bool drawBorder = false;
		[DefaultValue(false)]
		[Category("Stimulsoft"),]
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
					Invalidate();
				}
			}
		}

		/// <summary>
		/// When true, PaintImage draws nothing and GetTextRect ignores the image rectangle, giving
		/// the text the content area minus a left inset.
		/// </summary>
		private bool ignoreImage = false;
		[DefaultValue(false)]
		[Category("Stimulsoft"),]
		public bool IgnoreImage
		{
			get
			{
				return this.ignoreImage;
			}
			set
			{
				if (this.ignoreImage != value)
				{
					this.ignoreImage = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets where the image is drawn, relative to the content of the item; an empty rectangle (the
		/// default) lets the item place its image.
		/// </summary>
		[Category("Stimulsoft"),]
		public Rectangle ImageDrawRect { get; set; } = Rectangle.Empty;

        /// <summary>
        /// Follows the system scroll bar width, one pixel narrower, so with a 17 pixel scroll bar
        /// the drop-down strip is 16 wide.
        /// </summary>
        protected int DropDownButtonWidth
        {
            get
            {
                return SystemInformation.VerticalScrollBarWidth - 1;
            }
        }

		/// <summary>
		/// Overridden so that changing it repaints the item, since the arrow, the text width and
		/// the image position all depend on whether an arrow is shown.
		/// </summary>
		[Category("Stimulsoft"),
		DefaultValue(false)]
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
					Invalidate();
				}
			}
		}

		/// <summary>
		/// PaintText maps Left to MiddleLeft and Right to MiddleRight, and any other value keeps
		/// MiddleCenter; PaintMarker also reads it in the compact ribbon layout.
		/// </summary>
		private Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment textAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
		[Category("Stimulsoft"),
		DefaultValue(Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left)]
		public virtual Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment TextAlignment
		{
			get
			{
				return this.textAlignment;
			}
			set
			{
				if (value != this.textAlignment)
				{
					this.textAlignment = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Only affects items that are neither on a menu nor on a vertical bar, because those are
		/// always forced to a right arrow.
		/// </summary>
		private StiArrowOrientation arrowOrientation = StiArrowOrientation.Down;
		[Category("Stimulsoft"),
		DefaultValue(StiArrowOrientation.Down)]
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

        /// <summary>
        /// Supplies the surface color for items that are not on a menu; menu items use the StiUX
        /// item background instead.
        /// </summary>
        private Stimulsoft.Controls.StiFill backFill = Stimulsoft.Controls.StiFill.None;
        [Category("Stimulsoft"),
        DefaultValue(Stimulsoft.Controls.StiFill.None)]
        public Stimulsoft.Controls.StiFill BackFill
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
		/// Fills the whole Bounds before the state color is drawn, so that when the state color is
		/// Transparent the surface color is what remains visible.
		/// </summary>
		protected virtual void ClearBackgroundSurface(Stimulsoft.Controls.Win.DotNetBar.ItemPaintArgs e)
		{
			var g = e.Graphics;
			var r = this.Bounds;

			Stimulsoft.Base.Drawing.StiDrawing.FillRectangle(g, GetSurfaceColor(), r);
		}

		protected virtual void PaintBackground(Stimulsoft.Controls.Win.DotNetBar.ItemPaintArgs e)
		{
			var g = e.Graphics;
			var r = this.Bounds;

            ClearBackgroundSurface(e);

			// On menus the state highlight is drawn one scaled unit inside the bounds on every
			// side, while the surface fill underneath still covers the full bounds.
			if (this.IsOnMenu)
			{
				r.Inflate(-Stimulsoft.Base.StiScaleUI.I1, -Stimulsoft.Base.StiScaleUI.I1);
			}

			StiButtonHelper.DrawButtonBackground(g, r, GetBackgroundColor());
		}

		protected virtual void PaintBorder(Stimulsoft.Controls.Win.DotNetBar.ItemPaintArgs e)
		{
			if (!this.DrawBorder) return;

			var g = e.Graphics;
			var r = this.Bounds;
			r.Width -= 1;
			r.Height -= 1;

			StiButtonHelper.DrawButtonBorder(g, r, GetBorderColor());
		}

		protected virtual void PaintCheck(Stimulsoft.Controls.Win.DotNetBar.ItemPaintArgs e)
		{
			// Only checked menu items get a check mark; checked items elsewhere show the selected
			// background through GetBackgroundColor instead.
			if (!this.IsOnMenu || !this.Checked) return;

			var g = e.Graphics;
			var r = GetCheckedRect();

			if (r.IsEmpty) return;

			// With an image, the highlight square frames the image and no tick is drawn. Without
			// an image, the square is skipped while hovering because the mouse-over background is
			// already showing, and only the tick is drawn.
			if (!IsMouseOver || this.Image != null)
			{
				StiButtonHelper.DrawButtonBackground(e.Graphics, r, Stimulsoft.Base.Drawing.StiUX.ItemBackgroundSelected);
			}

			if (this.Image != null) return;

			// The Graphics is shared by all the paint steps, so both modes are saved here and
			// restored in the finally block, even if drawing throws.
			var ss = g.SmoothingMode;
			var po = g.PixelOffsetMode;
			try
			{
				g.SmoothingMode = SmoothingMode.AntiAlias;
				g.PixelOffsetMode = PixelOffsetMode.HighQuality;

				var c = IsMouseOver ? Stimulsoft.Base.Drawing.StiUX.CheckBorderMouseOver : Stimulsoft.Base.Drawing.StiUX.CheckBorder;
				var size = Stimulsoft.Base.StiScaleUI.I8;
				// Centers a square 8 units on a side inside the check rectangle; for example, r =
				// (4,2,20,20) at scale 1 gives (10,8,8,8).
				r = new Rectangle(r.X + (r.Width - size) / 2, r.Y + (r.Height - size) / 2, size, size);

				using (var pen = new Pen(c))
				{
					// The tick runs from 70% of the way down the left edge to the bottom middle,
					// then up to the top-right corner; with (10,8,8,8) that is (10,13.6), then
					// (14,16), then (18,8).
					var p1 = new PointF(r.X, r.Y + r.Height * 0.7f);
					var p2 = new PointF(r.X + r.Width * 0.5f, r.Bottom);
					var p3 = new PointF(r.Right, r.Y);
					pen.Width = Stimulsoft.Base.StiScaleUI.I2;
					pen.StartCap = LineCap.Round;
					pen.EndCap = LineCap.Round;

					g.DrawLine(pen, p1, p2);
					g.DrawLine(pen, p2, p3);
				}
			}
			finally
			{
				g.PixelOffsetMode = po;
				g.SmoothingMode = ss;
			}
		}

		protected virtual void PaintText(Stimulsoft.Controls.Win.DotNetBar.ItemPaintArgs e)
		{
			if (string.IsNullOrEmpty(this.Text))
				return;

			// Vertical-bar items are image-only, so their text is never drawn even when it is set.
			if (IsOnVerticalBar) return;

			var g = e.Graphics;

			ContentAlignment textAlign = ContentAlignment.MiddleCenter;
			bool wordWrap = true;
			// When the image sits on top, the text is top-centered under it with no wrapping;
			// otherwise the alignment comes from TextAlignment.
			if (this.ImagePosition == Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top)
			{
				textAlign = ContentAlignment.TopCenter;
				wordWrap = false;
			}
			else if (this.TextAlignment == Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left)
			{
				textAlign = ContentAlignment.MiddleLeft;
			}
			else if (this.TextAlignment == Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Right)
			{
				textAlign = ContentAlignment.MiddleRight;
			}

			var c = GetForegroundColor();

			var textFlags = StiButtonHelper.GetTextAlign(textAlign);
			// Menu-bar items always center their text both ways, overriding TextAlignment.
			if (IsOnMenuBar)
			{
				textFlags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
			}

			TextFormatFlags flags = StiButtonHelper.GetTextWordWrapping(wordWrap) | textFlags;
			TextRenderer.DrawText(g, this.Text, GetFont(e), GetTextRect(), c, flags);
		}

		protected virtual void PaintImage(Stimulsoft.Controls.Win.DotNetBar.ItemPaintArgs e)
		{
			// GetImage is a virtual hook, but the layout still sizes the rectangle from Image and
			// ImageSize. The rectangle is Empty when there is no Image and the item is not on a
			// menu.
			if (this.IgnoreImage) return;

			var g = e.Graphics;
			var r = GetImageRect();

			var image = GetImage();

			StiButtonHelper.DrawButtonImage(g, r, image, this.Enabled);
		}

		protected virtual void PaintArrow(Stimulsoft.Controls.Win.DotNetBar.ItemPaintArgs e)
		{
			if (!this.IsShowArrow) return;

			var g = e.Graphics;
			// Both arrow directions are drawn inside the same rectangle from GetDownButtonRect,
			// which already accounts for vertical bars and images placed on top.
			var r = GetDownButtonRect();

            if (this.IsDownArrow)
            {
                StiButtonHelper.DrawDownArrow(g, r, this.Enabled);
            }
            else
            {
                StiButtonHelper.DrawRightArrow(g, r, this.Enabled);
            }
		}

        /// <summary>
        /// Draws a small gray dot near the bottom of the drop-down rectangle. At scale 1, with
        /// r.X=100, Width=16 and Bottom=40, the 7x7 dot lands at x=100+9/2+1=105 and y=40-7-2=31.
        /// </summary>
        public void PaintMarker(Stimulsoft.Controls.Win.DotNetBar.ItemPaintArgs e)
        {
            if (!this.ShowMarker) return;

            var g = e.Graphics;
            var r = GetDownButtonRect();
            int w = Stimulsoft.Controls.Win.DotNetBar.StiScale2.XXI(7d);
            int h = Stimulsoft.Controls.Win.DotNetBar.StiScale2.YYI(7d);
            var er = new System.Drawing.RectangleF(r.X + (r.Width - w) / 2 + Stimulsoft.Controls.Win.DotNetBar.StiScale2.I1, r.Bottom - h - Stimulsoft.Controls.Win.DotNetBar.StiScale2.I2, w, h);

            // If the container is not a RibbonBar, or it has no ribbon control, the
            // null-conditional chain fails the comparison and the default dot is kept.
            var ribbonBar = this.ContainerControl as Stimulsoft.Controls.Win.DotNetBar.RibbonBar;
            if (ribbonBar?.GetRibbonControl()?.RibbonLayoutType == Stimulsoft.Controls.Win.DotNetBar.RibbonLayoutType.Compact)
            {
                w = Stimulsoft.Controls.Win.DotNetBar.StiScale2.XXI(5d);
                h = Stimulsoft.Controls.Win.DotNetBar.StiScale2.YYI(5d);
                er = new System.Drawing.RectangleF(r.X + (r.Width - w) / 2 - Stimulsoft.Controls.Win.DotNetBar.StiScale2.I1, r.Bottom - h - Stimulsoft.Controls.Win.DotNetBar.StiScale2.I2, w, h);
                // In the compact layout with left-aligned text, the dot is centered between the
                // image's left edge and the text's right edge, just above the bottom of the text.
                if (this.TextAlignment == Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left)
                {
                    var rt = GetTextRect(); //text rect
                    var ri = GetImageRect();//image rect
                    er = new System.Drawing.RectangleF(ri.X + (rt.Right - ri.X) / 2, rt.Bottom - h - Stimulsoft.Controls.Win.DotNetBar.StiScale2.I2, w, h);
                }
            }

            g.FillEllipse(Brushes.Gray, er);
            er.Inflate(-1, -1);
            g.FillEllipse(Brushes.Gray, er);
        }

		#region Layout
		/// <summary>
		/// The checks run in order and the first match wins. The last case insets the left and top
		/// by 2 and the height by 4, and trims 20 from the width, which leaves room for the arrow
		/// on the right; Bounds (0,0,100,24) at scale 1 becomes (2,2,80,20).
		/// </summary>
		protected virtual Rectangle GetContentRect()
		{
			var r = this.Bounds;

			if (this.ImagePosition == Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top)
			{
				r.Inflate(-Stimulsoft.Base.StiScaleUI.I1, -Stimulsoft.Base.StiScaleUI.I1);
				return r;
			}

            // Ribbon items lay out against their full bounds, even when they are on a menu bar or
            // have text.
            if (this is StiRibbonItemX)
			{
				return r;
			}

            if (IsOnVerticalBar)
            {
                r.Inflate(-Stimulsoft.Base.StiScaleUI.I1, -Stimulsoft.Base.StiScaleUI.I1);
                return r;
            }

            if (this.IsOnMenuBar)
            {
                return r;
            }

			if (this.IsImageOnly)
			{
				return r;
			}

			return new Rectangle(
				r.X + Stimulsoft.Base.StiScaleUI.I2,
				r.Y + Stimulsoft.Base.StiScaleUI.I2,
				r.Width - Stimulsoft.Base.StiScaleUI.I20,
				r.Height - Stimulsoft.Base.StiScaleUI.I4);
		}

		/// <summary>
		/// Every branch adds DropArrowShift. The vertical-bar case is a strip 6 units high, placed
		/// 10 units above the bottom, spanning the full width.
		/// </summary>
		protected virtual Rectangle GetDownButtonRect()
		{
            if (IsOnVerticalBar && IsShowArrow)
            {
                return new Rectangle(
                    this.Bounds.X + this.DropArrowShift,
                    this.Bounds.Bottom - Stimulsoft.Base.StiScaleUI.I10,
                    this.Bounds.Width,
                    Stimulsoft.Base.StiScaleUI.I6);
            }

            var r = this.Bounds;

			// With the image on top, the arrow is centered horizontally in a box 10 units high
			// whose top sits 12 units above the bottom edge.
			if (this.ImagePosition == Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top)
			{
				r.X += (r.Width - DropDownButtonWidth) / 2;
				r.Y = r.Bottom - Stimulsoft.Base.StiScaleUI.I12;
				r.Width = DropDownButtonWidth;
				r.Height = Stimulsoft.Base.StiScaleUI.I10;
			}
			else 
			{
				// Otherwise the arrow is a full-height strip on the right. With Right=100 and a
				// width of 16, X=81; an item with an image and an arrow moves it one pixel right,
				// to 82 at scale 1.
				r.X = r.Right - DropDownButtonWidth - Stimulsoft.Base.StiScaleUI.I2 - 1;
                if (this.IsImageWithArrow)
				{
                    r.X += Stimulsoft.Base.StiScaleUI.I2 - 1;
				}

				r.Width = DropDownButtonWidth;
			}

			r.X += this.DropArrowShift;

			return r;
		}

        /// <summary>
        /// Returns the image rectangle shrunk one unit per side, or Empty when there is no image
        /// rectangle.
        /// </summary>
        protected virtual Rectangle GetCheckedRect()
        {
            var r = GetImageRect();
            if (r.IsEmpty)
            {
                return Rectangle.Empty;
            }

            r.Inflate(-Stimulsoft.Base.StiScaleUI.I1, -Stimulsoft.Base.StiScaleUI.I1);
            return r;
        }

		protected virtual Rectangle GetImageRect()
		{
			var r = GetContentRect();

            // Menu items always get a rectangle, even without an image, so that the check mark has
            // a side column to sit in.
            if (this.Image == null && !this.IsOnMenu)
            {
                return Rectangle.Empty;
            }

            // A non-empty ImageDrawRect is taken as an offset from the content rectangle's origin,
            // and all the placement logic below it is skipped.
            if (!this.ImageDrawRect.IsEmpty)
                return new Rectangle(r.X + this.ImageDrawRect.X, r.Y + this.ImageDrawRect.Y, this.ImageDrawRect.Width, this.ImageDrawRect.Height);

            var size = this.ImageSize;

            if (this.ImagePosition == Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top)
            {
                return new Rectangle(
                    r.X + (r.Width - (int)size.Width) / 2,
                    r.Y,
                    (int)size.Width,
                    (int)size.Height);
            }

            if (IsOnVerticalBar)
            {
                if (IsShowArrow)
                {
                    return new Rectangle(r.X + (r.Width - (int)size.Width) / 2, r.Y + Stimulsoft.Base.StiScaleUI.I2, size.Width, size.Height);
                }
                return new Rectangle(r.X + (r.Width - (int)size.Width) / 2, r.Y + (r.Height - (int)size.Height) / 2, size.Width, size.Height);
            }

            // Any item that also shows text or an arrow moves its image 2 units to the right.
            if (!IsImageOnly)
			{
				r.X += Stimulsoft.Base.StiScaleUI.I2;
				r.Width -= Stimulsoft.Base.StiScaleUI.I2;
			}

			if (this.IsOnMenu)
			{
				// The menu side column is the image width plus 12, or the scaled
				// MinimumSideBarWidthOnMenu if that is wider; for example, a 16 pixel image gives
				// 28, and a minimum of 32 raises it to 32 at scale 1.
				int width = (int)size.Width + Stimulsoft.Base.StiScaleUI.I12;
				if (this.MinimumSideBarWidthOnMenu > 0)
				{
					width = Math.Max(Stimulsoft.Base.StiScaleUI.I(this.MinimumSideBarWidthOnMenu), width);
				}

				return new Rectangle(
					r.X,
					r.Y,
					width,
					r.Height);
			}

			if (this.IsImageWithArrow)
			{
                var w = (int)size.Width;
                var h = (int)size.Height;

				return new Rectangle(
                    r.X + (r.Width - StiButtonHelper.ButtonWidth * 2 - w) / 2,
					r.Y + (r.Height - h) / 2,
                    w,
                    h);
			}

			if (IsImageOnly)
			{
                var w = (int)size.Width;
                var h = (int)size.Height;

				return new Rectangle(
					r.X + (r.Width - w) / 2,
					r.Y + (r.Height - h) / 2,
					w,
					h);
			}

			return new Rectangle(
				r.X,
				r.Y + (r.Height - (int)size.Height) / 2,
				(int)size.Width,
				(int)size.Height);
		}

		/// <summary>
		/// The text area depends on GetImageRect, so any change to the image layout moves the text
		/// as well.
		/// </summary>
		protected virtual Rectangle GetTextRect()
		{
			var cr = GetContentRect();
			var ir = GetImageRect();

			if (this.IgnoreImage)
			{
				return new Rectangle(
					cr.X + Stimulsoft.Base.StiScaleUI.I4,
					cr.Y,
					cr.Width - Stimulsoft.Base.StiScale.I4,
					cr.Height);
			}

			if (this.ImagePosition == Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top)
			{
                // With the image on top and no Image set, the text fills the whole content area;
                // when there is an image, it fills the space from the image bottom to the content
                // bottom.
                if (this.Image == null)
                {
                    return cr;
                }

				return new Rectangle(
					cr.X,
					ir.Bottom,
					cr.Width,
					cr.Bottom - ir.Bottom);
			}

			if (this.IsShowArrow)
			{
				cr.Width -= StiButtonHelper.ButtonWidth;
			}


			// Without an image rectangle, the text takes the content area, which is already
			// narrowed when an arrow is shown.
			if (ir == Rectangle.Empty)
			{
				return cr;
			}

			// The text starts 2 units after the image. With cr=(2,2,80,20), no arrow and
			// ir=(4,4,16,16), this gives (22,4,62,16).
			return new Rectangle(
				ir.Right + Stimulsoft.Base.StiScaleUI.I2,
				cr.Y + Stimulsoft.Base.StiScaleUI.I2,
				cr.Right - ir.Right,
				cr.Height - Stimulsoft.Base.StiScaleUI.I4);
		}
		#endregion

		#region Colors
		protected virtual Color GetSurfaceColor()
		{
            if (this.IsOnMenu)
            {
                return Stimulsoft.Base.Drawing.StiUX.GetItemBackground();
            }

            return StiFillHelper.GetColor(this.backFill);
        }

		protected virtual Color GetForegroundColor()
		{
			if (!this.Enabled)
			{
				return Stimulsoft.Base.Drawing.StiUX.ItemForegroundDisabled;
			}

            return Stimulsoft.Base.Drawing.StiUX.ItemForeground;
        }

		/// <summary>
		/// The first matching state wins: disabled, then pressed, then hover, then checked (off
		/// menus only). Transparent leaves the surface color from ClearBackgroundSurface showing.
		/// </summary>
		protected virtual Color GetBackgroundColor()
		{
			if (!this.Enabled)
			{
				return Color.Transparent;
			}

			if (this.IsMouseDown)
			{
                return Stimulsoft.Base.Drawing.StiUX.ItemBackgroundPressed;
			}

			if (this.IsMouseOver)
			{
                return Stimulsoft.Base.Drawing.StiUX.ItemBackgroundMouseOver;
			}

			if (this.Checked && !this.IsOnMenu)
			{
                return Stimulsoft.Base.Drawing.StiUX.ItemBackgroundSelected;
			}

			return Color.Transparent;
		}

		/// <summary>
		/// Disabled takes priority over hover, and everything else falls back to the plain input
		/// border color.
		/// </summary>
		protected virtual Color GetBorderColor()
		{
			if (!this.Enabled)
			{
                return Stimulsoft.Base.Drawing.StiUX.InputBorderDisabled;
			}

            if (this.IsMouseOver)
            {
                return Stimulsoft.Base.Drawing.StiUX.InputBorderMouseOver;
            }

            return Stimulsoft.Base.Drawing.StiUX.InputBorder;
        }
		#endregion

        protected Font GetFont(Stimulsoft.Controls.Win.DotNetBar.ItemPaintArgs e)
        {
            return this.GetFont(e, false);
        }

        /// <summary>
        /// Subclasses can override this to paint a different image, while the layout keeps using
        /// the Image and ImageSize properties.
        /// </summary>
        protected virtual Image GetImage()
		{
			return this.Image;
        }
		#endregion

        #region Overrides
        /// <summary>
        /// The order of the steps matters: the background clears first, the check highlight goes
        /// under the image and text, the marker and arrow sit above them, and the border is drawn
        /// last so it stays on top.
        /// </summary>
        public override void Paint(Stimulsoft.Controls.Win.DotNetBar.ItemPaintArgs e)
        {
            this.PaintBackground(e);
            this.PaintCheck(e);
            this.PaintText(e);
            this.PaintImage(e);
            this.PaintMarker(e);
            this.PaintArrow(e);
            this.PaintBorder(e);
        }
        #endregion

        public StiButtonItemX() : base()
        {
        }

        public StiButtonItemX(string text) : base(text)
        {
        }

        public StiButtonItemX(string name, string text) : base(name, text)
        {
        }
    }
}
