/*
 * Draws the top-level items of the assigned MainMenu as one row of text across the panel and opens
 * the matching designer submenu when an item is clicked. OnPaint and OnClick each walk the items
 * the same way: they measure each caption with MeasureItem and step a running position rightward,
 * or leftward from the right edge when RightToLeft is Yes. Because both use the same measurement,
 * the rectangle that is clicked matches the one that was drawn. Mouse events only invalidate the
 * panel, and DrawItem reads the live mouse position on each repaint to highlight the item under
 * the pointer.
 */
#region Using
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Drawing.Text;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
#endregion

namespace Stimulsoft.Report.Design.Controls
{
	[ToolboxItem(false)]
	public class StiMainMenuPanel : Control
	{
		internal StiMenuProvider MenuProvider;
		/// <summary>
		/// Supplies the items that are painted and hit-tested; while it is null, painting draws
		/// only the background.
		/// </summary>
		internal MainMenu MainMenu;		

		/// <summary>
		/// Passed to StiMainMenuService.GetService to look up the submenu for a clicked item.
		/// </summary>
		internal StiDesigner designer;

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);
			// Repaints on every move so that DrawItem re-reads the pointer and moves the
			// highlight.
			Invalidate();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			Invalidate();
		}

        protected override void WndProc(ref Message msg)
        {
            // 0x02A3 is the Win32 mouse-leave message; repainting when it arrives drops the
            // highlight once the pointer is gone.
            const int WM_MOUSELEAVE = 0x02A3;
            if (msg.Msg == WM_MOUSELEAVE)
            {
                Invalidate();
            }
            base.WndProc(ref msg);
        }

		/// <summary>
		/// Left empty because OnPaint fills the whole client rectangle itself.
		/// </summary>
		protected override void OnPaintBackground( PaintEventArgs e )
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics graph = e.Graphics;
			graph.FillRectangle(SystemBrushes.Control, ClientRectangle);
			
			using (StringFormat stringFormat = this.GetStringFormat())
			{
				int itemCount = 0;
                int currentPos = 0;

                // In right-to-left layout, items are laid out from the right edge toward the left.
                if (RightToLeft == RightToLeft.Yes)
                    currentPos = Width;

				if (MainMenu != null)
				{
					foreach (MenuItem menuItem in MainMenu.MenuItems)
					{
						Size size = MeasureItem(graph, menuItem.Text, stringFormat);
                        // Each item is the full panel height and as wide as its padded text; for
                        // example, with Width 300 and a 42 px item in right-to-left layout, the
                        // rect starts at 258 and the next item ends at 258.
                        Rectangle rect = new Rectangle(currentPos, 0, size.Width, Height);

                        if (RightToLeft == RightToLeft.Yes)
                            rect.X -= size.Width;

						DrawItem(graph, rect, menuItem.Text, stringFormat);

                        if (RightToLeft == RightToLeft.Yes)
                            currentPos -= rect.Width;
                        else
                            currentPos += rect.Width;

						itemCount ++;
					}
				}
			}
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick (e);
			// The pointer is read at click time and converted to client coordinates, then tested
			// against the same rectangles that OnPaint drew.
			Point point = PointToClient(Control.MousePosition);

			int itemCount = 0;

            int currentPos = 0;
            if (RightToLeft == RightToLeft.Yes)
                currentPos = Width;

			using (Graphics graph = this.CreateGraphics())
			{
				using (StringFormat stringFormat = this.GetStringFormat())
				{
					foreach (MenuItem menuItem in MainMenu.MenuItems)
					{
						Size size = MeasureItem(graph, menuItem.Text, stringFormat);
                        Rectangle rect = new Rectangle(currentPos, 0, size.Width, Height);

                        if (RightToLeft == RightToLeft.Yes)
                            rect.X -= size.Width;

						if (rect.Contains(point))
						{
							string name = null;
							// The displayed caption is mapped back to a fixed menu name by
							// comparing it with the localized captions for the current language;
							// only File, Edit, View, Tools and Help are recognised.
							if (StiLocalization.Get("MainMenu","menuFile") == menuItem.Text)
							{
								name = "miFile";
							}
							else if (StiLocalization.Get("MainMenu","menuEdit") == menuItem.Text)
							{
								name = "miEdit";
							}
							else if (StiLocalization.Get("MainMenu","menuView") == menuItem.Text)
							{
								name = "miView";
							}
							else if (StiLocalization.Get("MainMenu","menuTools") == menuItem.Text)
							{
								name = "miTools";
							}
							else if (StiLocalization.Get("MainMenu","menuHelp") == menuItem.Text)
							{
								name = "miHelp";
							}
							if (name == null)
								continue;

							MenuItem item = StiMainMenuService.GetService(this.designer).GetMenuItem(name);
							if (item == null)
								continue;

							// A new context menu takes in the found submenu's items and pops up
							// under the clicked item, at its left edge and the panel's bottom.
							ContextMenu menu = new ContextMenu();
							menu.MergeMenu(item);
							menu.Show(this, new Point(rect.Left, Height));
							// Only the first item containing the point is handled.
							break;
						}
                        if (RightToLeft == RightToLeft.Yes)
                            currentPos -= rect.Width;
                        else
                            currentPos += rect.Width;

						itemCount ++;
					}
				}
			}
		}

		/// <summary>
		/// Returns a new StringFormat that the caller must dispose. Text is centred both ways on
		/// one line, the hotkey prefix is hidden, and right-to-left direction is added to match the
		/// control.
		/// </summary>
		private StringFormat GetStringFormat()
		{
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;
			sf.FormatFlags = StringFormatFlags.NoWrap;
			sf.HotkeyPrefix = HotkeyPrefix.Hide;

            if (this.RightToLeft == RightToLeft.Yes)
                sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;

			return sf;
		}

		private Size MeasureItem( Graphics g, string text, StringFormat  sf )
		{
			// The large width bound lets the measured width follow the text. Ten pixels of padding
			// are then added, and ToSize truncates, so 32.4 becomes 42.
			SizeF sizeF = g.MeasureString( text, this.Font, 100000000, sf );
			sizeF.Width +=10;
			return sizeF.ToSize();
		}

		private void DrawItem( Graphics g, Rectangle rect, string text, StringFormat sf )
		{
			Brush brush = SystemBrushes.ControlText;
			// In design mode, no hover highlight is drawn; the text always uses the normal colour.
			if (!this.DesignMode)
			{
				Point point = PointToClient(Control.MousePosition);
				if (rect.Contains(point))
				{
					brush = SystemBrushes.HighlightText;
					g.FillRectangle(SystemBrushes.Highlight, rect);
				}
			}

			g.DrawString(text, this.Font, brush, rect, sf);
		}

		public StiMainMenuPanel()
		{
			// With these styles, all drawing happens in OnPaint into an off-screen buffer.
			this.SetStyle( ControlStyles.AllPaintingInWmPaint,true);
			this.SetStyle( ControlStyles.DoubleBuffer,true);
			this.SetStyle( ControlStyles.UserPaint,true);

		}
	}
}
