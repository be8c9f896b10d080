/*
 * Builds and runs the dialog for text export options: the page range, whether to open the file
 * after export, and a collapsible group with border drawing and type, removal of blank lines,
 * page-feed codes, cutting of long lines, X and Y zoom, and output encoding. The constructor fills
 * the encoding list and localizes captions. It then loads each option from StiSettings under the
 * form's Name, using the designer values as defaults. When the form closes, the same keys are
 * written back and saved. The option controls are public fields, so code outside the form can read
 * them.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Export
{
    public class StiTxtExportSetupForm : System.Windows.Forms.Form
    {
        #region Controls
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btOk;
        public System.Windows.Forms.CheckBox cbDrawBorder;
        private System.Windows.Forms.GroupBox gbBorderType;
        public System.Windows.Forms.RadioButton rbSimple;
        public System.Windows.Forms.CheckBox cbKillSpaceLines;
        public System.Windows.Forms.CheckBox cbPutFeedPageCode;
        private System.Windows.Forms.GroupBox gbZoom;
        public System.Windows.Forms.ComboBox cbZoomY;
        private System.Windows.Forms.Label lbX;
        public System.Windows.Forms.ComboBox cbZoomX;
        private System.Windows.Forms.Label lbY;
        public System.Windows.Forms.RadioButton rbUnicodeSingle;
        public System.Windows.Forms.RadioButton rbUnicodeDouble;
        private Stimulsoft.Controls.StiGroupBox gbSettings;
        public StiPagesRangeControl PagesRangeControl;
        public System.Windows.Forms.CheckBox cbOpenAfterExport;
        private System.Windows.Forms.Label lbEncoding;
        public System.Windows.Forms.ComboBox cbEncoding;
        private Stimulsoft.Controls.StiGroupLine glButtons;
        public System.Windows.Forms.CheckBox checkBoxCutLongLines;
        #endregion

        private System.ComponentModel.Container components = null;

        public StiTxtExportSetupForm()
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();

			// The list is filled and the system default encoding is selected before the stored
			// settings are read, so that selection becomes the default for the stored index.
			this.cbEncoding.Items.Clear();
			this.cbEncoding.Items.AddRange(StiEncodingHelper.GetEncodingNames());
			this.cbEncoding.SelectedItem = System.Text.Encoding.Default.EncodingName;
            
			if (!DesignMode )this.Localize();
			
			// The store is loaded before any read. Each key falls back to the value the control
			// already holds from InitializeComponent.
			StiSettings.Load();
			this.cbOpenAfterExport.Checked = StiSettings.GetBool(this.Name, "OpenAfterExport", this.cbOpenAfterExport.Checked);
			this.gbSettings.Collapsed = StiSettings.GetBool(this.Name, "ExportSettings", this.gbSettings.Collapsed);
			this.checkBoxCutLongLines.Checked = StiSettings.GetBool(this.Name, "CutLongLines", this.checkBoxCutLongLines.Checked);
			// If the stored value is false, CheckedChanged fires and disables the border type
			// group.
			this.cbDrawBorder.Checked = StiSettings.GetBool(this.Name, "DrawBorder", this.cbDrawBorder.Checked);
			this.cbKillSpaceLines.Checked	= StiSettings.GetBool(this.Name, "KillSpaceLines", this.cbKillSpaceLines.Checked);
			this.cbPutFeedPageCode.Checked = StiSettings.GetBool(this.Name, "PutFeedPageCode", this.cbPutFeedPageCode.Checked);
			// Checking a radio button clears its siblings in the same group box. If more than one
			// stored value is true, the last one set here stays checked. If all are false, none is
			// checked.
			this.rbSimple.Checked = StiSettings.GetBool(this.Name, "Simple", this.rbSimple.Checked);
			this.rbUnicodeSingle.Checked = StiSettings.GetBool(this.Name, "UnicodeSingle", this.rbUnicodeSingle.Checked);
			this.rbUnicodeDouble.Checked = StiSettings.GetBool(this.Name, "UnicodeDouble", this.rbUnicodeDouble.Checked);
			// Reading Handle forces the combo box's window to exist before its Text is assigned.
			// The ToString call only consumes the value.
			IntPtr h = this.cbZoomX.Handle;
			h.ToString();
			// Zoom is stored as the raw text, such as "125%". The box is editable, so the text
			// need not match a list item.
			this.cbZoomX.Text = StiSettings.GetStr(this.Name, "ZoomX", this.cbZoomX.Text);
			h = this.cbZoomY.Handle;
			h.ToString();
			this.cbZoomY.Text = StiSettings.GetStr(this.Name, "ZoomY", this.cbZoomY.Text);
			// The encoding is stored as a list index. With no stored value, the system-default
			// selection made above is kept. A stored -1 clears the selection, and an index
			// past the end keeps that default.
			int enc = StiSettings.GetInt(this.Name, "Encoding", this.cbEncoding.SelectedIndex);
			if (enc < this.cbEncoding.Items.Count) this.cbEncoding.SelectedIndex = enc;
        }

		#region Methods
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

		/// <summary>
		/// Replaces the designer captions with strings looked up by section and key in
		/// StiLocalization.
		/// </summary>
		private void Localize()
		{
			this.lbEncoding.Text				= StiLocalization.Get("Export", "Encoding");
			this.cbDrawBorder.Text				= StiLocalization.Get("Export", "TxtDrawBorder");
			this.gbBorderType.Text				= StiLocalization.Get("Export", "TxtBorderType");
			this.checkBoxCutLongLines.Text		= StiLocalization.Get("Export", "TxtCutLongLines");
			this.rbSimple.Text					= StiLocalization.Get("Export", "TxtBorderTypeSimple");
			this.rbUnicodeSingle.Text			= StiLocalization.Get("Export", "TxtBorderTypeSingle");
			this.rbUnicodeDouble.Text			= StiLocalization.Get("Export", "TxtBorderTypeDouble");
			this.cbKillSpaceLines.Text			= StiLocalization.Get("Export", "TxtKillSpaceLines");
			this.cbPutFeedPageCode.Text			= StiLocalization.Get("Export", "TxtPutFeedPageCode");
			this.lbX.Text						= StiLocalization.Get("Export", "X");
			this.lbY.Text						= StiLocalization.Get("Export", "Y");
			this.gbSettings.Text				= StiLocalization.Get("Export", "Settings");
			this.gbZoom.Text					= StiLocalization.Get("Export", "Zoom");
			this.Text							= StiLocalization.Get("Export", "title");
			this.cbOpenAfterExport.Text			= StiLocalization.Get("Export", "OpenAfterExport");
			#region Buttons
			this.btOk.Text						= StiLocalization.Get("Buttons", "Ok");
			this.btCancel.Text					= StiLocalization.Get("Buttons", "Cancel");
			#endregion
		}
		#endregion
		#region InitializeComponent
		/// <summary>
		/// The initial states set here, such as the settings group collapsed and all check boxes
		/// checked, are the defaults the constructor passes to StiSettings.
		/// </summary>
		private void InitializeComponent()
		{
            this.gbBorderType = new System.Windows.Forms.GroupBox();
            this.rbSimple = new System.Windows.Forms.RadioButton();
            this.rbUnicodeSingle = new System.Windows.Forms.RadioButton();
            this.rbUnicodeDouble = new System.Windows.Forms.RadioButton();
            this.btCancel = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.cbDrawBorder = new System.Windows.Forms.CheckBox();
            this.cbKillSpaceLines = new System.Windows.Forms.CheckBox();
            this.cbPutFeedPageCode = new System.Windows.Forms.CheckBox();
            this.gbZoom = new System.Windows.Forms.GroupBox();
            this.lbY = new System.Windows.Forms.Label();
            this.cbZoomY = new System.Windows.Forms.ComboBox();
            this.lbX = new System.Windows.Forms.Label();
            this.cbZoomX = new System.Windows.Forms.ComboBox();
            this.PagesRangeControl = new StiPagesRangeControl();
            this.gbSettings = new Stimulsoft.Controls.StiGroupBox();
            this.checkBoxCutLongLines = new System.Windows.Forms.CheckBox();
            this.lbEncoding = new System.Windows.Forms.Label();
            this.cbEncoding = new System.Windows.Forms.ComboBox();
            this.cbOpenAfterExport = new System.Windows.Forms.CheckBox();
            this.glButtons = new Stimulsoft.Controls.StiGroupLine();
            this.gbBorderType.SuspendLayout();
            this.gbZoom.SuspendLayout();
            this.gbSettings.SuspendLayout();
            this.glButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbBorderType
            // 
            this.gbBorderType.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.rbSimple,
            this.rbUnicodeSingle,
            this.rbUnicodeDouble});
            this.gbBorderType.Location = new System.Drawing.Point(8, 112);
            this.gbBorderType.Name = "gbBorderType";
            this.gbBorderType.Size = new System.Drawing.Size(144, 96);
            this.gbBorderType.TabIndex = 4;
            this.gbBorderType.TabStop = false;
            this.gbBorderType.Text = "Border type";
            // 
            // rbSimple
            // 
            this.rbSimple.Checked = true;
            this.rbSimple.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbSimple.Location = new System.Drawing.Point(8, 16);
            this.rbSimple.Name = "rbSimple";
            this.rbSimple.Size = new System.Drawing.Size(128, 24);
            this.rbSimple.TabIndex = 0;
            this.rbSimple.TabStop = true;
            this.rbSimple.Text = "Simple";
            // 
            // rbUnicodeSingle
            // 
            this.rbUnicodeSingle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbUnicodeSingle.Location = new System.Drawing.Point(8, 40);
            this.rbUnicodeSingle.Name = "rbUnicodeSingle";
            this.rbUnicodeSingle.Size = new System.Drawing.Size(128, 24);
            this.rbUnicodeSingle.TabIndex = 1;
            this.rbUnicodeSingle.Text = "Single";
            // 
            // rbUnicodeDouble
            // 
            this.rbUnicodeDouble.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbUnicodeDouble.Location = new System.Drawing.Point(8, 64);
            this.rbUnicodeDouble.Name = "rbUnicodeDouble";
            this.rbUnicodeDouble.Size = new System.Drawing.Size(128, 24);
            this.rbUnicodeDouble.TabIndex = 2;
            this.rbUnicodeDouble.Text = "Double";
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(224, 8);
            this.btCancel.Name = "btCancel";
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Cancel";
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Location = new System.Drawing.Point(144, 8);
            this.btOk.Name = "btOk";
            this.btOk.TabIndex = 1;
            this.btOk.Text = "Ok";
            // 
            // cbDrawBorder
            // 
            this.cbDrawBorder.Checked = true;
            this.cbDrawBorder.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbDrawBorder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbDrawBorder.Location = new System.Drawing.Point(8, 64);
            this.cbDrawBorder.Name = "cbDrawBorder";
            this.cbDrawBorder.Size = new System.Drawing.Size(288, 24);
            this.cbDrawBorder.TabIndex = 2;
            this.cbDrawBorder.Text = "Draw border";
            this.cbDrawBorder.CheckedChanged += new System.EventHandler(this.cbDrawBorder_CheckedChanged);
            // 
            // cbKillSpaceLines
            // 
            this.cbKillSpaceLines.Checked = true;
            this.cbKillSpaceLines.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbKillSpaceLines.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbKillSpaceLines.Location = new System.Drawing.Point(8, 16);
            this.cbKillSpaceLines.Name = "cbKillSpaceLines";
            this.cbKillSpaceLines.Size = new System.Drawing.Size(288, 24);
            this.cbKillSpaceLines.TabIndex = 0;
            this.cbKillSpaceLines.Text = "Kill space lines";
            // 
            // cbPutFeedPageCode
            // 
            this.cbPutFeedPageCode.Checked = true;
            this.cbPutFeedPageCode.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPutFeedPageCode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbPutFeedPageCode.Location = new System.Drawing.Point(8, 40);
            this.cbPutFeedPageCode.Name = "cbPutFeedPageCode";
            this.cbPutFeedPageCode.Size = new System.Drawing.Size(288, 24);
            this.cbPutFeedPageCode.TabIndex = 1;
            this.cbPutFeedPageCode.Text = "Put feed page code";
            // 
            // gbZoom
            // 
            this.gbZoom.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lbY,
            this.cbZoomY,
            this.lbX,
            this.cbZoomX});
            this.gbZoom.Location = new System.Drawing.Point(160, 112);
            this.gbZoom.Name = "gbZoom";
            this.gbZoom.Size = new System.Drawing.Size(136, 96);
            this.gbZoom.TabIndex = 5;
            this.gbZoom.TabStop = false;
            this.gbZoom.Text = "Zoom";
            // 
            // lbY
            // 
            this.lbY.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbY.Location = new System.Drawing.Point(8, 48);
            this.lbY.Name = "lbY";
            this.lbY.Size = new System.Drawing.Size(32, 20);
            this.lbY.TabIndex = 3;
            this.lbY.Text = "Y";
            this.lbY.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbZoomY
            // 
            this.cbZoomY.BackColor = System.Drawing.SystemColors.Window;
            this.cbZoomY.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbZoomY.Items.AddRange(new object[] {
            "25%",
            "50%",
            "75%",
            "100%",
            "125%",
            "150%",
            "200%"});
            this.cbZoomY.Location = new System.Drawing.Point(48, 48);
            this.cbZoomY.Name = "cbZoomY";
            this.cbZoomY.Size = new System.Drawing.Size(64, 21);
            this.cbZoomY.TabIndex = 1;
            this.cbZoomY.Text = "100%";
            // 
            // lbX
            // 
            this.lbX.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbX.Location = new System.Drawing.Point(8, 24);
            this.lbX.Name = "lbX";
            this.lbX.Size = new System.Drawing.Size(32, 20);
            this.lbX.TabIndex = 2;
            this.lbX.Text = "X";
            this.lbX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbZoomX
            // 
            this.cbZoomX.BackColor = System.Drawing.SystemColors.Window;
            this.cbZoomX.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbZoomX.Items.AddRange(new object[] {
            "25%",
            "50%",
            "75%",
            "100%",
            "125%",
            "150%",
            "200%"});
            this.cbZoomX.Location = new System.Drawing.Point(48, 24);
            this.cbZoomX.Name = "cbZoomX";
            this.cbZoomX.Size = new System.Drawing.Size(64, 21);
            this.cbZoomX.TabIndex = 0;
            this.cbZoomX.Text = "100%";
            // 
            // PagesRangeControl
            // 
            this.PagesRangeControl.CurrentPage = 0;
            this.PagesRangeControl.Location = new System.Drawing.Point(4, 4);
            this.PagesRangeControl.Name = "PagesRangeControl";
            this.PagesRangeControl.Size = new System.Drawing.Size(304, 136);
            this.PagesRangeControl.TabIndex = 0;
            // 
            // gbSettings
            // 
            this.gbSettings.AllowCollapse = true;
            this.gbSettings.Collapsed = true;
            this.gbSettings.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.checkBoxCutLongLines,
            this.lbEncoding,
            this.cbEncoding,
            this.cbDrawBorder,
            this.gbBorderType,
            this.cbKillSpaceLines,
            this.cbPutFeedPageCode,
            this.gbZoom});
            this.gbSettings.Location = new System.Drawing.Point(4, 142);
            this.gbSettings.Name = "gbSettings";
            this.gbSettings.ResHeight = 250;
            this.gbSettings.Size = new System.Drawing.Size(304, 20);
            this.gbSettings.TabIndex = 1;
            this.gbSettings.TabStop = false;
            this.gbSettings.Text = "ExportSettings";
            // 
            // checkBoxCutLongLines
            // 
            this.checkBoxCutLongLines.Checked = true;
            this.checkBoxCutLongLines.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCutLongLines.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBoxCutLongLines.Location = new System.Drawing.Point(8, 88);
            this.checkBoxCutLongLines.Name = "checkBoxCutLongLines";
            this.checkBoxCutLongLines.Size = new System.Drawing.Size(288, 24);
            this.checkBoxCutLongLines.TabIndex = 3;
            this.checkBoxCutLongLines.Text = "Cut Long Lines";
            // 
            // lbEncoding
            // 
            this.lbEncoding.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbEncoding.Location = new System.Drawing.Point(8, 216);
            this.lbEncoding.Name = "lbEncoding";
            this.lbEncoding.Size = new System.Drawing.Size(112, 20);
            this.lbEncoding.TabIndex = 6;
            this.lbEncoding.Text = "Encoding";
            this.lbEncoding.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbEncoding
            // 
            this.cbEncoding.BackColor = System.Drawing.SystemColors.Window;
            this.cbEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEncoding.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbEncoding.Location = new System.Drawing.Point(128, 216);
            this.cbEncoding.Name = "cbEncoding";
            this.cbEncoding.Size = new System.Drawing.Size(168, 21);
            this.cbEncoding.TabIndex = 7;
            // 
            // cbOpenAfterExport
            // 
            this.cbOpenAfterExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbOpenAfterExport.Location = new System.Drawing.Point(12, 167);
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
            this.glButtons.Location = new System.Drawing.Point(0, 191);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(312, 40);
            this.glButtons.TabIndex = 6;
            // 
            // StiTxtExportSetupForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(312, 231);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.glButtons,
            this.gbSettings,
            this.PagesRangeControl,
            this.cbOpenAfterExport});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiTxtExportSetupForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "StiTxtSLSetupForm";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StiTxtExportSetupForm_KeyDown);
            this.Closed += new System.EventHandler(this.StiTxtExportSetupForm_Closed);
            this.gbBorderType.ResumeLayout(false);
            this.gbZoom.ResumeLayout(false);
            this.gbSettings.ResumeLayout(false);
            this.glButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        #region Handlers	
        private void cbDrawBorder_CheckedChanged(object sender, System.EventArgs e)
        {
            // This toggles the group rather than copying Checked. It stays in step because the box
            // starts checked with the group enabled, and each change flips both. Unchecking
            // disables the group, and checking it again re-enables it.
            this.gbBorderType.Enabled = !this.gbBorderType.Enabled;
        }

        /// <summary>
        /// Closed fires however the form was dismissed, so the options are saved after Cancel as
        /// well as OK. Every key is set before the single Save call.
        /// </summary>
        private void StiTxtExportSetupForm_Closed(object sender, System.EventArgs e)
        {
			StiSettings.Load();
            StiSettings.Set(this.Name, "OpenAfterExport", this.cbOpenAfterExport.Checked);
			StiSettings.Set(this.Name, "ExportSettings", this.gbSettings.Collapsed);
			StiSettings.Set(this.Name, "CutLongLines", this.checkBoxCutLongLines.Checked);
			StiSettings.Set(this.Name, "DrawBorder", this.cbDrawBorder.Checked);
			StiSettings.Set(this.Name, "KillSpaceLines", this.cbKillSpaceLines.Checked);
			StiSettings.Set(this.Name, "PutFeedPageCode", this.cbPutFeedPageCode.Checked);
			StiSettings.Set(this.Name, "Simple", this.rbSimple.Checked);
			StiSettings.Set(this.Name, "UnicodeSingle", this.rbUnicodeSingle.Checked);
			StiSettings.Set(this.Name, "UnicodeDouble", this.rbUnicodeDouble.Checked);
			StiSettings.Set(this.Name, "ZoomX", this.cbZoomX.Text);
			StiSettings.Set(this.Name, "ZoomY", this.cbZoomY.Text);
			// Stores the list position, not the encoding name, so the constructor restores it by
			// index.
			StiSettings.Set(this.Name, "Encoding", this.cbEncoding.SelectedIndex);
			StiSettings.Save();
        }

        private void StiTxtExportSetupForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyPreview lets the form see Escape before the focused control does.
            if (e.KeyCode == Keys.Escape) this.Close();
        }
        #endregion
    }
}
