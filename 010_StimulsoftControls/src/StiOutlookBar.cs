/*
 * A scrolling Windows Forms panel that holds a vertical stack of StiOutlookPanel categories and
 * can draw a one-pixel outline around itself. AddCategory creates and docks each category, and
 * DrawBorder switches the outline together with matching dock padding.
 */
namespace Stimulsoft.Controls
{
	[System.ComponentModel.ToolboxItem(false),
	System.ComponentModel.Designer(typeof(StiOutlookBarDesigner)),
	System.Drawing.ToolboxBitmap(typeof(StiOutlookBar), "Toolbox.StiOutlookBar.bmp")]
	public class StiOutlookBar : System.Windows.Forms.Panel
	{
		#region Common Fields
		private bool drawBorder;
		#endregion

		#region Events
		protected override void OnSystemColorsChanged(System.EventArgs e)
		{
			base.OnSystemColorsChanged(e);
			// Refreshes the StiColors palette when the system colors change.
			Stimulsoft.Base.Drawing.StiColors.InitColors();
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs p)
		{
            if (this.DrawBorder)
            {
                System.Drawing.Graphics g = p.Graphics;

                // One is subtracted because DrawRectangle includes the right and bottom edges, so
                // a 100x50 bar outlines from 0,0 to 99,49.
                System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, this.Width - 1, this.Height - 1);
                g.DrawRectangle(System.Drawing.SystemPens.ControlDark, rect);                
            }
		}

		protected override void OnBackColorChanged(System.EventArgs e)
		{
			base.OnBackColorChanged(e);
			Invalidate();
		}

		[System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.Category("Appearance")]
		public bool DrawBorder
		{
			get
			{
                return this.drawBorder;
			}
			set
			{
                this.drawBorder = value;
                // Three pixels of padding keep docked categories clear of the border line.
                if (value)
                    DockPadding.All = 3;
                else
                    DockPadding.All = 0;
				Invalidate();
			}
		}
		#endregion

		#region Methods
		public StiOutlookPanel AddCategory(string name)
		{
            StiOutlookPanel outlookPanel = new StiOutlookPanel();
            outlookPanel.Text = name;
			this.Controls.Add(outlookPanel);
            outlookPanel.Dock = System.Windows.Forms.DockStyle.Top;
			// Index 0 is the front of the z-order, and WinForms docks front controls last, so each
			// new category stacks below earlier ones.
			this.Controls.SetChildIndex(outlookPanel, 0);

			return outlookPanel;		
		}
		#endregion

		#region Properties
		/// <summary>
		/// Hidden from the property grid; the constructor turns scrolling on.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public override bool AutoScroll
		{
			get
			{
				return base.AutoScroll;
			}
			set
			{
				base.AutoScroll = value;
			}
		}
		#endregion

		public StiOutlookBar()
		{			
			// Repaints on every resize so the border follows the new size.
			SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);
			SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);

			AutoScroll = true;
		}
	}
}
