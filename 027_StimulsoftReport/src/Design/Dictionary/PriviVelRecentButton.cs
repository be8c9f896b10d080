/*
 * Draws a fixed-size owner-painted button showing an icon, a trimmed label and a pin image for a
 * recent item. The mouse handlers track hover, left-button press and whether the pointer is over
 * the pin rectangle, and the hover and press changes trigger a repaint. A click over the pin
 * toggles the item's favorite and pinned flags, saves the recent connections and notifies the
 * category control instead of raising the normal Click. The label size is measured on the first
 * paint and reused afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Design.Dictionary
{
	[ToolboxItem(false)]
	internal class PriviVelRecentButton : Button
	{
		#region Properties
		public PriviVelItem Item { get; }
		#endregion

		#region Event
		/// <summary>
		/// Pin hover is reset on entry; OnMouseMove sets it again once the pointer reaches the pin.
		/// </summary>
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			isMouseOver = true;
			this.isFavoriteMouseOver = false;
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			isMouseOver = false;
			// Clearing the pressed state on leave stops the button staying drawn as pressed if the
			// button is released outside it.
			isPressed = false;
			this.isFavoriteMouseOver = false;
			Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left)
			{
				isPressed = true;
				Invalidate();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Left)
			{
				isPressed = false;
				Invalidate();
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// The pin drawing depends only on hover and favorite state, so no repaint is needed
			// here; this flag only steers OnClick.
			this.isFavoriteMouseOver = this.favoriteRect.Contains(e.Location);
		}

		protected override void OnClick(EventArgs e)
		{
			// A click on the pin skips base.OnClick, so Click subscribers are not notified.
			if (this.isFavoriteMouseOver)
			{
				// Both flags are inverted separately, so they stay equal only if they were equal
				// beforehand.
				this.Item.IsFavorite = !this.Item.IsFavorite;
				this.Item.Recent.Pinned = !this.Item.Recent.Pinned;
				Report.StiRecentConnections.RecentConnections.Save();
				this.categoryControl.UpdateFavoriteRecent(this);
				return;
			}

			base.OnClick (e);
		}

		protected override void OnPaint(PaintEventArgs pevent)
		{
			base.OnPaint(pevent);

			var g = pevent.Graphics;

			// Text is measured only on the first paint; the result is cached in textSize and
			// allowDrawText.
			if (!this.calculateTextSize)
			{
				this.calculateTextSize = true;

				if (!string.IsNullOrEmpty(this.Text))
				{
					this.textSize = g.MeasureString(this.Text, this.Font);
					this.allowDrawText = true;
				}
				else
					this.textSize = SizeF.Empty;
			}

			// Subtracting 1 keeps the right and bottom border lines inside the client area.
			var borderRect = new Rectangle(0, 0, Width - 1, Height - 1);

			//draw background
			var color = StiUX.Background;
			if (isPressed)
				color = StiUX.ButtonBackgroundPressed;

			else if (isMouseOver)
				color = StiUX.ButtonBackgroundMouseOver;

			StiButtonHelper.DrawButtonBackground(g, borderRect, color, StiUX.DefaultItemCornerRadius);

			//draw border
			StiButtonHelper.DrawButtonBorder(g, borderRect, StiUX.ButtonBorder, false, Focused, false, DashStyle.Solid);

			//draw icon
			if (this.icon != null)
				g.DrawImage(this.icon, StiScaleUI.I5, StiScaleUI.I5, StiScaleUI.I(32), StiScaleUI.I(32));

			//draw text
			if (this.allowDrawText)
			{
				// The text starts to the right of the 32-pixel icon drawn at offset 5, and it
				// spans the icon's height so both are centred on the same line.
				var textRect = new RectangleF(StiScaleUI.XXI(42), StiScaleUI.YYI(5), Width - StiScaleUI.XXI(45), StiScaleUI.YYI(32));

				using (var brush = new SolidBrush(StiUX.ButtonForeground))
				using (var stringFormat = new StringFormat())
				{
					stringFormat.Alignment = StringAlignment.Near;
					stringFormat.LineAlignment = StringAlignment.Center;
					stringFormat.Trimming = StringTrimming.EllipsisCharacter;

					if (this.textSize.Width > 0)
						g.DrawString(this.Text, this.Font, brush, textRect, stringFormat);
				}
			}

			//Pin
			if (this.Item.IsFavorite || this.isMouseOver || this.isPressed)
				g.DrawImage(this.Item.IsFavorite ? PriviVelSelectForm.pinSelectIcon : PriviVelSelectForm.pinIcon, this.favoriteRect);
		}
		#endregion

		#region Fields
		private bool isMouseOver;
		private bool isPressed;
		private Image icon;
		private SizeF textSize;
		private bool allowDrawText;
		private bool isFavoriteMouseOver;
		private Rectangle favoriteRect;
		private bool calculateTextSize;
		private StiCategoryDatabaseBase categoryControl;
		#endregion

		public PriviVelRecentButton(PriviVelItem item, string text, Image icon, StiCategoryDatabaseBase categoryControl)
		{
			this.Item = item;
			this.Text = text;
			this.icon = icon;
			this.categoryControl = categoryControl;
			this.Width = StiScaleUI.XXI(164);
			this.Height = StiScaleUI.YYI(42);

			// The 16x16 pin at x=144 ends at 160, leaving a 4-pixel margin (scaled) before the
			// right edge of the 164-wide button.
			this.favoriteRect = new Rectangle(StiScaleUI.XXI(144), StiScaleUI.I4, StiScaleUI.I16, StiScaleUI.I16);
		}
	}
}
