/*
 * Shows a dictionary's data store in a resizable data control inside a dialog with a single close
 * button. The constructor fills the control from the data store, localizes texts outside design
 * mode and restores the form's saved settings. When the form closes, the settings are loaded
 * again, the form's settings are stored and everything is written back.
 */
#region Using
using System;
using System.Windows.Forms;
using System.Drawing;

using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Design;
#endregion

namespace Stimulsoft.Report.Design.Dictionary
{
	public class StiDataStoreViewerForm : System.Windows.Forms.Form
	{
        private Stimulsoft.Report.Dictionary.StiDictionary dictionary;
        private void Localize()
        {
            this.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormTitles", "DataStoreViewerForm");
            this.btClose.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Close");
        }

        private System.Windows.Forms.Button btClose;
        private StiDataControl dataControl;
        private System.ComponentModel.Container components = null;

        public StiDataStoreViewerForm(StiDictionary dictionary)
        {
            InitializeComponent();
            this.dictionary = dictionary;
            this.dataControl.Build(dictionary.DataStore);
            if (!this.DesignMode) this.Localize();
            StiSettings.Load();
            StiFormSettings.Load(this);
            if (!this.DesignMode)
                this.Icon = StiAppIcons.GetDesignerIcon();
        }

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The close button is both the accept and the cancel button, so Enter and Escape both
		/// close the form with DialogResult.OK.
		/// </summary>
		private void InitializeComponent()
		{
            this.btClose = new System.Windows.Forms.Button();
            this.dataControl = new StiDataControl();
            this.SuspendLayout();
            // 
            // btClose
            // 
            this.btClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); 
            this.btClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btClose.Location = new System.Drawing.Point(280, 374);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(80, 24);
            this.btClose.TabIndex = 1;
            this.btClose.Text = "Close";
            // 
            // dataControl
            // 
            this.dataControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.dataControl.Location = new System.Drawing.Point(4, 4);
            this.dataControl.Name = "dataControl";
            this.dataControl.Size = new System.Drawing.Size(366, 364);
            this.dataControl.TabIndex = 0;
            // 
            // StiDataStoreViewerForm
            // 
            this.AcceptButton = this.btClose;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btClose;
            this.ClientSize = new System.Drawing.Size(376, 405);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.dataControl,
                                                                          this.btClose});
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiDataStoreViewerForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DataStore";
            this.Closed += new System.EventHandler(this.StiDataStoreViewerForm_Closed);
            this.ResumeLayout(false);

        }

        private void StiDataStoreViewerForm_Closed(object sender, System.EventArgs e)
        {
            StiSettings.Load();
            StiFormSettings.Save(this);
            StiSettings.Save();
        }
    }
}
