/*
 * Draws a flat menu bar from the top-level items of a WinForms MainMenu and opens the clicked
 * item's submenu as a context menu. OnPaint and OnClick walk the items with the same layout. Each
 * item is measured with the shared StringFormat and gets a cell as tall as the control. Cells run
 * from the left edge, or from the right edge when RightToLeft is Yes. The mouse handlers only
 * invalidate, so the hover highlight drawn by DrawItem follows the cursor.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Controls
{
	[ToolboxItem(false)]
	public class StiMainMenuPanel : Control
	{
		#region Fields
		internal StiMenuProvider MenuProvider;
		/// <summary>
		/// Source of the top-level items; when it is null, OnPaint draws only the background.
		/// </summary>
		internal MainMenu MainMenu;
		/// <summary>
		/// Passed to StiMainMenuService.GetService in OnClick to look up the submenu to show.
		/// </summary>
		internal StiDesigner designer;
		#endregion

		#region Handlers
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);
			this.Invalidate();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
			this.Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);
			this.Invalidate();
		}

		protected override void WndProc(ref Message msg)
		{
			//WM_MOUSELEAVE = 0x02A3
			if (msg.Msg == 675) this.Invalidate();
			base.WndProc(ref msg);
		}
		#endregion

		#region Methods
		public StiMainMenuPanel()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.UserPaint, true);
		}

		/// <summary>
		/// Left empty because OnPaint fills the whole client rectangle first; erasing here as well
		/// would only add flicker.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			g.FillRectangle(SystemBrushes.Control, this.ClientRectangle);			
			StringFormat sf = this.GetStringFormat();

			int i = 0;
			int x = 0;
			if (this.RightToLeft == RightToLeft.Yes)
			{
				// Right-to-left layout starts at the right edge, and each cell is then moved left
				// by its width. With Width 300 and a 40-pixel item, the cell spans 260..300 and
				// the next one starts at 260.
				x = Width;
			}

			if (this.MainMenu != null)
			{
				Size size;
				foreach (MenuItem mi in MainMenu.MenuItems)
				{
					size = this.MeasureItem(g, mi.Text, sf);
					Rectangle rect = new Rectangle(x, 0, size.Width, Height);
					if (this.RightToLeft == RightToLeft.Yes)
					{
						rect.X -= size.Width;
					}

					DrawItem(g, rect, mi.Text, sf);
					if (this.RightToLeft == RightToLeft.Yes)
					{
						x -= rect.Width;
					}
					else
					{
						x += rect.Width;
					}
					i++;
				}
			}
			sf.Dispose();
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick (e);

			// Hit-testing repeats OnPaint's measuring and placement, so a change there must be
			// mirrored here or clicks land on the wrong item.
			Point p = this.PointToClient(Cursor.Position);
			int i = 0;
			int x = 0;
			if (this.RightToLeft == RightToLeft.Yes)
			{
				x = Width;
			}

			using (Graphics g = this. CreateGraphics())
			using (StringFormat sf = this.GetStringFormat())
			{

				foreach (MenuItem mi in MainMenu.MenuItems)
				{
					Size size = this.MeasureItem(g, mi.Text, sf);
					Rectangle rect = new Rectangle(x, 0, size.Width, Height);
					if (this.RightToLeft == RightToLeft.Yes)
					{
						rect.X -= size.Width;
					}

					if (rect.Contains(p))
					{
						string itemName = null;
						// The item text is compared with the localized captions to recover the
						// submenu name; items with any other text are skipped.
						if (Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuFile") == mi.Text)
						{
							itemName = "miFile";
						}
						else if (Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEdit") == mi.Text)
						{
							itemName = "miEdit";
						}
						else if (Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuView") == mi.Text)
						{
							itemName = "miView";
						}
						else if (Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuTools") == mi.Text)
						{
							itemName = "miTools";
						}
						else if (Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuHelp") == mi.Text)
						{
							itemName = "miHelp";
						}
			
						if (itemName == null)continue;

						MenuItem sm = StiMainMenuService.GetService(this.designer).GetMenuItem(itemName);
						if (sm == null)continue;
			
						// MergeMenu copies the service submenu's items into a new context menu,
						// which opens at the cell's left edge just below the bar.
						ContextMenu scm = new ContextMenu();
						scm.MergeMenu(sm);
						scm.Show(this, new Point(rect.Left, Height));
						break;
					}

					if (this.RightToLeft == RightToLeft.Yes)
					{
						x -= rect.Width;
					}
					else
					{
						x += rect.Width;
					}
					i++;
				}
			}
		}
		#endregion

		#region Drawing
		private StringFormat GetStringFormat()
		{
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;
			sf.FormatFlags = StringFormatFlags.NoWrap;
			sf.HotkeyPrefix = HotkeyPrefix.Hide;
			if (this.RightToLeft == RightToLeft.Yes)
			{
				sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
			}
			return sf;
		}

		private Size MeasureItem(Graphics g, string text, StringFormat sf)
		{
			// The huge width keeps the NoWrap text on one line. Then 10 pixels of padding are
			// added and ToSize truncates, so a 32.4-pixel caption gets a 42-pixel cell.
			SizeF stringSize = g.MeasureString(text, this.Font, (int)100000000, sf);
			stringSize.Width += 10;
			return stringSize.ToSize();
		}

		private void DrawItem(Graphics g, Rectangle rect, string text, StringFormat sf)
		{
			Brush brush = SystemBrushes.ControlText;

			if (!this.DesignMode)
			{
				// Hover is read from the live cursor position rather than from stored state, and
				// it is skipped in design mode.
				Point p = this.PointToClient(Cursor.Position);
				if (rect.Contains(p))
				{
					brush = SystemBrushes.HighlightText;
					g.FillRectangle(SystemBrushes.Highlight, rect);
				}
			}

			g.DrawString(text, this.Font, brush, rect, sf);
		}
		#endregion
	}
}
