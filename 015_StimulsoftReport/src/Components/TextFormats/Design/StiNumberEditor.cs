/*
 * Edits the number-format settings of a StiNumberFormatService through check boxes, spin boxes and
 * combo boxes. The constructor copies each service value into its control, and each change handler
 * writes one control's value back to the service and then calls InvokeUpdateSample. The shared
 * locked flag makes the handlers do nothing while the constructor fills the controls, so those
 * assignments are not written back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;

using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Components.TextFormats.Design
{
	/// <summary>
	/// Represents the editor of the format of numerical values.
	/// </summary>
	[ToolboxItem(false)]
	public class StiNumberEditor : StiFormatEditor
	{
		#region Data
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.CheckBox cbUseGroupSeparator;
		private System.Windows.Forms.Label lbDecimalSeparator;
		private System.Windows.Forms.Label lbGroupSeparator;
		private System.Windows.Forms.Label lbDecimalDigits;
		private System.Windows.Forms.NumericUpDown nsDecimalDigits;
		private System.Windows.Forms.ComboBox cbDecimalSeparator;
		private System.Windows.Forms.ComboBox cbGroupSeparator;
		private System.Windows.Forms.CheckBox cbUseLocalSetting;
		private System.Windows.Forms.Label lbGroupSize;
		private System.Windows.Forms.NumericUpDown nsGroupSize;
		private System.Windows.Forms.ComboBox cbNegativePattern;
		private System.Windows.Forms.Label lbNegativePattern;

		/// <summary>
		/// Receives every edit as it happens; the editor keeps no separate copy of the settings.
		/// </summary>
		private StiNumberFormatService service;
		
		/// <summary>
		/// While true, every change handler returns without touching the service or calling
		/// InvokeUpdateSample.
		/// </summary>
		private bool locked = false;

        private StiGroupLine stiGroupLine1;
		#endregion

		public StiNumberEditor(StiNumberFormatService service)
		{
			InitializeComponent();

			this.service = service;

            if (!this.DesignMode)Localize();

			// The check boxes are set before locked is raised, so their handlers run here, and
			// checking UseLocalSetting disables the five detail controls. If the service value is
			// false, Checked stays false, no event fires and the controls keep their default
			// enabled state.
			cbUseGroupSeparator.Checked	= service.UseGroupSeparator;
			cbUseLocalSetting.Checked	= service.UseLocalSetting;

			locked = true;

			cbDecimalSeparator.Text	= service.DecimalSeparator;
			// DecimalDigits and GroupSize must lie from 0 to 20, the spin boxes' range, or the
			// Value setter throws.
			nsDecimalDigits.Value	= service.DecimalDigits;
			cbGroupSeparator.Text	= service.GroupSeparator;
			nsGroupSize.Value		= service.GroupSize;
			// NegativePattern is an index into the five listed patterns, so it must be from -1 to
			// 4; for example, 1 selects "-n".
			cbNegativePattern.SelectedIndex	= service.NegativePattern;
			
			// From here on, user edits reach the service.
			locked = false;
		}

		private void Localize()
		{
			cbUseGroupSeparator.Text = StiLocalization.Get("FormFormatEditor", "UseGroupSeparator");
			cbUseLocalSetting.Text = StiLocalization.Get("FormFormatEditor", "UseLocalSetting");
			lbDecimalDigits.Text = StiLocalization.Get("FormFormatEditor", "DecimalDigits");
			lbDecimalSeparator.Text = StiLocalization.Get("FormFormatEditor", "DecimalSeparator");
			lbDecimalSeparator.Text = StiLocalization.Get("FormFormatEditor", "DecimalSeparator");
			lbGroupSeparator.Text = StiLocalization.Get("FormFormatEditor", "GroupSeparator");
			lbGroupSize.Text = StiLocalization.Get("FormFormatEditor", "GroupSize");
			lbNegativePattern.Text = StiLocalization.Get("FormFormatEditor", "NegativePattern");
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.cbUseGroupSeparator = new System.Windows.Forms.CheckBox();
            this.cbUseLocalSetting = new System.Windows.Forms.CheckBox();
            this.lbDecimalSeparator = new System.Windows.Forms.Label();
            this.lbGroupSeparator = new System.Windows.Forms.Label();
            this.lbGroupSize = new System.Windows.Forms.Label();
            this.lbDecimalDigits = new System.Windows.Forms.Label();
            this.nsGroupSize = new System.Windows.Forms.NumericUpDown();
            this.nsDecimalDigits = new System.Windows.Forms.NumericUpDown();
            this.cbDecimalSeparator = new System.Windows.Forms.ComboBox();
            this.cbGroupSeparator = new System.Windows.Forms.ComboBox();
            this.cbNegativePattern = new System.Windows.Forms.ComboBox();
            this.lbNegativePattern = new System.Windows.Forms.Label();
            this.stiGroupLine1 = new Stimulsoft.Controls.StiGroupLine();
            this.SuspendLayout();
            // 
            // cbUseGroupSeparator
            // 
            this.cbUseGroupSeparator.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbUseGroupSeparator.Location = new System.Drawing.Point( 8, 0 );
            this.cbUseGroupSeparator.Name = "cbUseGroupSeparator";
            this.cbUseGroupSeparator.Size = new System.Drawing.Size( 240, 24 );
            this.cbUseGroupSeparator.TabIndex = 0;
            this.cbUseGroupSeparator.Text = "Use Group Separator";
            this.cbUseGroupSeparator.CheckedChanged += new System.EventHandler( this.cbUseGroupSeparator_CheckedChanged );
            // 
            // cbUseLocalSetting
            // 
            this.cbUseLocalSetting.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbUseLocalSetting.Location = new System.Drawing.Point( 8, 24 );
            this.cbUseLocalSetting.Name = "cbUseLocalSetting";
            this.cbUseLocalSetting.Size = new System.Drawing.Size( 240, 24 );
            this.cbUseLocalSetting.TabIndex = 1;
            this.cbUseLocalSetting.Text = "Use Local Setting";
            this.cbUseLocalSetting.CheckedChanged += new System.EventHandler( this.cbUseLocalSetting_CheckedChanged );
            // 
            // lbDecimalSeparator
            // 
            this.lbDecimalSeparator.Font = new System.Drawing.Font( "Arial", 8.25F );
            this.lbDecimalSeparator.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbDecimalSeparator.Location = new System.Drawing.Point( 8, 80 );
            this.lbDecimalSeparator.Name = "lbDecimalSeparator";
            this.lbDecimalSeparator.Size = new System.Drawing.Size( 136, 20 );
            this.lbDecimalSeparator.TabIndex = 4;
            this.lbDecimalSeparator.Text = "DecimalSeparator";
            this.lbDecimalSeparator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbGroupSeparator
            // 
            this.lbGroupSeparator.Font = new System.Drawing.Font( "Arial", 8.25F );
            this.lbGroupSeparator.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbGroupSeparator.Location = new System.Drawing.Point( 8, 104 );
            this.lbGroupSeparator.Name = "lbGroupSeparator";
            this.lbGroupSeparator.Size = new System.Drawing.Size( 136, 20 );
            this.lbGroupSeparator.TabIndex = 5;
            this.lbGroupSeparator.Text = "GroupSeparator";
            this.lbGroupSeparator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbGroupSize
            // 
            this.lbGroupSize.Font = new System.Drawing.Font( "Arial", 8.25F );
            this.lbGroupSize.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbGroupSize.Location = new System.Drawing.Point( 8, 128 );
            this.lbGroupSize.Name = "lbGroupSize";
            this.lbGroupSize.Size = new System.Drawing.Size( 136, 20 );
            this.lbGroupSize.TabIndex = 6;
            this.lbGroupSize.Text = "GroupSize";
            this.lbGroupSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbDecimalDigits
            // 
            this.lbDecimalDigits.Font = new System.Drawing.Font( "Arial", 8.25F );
            this.lbDecimalDigits.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbDecimalDigits.Location = new System.Drawing.Point( 8, 56 );
            this.lbDecimalDigits.Name = "lbDecimalDigits";
            this.lbDecimalDigits.Size = new System.Drawing.Size( 136, 20 );
            this.lbDecimalDigits.TabIndex = 8;
            this.lbDecimalDigits.Text = "DecimalDigits";
            this.lbDecimalDigits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nsGroupSize
            // 
            this.nsGroupSize.BackColor = System.Drawing.SystemColors.Window;
            this.nsGroupSize.ForeColor = System.Drawing.SystemColors.ControlText;
            this.nsGroupSize.Increment = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            this.nsGroupSize.Location = new System.Drawing.Point( 144, 128 );
            this.nsGroupSize.Maximum = new decimal( new int[] {
            20,
            0,
            0,
            0} );
            this.nsGroupSize.Name = "nsGroupSize";
            this.nsGroupSize.Size = new System.Drawing.Size( 80, 20 );
            this.nsGroupSize.TabIndex = 5;
            this.nsGroupSize.Value = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            this.nsGroupSize.TextChanged += new System.EventHandler( this.nsGroupSize_ValueChanged );
            this.nsGroupSize.ValueChanged += new System.EventHandler( this.nsGroupSize_ValueChanged );
            // 
            // nsDecimalDigits
            // 
            this.nsDecimalDigits.BackColor = System.Drawing.SystemColors.Window;
            this.nsDecimalDigits.ForeColor = System.Drawing.SystemColors.ControlText;
            this.nsDecimalDigits.Increment = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            this.nsDecimalDigits.Location = new System.Drawing.Point( 144, 56 );
            this.nsDecimalDigits.Maximum = new decimal( new int[] {
            20,
            0,
            0,
            0} );
            this.nsDecimalDigits.Name = "nsDecimalDigits";
            this.nsDecimalDigits.Size = new System.Drawing.Size( 80, 20 );
            this.nsDecimalDigits.TabIndex = 2;
            this.nsDecimalDigits.Value = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            this.nsDecimalDigits.ValueChanged += new System.EventHandler( this.nsDecimalDigits_ValueChanged );
            // 
            // cbDecimalSeparator
            // 
            this.cbDecimalSeparator.BackColor = System.Drawing.SystemColors.Window;
            this.cbDecimalSeparator.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbDecimalSeparator.Items.AddRange( new object[] {
            ".",
            ","} );
            this.cbDecimalSeparator.Location = new System.Drawing.Point( 144, 80 );
            this.cbDecimalSeparator.Name = "cbDecimalSeparator";
            this.cbDecimalSeparator.Size = new System.Drawing.Size( 80, 21 );
            this.cbDecimalSeparator.TabIndex = 3;
            this.cbDecimalSeparator.Text = "stiComboBox1";
            this.cbDecimalSeparator.TextChanged += new System.EventHandler( this.cbDecimalSeparator_TextChanged );
            // 
            // cbGroupSeparator
            // 
            this.cbGroupSeparator.BackColor = System.Drawing.SystemColors.Window;
            this.cbGroupSeparator.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbGroupSeparator.Items.AddRange( new object[] {
            "",
            ".",
            ","} );
            this.cbGroupSeparator.Location = new System.Drawing.Point( 144, 104 );
            this.cbGroupSeparator.Name = "cbGroupSeparator";
            this.cbGroupSeparator.Size = new System.Drawing.Size( 80, 21 );
            this.cbGroupSeparator.TabIndex = 4;
            this.cbGroupSeparator.Text = "stiComboBox2";
            this.cbGroupSeparator.TextChanged += new System.EventHandler( this.cbGroupSeparator_TextChanged );
            // 
            // cbNegativePattern
            // 
            this.cbNegativePattern.BackColor = System.Drawing.SystemColors.Window;
            this.cbNegativePattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbNegativePattern.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbNegativePattern.Items.AddRange( new object[] {
            "(n)",
            "-n",
            "- n",
            "n-",
            "n -"} );
            this.cbNegativePattern.Location = new System.Drawing.Point( 144, 152 );
            this.cbNegativePattern.Name = "cbNegativePattern";
            this.cbNegativePattern.Size = new System.Drawing.Size( 80, 21 );
            this.cbNegativePattern.TabIndex = 6;
            this.cbNegativePattern.TextChanged += new System.EventHandler( this.cbNegativePattern_SelectedIndexChanged );
            this.cbNegativePattern.SelectedIndexChanged += new System.EventHandler( this.cbNegativePattern_SelectedIndexChanged );
            // 
            // lbNegativePattern
            // 
            this.lbNegativePattern.Font = new System.Drawing.Font( "Arial", 8.25F );
            this.lbNegativePattern.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbNegativePattern.Location = new System.Drawing.Point( 8, 152 );
            this.lbNegativePattern.Name = "lbNegativePattern";
            this.lbNegativePattern.Size = new System.Drawing.Size( 136, 20 );
            this.lbNegativePattern.TabIndex = 10;
            this.lbNegativePattern.Text = "NegativePattern";
            this.lbNegativePattern.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.stiGroupLine1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.stiGroupLine1.Location = new System.Drawing.Point( 0, 48 );
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new System.Drawing.Size( 232, 8 );
            this.stiGroupLine1.TabIndex = 16;
            // 
            // StiNumberEditor
            // 
            this.Controls.Add( this.stiGroupLine1 );
            this.Controls.Add( this.cbNegativePattern );
            this.Controls.Add( this.lbNegativePattern );
            this.Controls.Add( this.cbGroupSeparator );
            this.Controls.Add( this.cbDecimalSeparator );
            this.Controls.Add( this.nsDecimalDigits );
            this.Controls.Add( this.nsGroupSize );
            this.Controls.Add( this.lbDecimalDigits );
            this.Controls.Add( this.lbGroupSize );
            this.Controls.Add( this.lbGroupSeparator );
            this.Controls.Add( this.lbDecimalSeparator );
            this.Controls.Add( this.cbUseLocalSetting );
            this.Controls.Add( this.cbUseGroupSeparator );
            this.Name = "StiNumberEditor";
            this.Size = new System.Drawing.Size( 232, 224 );
            this.ResumeLayout( false );

		}
		#endregion

		#region Events
		private void cbUseGroupSeparator_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!locked)
			{
				service.UseGroupSeparator = cbUseGroupSeparator.Checked;
				InvokeUpdateSample();
			}
		}

		private void nsDecimalDigits_ValueChanged(object sender, System.EventArgs e)
		{
			if (!locked)
			{
				service.DecimalDigits = (int)nsDecimalDigits.Value;				
				InvokeUpdateSample();
			}
		}

		private void nsGroupSize_ValueChanged(object sender, System.EventArgs e)
		{
			if (!locked)
			{
				service.GroupSize = (int)nsGroupSize.Value;
				InvokeUpdateSample();
			}
		}

		private void cbUseLocalSetting_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!locked)
			{
				// Turning the local setting on disables all five explicit format controls, and
				// turning it off enables them again; their values are left as they were.
				nsDecimalDigits.Enabled = 
					cbDecimalSeparator.Enabled = 
					cbNegativePattern.Enabled = 
					cbGroupSeparator.Enabled =
					nsGroupSize.Enabled = !cbUseLocalSetting.Checked;

				service.UseLocalSetting = cbUseLocalSetting.Checked;

                InvokeUpdateSample();
			}
		}

		private void cbGroupSeparator_TextChanged(object sender, System.EventArgs e)
		{		
			if (!locked)
			{
				// The first list entry is an empty string, which stores an empty group separator.
				// The text is stored as typed, so any string entered in the box reaches the
				// service.
				service.GroupSeparator = cbGroupSeparator.Text;
				InvokeUpdateSample();
			}
		}

		private void cbDecimalSeparator_TextChanged(object sender, System.EventArgs e)
		{
			if (!locked)
			{
				service.DecimalSeparator = cbDecimalSeparator.Text;
				InvokeUpdateSample();
			}
		}

		private void cbNegativePattern_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!locked)
			{
				// SelectedIndex is -1 when nothing is selected, and that value is stored as it is.
				service.NegativePattern = cbNegativePattern.SelectedIndex;
				InvokeUpdateSample();
			}
		}
		#endregion
	}
}
