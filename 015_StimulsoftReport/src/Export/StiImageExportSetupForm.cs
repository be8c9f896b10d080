/*
 * Shows a fixed-size dialog that collects image export options: page range, zoom, cut edges,
 * colour mode, multiple files and open-after-export. The constructor builds the controls and
 * localizes their captions outside design mode. It then restores each option from StiSettings
 * under the form's Name, using the designer value as the fallback. Whenever the form closes, by
 * OK, Cancel or Escape, the current values are written back and saved. The chosen values are
 * exposed through the public controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Export
{
    public class StiImageExportSetupForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btOk;
        public System.Windows.Forms.CheckBox cbCutEdges;
        public System.Windows.Forms.RadioButton rbMonochrome;
        public System.Windows.Forms.RadioButton rbGrayscale;
        public System.Windows.Forms.RadioButton rbColor;
        private System.Windows.Forms.Label lbZoom;
        public System.Windows.Forms.ComboBox cbZoom;
        private System.Windows.Forms.GroupBox gbType;
        /// <summary>
        /// Placed above the collapsible settings group and starts with CurrentPage set to 0.
        /// </summary>
        public Stimulsoft.Report.Export.StiPagesRangeControl PagesRangeControl;
        private Stimulsoft.Controls.StiGroupBox gbExportSettings;
        public System.Windows.Forms.CheckBox cbOpenAfterExport;
        private Stimulsoft.Controls.StiGroupLine glButtons;
		public System.Windows.Forms.CheckBox checkBoxMultipleFiles;
        private System.ComponentModel.Container components = null;
        
        #region Methods
        public StiImageExportSetupForm()
        {
            this.InitializeComponent();

            if (!this.DesignMode)
            {
                // Skipped in the designer so that the stored layout texts stay visible there.
                this.Localize();
            }

            // Settings must be loaded before any GetBool or GetStr call reads them.
            StiSettings.Load();
            this.cbOpenAfterExport.Checked = StiSettings.GetBool(this.Name, "OpenAfterExport", this.cbOpenAfterExport.Checked);
            // The collapsed state of the settings group is remembered under the key
            // "ExportSettings".
            this.gbExportSettings.Collapsed = StiSettings.GetBool(this.Name, "ExportSettings", this.gbExportSettings.Collapsed);                        
            // Reading Handle forces the combo box's window handle to exist before Text is assigned
            // on the next line; the string result is discarded.
            this.cbZoom.Handle.ToString();
            // Zoom is stored as the displayed text, such as "125%", not as a number.
            this.cbZoom.Text = StiSettings.GetStr(this.Name, "Zoom", this.cbZoom.Text);
            this.cbCutEdges.Checked = StiSettings.GetBool(this.Name, "CutEdges", this.cbCutEdges.Checked);                
            // These three radio buttons share one group, so checking one clears the others. With
            // stored Monochrome=true and the other two false, Monochrome ends up checked. With
            // nothing stored, each fallback is the button's current state, so Color stays checked.
            this.rbMonochrome.Checked = StiSettings.GetBool(this.Name, "Monochrome", this.rbMonochrome.Checked);                        
            this.rbGrayscale.Checked = StiSettings.GetBool(this.Name, "Grayscale", this.rbGrayscale.Checked);                                    
            this.rbColor.Checked = StiSettings.GetBool(this.Name, "Color", this.rbColor.Checked);														
			this.checkBoxMultipleFiles.Checked = StiSettings.GetBool(this.Name, "MultipleFiles", this.checkBoxMultipleFiles.Checked);
        }

        private void Localize()
        {          
            this.Text = StiLocalization.Get("Export", "title");
            this.lbZoom.Text = StiLocalization.Get("Export", "Zoom");            
            this.cbCutEdges.Text = StiLocalization.Get("Export", "ImageCutEdges");
            this.gbType.Text = StiLocalization.Get("Export", "ImageType");
            this.rbColor.Text = StiLocalization.Get("Export", "Color");
            this.rbGrayscale.Text = StiLocalization.Get("Export", "ImageGrayscale");
            this.rbMonochrome.Text = StiLocalization.Get("Export", "ImageMonochrome");
            this.gbExportSettings.Text = StiLocalization.Get("Export", "Settings");
            this.cbOpenAfterExport.Text = StiLocalization.Get("Export", "OpenAfterExport");
			this.checkBoxMultipleFiles.Text = StiLocalization.Get("Export", "MultipleFiles");
            
			this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on explicit disposal; the base call always runs.
            if (disposing)
            {				
                if(this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
		
        #region Designer generated code
        /// <summary>
        /// Designer supported code
        /// </summary>
        private void InitializeComponent()
        {
			this.btCancel = new System.Windows.Forms.Button();
			this.btOk = new System.Windows.Forms.Button();
			this.cbCutEdges = new System.Windows.Forms.CheckBox();
			this.rbMonochrome = new System.Windows.Forms.RadioButton();
			this.rbGrayscale = new System.Windows.Forms.RadioButton();
			this.rbColor = new System.Windows.Forms.RadioButton();
			this.lbZoom = new System.Windows.Forms.Label();
			this.gbType = new System.Windows.Forms.GroupBox();
			this.cbZoom = new System.Windows.Forms.ComboBox();
			this.PagesRangeControl = new Stimulsoft.Report.Export.StiPagesRangeControl();
			this.gbExportSettings = new Stimulsoft.Controls.StiGroupBox();
			this.checkBoxMultipleFiles = new System.Windows.Forms.CheckBox();
			this.cbOpenAfterExport = new System.Windows.Forms.CheckBox();
			this.glButtons = new Stimulsoft.Controls.StiGroupLine();
			this.gbType.SuspendLayout();
			this.gbExportSettings.SuspendLayout();
			this.glButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// btCancel
			// 
			this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(240, 8);
			this.btCancel.Name = "btCancel";
			this.btCancel.TabIndex = 1;
			this.btCancel.Text = "Cancel";
			// 
			// btOk
			// 
			this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btOk.Location = new System.Drawing.Point(160, 8);
			this.btOk.Name = "btOk";
			this.btOk.TabIndex = 0;
			this.btOk.Text = "Ok";
			// 
			// cbCutEdges
			// 
			this.cbCutEdges.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbCutEdges.Location = new System.Drawing.Point(8, 40);
			this.cbCutEdges.Name = "cbCutEdges";
			this.cbCutEdges.Size = new System.Drawing.Size(304, 16);
			this.cbCutEdges.TabIndex = 2;
			this.cbCutEdges.Text = "Cut edges";
			// 
			// rbMonochrome
			// 
			this.rbMonochrome.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbMonochrome.Location = new System.Drawing.Point(8, 64);
			this.rbMonochrome.Name = "rbMonochrome";
			this.rbMonochrome.Size = new System.Drawing.Size(272, 24);
			this.rbMonochrome.TabIndex = 2;
			this.rbMonochrome.Text = "Monochrome";
			// 
			// rbGrayscale
			// 
			this.rbGrayscale.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbGrayscale.Location = new System.Drawing.Point(8, 40);
			this.rbGrayscale.Name = "rbGrayscale";
			this.rbGrayscale.Size = new System.Drawing.Size(272, 24);
			this.rbGrayscale.TabIndex = 1;
			this.rbGrayscale.Text = "Grayscale";
			// 
			// rbColor
			// 
			this.rbColor.Checked = true;
			this.rbColor.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rbColor.Location = new System.Drawing.Point(8, 16);
			this.rbColor.Name = "rbColor";
			this.rbColor.Size = new System.Drawing.Size(272, 24);
			this.rbColor.TabIndex = 0;
			this.rbColor.TabStop = true;
			this.rbColor.Text = "Color";
			// 
			// lbZoom
			// 
			this.lbZoom.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbZoom.Location = new System.Drawing.Point(8, 16);
			this.lbZoom.Name = "lbZoom";
			this.lbZoom.Size = new System.Drawing.Size(120, 20);
			this.lbZoom.TabIndex = 0;
			this.lbZoom.Text = "Zoom";
			this.lbZoom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbType
			// 
			this.gbType.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                 this.rbColor,
                                                                                 this.rbGrayscale,
                                                                                 this.rbMonochrome});
			this.gbType.Location = new System.Drawing.Point(8, 88);
			this.gbType.Name = "gbType";
			this.gbType.Size = new System.Drawing.Size(300, 96);
			this.gbType.TabIndex = 4;
			this.gbType.TabStop = false;
			this.gbType.Text = "Type";
			// 
			// cbZoom
			// 
			this.cbZoom.BackColor = System.Drawing.SystemColors.Window;
			this.cbZoom.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbZoom.Items.AddRange(new object[] {
                                                        "25%",
                                                        "50%",
                                                        "75%",
                                                        "100%",
                                                        "125%",
                                                        "150%"});
			this.cbZoom.Location = new System.Drawing.Point(128, 16);
			this.cbZoom.Name = "cbZoom";
			this.cbZoom.Size = new System.Drawing.Size(88, 21);
			this.cbZoom.TabIndex = 1;
			this.cbZoom.Text = "100%";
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
			this.gbExportSettings.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                           this.checkBoxMultipleFiles,
                                                                                           this.lbZoom,
                                                                                           this.cbZoom,
                                                                                           this.cbCutEdges,
                                                                                           this.gbType});
			this.gbExportSettings.Location = new System.Drawing.Point(4, 142);
			this.gbExportSettings.Name = "gbExportSettings";
			this.gbExportSettings.ResHeight = 194;
			this.gbExportSettings.Size = new System.Drawing.Size(316, 20);
			this.gbExportSettings.TabIndex = 1;
			this.gbExportSettings.TabStop = false;
			this.gbExportSettings.Text = "ExportSettings";
			// 
			// checkBoxMultipleFiles
			// 
			this.checkBoxMultipleFiles.ForeColor = System.Drawing.SystemColors.ControlText;
			this.checkBoxMultipleFiles.Location = new System.Drawing.Point(8, 64);
			this.checkBoxMultipleFiles.Name = "checkBoxMultipleFiles";
			this.checkBoxMultipleFiles.Size = new System.Drawing.Size(304, 16);
			this.checkBoxMultipleFiles.TabIndex = 3;
			this.checkBoxMultipleFiles.Text = "Multiple Files";
			// 
			// cbOpenAfterExport
			// 
			this.cbOpenAfterExport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
			this.cbOpenAfterExport.Location = new System.Drawing.Point(12, 166);
			this.cbOpenAfterExport.Name = "cbOpenAfterExport";
			this.cbOpenAfterExport.Size = new System.Drawing.Size(292, 16);
			this.cbOpenAfterExport.TabIndex = 2;
			this.cbOpenAfterExport.Text = "OpenAfterExport";
			// 
			// glButtons
			// 
			this.glButtons.BackColor = System.Drawing.SystemColors.Control;
			this.glButtons.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                   this.btCancel,
                                                                                   this.btOk});
			this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.glButtons.Location = new System.Drawing.Point(0, 186);
			this.glButtons.Name = "glButtons";
			this.glButtons.Size = new System.Drawing.Size(324, 40);
			this.glButtons.TabIndex = 3;
			// 
			// StiImageExportSetupForm
			// 
			this.AcceptButton = this.btOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(324, 226);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.glButtons,
                                                                          this.gbExportSettings,
                                                                          this.PagesRangeControl,
                                                                          this.cbOpenAfterExport});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StiImageExportSetupForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "StiImageExportSetupForm";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StiImageExportSetupForm_KeyDown);
			this.Closed += new System.EventHandler(this.StiImageExportSetupForm_Closed);
			this.gbType.ResumeLayout(false);
			this.gbExportSettings.ResumeLayout(false);
			this.glButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
        #endregion

        /// <summary>
        /// Runs on every close, including Cancel, so edits made before cancelling are persisted
        /// too. The settings are reloaded, each value is set under the same key that the
        /// constructor reads, and then Save writes them out.
        /// </summary>
        private void StiImageExportSetupForm_Closed(object sender, System.EventArgs e)
        {
            StiSettings.Load();
            StiSettings.Set(this.Name, "OpenAfterExport", this.cbOpenAfterExport.Checked);
            StiSettings.Set(this.Name, "ExportSettings", this.gbExportSettings.Collapsed);            
            StiSettings.Set(this.Name, "Zoom", this.cbZoom.Text);
            StiSettings.Set(this.Name, "CutEdges", this.cbCutEdges.Checked);
            StiSettings.Set(this.Name, "Monochrome", this.rbMonochrome.Checked);
            StiSettings.Set(this.Name, "Grayscale", this.rbGrayscale.Checked);            
            StiSettings.Set(this.Name, "Color", this.rbColor.Checked);
			StiSettings.Set(this.Name, "MultipleFiles", this.checkBoxMultipleFiles.Checked);
            StiSettings.Save();

        }

        private void StiImageExportSetupForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so the form receives Escape before the
            // focused control does.
            if (e.KeyCode == Keys.Escape)this.Close();            
        }
    }
}
