namespace Stimulsoft.Report.Design.Check
{
    #region using
#if STIDRAWING
    using Stimulsoft.Drawing;
#else
    using System.Drawing;
#endif

    using System.Drawing.Drawing2D;
    using System.Drawing.Design;
    using System.Windows.Forms;

    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Security.Cryptography;

    using Stimulsoft.Base;
	using Stimulsoft.Base.Drawing;

    using Stimulsoft.Report;
    using Stimulsoft.Report.Export;


    using Stimulsoft.Report.Design;
    #endregion


    #region StiToolBarErrorUserControl
	[ToolboxItem(false)]
	public class StiToolBarErrorUserControl : System.Windows.Forms.UserControl
	{
		#region Designer generated fields
		internal System.Windows.Forms.ToolStrip toolStripError;
		internal System.Windows.Forms.ToolStripButton buttonErrors;
		internal System.Windows.Forms.ToolStripSeparator separatorErrors;
		internal System.Windows.Forms.ToolStripButton buttonMessages;
		internal System.Windows.Forms.ToolStripSeparator separatorMessages;
		internal System.Windows.Forms.ToolStripButton buttonInformations;
		internal System.Windows.Forms.ToolStripSeparator separatorInformations;
		internal System.Windows.Forms.ToolStripButton buttonReportRenderingMessages;
		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public StiToolBarErrorUserControl()
		{
            // This call is required by the Windows.Forms Designer.
            this.InitializeComponent();


            StiSettings.Load();
		    this.buttonErrors.Checked = StiSettings.GetBool("CheckComponent", this.buttonErrors.Tag.ToString(), true);
		    this.buttonMessages.Checked = StiSettings.GetBool("CheckComponent", this.buttonMessages.Tag.ToString(), true);
		    this.buttonInformations.Checked = StiSettings.GetBool("CheckComponent", this.buttonInformations.Tag.ToString(), true);
            this.buttonReportRenderingMessages.Checked = StiSettings.GetBool("CheckComponent", this.buttonReportRenderingMessages.Tag.ToString(), true);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiToolBarErrorUserControl));
			this.toolStripError = new System.Windows.Forms.ToolStrip();
			this.buttonErrors = new System.Windows.Forms.ToolStripButton();
			this.separatorErrors = new System.Windows.Forms.ToolStripSeparator();
			this.buttonMessages = new System.Windows.Forms.ToolStripButton();
			this.separatorMessages = new System.Windows.Forms.ToolStripSeparator();
			this.buttonInformations = new System.Windows.Forms.ToolStripButton();
			this.separatorInformations = new System.Windows.Forms.ToolStripSeparator();
			this.buttonReportRenderingMessages = new System.Windows.Forms.ToolStripButton();
			this.toolStripError.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripError
			// 
			this.toolStripError.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonErrors,
            this.separatorErrors,
            this.buttonMessages,
            this.separatorMessages,
            this.buttonInformations,
            this.separatorInformations,
            this.buttonReportRenderingMessages});
			this.toolStripError.Location = new System.Drawing.Point(0, 0);
			this.toolStripError.Name = "toolStripError";
			this.toolStripError.Size = new System.Drawing.Size(570, 25);
			this.toolStripError.TabIndex = 13;
			this.toolStripError.Text = "toolStrip1";
			// 
			// buttonErrors
			// 
			this.buttonErrors.CheckOnClick = true;
			this.buttonErrors.Image = ((System.Drawing.Image)(resources.GetObject("buttonErrors.Image")));
			this.buttonErrors.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonErrors.Name = "buttonErrors";
			this.buttonErrors.Size = new System.Drawing.Size(74, 22);
			this.buttonErrors.Tag = "isErrorsVisible";
			this.buttonErrors.Text = "Errors - 0";
			// 
			// separatorErrors
			// 
			this.separatorErrors.Name = "separatorErrors";
			this.separatorErrors.Size = new System.Drawing.Size(6, 25);
			// 
			// buttonMessages
			// 
			this.buttonMessages.CheckOnClick = true;
			this.buttonMessages.Image = ((System.Drawing.Image)(resources.GetObject("buttonMessages.Image")));
			this.buttonMessages.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonMessages.Name = "buttonMessages";
			this.buttonMessages.Size = new System.Drawing.Size(94, 22);
			this.buttonMessages.Tag = "isMessagesVisible";
			this.buttonMessages.Text = "Warnings - 0";
			// 
			// separatorMessages
			// 
			this.separatorMessages.Name = "separatorMessages";
			this.separatorMessages.Size = new System.Drawing.Size(6, 25);
			// 
			// buttonInformations
			// 
			this.buttonInformations.CheckOnClick = true;
			this.buttonInformations.Image = ((System.Drawing.Image)(resources.GetObject("buttonInformations.Image")));
			this.buttonInformations.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonInformations.Name = "buttonInformations";
			this.buttonInformations.Size = new System.Drawing.Size(112, 22);
			this.buttonInformations.Tag = "isInformationsVisible";
			this.buttonInformations.Text = "Informations - 0";
			// 
			// separatorInformations
			// 
			this.separatorInformations.Name = "separatorInformations";
			this.separatorInformations.Size = new System.Drawing.Size(6, 25);
			// 
			// buttonReportRenderingMessages
			// 
			this.buttonReportRenderingMessages.CheckOnClick = true;
			this.buttonReportRenderingMessages.Image = ((System.Drawing.Image)(resources.GetObject("buttonReportRenderingMessages.Image")));
			this.buttonReportRenderingMessages.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.buttonReportRenderingMessages.Name = "buttonReportRenderingMessages";
			this.buttonReportRenderingMessages.Size = new System.Drawing.Size(190, 22);
			this.buttonReportRenderingMessages.Tag = "isRRMessagesVisible";
			this.buttonReportRenderingMessages.Text = "Report Rendering Messages - 0";
			// 
			// StiToolBarErrorUserControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.toolStripError);
			this.Name = "StiToolBarErrorUserControl";
			this.Size = new System.Drawing.Size(570, 50);
			this.toolStripError.ResumeLayout(false);
			this.toolStripError.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
	#endregion
}
