/*
 * A dialog that collects CSV export options: page range, text encoding, field separator, whether
 * to skip column headers and whether to open the file afterwards. The constructor builds the
 * controls, localizes their captions and sets defaults. It then overrides those defaults with
 * values stored in StiSettings under the form's Name. When the form closes, the current values are
 * written back and saved, so the next dialog starts from them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using System.Text;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Export
{
	public class StiCsvExportSetupForm : Form
	{
		#region Methods
		private void Localize()
		{
			this.gbExportSettings.Text = StiLocalization.Get("Export", "Settings");
			this.cbOpenAfterExport.Text = StiLocalization.Get("Export", "OpenAfterExport");
			this.checkBoxSkipColumnHeaders.Text = StiLocalization.Get("Export", "SkipColumnHeaders");
			this.lbEncoding.Text = StiLocalization.Get("Export", "Encoding");
			this.lbSeparator.Text = StiLocalization.Get("Export", "Separator");
			this.Text = StiLocalization.Get("Export", "title");
			this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
			this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
		}

		public StiCsvExportSetupForm()
		{
			this.InitializeComponent();
			// Captions are fetched only at run time, so the designer keeps the literal texts set
			// in InitializeComponent.
			if (!this.DesignMode)this.Localize();
			// Replaces the designer's "," with the current culture's list separator, which a
			// stored value may still override below.
			this.tbSeparator.Text = CultureInfo.CurrentCulture.TextInfo.ListSeparator;

			this.cbEncoding.Items.Clear();
			this.cbEncoding.Items.AddRange(StiEncodingHelper.GetEncodingNames());
			this.cbEncoding.SelectedItem = Encoding.Default.EncodingName;

			// Each Get call passes the control's present value as its fallback, so the defaults
			// above survive when no setting is stored.
			StiSettings.Load();

			this.cbOpenAfterExport.Checked= StiSettings.GetBool(this.Name, "OpenAfterExport",this.cbOpenAfterExport.Checked);		
			this.gbExportSettings.Collapsed= StiSettings.GetBool(this.Name, "ExportSettings",this.gbExportSettings.Collapsed);		
			this.tbSeparator.Text= StiSettings.GetStr (this.Name, "Separator",this.tbSeparator.Text);		
			this.checkBoxSkipColumnHeaders.Checked = StiSettings.GetBool(this.Name, "SkipColumnHeaders",this.checkBoxSkipColumnHeaders.Checked);		
			// The encoding is kept as a list index rather than a name, matching what the Closed
			// handler writes.
			int encoding = StiSettings.GetInt(this.Name, "Encoding",this.cbEncoding.SelectedIndex);		
			// A stored index at or beyond the list length is ignored and the default encoding
			// stays selected.
			if(encoding < this.cbEncoding.Items.Count)
			{
				this.cbEncoding.SelectedIndex = encoding;	
			}
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Field
        #region Components

        private Button btCancel;
        private Button btOk;
        public StiPagesRangeControl PagesRangeControl;
        private StiGroupBox gbExportSettings;
        public CheckBox cbOpenAfterExport;
        private Label lbEncoding;
        private Label lbSeparator;
        public ComboBox cbEncoding;
        public TextBox tbSeparator;
		private StiGroupLine glButtons;
        public CheckBox checkBoxSkipColumnHeaders;
        private Container components;

        #endregion
		#endregion

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.btCancel = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.PagesRangeControl = new Stimulsoft.Report.Export.StiPagesRangeControl();
            this.gbExportSettings = new Stimulsoft.Controls.StiGroupBox();
            this.checkBoxSkipColumnHeaders = new System.Windows.Forms.CheckBox();
            this.tbSeparator = new System.Windows.Forms.TextBox();
            this.lbSeparator = new System.Windows.Forms.Label();
            this.lbEncoding = new System.Windows.Forms.Label();
            this.cbEncoding = new System.Windows.Forms.ComboBox();
            this.cbOpenAfterExport = new System.Windows.Forms.CheckBox();
            this.glButtons = new Stimulsoft.Controls.StiGroupLine();
            this.gbExportSettings.SuspendLayout();
            this.glButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(240, 8);
            this.btCancel.Name = "btCancel";
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Cancel";
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Location = new System.Drawing.Point(160, 8);
            this.btOk.Name = "btOk";
            this.btOk.TabIndex = 1;
            this.btOk.Text = "Ok";
            // 
            // PagesRangeControl
            // 
            this.PagesRangeControl.CurrentPage = 0;
            this.PagesRangeControl.Location = new System.Drawing.Point(4, 4);
            this.PagesRangeControl.Name = "PagesRangeControl";
            this.PagesRangeControl.Size = new System.Drawing.Size(316, 136);
            this.PagesRangeControl.TabIndex = 0;
            // 
            // gbExportSettings
            // 
            this.gbExportSettings.AllowCollapse = true;
            this.gbExportSettings.Collapsed = true;
            this.gbExportSettings.Controls.Add(this.checkBoxSkipColumnHeaders);
            this.gbExportSettings.Controls.Add(this.tbSeparator);
            this.gbExportSettings.Controls.Add(this.lbSeparator);
            this.gbExportSettings.Controls.Add(this.lbEncoding);
            this.gbExportSettings.Controls.Add(this.cbEncoding);
            this.gbExportSettings.Location = new System.Drawing.Point(4, 142);
            this.gbExportSettings.Name = "gbExportSettings";
            this.gbExportSettings.ResHeight = 96;
            this.gbExportSettings.Size = new System.Drawing.Size(316, 20);
            this.gbExportSettings.TabIndex = 1;
            this.gbExportSettings.TabStop = false;
            this.gbExportSettings.Text = "ExportSettings";
            // 
            // checkBoxSkipColumnHeaders
            // 
            this.checkBoxSkipColumnHeaders.Location = new System.Drawing.Point(8, 72);
            this.checkBoxSkipColumnHeaders.Name = "checkBoxSkipColumnHeaders";
            this.checkBoxSkipColumnHeaders.Size = new System.Drawing.Size(296, 16);
            this.checkBoxSkipColumnHeaders.TabIndex = 4;
            this.checkBoxSkipColumnHeaders.Text = "Skip Column Headers";
            // 
            // tbSeparator
            // 
            this.tbSeparator.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSeparator.Location = new System.Drawing.Point(128, 42);
            this.tbSeparator.Name = "tbSeparator";
            this.tbSeparator.Size = new System.Drawing.Size(48, 20);
            this.tbSeparator.TabIndex = 3;
            this.tbSeparator.Text = ",";
            // 
            // lbSeparator
            // 
            this.lbSeparator.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbSeparator.Location = new System.Drawing.Point(8, 42);
            this.lbSeparator.Name = "lbSeparator";
            this.lbSeparator.Size = new System.Drawing.Size(120, 20);
            this.lbSeparator.TabIndex = 2;
            this.lbSeparator.Text = "Separator";
            this.lbSeparator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbEncoding
            // 
            this.lbEncoding.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbEncoding.Location = new System.Drawing.Point(8, 16);
            this.lbEncoding.Name = "lbEncoding";
            this.lbEncoding.Size = new System.Drawing.Size(120, 20);
            this.lbEncoding.TabIndex = 0;
            this.lbEncoding.Text = "Encoding";
            this.lbEncoding.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbEncoding
            // 
            this.cbEncoding.BackColor = System.Drawing.SystemColors.Window;
            this.cbEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEncoding.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbEncoding.Location = new System.Drawing.Point(128, 16);
            this.cbEncoding.Name = "cbEncoding";
            this.cbEncoding.Size = new System.Drawing.Size(168, 21);
            this.cbEncoding.TabIndex = 1;
            // 
            // cbOpenAfterExport
            // 
            this.cbOpenAfterExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbOpenAfterExport.Location = new System.Drawing.Point(12, 168);
            this.cbOpenAfterExport.Name = "cbOpenAfterExport";
            this.cbOpenAfterExport.Size = new System.Drawing.Size(288, 16);
            this.cbOpenAfterExport.TabIndex = 2;
            this.cbOpenAfterExport.Text = "OpenAfterExport";
            // 
            // glButtons
            // 
            this.glButtons.BackColor = System.Drawing.SystemColors.Control;
            this.glButtons.Controls.Add(this.btCancel);
            this.glButtons.Controls.Add(this.btOk);
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 191);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(324, 40);
            this.glButtons.TabIndex = 3;
            // 
            // StiCsvExportSetupForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(324, 231);
            this.Controls.Add(this.glButtons);
            this.Controls.Add(this.gbExportSettings);
            this.Controls.Add(this.PagesRangeControl);
            this.Controls.Add(this.cbOpenAfterExport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiCsvExportSetupForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "StiHtmlExportSetupForm";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StiCsvExportSetupForm_KeyDown);
            this.Closed += new System.EventHandler(this.StiCsvExportSetupForm_Closed);
            this.gbExportSettings.ResumeLayout(false);
            this.glButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Runs on every close, including Cancel and Escape, so the choices persist whatever the
        /// dialog result.
        /// </summary>
        private void StiCsvExportSetupForm_Closed(object sender, System.EventArgs e)
        {
            StiSettings.Load();

            StiSettings.Set(this.Name, "OpenAfterExport", this.cbOpenAfterExport.Checked);
            StiSettings.Set(this.Name, "ExportSettings", this.gbExportSettings.Collapsed);
            StiSettings.Set(this.Name, "Separator", this.tbSeparator.Text);
            StiSettings.Set(this.Name, "Encoding", this.cbEncoding.SelectedIndex);
            StiSettings.Set(this.Name, "SkipColumnHeaders", this.checkBoxSkipColumnHeaders.Checked);

            StiSettings.Save();
        }

        private void StiCsvExportSetupForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyPreview is set, so the form sees Escape even while a child control has focus.
            if (e.KeyCode == Keys.Escape) this.Close();
        }
	}
}
