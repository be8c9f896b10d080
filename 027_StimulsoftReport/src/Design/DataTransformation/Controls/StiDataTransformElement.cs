/*
 * Draws a fixed-height box with a text, an optional maroon highlighted suffix, and up to two
 * 24-pixel buttons (remove and drop-down) at its right end. A button shows once a handler is
 * attached to its matching public event and hides when a handler is removed. Any change to button
 * visibility, Text or HighlightedText resizes the control through UpdateSize. The mouse handlers
 * keep each button's hover and pressed flags, and each change to those flags repaints the control.
 * MouseUp raises a button's event only when that button is released while still pressed and
 * hovered, and hit testing uses the rectangle each button stored on its last paint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.Design.DataTransformation.Controls
{
	/// <summary>
	/// Provides a user control to display an element of the data transformation.
	/// </summary>
	[ToolboxItem(false)]
	public class StiDataTransformElement : UserControl
	{
		#region class ElementButton

		/// <summary>
		/// A flat button drawn by the owning control; it holds no handlers itself, and each state
		/// change calls back into the parent to resize or repaint.
		/// </summary>
		private class ElementButton
		{
			#region Fields

			private StiDataTransformElement parent;
			private bool isVisible;
			private bool isPressed;
			private bool isHovered;

			#endregion

			#region Properties

			/// <summary>
			/// Set only by Paint, so hit tests use the bounds from the last visible paint; before
			/// any paint it is empty and contains no point.
			/// </summary>
			public Rectangle Rect { get; set; }

			public Image Image { get; set; }

			public bool IsVisible
			{
				get
				{
					return this.isVisible;
				}
				set
				{
					if (this.isVisible != value)
					{
						this.isVisible = value;
						this.parent.UpdateSize();
					}
				}
			}

			public bool IsPressed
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
						this.parent.Invalidate();
					}
				}
			}

			public bool IsHovered
			{
				get
				{
					return this.isHovered;
				}
				set
				{
					if (this.isHovered != value)
					{
						this.isHovered = value;
						this.parent.Invalidate();
					}
				}
			}

			#endregion

			public ElementButton(StiDataTransformElement parent)
			{
				this.parent = parent;
			}

			#region Methods

			public void Paint(Graphics g, Rectangle rect)
			{

				if (this.IsVisible)
				{
					Brush brushButton = Brushes.WhiteSmoke;

					// Hover uses a light blue, hover plus press overrides it with a darker blue,
					// and a press without hover keeps the plain WhiteSmoke fill.
					if (this.isHovered)
					{
						brushButton = new SolidBrush(Color.FromArgb(224, 236, 255));
					}

					if (this.isHovered && this.isPressed)
					{
						brushButton = new SolidBrush(Color.FromArgb(180, 209, 255));
					}

					g.FillRectangle(brushButton, rect);
					g.DrawRectangle(Pens.DarkGray, rect);

					// Centres the image, shifted one pixel right and down; a 16-pixel image in a
					// 24-pixel-wide rect lands at offset (24 - 16) / 2 + 1 = 5.
					Rectangle rectImage = new Rectangle(
						rect.X + (rect.Width - this.Image.Width) / 2 + 1,
						rect.Y + (rect.Height - this.Image.Height) / 2 + 1,
						this.Image.Width,
						this.Image.Height);

					g.DrawImage(this.Image, rectImage);
					this.Rect = rect;
				}
			}

			#endregion
		}

		#endregion
		
		#region enum ButtonType

		private enum ButtonType
		{
			Remove,
			DropDown
		}

		#endregion

		#region Fields
		
		private ElementButton buttonRemove;
		private ElementButton buttonDropDown;
		private Point mousePosition;

		private string highlightedText;

		#endregion

		#region Events

		private event EventHandler clickRemove;
		public event EventHandler ClickRemove
		{
			// Attaching a handler shows the button, which widens the control through UpdateSize.
			add
			{
				this.clickRemove += value;
				this.buttonRemove.IsVisible = true;
			}
			// Removing any handler hides the button and narrows the control, whatever handlers
			// remain.
			remove
			{
				this.clickRemove -= value;
				this.buttonRemove.IsVisible = false;
			}
		}

		private event EventHandler clickDropDown;
		public event EventHandler ClickDropDown
		{
			add
			{
				this.clickDropDown += value;
				this.buttonDropDown.IsVisible = true;
			}
			remove
			{
				this.clickDropDown -= value;
				this.buttonDropDown.IsVisible = false;
			}
		}
		#endregion

		#region Properties

		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				this.UpdateSize();
			}
		}

		/// <summary>
		/// Returns empty instead of null so UpdateSize can concatenate it and OnPaint can read its
		/// Length directly.
		/// </summary>
		public string HighlightedText
		{
			get
			{
				return this.highlightedText ?? string.Empty;
			}
			set
			{
				this.highlightedText = value;
				this.UpdateSize();
			}
		}

		#endregion

		#region Methods

		private void UpdateSize()
		{
			// The width is the measured text plus highlighted text plus 10, plus 24 per visible
			// button, capped at 300: a 120-pixel measure with both buttons gives 130 + 48 = 178,
			// and a 350-pixel measure gives 300.
			int width = TextRenderer.MeasureText(this.Text + this.HighlightedText, this.Font).Width + 10;

			if (this.buttonRemove.IsVisible)
			{
				width += 24;
			}

			if (this.buttonDropDown.IsVisible)
			{
				width += 24;
			}

			this.Width = Math.Min(300, width);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			var graphics = e.Graphics;

			// Shrinks by one pixel so the right and bottom border lines of DrawRectangle fall
			// inside the control.
			Rectangle rect = new Rectangle(
				this.ClientRectangle.X,
				this.ClientRectangle.Y,
				this.ClientRectangle.Width - 1,
				this.ClientRectangle.Height - 1);

			// The body shrinks by 24 per visible button, so the buttons occupy the right end.
			if (this.buttonRemove.IsVisible)
			{
				rect.Width -= 24;
			}

			if (this.buttonDropDown.IsVisible)
			{
				rect.Width -= 24;
			}

			graphics.FillRectangle(Brushes.WhiteSmoke, rect);
			graphics.DrawRectangle(Pens.DarkGray, rect);

			Rectangle rectText = new Rectangle(
				rect.X + 5,
				rect.Y + 5,
				rect.Width - 5,
				rect.Height - 5);

			TextRenderer.DrawText(graphics, this.Text, this.Font, rectText, Color.Black, TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.PreserveGraphicsClipping);

			if (this.HighlightedText.Length > 0)
			{
				// The highlighted text starts at the measured width of Text minus 2, measured from
				// the body's left edge, so it follows the plain text on the same line.
				int leftOffset = TextRenderer.MeasureText(this.Text, this.Font).Width - 2;

				rectText = new Rectangle(
					rect.X + leftOffset,
					rect.Y + 5,
					rect.Width - leftOffset,
					rect.Height - 5);

				TextRenderer.DrawText(graphics, this.HighlightedText, this.Font, rectText, Color.Maroon, TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.PreserveGraphicsClipping);
			}

			// The buttons begin where the body ends: at width 178 with both buttons, the body is
			// 177 - 48 = 129 wide, so the buttons sit at X 129 and 153. This uses the body width
			// as X, which assumes the client area starts at zero.
			rect.X = rect.Width;
			rect.Width = 24;

			if (this.buttonRemove.IsVisible)
			{
				this.buttonRemove.Paint(graphics, rect);
				rect.X += 24;
			}

			if (this.buttonDropDown.IsVisible)
			{
				this.buttonDropDown.Paint(graphics, rect);
				rect.X += 24;
			}
		}

		private void StiDataTransformElement_MouseLeave(object sender, EventArgs e)
		{
			this.buttonRemove.IsHovered = false;
			this.buttonDropDown.IsHovered = false;
		}

		private void StiDataTransformElement_MouseMove(object sender, MouseEventArgs e)
		{
			// A non-empty mousePosition means the press began on the body, so hover tracking
			// pauses until MouseUp resets it.
			if (this.mousePosition.IsEmpty)
			{
				// A button does not show as hovered while the other one is held down.
				this.buttonRemove.IsHovered = this.buttonRemove.Rect.Contains(e.X, e.Y) && !this.buttonDropDown.IsPressed;
				this.buttonDropDown.IsHovered = this.buttonDropDown.Rect.Contains(e.X, e.Y) && !this.buttonRemove.IsPressed;
			}
		}

		private void StiDataTransformElement_MouseDown(object sender, MouseEventArgs e)
		{
			this.buttonRemove.IsPressed = this.buttonRemove.Rect.Contains(e.X, e.Y);
			this.buttonDropDown.IsPressed = this.buttonDropDown.Rect.Contains(e.X, e.Y);

			// Records where a press outside both buttons began.
			if (!this.buttonRemove.IsPressed && !this.buttonDropDown.IsPressed)
			{
				this.mousePosition.X = e.X;
				this.mousePosition.Y = e.Y;
			}
		}

		private void StiDataTransformElement_MouseUp(object sender, MouseEventArgs e)
		{
			// A click fires only when the pointer is released over the same button it was pressed
			// on; the mouse event's sender and args are passed through unchanged.
			if (this.buttonRemove.IsHovered && this.buttonRemove.IsPressed)
			{
				this.clickRemove?.Invoke(sender, e);
			}

			if (this.buttonDropDown.IsHovered && this.buttonDropDown.IsPressed)
			{
				this.clickDropDown?.Invoke(sender, e);
			}

			// Clears all press state after every release, whether or not a click fired.
			this.buttonRemove.IsPressed = false;
			this.buttonDropDown.IsPressed = false;
			this.mousePosition = Point.Empty;
		}


		#endregion
		
		#region Constructors

		public StiDataTransformElement()
		{
			this.InitializeComponent();

			// The buttons are created here, before any caller can subscribe, because the event
			// accessors and UpdateSize dereference them.
			this.buttonRemove = new ElementButton(this);
			this.buttonRemove.Image = StiReportDesignImages.SystemParts.Remove(Stimulsoft.Base.StiImageSize.Size16x16, true);

			this.buttonDropDown = new ElementButton(this);
			this.buttonDropDown.Image = StiReportDesignImages.SystemParts.DropDown(Stimulsoft.Base.StiImageSize.Size16x16, true);

			// The fixed height of 24 matches the width given to each button.
			this.Height = 24;

			this.MouseLeave += this.StiDataTransformElement_MouseLeave;
			this.MouseMove += this.StiDataTransformElement_MouseMove;
			this.MouseDown += this.StiDataTransformElement_MouseDown;
			this.MouseUp += this.StiDataTransformElement_MouseUp;
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = AutoScaleMode.Font;
		}

		#endregion
	}
}
