/*
 * Shows a fixed-size dialog for HTML export options: page range, zoom, image format, export mode,
 * page breaks, opening the file after export, and whether the settings group is collapsed. The
 * constructor builds the controls and localizes their text. It then loads saved values from
 * StiSettings, keyed by the form's Name. When the form closes, the store is loaded again, every
 * option is written back, and the store is saved, so the next instance starts with the last
 * choices.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Localization;
#endregion

namespace Stimulsoft.Report.Export
{
	public class StiHtmlExportSetupForm : System.Windows.Forms.Form
	{
        #region StiHtmlExportSetupForm.Controls
        private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.Button btOk;
		private System.Windows.Forms.Label lbImageFormat;
		private System.Windows.Forms.Label lbZoom;
        public System.Windows.Forms.ComboBox cbZoom;
        public System.Windows.Forms.ComboBox cbImageFormat;
        public Stimulsoft.Report.Export.StiPagesRangeControl PagesRangeControl;
        private Stimulsoft.Controls.StiGroupBox gbExportSettings;
        public CheckBox cbOpenAfterExport;
        private System.Windows.Forms.Label lbExportMode;
        public System.Windows.Forms.ComboBox cbExportMode;
        private Stimulsoft.Controls.StiGroupLine glButtons;
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.CheckBox checkBoxAddPageBreaks;
        private System.ComponentModel.Container components = null;
        #endregion

        public StiHtmlExportSetupForm()
		{
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();

            // This is set before the settings load, so "Jpeg" becomes the default passed to GetStr
            // when no image format has been stored yet.
            this.cbImageFormat.Text = "Jpeg";

            //
            // Localize form
            //
            if (!this.DesignMode) this.Localize();


            //
            // Load Settings
            //
            StiSettings.Load();

            this.cbOpenAfterExport.Checked = StiSettings.GetBool(this.Name, "OpenAfterExport", this.cbOpenAfterExport.Checked);
            this.checkBoxAddPageBreaks.Checked = StiSettings.GetBool(this.Name, "AddPageBreaks", this.checkBoxAddPageBreaks.Checked);
            this.gbExportSettings.Collapsed = StiSettings.GetBool(this.Name, "ExportSettings", this.gbExportSettings.Collapsed);
            // Reading Handle creates the combo box's native window before its Text is assigned the
            // stored zoom, for example "150%".
            this.cbZoom.Handle.ToString();
            this.cbZoom.Text = StiSettings.GetStr(this.Name, "Zoom", this.cbZoom.Text);
            // The stored string is matched against Items; image format and export mode are
            // DropDownList boxes, so only listed values can be chosen.
            this.cbImageFormat.SelectedItem = StiSettings.GetStr(this.Name, "ImageFormat", this.cbImageFormat.Text);
            this.cbExportMode.SelectedItem = StiSettings.GetStr(this.Name, "ExportMode", this.cbExportMode.Text);
        }
		protected override void Dispose( bool disposing )
        {
            if (disposing && components != null) 
            {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void Localize()
		{
            this.lbImageFormat.Text = StiLocalization.Get("Export", "ImageFormat");
			this.lbZoom.Text = StiLocalization.Get("Export", "Zoom");
            this.gbExportSettings.Text = StiLocalization.Get("Export", "Settings");
            this.cbOpenAfterExport.Text = StiLocalization.Get("Export", "OpenAfterExport");
            this.lbExportMode.Text = StiLocalization.Get("Export", "ExportMode");
            this.checkBoxAddPageBreaks.Text = StiLocalization.Get("Export", "AddPageBreaks");

            this.cbExportMode.SelectedIndex = 0;

            this.Text = StiLocalization.Get("Export", "title");
            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
		}

		#region Designer generated code
		/// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            this.btCancel = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.lbZoom = new System.Windows.Forms.Label();
            this.cbZoom = new System.Windows.Forms.ComboBox();
            this.cbImageFormat = new System.Windows.Forms.ComboBox();
            this.lbImageFormat = new System.Windows.Forms.Label();
            this.PagesRangeControl = new Stimulsoft.Report.Export.StiPagesRangeControl();
            this.gbExportSettings = new Stimulsoft.Controls.StiGroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbExportMode = new System.Windows.Forms.ComboBox();
            this.lbExportMode = new System.Windows.Forms.Label();
            this.checkBoxAddPageBreaks = new System.Windows.Forms.CheckBox();
            this.cbOpenAfterExport = new System.Windows.Forms.CheckBox();
            this.glButtons = new Stimulsoft.Controls.StiGroupLine();
            this.gbExportSettings.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.glButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(232, 8);
            this.btCancel.Name = "btCancel";
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Location = new System.Drawing.Point(152, 8);
            this.btOk.Name = "btOk";
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            // 
            // lbZoom
            // 
            this.lbZoom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbZoom.Location = new System.Drawing.Point(8, 16);
            this.lbZoom.Name = "lbZoom";
            this.lbZoom.Size = new System.Drawing.Size(152, 20);
            this.lbZoom.TabIndex = 5;
            this.lbZoom.Text = "Zoom";
            this.lbZoom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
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
            "150%",
            "200%"});
            this.cbZoom.Location = new System.Drawing.Point(168, 16);
            this.cbZoom.Name = "cbZoom";
            this.cbZoom.Size = new System.Drawing.Size(88, 21);
            this.cbZoom.TabIndex = 0;
            this.cbZoom.Text = "100%";
            // 
            // cbImageFormat
            // 
            this.cbImageFormat.BackColor = System.Drawing.SystemColors.Window;
            this.cbImageFormat.DisplayMember = "Jpeg";
            this.cbImageFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbImageFormat.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbImageFormat.Items.AddRange(new object[] {
            "Jpeg",
            "Gif",
            "Bmp",
            "Png"});
            this.cbImageFormat.Location = new System.Drawing.Point(168, 40);
            this.cbImageFormat.Name = "cbImageFormat";
            this.cbImageFormat.Size = new System.Drawing.Size(88, 21);
            this.cbImageFormat.TabIndex = 1;
            // 
            // lbImageFormat
            // 
            this.lbImageFormat.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbImageFormat.Location = new System.Drawing.Point(8, 40);
            this.lbImageFormat.Name = "lbImageFormat";
            this.lbImageFormat.Size = new System.Drawing.Size(152, 20);
            this.lbImageFormat.TabIndex = 6;
            this.lbImageFormat.Text = "ImageFormat";
            this.lbImageFormat.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PagesRangeControl
            // 
            this.PagesRangeControl.CurrentPage = 0;
            this.PagesRangeControl.Location = new System.Drawing.Point(4, 4);
            this.PagesRangeControl.Name = "PagesRangeControl";
            this.PagesRangeControl.Size = new System.Drawing.Size(304, 136);
            this.PagesRangeControl.TabIndex = 0;
            // 
            // gbExportSettings
            // 
            this.gbExportSettings.AllowCollapse = true;
            this.gbExportSettings.Collapsed = true;
            this.gbExportSettings.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.groupBox1,
            this.checkBoxAddPageBreaks});
            this.gbExportSettings.Location = new System.Drawing.Point(4, 142);
            this.gbExportSettings.Name = "gbExportSettings";
            this.gbExportSettings.ResHeight = 134;
            this.gbExportSettings.Size = new System.Drawing.Size(304, 20);
            this.gbExportSettings.TabIndex = 1;
            this.gbExportSettings.TabStop = false;
            this.gbExportSettings.Text = "ExportSettings";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.cbExportMode,
            this.lbZoom,
            this.lbImageFormat,
            this.lbExportMode,
            this.cbZoom,
            this.cbImageFormat});
            this.groupBox1.Location = new System.Drawing.Point(8, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(288, 96);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            // 
            // cbExportMode
            // 
            this.cbExportMode.BackColor = System.Drawing.SystemColors.Window;
            this.cbExportMode.DisplayMember = "Jpeg";
            this.cbExportMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbExportMode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbExportMode.Items.AddRange(new object[] {
            "Table",
            "Span",
            "Div"});
            this.cbExportMode.Location = new System.Drawing.Point(168, 64);
            this.cbExportMode.Name = "cbExportMode";
            this.cbExportMode.Size = new System.Drawing.Size(88, 21);
            this.cbExportMode.TabIndex = 2;
            // 
            // lbExportMode
            // 
            this.lbExportMode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbExportMode.Location = new System.Drawing.Point(8, 64);
            this.lbExportMode.Name = "lbExportMode";
            this.lbExportMode.Size = new System.Drawing.Size(152, 20);
            this.lbExportMode.TabIndex = 6;
            this.lbExportMode.Text = "ExportMode";
            this.lbExportMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBoxAddPageBreaks
            // 
            this.checkBoxAddPageBreaks.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.checkBoxAddPageBreaks.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxAddPageBreaks.Location = new System.Drawing.Point(16, 112);
            this.checkBoxAddPageBreaks.Name = "checkBoxAddPageBreaks";
            this.checkBoxAddPageBreaks.Size = new System.Drawing.Size(288, 16);
            this.checkBoxAddPageBreaks.TabIndex = 7;
            this.checkBoxAddPageBreaks.Text = "Add Page Breaks";
            // 
            // cbOpenAfterExport
            // 
            this.cbOpenAfterExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbOpenAfterExport.BackColor = System.Drawing.Color.Transparent;
            this.cbOpenAfterExport.Location = new System.Drawing.Point(12, 167);
            this.cbOpenAfterExport.Name = "cbOpenAfterExport";
            this.cbOpenAfterExport.Size = new System.Drawing.Size(296, 16);
            this.cbOpenAfterExport.TabIndex = 2;
            this.cbOpenAfterExport.Text = "OpenAfterExport";
            // 
            // glButtons
            // 
            this.glButtons.BackColor = System.Drawing.SystemColors.Control;
            this.glButtons.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.btOk,
            this.btCancel});
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 190);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(312, 40);
            this.glButtons.TabIndex = 3;
            // 
            // StiHtmlExportSetupForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(312, 230);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.glButtons,
            this.PagesRangeControl,
            this.gbExportSettings,
            this.cbOpenAfterExport});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiHtmlExportSetupForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "StiHtmlExportSetupForm";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StiHtmlExportSetupForm_KeyDown);
            this.Closed += new System.EventHandler(this.StiHtmlExportSetupForm_Closed);
            this.gbExportSettings.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.glButtons.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Closed fires both after OK or Cancel and after Close from the Escape handler, so the
        /// current choices are saved whichever way the dialog ends.
        /// </summary>
        private void StiHtmlExportSetupForm_Closed(object sender, System.EventArgs e)
        {
            //
            //	Save settings
            //
            StiSettings.Load();

            StiSettings.Set(this.Name, "OpenAfterExport", this.cbOpenAfterExport.Checked);
            StiSettings.Set(this.Name, "ExportSettings", this.gbExportSettings.Collapsed);
            StiSettings.Set(this.Name, "AddPageBreaks", this.checkBoxAddPageBreaks.Checked);
            StiSettings.Set(this.Name, "Zoom", this.cbZoom.Text);
            // SelectedItem is the list string itself, which the constructor reads back with
            // GetStr.
            StiSettings.Set(this.Name, "ImageFormat", this.cbImageFormat.SelectedItem);
            StiSettings.Set(this.Name, "ExportMode", this.cbExportMode.SelectedItem);
            	
            StiSettings.Save();
        }

        /// <summary>
        /// KeyPreview is true, so the form sees Escape before the focused control does.
        /// </summary>
        private void StiHtmlExportSetupForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) Close();
        }
	}
}
