/*
 * Shows a fixed-size modal window in which the user picks the designer's interface style: Office
 * 2003, 2007 or 2010. Each button's click handler writes its style into the global
 * StiOptions.Windows settings, marks the choice as made and closes the window. Closing the window
 * any other way leaves both settings unchanged.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;

using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;

#endregion

namespace Stimulsoft.Report.Design
{
	/// <summary>
	/// Summary description for StiSelectGuiForm.
	/// </summary>	
	public class StiSelectGuiForm : System.Windows.Forms.Form, IStiSelectGui
	{		
		private System.ComponentModel.IContainer components;
		private Stimulsoft.Controls.Win.DotNetBar.ItemPanel itemPanelGuiType;
		private Stimulsoft.Controls.Win.DotNetBar.ButtonItem buttonOffice2003;
		private Stimulsoft.Controls.Win.DotNetBar.ButtonItem buttonOffice2007;
		private Stimulsoft.Controls.Win.DotNetBar.ButtonItem buttonOffice2010;
		
		public StiSelectGuiForm()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			// Must follow InitializeComponent, which sets the caption to "Select Gui Form";
			// Localize then replaces it with the localized text.
			Localize();
            this.Icon = StiAppIcons.GetDesignerIcon();
		}

		private void Localize()
		{
            this.Text = StiLocalization.Get("FormDesigner", "labelPleaseSelectTypeOfInterface");
		}
				
		#region Methods.events	
		
		/// <summary>
		/// Sets the style before closing, so that code reading StiOptions after SelectGui returns
		/// sees the new value.
		/// </summary>
		private void buttonOffice2003_Click(object sender, EventArgs e)
		{
			StiOptions.Windows.GlobalGuiStyle = Stimulsoft.Report.StiGlobalGuiStyle.Office2003;
			StiOptions.Windows.IsGuiTypeSelected = true;
			this.Close();
		}

		private void buttonOffice2007_Click(object sender, EventArgs e)
		{
			StiOptions.Windows.GlobalGuiStyle = Stimulsoft.Report.StiGlobalGuiStyle.Office2007;
			StiOptions.Windows.IsGuiTypeSelected = true;
			this.Close();		
		}

		private void buttonOffice2010_Click(object sender, EventArgs e)
		{
			StiOptions.Windows.GlobalGuiStyle = Stimulsoft.Report.StiGlobalGuiStyle.Office2010;
			StiOptions.Windows.IsGuiTypeSelected = true;
			this.Close();		
		}

		/// <summary>
		/// Blocks until the window closes. Closing a modal window with Close yields Cancel, so
		/// callers should check IsGuiTypeSelected rather than this result to tell whether a style
		/// was picked.
		/// </summary>
		public DialogResult SelectGui()
		{
			return ShowDialog();
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit Dispose call releases the designer-created components.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiSelectGuiForm));
            this.itemPanelGuiType = new Stimulsoft.Controls.Win.DotNetBar.ItemPanel();
            this.buttonOffice2003 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.buttonOffice2007 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.buttonOffice2010 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.SuspendLayout();
            // 
            // itemPanelGuiType
            // 
            this.itemPanelGuiType.BackgroundStyle.BackColor = System.Drawing.SystemColors.Control;
            this.itemPanelGuiType.BackgroundStyle.BackColor2 = System.Drawing.SystemColors.Control;
            this.itemPanelGuiType.BackgroundStyle.BackColorGradientAngle = 90;
            this.itemPanelGuiType.BackgroundStyle.BorderBottomWidth = 1;
            this.itemPanelGuiType.BackgroundStyle.BorderColorSchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.ItemPressedBorder;
            this.itemPanelGuiType.BackgroundStyle.BorderLeftWidth = 1;
            this.itemPanelGuiType.BackgroundStyle.BorderRightWidth = 1;
            this.itemPanelGuiType.BackgroundStyle.BorderTopWidth = 1;
            this.itemPanelGuiType.BackgroundStyle.Class = "";
            this.itemPanelGuiType.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemPanelGuiType.ContainerControlProcessDialogKey = true;
            this.itemPanelGuiType.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.buttonOffice2003,
            this.buttonOffice2007,
            this.buttonOffice2010});
            this.itemPanelGuiType.LayoutOrientation = Stimulsoft.Controls.Win.DotNetBar.eOrientation.Vertical;
            this.itemPanelGuiType.Location = new System.Drawing.Point(4, 4);
            this.itemPanelGuiType.MenuFocus = false;
            this.itemPanelGuiType.Name = "itemPanelGuiType";
            this.itemPanelGuiType.Size = new System.Drawing.Size(367, 547);
            this.itemPanelGuiType.TabIndex = 0;
            this.itemPanelGuiType.Text = "itemPanel1";
            // 
            // buttonOffice2003
            // 
            this.buttonOffice2003.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonOffice2003.Image = ((System.Drawing.Image)(resources.GetObject("buttonOffice2003.Image")));
            this.buttonOffice2003.ImagePaddingVertical = 12;
            this.buttonOffice2003.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.buttonOffice2003.Name = "buttonOffice2003";
            this.buttonOffice2003.PopupPositionAdjusted = false;
            this.buttonOffice2003.Text = "Office 2003";
            this.buttonOffice2003.Click += new System.EventHandler(this.buttonOffice2003_Click);
            // 
            // buttonOffice2007
            // 
            this.buttonOffice2007.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonOffice2007.Image = ((System.Drawing.Image)(resources.GetObject("buttonOffice2007.Image")));
            this.buttonOffice2007.ImagePaddingVertical = 12;
            this.buttonOffice2007.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.buttonOffice2007.Name = "buttonOffice2007";
            this.buttonOffice2007.PopupPositionAdjusted = false;
            this.buttonOffice2007.Text = "Office 2007";
            this.buttonOffice2007.Click += new System.EventHandler(this.buttonOffice2007_Click);
            // 
            // buttonOffice2010
            // 
            this.buttonOffice2010.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonOffice2010.Image = ((System.Drawing.Image)(resources.GetObject("buttonOffice2010.Image")));
            this.buttonOffice2010.ImagePaddingVertical = 12;
            this.buttonOffice2010.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.buttonOffice2010.Name = "buttonOffice2010";
            this.buttonOffice2010.PopupPositionAdjusted = false;
            this.buttonOffice2010.Text = "Office 2010";
            this.buttonOffice2010.Click += new System.EventHandler(this.buttonOffice2010_Click);
            // 
            // StiSelectGuiForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(374, 553);
            this.Controls.Add(this.itemPanelGuiType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiSelectGuiForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Gui Form";
            this.ResumeLayout(false);

        }
		#endregion

	}
}
