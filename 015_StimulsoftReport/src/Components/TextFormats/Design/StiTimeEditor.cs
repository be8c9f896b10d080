/*
 * Shows the available time formats in a list box and, on selection, writes the chosen format into
 * the StiTimeFormatService and refreshes the sample. The constructor fills the list through Build
 * with the "time" category and preselects the index that Build returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Components.TextFormats.Design
{
	[ToolboxItem(false)]
	public class StiTimeEditor : StiFormatEditor
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ListBox lbFormats;
        private StiTimeFormatService service;

		public StiTimeEditor(StiTimeFormatService service)
		{
			InitializeComponent();
            this.service = service;
            // The service field must be assigned first, because setting SelectedIndex raises
            // SelectedIndexChanged, and that handler writes into the service.
            lbFormats.SelectedIndex = this.Build(service, "time", lbFormats.Items);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
            this.lbFormats = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // lbFormats
            // 
            this.lbFormats.BackColor = System.Drawing.SystemColors.Window;
            this.lbFormats.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbFormats.IntegralHeight = false;
            this.lbFormats.Name = "lbFormats";
            this.lbFormats.Size = new System.Drawing.Size(176, 184);
            this.lbFormats.TabIndex = 0;
            this.lbFormats.SelectedIndexChanged += new System.EventHandler(this.lbFormats_SelectedIndexChanged);
            // 
            // StiTimeEditor
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lbFormats});
            this.Name = "StiTimeEditor";
            this.Size = new System.Drawing.Size(176, 184);
            this.ResumeLayout(false);
        }
        #endregion

        private void lbFormats_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Looks up the chosen entry in Formats by its position in the list and then asks the
            // base editor to redraw its sample.
            this.service.StringFormat = this.Formats[this.lbFormats.SelectedIndex];
            this.InvokeUpdateSample();

        }
	}
}
