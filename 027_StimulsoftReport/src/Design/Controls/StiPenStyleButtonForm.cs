/*
 * Popup form that lists every StiPenStyle value in an owner-drawn list box and reports the clicked
 * one back to its parent StiPenStyleButton. List positions match the order of Enum.GetValues, so
 * an index maps directly back to a style. Hovering moves the selection and releasing the mouse
 * commits it and closes the popup.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using Microsoft.Win32;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Design.Controls
{
	#region StiPenStyleButtonForm
	public class StiPenStyleButtonForm : Stimulsoft.Controls.StiPopupForm
	{
		private System.Windows.Forms.ListBox lbStyles;
		private System.ComponentModel.IContainer components = null;
		
		public StiPenStyleButtonForm(System.Windows.Forms.Control parentControl) : base (parentControl)
		{
			this.DoubleBuffered = true;

			// This call is required by the Windows Form Designer.
			InitializeComponent();
		
			// In the designer there is no parent button to read, so the list is left empty.
			if (this.DesignMode) return;

			this.InitStyles();
			this.ShowIcon = false;
		}

		private void InitStyles()
		{
			// Expects the parent to be a StiPenStyleButton; its PenStyle picks the initially
			// selected row.
			var ss = this.ParentControl as StiPenStyleButton;
			var penStyles = Enum.GetValues(typeof(StiPenStyle));
			// One row per style plus 2px for the one-pixel border on each side; with 19px rows,
			// eight values would give 154.
			this.Height = this.lbStyles.ItemHeight * penStyles.Length + 2;

			using (var g = Graphics.FromHwnd(this.Handle))
			{
				for (var i = 0; i < penStyles.Length; i++)
				{
					this.lbStyles.Items.Add(((StiPenStyle)penStyles.GetValue(i)).ToString());
					if ((StiPenStyle)penStyles.GetValue(i) == ss.PenStyle)
					{
						this.lbStyles.SelectedIndex = i;
					}
				}
				this.Width = StiPenStyleHelper.GetMaxWidthOfPenStyles(g, this.Font);
			}
		}

		private void lbStyles_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			StiPenStyleHelper.DrawPenStyle(e);
		}
		
		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Designer generated code
		private void InitializeComponent()
		{
			this.lbStyles = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// lbStyles
			// 
			this.lbStyles.BackColor = System.Drawing.SystemColors.Window;
			this.lbStyles.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lbStyles.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbStyles.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.lbStyles.IntegralHeight = false;
			this.lbStyles.ItemHeight = 19;
			this.lbStyles.Location = new System.Drawing.Point(1, 1);
			this.lbStyles.Name = "lbStyles";
			this.lbStyles.Size = new System.Drawing.Size(238, 230);
			this.lbStyles.TabIndex = 0;
			this.lbStyles.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lbStyles_MouseUp);
			this.lbStyles.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbStyles_DrawItem);
			this.lbStyles.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lbStyles_MouseMove);
			// 
			// StiPenStyleButtonForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(240, 232);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																          this.lbStyles});
			this.DockPadding.All = 1;
			this.Name = "StiPenStyleButtonForm";
			this.Text = "PenStyleButtonForm";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.StiPenStyleButtonForm_Paint);
			this.ResumeLayout(false);

		}
		#endregion

		private void lbStyles_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			var control = this.ParentControl as StiPenStyleButton;
			var penStyles = Enum.GetValues(typeof(StiPenStyle));
			// Same enum order as InitStyles, so the selected row index maps back to its style;
			// setting it raises the button's SelectedIndexChanged.
			control.PenStyle = (StiPenStyle)penStyles.GetValue(this.lbStyles.SelectedIndex);
			this.ClosePopupForm();
		}

		private void StiPenStyleButtonForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Outlines the one-pixel padding left around the docked list.
			e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, this.Width - 1, this.Height - 1);
		}

		private void lbStyles_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Selects whichever row is under the cursor so the row released on is the one
			// committed.
			System.Drawing.Point p = this.lbStyles.PointToClient(Control.MousePosition);

			for (int i = 0; i < this.lbStyles.Items.Count; i++)
			{
				if (this.lbStyles.GetItemRectangle(i).Contains(p))
				{
					this.lbStyles.SelectedIndex = i;
					return;
				}
			}
		}
	}
	#endregion

}
