/*
 * Lets the user edit a percentage number format in a panel whose controls mirror the fields of a
 * StiPercentageFormatService. The constructor copies the service's values into the controls; after
 * that, each control's change handler writes its value straight back to the service and calls
 * InvokeUpdateSample. A shared locked flag stops those handlers from writing back while the
 * constructor is still filling the controls. The use-local-setting box switches all the manual
 * controls on or off together.
 */
#region using
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
#endregion

namespace Stimulsoft.Report.Components.TextFormats.Design
{
	[ToolboxItem(false)]
	public class StiPercentageEditor : StiFormatEditor
	{
		#region Methods
		/// <summary>
		/// Both the check boxes and the labels take their captions from the FormFormatEditor
		/// section of the localization table.
		/// </summary>
		private void Localize()
		{
			this.cbUseGroupSeparator.Text = StiLocalization.Get("FormFormatEditor", "UseGroupSeparator");
			this.cbUseLocalSetting.Text = StiLocalization.Get("FormFormatEditor", "UseLocalSetting");
			this.lbPercentageSymbol.Text = StiLocalization.Get("FormFormatEditor", "PercentageSymbol");
			this.lbDecimalDigits.Text = StiLocalization.Get("FormFormatEditor", "DecimalDigits");
			this.lbDecimalSeparator.Text = StiLocalization.Get("FormFormatEditor", "DecimalSeparator");
			this.lbDecimalSeparator.Text = StiLocalization.Get("FormFormatEditor", "DecimalSeparator");
			this.lbGroupSeparator.Text = StiLocalization.Get("FormFormatEditor", "GroupSeparator");
			this.lbGroupSize.Text = StiLocalization.Get("FormFormatEditor", "GroupSize");
			this.lbNegativePattern.Text = StiLocalization.Get("FormFormatEditor", "NegativePattern");
			this.lbPositivePattern.Text = StiLocalization.Get("FormFormatEditor", "PositivePattern");
		}
		#endregion

		#region Fields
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
		private System.Windows.Forms.ComboBox cbPositivePattern;
		private System.Windows.Forms.Label lbPositivePattern;
		private System.Windows.Forms.ComboBox cbPercentageSymbol;
		private System.Windows.Forms.Label lbPercentageSymbol;
		private Stimulsoft.Controls.StiGroupLine stiGroupLine1;
		private StiPercentageFormatService service;
		/// <summary>
		/// While true, every change handler returns without touching the service.
		/// </summary>
		private bool locked = false;
		#endregion

		public StiPercentageEditor(StiPercentageFormatService service)
		{
			InitializeComponent();

			this.service = service;
			
			cbUseGroupSeparator.Checked = service.UseGroupSeparator;
			cbUseLocalSetting.Checked = service.UseLocalSetting;
			// The flag is raised only here, after the two check boxes are already set, so it
			// covers the combo boxes and spinners below.
			locked = true;
			this.cbDecimalSeparator.Text = service.DecimalSeparator;
			// Both spinners accept 0 to 20, so a service value outside that range makes
			// NumericUpDown throw.
			this.nsDecimalDigits.Value = service.DecimalDigits;
			this.cbGroupSeparator.Text = service.GroupSeparator;
			this.nsGroupSize.Value = service.GroupSize;
			this.cbPercentageSymbol.Text = service.Symbol;
			// The pattern lists hold three items each, so only indexes 0 to 2, or -1 for no
			// selection, are accepted.
			this.cbPositivePattern.SelectedIndex = service.PositivePattern;
			this.cbNegativePattern.SelectedIndex = service.NegativePattern;

			//Localize
			if (this.DesignMode == false)
			{
				this.Localize();
			}

			locked = false;
		}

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
			this.cbPositivePattern = new System.Windows.Forms.ComboBox();
			this.lbPositivePattern = new System.Windows.Forms.Label();
			this.cbPercentageSymbol = new System.Windows.Forms.ComboBox();
			this.lbPercentageSymbol = new System.Windows.Forms.Label();
			this.stiGroupLine1 = new Stimulsoft.Controls.StiGroupLine();
			this.SuspendLayout();
			// 
			// cbUseGroupSeparator
			// 
			this.cbUseGroupSeparator.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbUseGroupSeparator.Location = new System.Drawing.Point(8, 0);
			this.cbUseGroupSeparator.Name = "cbUseGroupSeparator";
			this.cbUseGroupSeparator.Size = new System.Drawing.Size(240, 24);
			this.cbUseGroupSeparator.TabIndex = 0;
			this.cbUseGroupSeparator.Text = "Use Group Separator";
			this.cbUseGroupSeparator.CheckedChanged += new System.EventHandler(this.cbUseGroupSeparator_CheckedChanged);
			// 
			// cbUseLocalSetting
			// 
			this.cbUseLocalSetting.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbUseLocalSetting.Location = new System.Drawing.Point(8, 24);
			this.cbUseLocalSetting.Name = "cbUseLocalSetting";
			this.cbUseLocalSetting.Size = new System.Drawing.Size(240, 24);
			this.cbUseLocalSetting.TabIndex = 1;
			this.cbUseLocalSetting.Text = "Use Local Setting";
			this.cbUseLocalSetting.CheckedChanged += new System.EventHandler(this.cbUseLocalSetting_CheckedChanged);
			// 
			// lbDecimalSeparator
			// 
			this.lbDecimalSeparator.Font = new System.Drawing.Font("Arial", 8.25F);
			this.lbDecimalSeparator.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbDecimalSeparator.Location = new System.Drawing.Point(8, 80);
			this.lbDecimalSeparator.Name = "lbDecimalSeparator";
			this.lbDecimalSeparator.Size = new System.Drawing.Size(136, 20);
			this.lbDecimalSeparator.TabIndex = 4;
			this.lbDecimalSeparator.Text = "DecimalSeparator";
			this.lbDecimalSeparator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbGroupSeparator
			// 
			this.lbGroupSeparator.Font = new System.Drawing.Font("Arial", 8.25F);
			this.lbGroupSeparator.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbGroupSeparator.Location = new System.Drawing.Point(8, 104);
			this.lbGroupSeparator.Name = "lbGroupSeparator";
			this.lbGroupSeparator.Size = new System.Drawing.Size(136, 20);
			this.lbGroupSeparator.TabIndex = 5;
			this.lbGroupSeparator.Text = "GroupSeparator";
			this.lbGroupSeparator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbGroupSize
			// 
			this.lbGroupSize.Font = new System.Drawing.Font("Arial", 8.25F);
			this.lbGroupSize.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbGroupSize.Location = new System.Drawing.Point(8, 128);
			this.lbGroupSize.Name = "lbGroupSize";
			this.lbGroupSize.Size = new System.Drawing.Size(136, 20);
			this.lbGroupSize.TabIndex = 6;
			this.lbGroupSize.Text = "GroupSize";
			this.lbGroupSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lbDecimalDigits
			// 
			this.lbDecimalDigits.Font = new System.Drawing.Font("Arial", 8.25F);
			this.lbDecimalDigits.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbDecimalDigits.Location = new System.Drawing.Point(8, 56);
			this.lbDecimalDigits.Name = "lbDecimalDigits";
			this.lbDecimalDigits.Size = new System.Drawing.Size(136, 20);
			this.lbDecimalDigits.TabIndex = 8;
			this.lbDecimalDigits.Text = "DecimalDigits";
			this.lbDecimalDigits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nsGroupSize
			// 
			this.nsGroupSize.BackColor = System.Drawing.SystemColors.Window;
			this.nsGroupSize.ForeColor = System.Drawing.SystemColors.ControlText;
			this.nsGroupSize.Increment = new System.Decimal(new int[] {1, 0, 0, 0});
			this.nsGroupSize.Location = new System.Drawing.Point(144, 128);
			this.nsGroupSize.Maximum = new System.Decimal(new int[] {20, 0, 0, 0});
			this.nsGroupSize.Name = "nsGroupSize";
			this.nsGroupSize.Size = new System.Drawing.Size(80, 20);
			this.nsGroupSize.TabIndex = 5;
			this.nsGroupSize.Value = new System.Decimal(new int[] {1, 0, 0, 0});
			this.nsGroupSize.TextChanged += new System.EventHandler(this.nsGroupSize_ValueChanged);
			this.nsGroupSize.ValueChanged += new System.EventHandler(this.nsGroupSize_ValueChanged);
			// 
			// nsDecimalDigits
			// 
			this.nsDecimalDigits.BackColor = System.Drawing.SystemColors.Window;
			this.nsDecimalDigits.ForeColor = System.Drawing.SystemColors.ControlText;
			this.nsDecimalDigits.Increment = new System.Decimal(new int[] {1, 0, 0, 0});
			this.nsDecimalDigits.Location = new System.Drawing.Point(144, 56);
			this.nsDecimalDigits.Maximum = new System.Decimal(new int[] {20, 0, 0, 0});
			this.nsDecimalDigits.Name = "nsDecimalDigits";
			this.nsDecimalDigits.Size = new System.Drawing.Size(80, 20);
			this.nsDecimalDigits.TabIndex = 2;
			this.nsDecimalDigits.Value = new System.Decimal(new int[] {1, 0, 0, 0});
			this.nsDecimalDigits.TextChanged += new System.EventHandler(this.nsDecimalDigits_ValueChanged);
			this.nsDecimalDigits.ValueChanged += new System.EventHandler(this.nsDecimalDigits_ValueChanged);
			// 
			// cbDecimalSeparator
			// 
			this.cbDecimalSeparator.BackColor = System.Drawing.SystemColors.Window;
			this.cbDecimalSeparator.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbDecimalSeparator.Items.AddRange(new object[] {
																	".",
																	","});
			this.cbDecimalSeparator.Location = new System.Drawing.Point(144, 80);
			this.cbDecimalSeparator.Name = "cbDecimalSeparator";
			this.cbDecimalSeparator.Size = new System.Drawing.Size(80, 21);
			this.cbDecimalSeparator.TabIndex = 3;
			this.cbDecimalSeparator.Text = "stiComboBox1";
			this.cbDecimalSeparator.TextChanged += new System.EventHandler(this.cbDecimalSeparator_TextChanged);
			// 
			// cbGroupSeparator
			// 
			this.cbGroupSeparator.BackColor = System.Drawing.SystemColors.Window;
			this.cbGroupSeparator.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbGroupSeparator.Items.AddRange(new object[] {
																  "",
																  ".",
																  ","});
			this.cbGroupSeparator.Location = new System.Drawing.Point(144, 104);
			this.cbGroupSeparator.Name = "cbGroupSeparator";
			this.cbGroupSeparator.Size = new System.Drawing.Size(80, 21);
			this.cbGroupSeparator.TabIndex = 4;
			this.cbGroupSeparator.Text = "stiComboBox2";
			this.cbGroupSeparator.TextChanged += new System.EventHandler(this.cbGroupSeparator_TextChanged);
			// 
			// cbNegativePattern
			// 
			this.cbNegativePattern.BackColor = System.Drawing.SystemColors.Window;
			this.cbNegativePattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbNegativePattern.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbNegativePattern.Items.AddRange(new object[] {
																   "-n %",
																   "-n%",
																   "-%n"});
			this.cbNegativePattern.Location = new System.Drawing.Point(144, 176);
			this.cbNegativePattern.Name = "cbNegativePattern";
			this.cbNegativePattern.Size = new System.Drawing.Size(80, 21);
			this.cbNegativePattern.TabIndex = 7;
			this.cbNegativePattern.TextChanged += new System.EventHandler(this.cbNegativePattern_SelectedIndexChanged);
			this.cbNegativePattern.SelectedIndexChanged += new System.EventHandler(this.cbNegativePattern_SelectedIndexChanged);
			// 
			// lbNegativePattern
			// 
			this.lbNegativePattern.Font = new System.Drawing.Font("Arial", 8.25F);
			this.lbNegativePattern.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbNegativePattern.Location = new System.Drawing.Point(8, 176);
			this.lbNegativePattern.Name = "lbNegativePattern";
			this.lbNegativePattern.Size = new System.Drawing.Size(136, 20);
			this.lbNegativePattern.TabIndex = 10;
			this.lbNegativePattern.Text = "NegativePattern";
			this.lbNegativePattern.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbPositivePattern
			// 
			this.cbPositivePattern.BackColor = System.Drawing.SystemColors.Window;
			this.cbPositivePattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPositivePattern.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbPositivePattern.Items.AddRange(new object[] {
																   "n %",
																   "n%",
																   "%n"});
			this.cbPositivePattern.Location = new System.Drawing.Point(144, 152);
			this.cbPositivePattern.Name = "cbPositivePattern";
			this.cbPositivePattern.Size = new System.Drawing.Size(80, 21);
			this.cbPositivePattern.TabIndex = 6;
			this.cbPositivePattern.TextChanged += new System.EventHandler(this.cbPositivePattern_SelectedIndexChanged);
			this.cbPositivePattern.SelectedIndexChanged += new System.EventHandler(this.cbPositivePattern_SelectedIndexChanged);
			// 
			// lbPositivePattern
			// 
			this.lbPositivePattern.Font = new System.Drawing.Font("Arial", 8.25F);
			this.lbPositivePattern.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbPositivePattern.Location = new System.Drawing.Point(8, 152);
			this.lbPositivePattern.Name = "lbPositivePattern";
			this.lbPositivePattern.Size = new System.Drawing.Size(136, 20);
			this.lbPositivePattern.TabIndex = 12;
			this.lbPositivePattern.Text = "PositivePattern";
			this.lbPositivePattern.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbPercentageSymbol
			// 
			this.cbPercentageSymbol.BackColor = System.Drawing.SystemColors.Window;
			this.cbPercentageSymbol.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbPercentageSymbol.Items.AddRange(new object[] {
																	"%"});
			this.cbPercentageSymbol.Location = new System.Drawing.Point(144, 200);
			this.cbPercentageSymbol.Name = "cbPercentageSymbol";
			this.cbPercentageSymbol.Size = new System.Drawing.Size(80, 21);
			this.cbPercentageSymbol.TabIndex = 8;
			this.cbPercentageSymbol.Text = "stiComboBox2";
			this.cbPercentageSymbol.TextChanged += new System.EventHandler(this.cbPercentageSymbol_TextChanged);
			this.cbPercentageSymbol.SelectedIndexChanged += new System.EventHandler(this.cbPercentageSymbol_SelectedIndexChanged);
			// 
			// lbPercentageSymbol
			// 
			this.lbPercentageSymbol.Font = new System.Drawing.Font("Arial", 8.25F);
			this.lbPercentageSymbol.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbPercentageSymbol.Location = new System.Drawing.Point(8, 200);
			this.lbPercentageSymbol.Name = "lbPercentageSymbol";
			this.lbPercentageSymbol.Size = new System.Drawing.Size(136, 20);
			this.lbPercentageSymbol.TabIndex = 14;
			this.lbPercentageSymbol.Text = "PercentageSymbol";
			this.lbPercentageSymbol.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// stiGroupLine1
			// 
			this.stiGroupLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.stiGroupLine1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.stiGroupLine1.Location = new System.Drawing.Point(0, 48);
			this.stiGroupLine1.Name = "stiGroupLine1";
			this.stiGroupLine1.Size = new System.Drawing.Size(232, 8);
			this.stiGroupLine1.TabIndex = 16;
			// 
			// StiPercentageEditor
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.stiGroupLine1,
																		  this.cbPercentageSymbol,
																		  this.lbPercentageSymbol,
																		  this.cbPositivePattern,
																		  this.lbPositivePattern,
																		  this.cbNegativePattern,
																		  this.lbNegativePattern,
																		  this.cbGroupSeparator,
																		  this.cbDecimalSeparator,
																		  this.nsDecimalDigits,
																		  this.nsGroupSize,
																		  this.lbDecimalDigits,
																		  this.lbGroupSize,
																		  this.lbGroupSeparator,
																		  this.lbDecimalSeparator,
																		  this.cbUseLocalSetting,
																		  this.cbUseGroupSeparator});
			this.Name = "StiPercentageEditor";
			this.Size = new System.Drawing.Size(232, 288);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Every handler below follows the same rule: copy one control's value into the matching
		/// service property, then call InvokeUpdateSample.
		/// </summary>
		private void cbUseGroupSeparator_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!locked)
			{
				service.UseGroupSeparator = cbUseGroupSeparator.Checked;
				this.InvokeUpdateSample();
			}
		}

		/// <summary>
		/// This is wired to both TextChanged and ValueChanged, so one edit can make the same
		/// assignment more than once.
		/// </summary>
		private void nsDecimalDigits_ValueChanged(object sender, System.EventArgs e)
		{
			if (!locked)
			{
				// The cast drops nothing, because the spinner has no decimal places and a range of
				// 0 to 20.
				service.DecimalDigits = (int)nsDecimalDigits.Value;
				this.InvokeUpdateSample();
			}
		}

		private void nsGroupSize_ValueChanged(object sender, System.EventArgs e)
		{
			if (!locked)
			{
				service.GroupSize = (int)nsGroupSize.Value;
				this.InvokeUpdateSample();
			}
		}

		private void cbUseLocalSetting_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!locked)
			{
				// With local settings on, all seven manual fields are disabled. Their values stay
				// in the service but cannot be edited.
				nsDecimalDigits.Enabled = 
				cbPercentageSymbol.Enabled = 
				cbDecimalSeparator.Enabled = 
				cbNegativePattern.Enabled = 
				cbPositivePattern.Enabled =
				cbGroupSeparator.Enabled = 
				nsGroupSize.Enabled = !cbUseLocalSetting.Checked;
				service.UseLocalSetting = cbUseLocalSetting.Checked;
				this.InvokeUpdateSample();
			}
		}

		private void cbGroupSeparator_TextChanged(object sender, System.EventArgs e)
		{
			if (!locked)
			{
				// Typed text goes in as it stands, so the service can receive any string,
				// including the empty item in the list.
				service.GroupSeparator = cbGroupSeparator.Text;
				this.InvokeUpdateSample();
			}
		}

		private void cbDecimalSeparator_TextChanged(object sender, System.EventArgs e)
		{
			if (!locked)
			{
				service.DecimalSeparator = cbDecimalSeparator.Text;
				this.InvokeUpdateSample();
			}
		}

		private void cbNegativePattern_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!locked)
			{
				service.NegativePattern = cbNegativePattern.SelectedIndex;
				this.InvokeUpdateSample();
			}
		}

		private void cbPositivePattern_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!locked)
			{
				service.PositivePattern = cbPositivePattern.SelectedIndex;
				this.InvokeUpdateSample();
			}
		}

		/// <summary>
		/// Both this handler and the TextChanged one store the combo box text, so picking from the
		/// list and typing are handled alike.
		/// </summary>
		private void cbPercentageSymbol_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!locked)
			{
				service.Symbol = cbPercentageSymbol.Text;
				this.InvokeUpdateSample();
			}
		}

		private void cbPercentageSymbol_TextChanged(object sender, System.EventArgs e)
		{
			if (!locked)
			{
				service.Symbol = cbPercentageSymbol.Text;
				this.InvokeUpdateSample();
			}
		}
	}
}
