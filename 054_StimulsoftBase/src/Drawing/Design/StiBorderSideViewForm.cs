/*
 * Keeps a StiBorderSides flag value and lets the user change it with four side buttons plus All
 * and None buttons. Each click updates BorderSide, then SetBorder repaints every side button:
 * AppWorkspace when its flag is set, Control when it is clear. A caller builds the form with a
 * starting value, calls SetBorder to sync the colours, and can host panel1 by itself; BorderSide
 * then holds the edited result.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Base.Drawing.Design
{
	internal class StiBorderSideViewForm : System.Windows.Forms.Form
	{
		#region Fields
		/// <summary>
		/// Current edited sides; each button handler rewrites it and then calls SetBorder.
		/// </summary>
		public Stimulsoft.Base.Drawing.StiBorderSides BorderSide;
		/// <summary>
		/// Public and holds every button, so it can be shown without the form around it.
		/// </summary>
		public System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button buttonBottom;
		private System.Windows.Forms.Button buttonTop;
		private System.Windows.Forms.Button buttonRight;
		private System.Windows.Forms.Button buttonLeft;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonNone;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;
		#endregion

		#region Methods..ctor
		public StiBorderSideViewForm(Stimulsoft.Base.Drawing.StiBorderSides borderSide)
		{
			this.BorderSide = borderSide;

			// BorderSide is stored before the controls exist, and the designer code paints all
			// four side buttons AppWorkspace, so the colours match the value only after SetBorder
			// runs.
			InitializeComponent();

			// In design mode the placeholder texts stay instead of localized ones.
			if (!this.DesignMode)
				Localize();
		}

		private void Localize()
		{
			this.buttonOk.Text = StiLocalization.Get("PropertyEnum", "StiBorderSidesAll");
			this.buttonNone.Text = StiLocalization.Get("PropertyEnum", "StiBorderSidesNone");
			this.toolTip1.SetToolTip(this.buttonOk, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiBorderSidesAll")));
			this.toolTip1.SetToolTip(this.buttonNone, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiBorderSidesNone")));
			this.toolTip1.SetToolTip(this.buttonLeft, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiBorderSidesLeft")));
			this.toolTip1.SetToolTip(this.buttonTop, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiBorderSidesTop")));
			this.toolTip1.SetToolTip(this.buttonRight, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiBorderSidesRight")));
			this.toolTip1.SetToolTip(this.buttonBottom, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiBorderSidesBottom")));
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (this.components != null)
					this.components.Dispose();
			
			base.Dispose(disposing);
		}
		#endregion

		#region Methods InitializeComponent

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.panel1 = new System.Windows.Forms.Panel();
			this.buttonNone = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonBottom = new System.Windows.Forms.Button();
			this.buttonTop = new System.Windows.Forms.Button();
			this.buttonRight = new System.Windows.Forms.Button();
			this.buttonLeft = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.buttonNone);
			this.panel1.Controls.Add(this.buttonOk);
			this.panel1.Controls.Add(this.buttonBottom);
			this.panel1.Controls.Add(this.buttonTop);
			this.panel1.Controls.Add(this.buttonRight);
			this.panel1.Controls.Add(this.buttonLeft);
			this.panel1.Location = new System.Drawing.Point(68, 36);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(164, 180);
			this.panel1.TabIndex = 6;
			// 
			// buttonNone
			// 
			this.buttonNone.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonNone.Location = new System.Drawing.Point(88, 112);
			this.buttonNone.Name = "buttonNone";
			this.buttonNone.Size = new System.Drawing.Size(64, 56);
			this.buttonNone.TabIndex = 11;
			this.buttonNone.Text = "None";
			this.buttonNone.Click += new System.EventHandler(this.buttonNone_Click);
			// 
			// buttonOk
			// 
			this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonOk.Location = new System.Drawing.Point(8, 112);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(64, 56);
			this.buttonOk.TabIndex = 10;
			this.buttonOk.Text = "All";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonBottom
			// 
			this.buttonBottom.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.buttonBottom.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonBottom.Location = new System.Drawing.Point(48, 88);
			this.buttonBottom.Name = "buttonBottom";
			this.buttonBottom.Size = new System.Drawing.Size(64, 16);
			this.buttonBottom.TabIndex = 9;
			this.buttonBottom.Click += new System.EventHandler(this.buttonBottom_Click);
			// 
			// buttonTop
			// 
			this.buttonTop.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.buttonTop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonTop.Location = new System.Drawing.Point(48, 8);
			this.buttonTop.Name = "buttonTop";
			this.buttonTop.Size = new System.Drawing.Size(64, 16);
			this.buttonTop.TabIndex = 8;
			this.buttonTop.Click += new System.EventHandler(this.buttonTop_Click);
			// 
			// buttonRight
			// 
			this.buttonRight.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.buttonRight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonRight.Location = new System.Drawing.Point(112, 24);
			this.buttonRight.Name = "buttonRight";
			this.buttonRight.Size = new System.Drawing.Size(16, 64);
			this.buttonRight.TabIndex = 7;
			this.buttonRight.Click += new System.EventHandler(this.buttonRight_Click);
			// 
			// buttonLeft
			// 
			this.buttonLeft.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.buttonLeft.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonLeft.Location = new System.Drawing.Point(32, 24);
			this.buttonLeft.Name = "buttonLeft";
			this.buttonLeft.Size = new System.Drawing.Size(16, 64);
			this.buttonLeft.TabIndex = 6;
			this.buttonLeft.Click += new System.EventHandler(this.buttonLeft_Click);
			// 
			// StiBorderSideViewForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(274, 249);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.panel1});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StiBorderSideViewForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "StiBorderSideView";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
    
		#region Methods
		/// <summary>
		/// Example: with BorderSide set to Top and Left, those two buttons stay AppWorkspace while
		/// Bottom and Right turn Control.
		/// </summary>
		public void SetBorder()
		{
			if ((this.BorderSide & Stimulsoft.Base.Drawing.StiBorderSides.Top) != 0)
				buttonTop.BackColor = SystemColors.AppWorkspace;
			else
				buttonTop.BackColor = SystemColors.Control;

			if ((this.BorderSide & Stimulsoft.Base.Drawing.StiBorderSides.Bottom) != 0)
				buttonBottom.BackColor = SystemColors.AppWorkspace;
			else
				buttonBottom.BackColor = SystemColors.Control;

			if ((this.BorderSide & Stimulsoft.Base.Drawing.StiBorderSides.Left) != 0)
				buttonLeft.BackColor = SystemColors.AppWorkspace;
			else
				buttonLeft.BackColor = SystemColors.Control;

			if ((this.BorderSide & Stimulsoft.Base.Drawing.StiBorderSides.Right) != 0)
				buttonRight.BackColor = SystemColors.AppWorkspace;
			else
				buttonRight.BackColor = SystemColors.Control;
		}

		private void buttonTop_Click(object sender, EventArgs e)
		{
			// XOR toggles only this side: Top plus Left becomes Left, and Left becomes Top plus
			// Left.
			this.BorderSide ^= StiBorderSides.Top;
			SetBorder();
		}

		private void buttonBottom_Click(object sender, EventArgs e)
		{
			this.BorderSide ^= StiBorderSides.Bottom;
			SetBorder();
		}

		private void buttonLeft_Click(object sender, EventArgs e)
		{
			this.BorderSide ^= StiBorderSides.Left;
			SetBorder();
		}

		private void buttonRight_Click(object sender, EventArgs e)
		{
			this.BorderSide ^= StiBorderSides.Right;
			SetBorder();
		}

		private void buttonOk_Click(object sender, EventArgs e)
		{
			// Sets every flag at once instead of toggling, so a second click changes nothing.
			this.BorderSide = StiBorderSides.All;
			SetBorder();
		}

		private void buttonNone_Click(object sender, EventArgs e)
		{
			this.BorderSide = StiBorderSides.None;
			SetBorder();
		}
		#endregion
	}
}
