/*
 * Shows a report preview in a borderless form with a Close button in the top-right corner. The
 * constructor sets the preview zoom from the report's stored zoom factor.
 */
using System.Windows.Forms;
using System.Drawing;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Export;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Render
{
	public class StiFullScreenPreviewForm : StiPreviewForm
	{
		private System.Windows.Forms.Button btClose;

		private System.ComponentModel.Container components = null;

		public StiFullScreenPreviewForm(StiReport report):base(report)
		{
			InitializeComponent();
			// Info.Zoom is multiplied by 100 before being passed to SetZoom; for example, a factor
			// of 1.5 becomes 150.
			PreviewControl.SetZoom(report.Info.Zoom * 100);
			if(!DesignMode)Localize();
		}

		#region Methods
		public void Localize()
		{
			btClose.Text = StiLocalization.Get("FormPreview", "Close");
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if(components != null)
					components.Dispose();

			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.btClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// PreviewControl
			// 
			PreviewControl.Size = new System.Drawing.Size(712, 494);
			PreviewControl.Visible = true;
			// 
			// btClose
			// 
			this.btClose.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btClose.Location = new System.Drawing.Point(598, 2);
			this.btClose.Name = "btClose";
			this.btClose.Size = new System.Drawing.Size(96, 24);
			this.btClose.TabIndex = 1;
			this.btClose.Text = "Close";
			this.btClose.Click += new System.EventHandler(this.btClose_Click);
			// 
			// StiFullScreenPreviewForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(712, 494);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.btClose,
																		  this.PreviewControl});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "StiFullScreenPreviewForm";
			this.ShowInTaskbar = false;
			this.Text = "StiFullScreenPreviewForm";
			this.ResumeLayout(false);

		}
		#endregion

		private void btClose_Click(object sender, System.EventArgs e)
		{
			// Closing the form is the only action on the button, since the borderless form has no
			// title bar.
			this.Close();
		}

	}
}
