/*
 * Provides a panel for editing a currency format service's settings: digits, separators, group
 * size, positive and negative patterns, symbol and use of local settings. The constructor copies
 * the service's values into the controls while the locked flag is set, so the change handlers do
 * not write them back. Every handler returns at once while locked; otherwise it copies its
 * control's value into the service and calls InvokeUpdateSample to refresh the sample. The
 * local-setting checkbox also enables or disables the controls for individual settings.
 */
#region StiCurrencyEditor

#region Using

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

using Stimulsoft.Controls;
using Stimulsoft.Base.Localization;
#endregion

namespace Stimulsoft.Report.Components.TextFormats.Design
{
	[ToolboxItem(false)]
	public class StiCurrencyEditor : Stimulsoft.Report.Components.TextFormats.Design.StiFormatEditor
	{
		#region Fields
		/// <summary>
		/// Never assigned, so Dispose skips it and only the base disposal runs.
		/// </summary>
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
		private System.Windows.Forms.ComboBox cbCurrencySymbol;
		private System.Windows.Forms.Label lbCurrencySymbol;
		private Stimulsoft.Controls.StiGroupLine stiGroupLine1;
		private StiCurrencyFormatService service;
		/// <summary>
		/// Set while the constructor copies service values into the controls, so the handlers
		/// ignore those changes.
		/// </summary>
		private bool locked;
		#endregion

		#region Constructors
		public StiCurrencyEditor(StiCurrencyFormatService service)
		{
			this.InitializeComponent();
			this.service = service;
			// These two checkboxes are set before locked is raised, so a value that differs from
			// the unchecked default runs its handler; for the local-setting box that is the step
			// that disables the other controls when the service uses local settings.
			this.cbUseGroupSeparator.Checked = service.UseGroupSeparator;
			this.cbUseLocalSetting.Checked = service.UseLocalSetting;
			this.locked = true;
			this.cbDecimalSeparator.Text = service.DecimalSeparator;
			// The spinner range is 0 to 20, so a service value outside it makes the assignment
			// throw ArgumentOutOfRangeException.
			this.nsDecimalDigits.Value = service.DecimalDigits;
			this.cbGroupSeparator.Text = service.GroupSeparator;
			this.nsGroupSize.Value = service.GroupSize;
			this.cbCurrencySymbol.Text = service.Symbol;
			// The indexes must fit the pattern lists, 0 to 3 for positive and 0 to 15 for negative
			// (or -1 for no selection), or SelectedIndex throws.
			this.cbPositivePattern.SelectedIndex = service.PositivePattern;
			this.cbNegativePattern.SelectedIndex = service.NegativePattern;
			// The current culture's currency symbol becomes the first choice, ahead of fixed
			// character symbols; the items are added after the symbol text is set, so the text
			// already shown stays as it is.
			string intSymbol = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
			this.cbCurrencySymbol.Items.Add(intSymbol);
			this.cbCurrencySymbol.Items.Add('$');
			this.cbCurrencySymbol.Items.Add('€');
			this.cbCurrencySymbol.Items.Add('¢');
			this.cbCurrencySymbol.Items.Add('£');
			this.cbCurrencySymbol.Items.Add('¤');
			this.cbCurrencySymbol.Items.Add('¥');
			this.cbCurrencySymbol.Items.Add('₣');
			this.cbCurrencySymbol.Items.Add('₤');
			this.cbCurrencySymbol.Items.Add('₧');
			this.cbCurrencySymbol.Items.Add('₪');
			this.cbCurrencySymbol.Items.Add('₫');
			this.cbCurrencySymbol.Items.Add('฿');
			this.cbCurrencySymbol.Items.Add('₠');
			this.cbCurrencySymbol.Items.Add('₡');
			this.cbCurrencySymbol.Items.Add('₢');
			this.cbCurrencySymbol.Items.Add('₥');
			this.cbCurrencySymbol.Items.Add('₦');
			this.cbCurrencySymbol.Items.Add('₨');
			this.cbCurrencySymbol.Items.Add('₩');
			this.cbCurrencySymbol.Items.Add('₫');
			// Labels keep their placeholder texts in the designer and are localized only at run
			// time.
			if (!this.DesignMode)
				this.Localize();
			this.locked = false;
		}
		#endregion

		#region Methods

		private void Localize()
		{
			this.cbUseGroupSeparator.Text = StiLocalization.Get("FormFormatEditor", "UseGroupSeparator");
			this.cbUseLocalSetting.Text = StiLocalization.Get("FormFormatEditor", "UseLocalSetting");
			this.lbCurrencySymbol.Text = StiLocalization.Get("FormFormatEditor", "CurrencySymbol");
			this.lbDecimalDigits.Text = StiLocalization.Get("FormFormatEditor", "DecimalDigits");
			this.lbDecimalSeparator.Text = StiLocalization.Get("FormFormatEditor", "DecimalSeparator");
			this.lbGroupSeparator.Text = StiLocalization.Get("FormFormatEditor", "GroupSeparator");
			this.lbGroupSize.Text = StiLocalization.Get("FormFormatEditor", "GroupSize");
			this.lbNegativePattern.Text = StiLocalization.Get("FormFormatEditor", "NegativePattern");
			this.lbPositivePattern.Text = StiLocalization.Get("FormFormatEditor", "PositivePattern");
		}
		#endregion

		#region Methods
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Methods
		/// <summary>
		/// Property values here are set before each change handler is attached, so they never reach
		/// the service, which is still null. Both spinners run 0 to 20 in steps of 1 and send
		/// typing and value changes to one handler. The separator and symbol combos accept typed
		/// text, while the pattern combos are pick-only lists whose item order matches the
		/// service's pattern indexes.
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
			this.cbPositivePattern = new System.Windows.Forms.ComboBox();
			this.lbPositivePattern = new System.Windows.Forms.Label();
			this.cbCurrencySymbol = new System.Windows.Forms.ComboBox();
			this.lbCurrencySymbol = new System.Windows.Forms.Label();
			this.stiGroupLine1 = new Stimulsoft.Controls.StiGroupLine();
			this.SuspendLayout();
			// 
			// cbUseGroupSeparator
			// 
			this.cbUseGroupSeparator.CheckedChanged += new System.EventHandler(this.cbUseGroupSeparator_CheckedChanged);
			this.cbUseGroupSeparator.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbUseGroupSeparator.Location = new System.Drawing.Point(8, 0);
			this.cbUseGroupSeparator.Name = "cbUseGroupSeparator";
			this.cbUseGroupSeparator.Size = new System.Drawing.Size(240, 24);
			this.cbUseGroupSeparator.TabIndex = 0;
			this.cbUseGroupSeparator.Text = "Use Group Separator";
			// 
			// cbUseLocalSetting
			// 
			this.cbUseLocalSetting.CheckedChanged += new System.EventHandler(this.cbUseLocalSetting_CheckedChanged);
			this.cbUseLocalSetting.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbUseLocalSetting.Location = new System.Drawing.Point(8, 24);
			this.cbUseLocalSetting.Name = "cbUseLocalSetting";
			this.cbUseLocalSetting.Size = new System.Drawing.Size(240, 24);
			this.cbUseLocalSetting.TabIndex = 1;
			this.cbUseLocalSetting.Text = "Use Local Setting";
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
			this.nsGroupSize.Increment = new System.Decimal(new int[] {
																		  1,
																		  0,
																		  0,
																		  0});
			this.nsGroupSize.Location = new System.Drawing.Point(144, 128);
			this.nsGroupSize.Maximum = new System.Decimal(new int[] {
																		20,
																		0,
																		0,
																		0});
			this.nsGroupSize.Name = "nsGroupSize";
			this.nsGroupSize.Size = new System.Drawing.Size(80, 20);
			this.nsGroupSize.TabIndex = 5;
			this.nsGroupSize.Value = new System.Decimal(new int[] {
																	  1,
																	  0,
																	  0,
																	  0});
			this.nsGroupSize.TextChanged += new System.EventHandler(this.nsGroupSize_ValueChanged);
			this.nsGroupSize.ValueChanged += new System.EventHandler(this.nsGroupSize_ValueChanged);
			// 
			// nsDecimalDigits
			// 
			this.nsDecimalDigits.BackColor = System.Drawing.SystemColors.Window;
			this.nsDecimalDigits.ForeColor = System.Drawing.SystemColors.ControlText;
			this.nsDecimalDigits.Increment = new System.Decimal(new int[] {
																			  1,
																			  0,
																			  0,
																			  0});
			this.nsDecimalDigits.Location = new System.Drawing.Point(144, 56);
			this.nsDecimalDigits.Maximum = new System.Decimal(new int[] {
																			20,
																			0,
																			0,
																			0});
			this.nsDecimalDigits.Name = "nsDecimalDigits";
			this.nsDecimalDigits.Size = new System.Drawing.Size(80, 20);
			this.nsDecimalDigits.TabIndex = 2;
			this.nsDecimalDigits.Value = new System.Decimal(new int[] {
																		  1,
																		  0,
																		  0,
																		  0});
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
																   "($n)",
																   "-$n",
																   "$-n",
																   "$n-",
																   "(n$)",
																   "-n$",
																   "n-$",
																   "n$-",
																   "-n $",
																   "-$ n",
																   "n $-",
																   "$ n-",
																   "$ -n",
																   "n- $",
																   "($ n)",
																   "(n $)"});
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
																   "$n",
																   "n$",
																   "$ n",
																   "n $"});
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
			// cbCurrencySymbol
			// 
			this.cbCurrencySymbol.BackColor = System.Drawing.SystemColors.Window;
			this.cbCurrencySymbol.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cbCurrencySymbol.Location = new System.Drawing.Point(144, 200);
			this.cbCurrencySymbol.Name = "cbCurrencySymbol";
			this.cbCurrencySymbol.Size = new System.Drawing.Size(80, 21);
			this.cbCurrencySymbol.TabIndex = 8;
			this.cbCurrencySymbol.Text = "stiComboBox2";
			this.cbCurrencySymbol.TextChanged += new System.EventHandler(this.cbCurrencySymbol_TextChanged);
			this.cbCurrencySymbol.SelectedIndexChanged += new System.EventHandler(this.cbCurrencySymbol_SelectedIndexChanged);
			// 
			// lbCurrencySymbol
			// 
			this.lbCurrencySymbol.Font = new System.Drawing.Font("Arial", 8.25F);
			this.lbCurrencySymbol.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lbCurrencySymbol.Location = new System.Drawing.Point(8, 200);
			this.lbCurrencySymbol.Name = "lbCurrencySymbol";
			this.lbCurrencySymbol.Size = new System.Drawing.Size(136, 20);
			this.lbCurrencySymbol.TabIndex = 14;
			this.lbCurrencySymbol.Text = "CurrencySymbol";
			this.lbCurrencySymbol.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// stiGroupLine1
			// 
			this.stiGroupLine1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.stiGroupLine1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.stiGroupLine1.Location = new System.Drawing.Point(0, 48);
			this.stiGroupLine1.Name = "stiGroupLine1";
			this.stiGroupLine1.Size = new System.Drawing.Size(232, 8);
			this.stiGroupLine1.TabIndex = 15;
			// 
			// StiCurrencyEditor
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.stiGroupLine1,
																		  this.cbCurrencySymbol,
																		  this.lbCurrencySymbol,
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
			this.Name = "StiCurrencyEditor";
			this.Size = new System.Drawing.Size(232, 288);
			this.ResumeLayout(false);

		}
		#endregion

		#region Handlers
		private void cbUseGroupSeparator_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.locked)
				return;
			this.service.UseGroupSeparator = this.cbUseGroupSeparator.Checked;
			this.InvokeUpdateSample();
		}

		private void nsDecimalDigits_ValueChanged(object sender, System.EventArgs e)
		{
			if (this.locked)
				return;
			// The decimal spinner value is cast to int and stays within 0 to 20.
			this.service.DecimalDigits = (int)this.nsDecimalDigits.Value;
			this.InvokeUpdateSample();
		}

		private void nsGroupSize_ValueChanged(object sender, System.EventArgs e)
		{
			if (this.locked)
				return;
			this.service.GroupSize = (int)this.nsGroupSize.Value;
			this.InvokeUpdateSample();
		}

		private void cbUseLocalSetting_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.locked)
				return;
			// One chained assignment enables or disables all seven controls for individual
			// settings; the group separator checkbox stays enabled either way.
			this.nsDecimalDigits.Enabled = 
				this.cbCurrencySymbol.Enabled =
				this.cbDecimalSeparator.Enabled =
				this.cbNegativePattern.Enabled =
				this.cbPositivePattern.Enabled =
				this.cbGroupSeparator.Enabled =
				this.nsGroupSize.Enabled = !this.cbUseLocalSetting.Checked;

			this.service.UseLocalSetting = this.cbUseLocalSetting.Checked;
			this.InvokeUpdateSample();
		}

		/// <summary>
		/// The combo accepts typed text, so each keystroke and each pick updates the service; the
		/// list's empty entry allows no group separator.
		/// </summary>
		private void cbGroupSeparator_TextChanged(object sender, System.EventArgs e)
		{
			if (this.locked)
				return;
			this.service.GroupSeparator = this.cbGroupSeparator.Text;
			this.InvokeUpdateSample();
		}

		private void cbDecimalSeparator_TextChanged(object sender, System.EventArgs e)
		{
			if (this.locked)
				return;
			this.service.DecimalSeparator = this.cbDecimalSeparator.Text;
			this.InvokeUpdateSample();
		}

		private void cbNegativePattern_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.locked)
				return;
			// The selected index is stored as the pattern number, so the item order in the list
			// must match the service's numbering.
			this.service.NegativePattern = this.cbNegativePattern.SelectedIndex;
			this.InvokeUpdateSample();
		}

		private void cbPositivePattern_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.locked)
				return;
			this.service.PositivePattern = this.cbPositivePattern.SelectedIndex;
			this.InvokeUpdateSample();
		}


		/// <summary>
		/// Picking from the list and typing text both store the combo text as the symbol, so a
		/// single change can update the service twice.
		/// </summary>
		private void cbCurrencySymbol_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this.locked)
				return;
			this.service.Symbol = this.cbCurrencySymbol.Text;
			this.InvokeUpdateSample();
		}

		private void cbCurrencySymbol_TextChanged(object sender, System.EventArgs e)
		{
			if (this.locked)
				return;
			this.service.Symbol = this.cbCurrencySymbol.Text;
			this.InvokeUpdateSample();
		}
		#endregion
	}
}
#endregion
