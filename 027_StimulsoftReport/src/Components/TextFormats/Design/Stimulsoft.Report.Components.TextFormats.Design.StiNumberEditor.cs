/*
 * Provides a designer panel that edits the settings of a StiNumberFormatService and writes each
 * change the user makes straight into that service, calling InvokeUpdateSample after every
 * handler. The constructor copies the service's values into the controls, and the locked flag
 * stops the change handlers from writing back while that happens. When Use Local Setting is
 * ticked, the five value editors are disabled and a small checkbox appears beside each one.
 * Ticking one of those boxes re-enables its editor, and CheckEnabledState rebuilds service.State
 * from all seven flag checkboxes.
 */
namespace Stimulsoft.Report.Components.TextFormats.Design
{
	/// <summary>
	/// Keeps this panel out of the forms designer toolbox, since it can only be built with a
	/// service and a designer control.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	public class StiNumberEditor : StiFormatEditor
	{
		#region Fields
		private StiNumberFormatService service;
		/// <summary>
		/// While true, the value handlers return early and CheckEnabledState does nothing, so
		/// control values set in code are not copied back into the service.
		/// </summary>
		private bool locked;
		private System.ComponentModel.IContainer components;
		private Stimulsoft.Controls.StiCheckBox checkBoxUseGroupSeparator;
		private Stimulsoft.Controls.StiLabel labelDecimalSeparator;
		private Stimulsoft.Controls.StiLabel labelGroupSeparator;
		private Stimulsoft.Controls.StiLabel labelDecimalDigits;
		private Stimulsoft.Controls.StiNumericUpDown numericUpDownDecimalDigits;
		private Stimulsoft.Controls.StiComboBox comboBoxDecimalSeparator;
		private Stimulsoft.Controls.StiComboBox comboBoxGroupSeparator;
		private Stimulsoft.Controls.StiCheckBox checkBoxUseLocalSetting;
		private Stimulsoft.Controls.StiLabel labelGroupSize;
		private Stimulsoft.Controls.StiNumericUpDown numericUpDownGroupSize;
		private Stimulsoft.Controls.StiComboBox comboBoxNegativePattern;
		private Stimulsoft.Controls.StiLabel labelNegativePattern;
		private Stimulsoft.Controls.StiGroupPanel groupLineSeparator;
		private Stimulsoft.Controls.StiCheckBox checkBoxNegativePattern;
		private Stimulsoft.Controls.StiCheckBox checkBoxGroupSize;
		private Stimulsoft.Controls.StiCheckBox checkBoxGroupSeparator;
		private Stimulsoft.Controls.StiCheckBox checkBoxDecimalSeparator;
		private Stimulsoft.Controls.StiCheckBox checkBoxDecimalDigits;
		private Stimulsoft.Controls.StiCheckBox checkBoxUseAbbreviation;
        private Stimulsoft.Controls.StiCheckBox checkBoxNegativeInRed;
		#endregion
		public StiNumberEditor(StiNumberFormatService service, Stimulsoft.Report.Design.StiDesignerControl designer) : base(designer)
		{
			this.service = service;
			// Stays locked through InitializeComponent and the checkbox loading below, so the
			// Changed events raised there leave the service untouched.
			this.locked = true;

			InitializeComponent();

			// In the forms designer there is no real service to read, so the panel keeps its
			// designer defaults.
			if (this.DesignMode)
				return;

			// Each flag checkbox is ticked when its bit is set in State. For example, a State of
			// DecimalDigits | NegativeInRed ticks only checkBoxDecimalDigits and
			// checkBoxNegativeInRed.
			this.checkBoxDecimalDigits.Checked = (this.service.State & Stimulsoft.Report.Components.TextFormats.StiTextFormatState.DecimalDigits) > 0;
			this.checkBoxDecimalSeparator.Checked = (this.service.State & Stimulsoft.Report.Components.TextFormats.StiTextFormatState.DecimalSeparator) > 0;
			this.checkBoxGroupSeparator.Checked = (this.service.State & Stimulsoft.Report.Components.TextFormats.StiTextFormatState.GroupSeparator) > 0;
			this.checkBoxGroupSize.Checked = (this.service.State & Stimulsoft.Report.Components.TextFormats.StiTextFormatState.GroupSize) > 0;
			this.checkBoxNegativePattern.Checked = (this.service.State & Stimulsoft.Report.Components.TextFormats.StiTextFormatState.NegativePattern) > 0;
			this.checkBoxUseAbbreviation.Checked = (this.service.State & Stimulsoft.Report.Components.TextFormats.StiTextFormatState.UseAbbreviation) > 0;
            this.checkBoxNegativeInRed.Checked = (this.service.State & Stimulsoft.Report.Components.TextFormats.StiTextFormatState.NegativeInRed) > 0;
			this.Localize();

			// These two checkboxes are set while unlocked, so any handler they raise runs fully.
			// The local-setting handler then sets the Enabled state of the editors and rebuilds
			// State from the checkboxes loaded above.
			this.locked = false;
			this.checkBoxUseGroupSeparator.Checked = this.service.UseGroupSeparator;
			this.checkBoxUseLocalSetting.Checked = this.service.UseLocalSetting;
			// Locked again so that loading the separator texts and numeric values does not trigger
			// handlers that write each value back and refresh the sample.
			this.locked = true;
			
			this.comboBoxDecimalSeparator.Text = this.service.DecimalSeparator;
			this.numericUpDownDecimalDigits.Value = this.service.DecimalDigits;
			this.comboBoxGroupSeparator.Text = this.service.GroupSeparator;
			this.numericUpDownGroupSize.Value = this.service.GroupSize;
			// The service's NegativePattern is used directly as the list index: 0 is "(n)", 1 is
			// "-n", and so on up to 4, "n -".
			this.comboBoxNegativePattern.SelectedIndex = this.service.NegativePattern;

			this.CheckVisibleState();

			this.DoScaling();
			this.locked = false;
		}

		#region Methods
		private void Localize()
		{
			this.checkBoxUseGroupSeparator.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormFormatEditor", "UseGroupSeparator");
			this.checkBoxUseLocalSetting.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormFormatEditor", "UseLocalSetting");
			this.checkBoxUseAbbreviation.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormFormatEditor", "UseAbbreviation");
			this.checkBoxNegativeInRed.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormFormatEditor", "NegativeInRed");

			this.labelDecimalDigits.Text = Stimulsoft.Base.Localization.Loc.GetCleaned("FormFormatEditor", "DecimalDigits");
			this.labelDecimalSeparator.Text = Stimulsoft.Base.Localization.Loc.GetCleaned("FormFormatEditor", "DecimalSeparator");
			this.labelDecimalSeparator.Text = Stimulsoft.Base.Localization.Loc.GetCleaned("FormFormatEditor", "DecimalSeparator");
			this.labelGroupSeparator.Text = Stimulsoft.Base.Localization.Loc.GetCleaned("FormFormatEditor", "GroupSeparator");
			this.labelGroupSize.Text = Stimulsoft.Base.Localization.Loc.GetCleaned("FormFormatEditor", "GroupSize");
			this.labelNegativePattern.Text = Stimulsoft.Base.Localization.Loc.GetCleaned("FormFormatEditor", "NegativePattern");

			this.comboBoxGroupSeparator.BeginUpdate();
			this.comboBoxGroupSeparator.Items.Clear();
			// Refills the group separator list with space, period and comma; BeginUpdate and
			// EndUpdate stop the list from redrawing during the change.
			this.comboBoxGroupSeparator.Items.AddRange(new object[] { " ", ".", "," });
			this.comboBoxGroupSeparator.EndUpdate();
		}

		/// <summary>
		/// Copies the current numeric and separator values into the service once more. Flags,
		/// UseLocalSetting and NegativePattern are not copied here, because their handlers already
		/// write them.
		/// </summary>
		public override void ApplyChanges()
		{
			// Casting the decimal to int drops any fraction. The designer limits decimal digits to
			// 0–99 and group size to 0–9.
			this.service.DecimalDigits = (int)this.numericUpDownDecimalDigits.Value;
			this.service.GroupSize = (int)this.numericUpDownGroupSize.Value;
			this.service.GroupSeparator = comboBoxGroupSeparator.Text;
			this.service.DecimalSeparator = comboBoxDecimalSeparator.Text;
		}
		#endregion

		#region Handlers	
		private void CheckBoxUseGroupSeparator_CheckedChanged(object sender, System.EventArgs e)
		{
			if (locked)
				return;

			this.service.UseGroupSeparator = this.checkBoxUseGroupSeparator.Checked;
			this.InvokeUpdateSample();
		}

		private void NumericUpDownDecimalDigits_ValueChanged(object sender, System.EventArgs e)
		{
			if (locked)
				return;

			this.service.DecimalDigits = (int)((Stimulsoft.Controls.StiNumericUpDown)sender).Value;
			this.InvokeUpdateSample();
		}

		private void NumericUpDownGroupSize_ValueChanged(object sender, System.EventArgs e)
		{
			if (locked)
				return;

			this.service.GroupSize = (int)((Stimulsoft.Controls.StiNumericUpDown)sender).Value;
			this.InvokeUpdateSample();
		}

		private void CheckBoxUseLocalSetting_CheckedChanged(object sender, System.EventArgs e)
		{
			if (locked)
				return;

			// Ticking Use Local Setting disables all five value editors at once. CheckEnabledState
			// below then re-enables each one whose own checkbox is ticked.
			this.numericUpDownDecimalDigits.Enabled =
				this.comboBoxDecimalSeparator.Enabled =
				this.comboBoxGroupSeparator.Enabled =
				this.numericUpDownGroupSize.Enabled =
				this.comboBoxNegativePattern.Enabled = !this.checkBoxUseLocalSetting.Checked;

			this.CheckVisibleState();

			// The service must be updated before CheckEnabledState runs, because that method reads
			// service.UseLocalSetting rather than the checkbox.
			this.service.UseLocalSetting = this.checkBoxUseLocalSetting.Checked;
			this.InvokeUpdateSample();
			this.CheckEnabledState();
		}

		private void ComboBoxGroupSeparator_TextChanged(object sender, System.EventArgs e)
		{
			if (locked)
				return;

			this.service.GroupSeparator = this.comboBoxGroupSeparator.Text;
			this.InvokeUpdateSample();
		}

		private void ComboBoxDecimalSeparator_TextChanged(object sender, System.EventArgs e)
		{
			if (locked)
				return;

			this.service.DecimalSeparator = this.comboBoxDecimalSeparator.Text;
			this.InvokeUpdateSample();
		}

		private void ComboBoxNegativePattern_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (locked)
				return;

			this.service.NegativePattern = this.comboBoxNegativePattern.SelectedIndex;
			this.InvokeUpdateSample();
		}				

		/// <summary>
		/// Has no locked check of its own; during loading, only the guard inside CheckEnabledState
		/// stops State from being rewritten.
		/// </summary>
		private void CheckBoxState_CheckedChanged(object sender, System.EventArgs e)
		{						
			this.CheckEnabledState();
			this.InvokeUpdateSample();
		}
		#endregion

		#region Methods
		private void DoScaling()
		{
			// Gives the negative pattern list the same width as the decimal separator list.
			this.comboBoxNegativePattern.Width = this.comboBoxDecimalSeparator.Width;
		}

		private void CheckVisibleState()
		{						
			// The five small checkboxes are shown only while Use Local Setting is ticked; the
			// abbreviation and negative-in-red boxes stay visible.
			this.checkBoxDecimalDigits.Visible = 
				this.checkBoxDecimalSeparator.Visible = 
				this.checkBoxGroupSeparator.Visible = 
				this.checkBoxGroupSize.Visible =
				this.checkBoxNegativePattern.Visible = this.checkBoxUseLocalSetting.Checked;
		}

		private void CheckEnabledState()
		{		
			if (this.locked)
				return;
			
			// An editor is enabled when local settings are off, or when its own checkbox is
			// ticked. For example, with local settings on and only checkBoxDecimalDigits ticked,
			// only the decimal-digits editor is enabled.
			this.numericUpDownDecimalDigits.Enabled = this.checkBoxDecimalDigits.Checked || !this.service.UseLocalSetting;
			this.comboBoxDecimalSeparator.Enabled = this.checkBoxDecimalSeparator.Checked || !this.service.UseLocalSetting;
			this.comboBoxGroupSeparator.Enabled = this.checkBoxGroupSeparator.Checked || !this.service.UseLocalSetting;
			this.numericUpDownGroupSize.Enabled = this.checkBoxGroupSize.Checked || !this.service.UseLocalSetting;
			this.comboBoxNegativePattern.Enabled = this.checkBoxNegativePattern.Checked || !this.service.UseLocalSetting;

			// State is rebuilt from scratch, so any bit whose checkbox is unticked is cleared from
			// the service.
			Stimulsoft.Report.Components.TextFormats.StiTextFormatState state = 0;
			if (this.checkBoxDecimalDigits.Checked)
				state |= Stimulsoft.Report.Components.TextFormats.StiTextFormatState.DecimalDigits;
			if (this.checkBoxDecimalSeparator.Checked)
				state |= Stimulsoft.Report.Components.TextFormats.StiTextFormatState.DecimalSeparator;
			if (this.checkBoxGroupSeparator.Checked)
				state |= Stimulsoft.Report.Components.TextFormats.StiTextFormatState.GroupSeparator;
			if (this.checkBoxGroupSize.Checked)
				state |= Stimulsoft.Report.Components.TextFormats.StiTextFormatState.GroupSize;
			if (this.checkBoxNegativePattern.Checked)
				state |= Stimulsoft.Report.Components.TextFormats.StiTextFormatState.NegativePattern;
			if (this.checkBoxUseAbbreviation.Checked)
				state |= Stimulsoft.Report.Components.TextFormats.StiTextFormatState.UseAbbreviation;
            if (this.checkBoxNegativeInRed.Checked)
                state |= Stimulsoft.Report.Components.TextFormats.StiTextFormatState.NegativeInRed;

			this.service.State = state;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Освободить все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing)
		{
			// The components container is only disposed when called from Dispose() rather than a
			// finalizer, and only if it was created.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Обязательный метод для поддержки конструктора - не изменяйте
		/// содержимое данного метода при помощи редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			this.checkBoxUseGroupSeparator = new Stimulsoft.Controls.StiCheckBox();
			this.checkBoxUseLocalSetting = new Stimulsoft.Controls.StiCheckBox();
			this.labelDecimalSeparator = new Stimulsoft.Controls.StiLabel();
			this.labelGroupSeparator = new Stimulsoft.Controls.StiLabel();
			this.labelGroupSize = new Stimulsoft.Controls.StiLabel();
			this.labelDecimalDigits = new Stimulsoft.Controls.StiLabel();
			this.numericUpDownGroupSize = new Stimulsoft.Controls.StiNumericUpDown();
			this.numericUpDownDecimalDigits = new Stimulsoft.Controls.StiNumericUpDown();
			this.comboBoxDecimalSeparator = new Stimulsoft.Controls.StiComboBox();
			this.comboBoxGroupSeparator = new Stimulsoft.Controls.StiComboBox();
			this.comboBoxNegativePattern = new Stimulsoft.Controls.StiComboBox();
			this.labelNegativePattern = new Stimulsoft.Controls.StiLabel();
			this.groupLineSeparator = new Stimulsoft.Controls.StiGroupPanel();
			this.checkBoxNegativePattern = new Stimulsoft.Controls.StiCheckBox();
			this.checkBoxGroupSize = new Stimulsoft.Controls.StiCheckBox();
			this.checkBoxGroupSeparator = new Stimulsoft.Controls.StiCheckBox();
			this.checkBoxDecimalSeparator = new Stimulsoft.Controls.StiCheckBox();
			this.checkBoxDecimalDigits = new Stimulsoft.Controls.StiCheckBox();
			this.checkBoxUseAbbreviation = new Stimulsoft.Controls.StiCheckBox();
			this.checkBoxNegativeInRed = new Stimulsoft.Controls.StiCheckBox();
			((System.ComponentModel.ISupportInitialize)this.numericUpDownGroupSize).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.numericUpDownDecimalDigits).BeginInit();
			this.SuspendLayout();
			// 
			// checkBoxUseGroupSeparator
			// 
			this.checkBoxUseGroupSeparator.BackFill = Stimulsoft.Controls.StiFill.Transparent;
			this.checkBoxUseGroupSeparator.Location = new System.Drawing.Point(0, 12);
			this.checkBoxUseGroupSeparator.Name = "checkBoxUseGroupSeparator";
			this.checkBoxUseGroupSeparator.Size = new System.Drawing.Size(260, 24);
			this.checkBoxUseGroupSeparator.TabIndex = 0;
			this.checkBoxUseGroupSeparator.Text = "Use Group Separator";
			this.checkBoxUseGroupSeparator.CheckedChanged += new System.EventHandler(this.CheckBoxUseGroupSeparator_CheckedChanged);
			// 
			// checkBoxUseLocalSetting
			// 
			this.checkBoxUseLocalSetting.BackFill = Stimulsoft.Controls.StiFill.Transparent;
			this.checkBoxUseLocalSetting.Location = new System.Drawing.Point(0, 46);
			this.checkBoxUseLocalSetting.Name = "checkBoxUseLocalSetting";
			this.checkBoxUseLocalSetting.Size = new System.Drawing.Size(258, 24);
			this.checkBoxUseLocalSetting.TabIndex = 1;
			this.checkBoxUseLocalSetting.Text = "Use Local Setting";
			this.checkBoxUseLocalSetting.CheckedChanged += new System.EventHandler(this.CheckBoxUseLocalSetting_CheckedChanged);
			// 
			// labelDecimalSeparator
			// 
			this.labelDecimalSeparator.Location = new System.Drawing.Point(0, 194);
			this.labelDecimalSeparator.Name = "labelDecimalSeparator";
			this.labelDecimalSeparator.Size = new System.Drawing.Size(144, 21);
			this.labelDecimalSeparator.TabIndex = 8;
			this.labelDecimalSeparator.Text = "DecimalSeparator";
			this.labelDecimalSeparator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelGroupSeparator
			// 
			this.labelGroupSeparator.Location = new System.Drawing.Point(0, 228);
			this.labelGroupSeparator.Name = "labelGroupSeparator";
			this.labelGroupSeparator.Size = new System.Drawing.Size(144, 21);
			this.labelGroupSeparator.TabIndex = 11;
			this.labelGroupSeparator.Text = "GroupSeparator";
			this.labelGroupSeparator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelGroupSize
			// 
			this.labelGroupSize.Location = new System.Drawing.Point(0, 261);
			this.labelGroupSize.Name = "labelGroupSize";
			this.labelGroupSize.Size = new System.Drawing.Size(144, 20);
			this.labelGroupSize.TabIndex = 14;
			this.labelGroupSize.Text = "GroupSize";
			this.labelGroupSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelDecimalDigits
			// 
			this.labelDecimalDigits.Location = new System.Drawing.Point(0, 161);
			this.labelDecimalDigits.Name = "labelDecimalDigits";
			this.labelDecimalDigits.Size = new System.Drawing.Size(144, 25);
			this.labelDecimalDigits.TabIndex = 5;
			this.labelDecimalDigits.Text = "DecimalDigits";
			this.labelDecimalDigits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// numericUpDownGroupSize
			// 
			this.numericUpDownGroupSize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.numericUpDownGroupSize.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownGroupSize.Location = new System.Drawing.Point(168, 261);
			this.numericUpDownGroupSize.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
			this.numericUpDownGroupSize.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.numericUpDownGroupSize.Name = "numericUpDownGroupSize";
			this.numericUpDownGroupSize.Size = new System.Drawing.Size(82, 24);
			this.numericUpDownGroupSize.TabIndex = 16;
			this.numericUpDownGroupSize.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});			
			this.numericUpDownGroupSize.ValueChanged += new System.EventHandler(this.NumericUpDownGroupSize_ValueChanged);
			this.numericUpDownGroupSize.TextChanged += new System.EventHandler(this.NumericUpDownGroupSize_ValueChanged);
			// 
			// numericUpDownDecimalDigits
			// 
			this.numericUpDownDecimalDigits.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.numericUpDownDecimalDigits.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownDecimalDigits.Location = new System.Drawing.Point(168, 161);
			this.numericUpDownDecimalDigits.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
			this.numericUpDownDecimalDigits.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.numericUpDownDecimalDigits.Name = "numericUpDownDecimalDigits";
			this.numericUpDownDecimalDigits.Size = new System.Drawing.Size(82, 24);
			this.numericUpDownDecimalDigits.TabIndex = 7;
			this.numericUpDownDecimalDigits.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});			
			this.numericUpDownDecimalDigits.ValueChanged += new System.EventHandler(this.NumericUpDownDecimalDigits_ValueChanged);
			// 
			// comboBoxDecimalSeparator
			// 
			this.comboBoxDecimalSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxDecimalSeparator.Items.AddRange(new object[] {
            ".",
            ","});
			this.comboBoxDecimalSeparator.Location = new System.Drawing.Point(168, 194);
			this.comboBoxDecimalSeparator.Name = "comboBoxDecimalSeparator";
			this.comboBoxDecimalSeparator.Size = new System.Drawing.Size(82, 24);
			this.comboBoxDecimalSeparator.TabIndex = 10;
			this.comboBoxDecimalSeparator.Text = "stiComboBox1";
			this.comboBoxDecimalSeparator.TextChanged += new System.EventHandler(this.ComboBoxDecimalSeparator_TextChanged);
			// 
			// comboBoxGroupSeparator
			// 
			this.comboBoxGroupSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxGroupSeparator.Items.AddRange(new object[] {
            " ",
            ".",
            ","});
			this.comboBoxGroupSeparator.Location = new System.Drawing.Point(168, 228);
			this.comboBoxGroupSeparator.Name = "comboBoxGroupSeparator";
			this.comboBoxGroupSeparator.Size = new System.Drawing.Size(82, 24);
			this.comboBoxGroupSeparator.TabIndex = 13;
			this.comboBoxGroupSeparator.Text = "stiComboBox2";
			this.comboBoxGroupSeparator.TextChanged += new System.EventHandler(this.ComboBoxGroupSeparator_TextChanged);
			// 
			// comboBoxNegativePattern
			// 
			this.comboBoxNegativePattern.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxNegativePattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxNegativePattern.Items.AddRange(new object[] {
            "(n)",
            "-n",
            "- n",
            "n-",
            "n -"});
			this.comboBoxNegativePattern.Location = new System.Drawing.Point(168, 294);
			this.comboBoxNegativePattern.Name = "comboBoxNegativePattern";
			this.comboBoxNegativePattern.Size = new System.Drawing.Size(82, 24);
			this.comboBoxNegativePattern.TabIndex = 19;
			this.comboBoxNegativePattern.SelectedIndexChanged += new System.EventHandler(this.ComboBoxNegativePattern_SelectedIndexChanged);
            this.comboBoxNegativePattern.TextChanged += new System.EventHandler(this.ComboBoxNegativePattern_SelectedIndexChanged);
			// 
			// labelNegativePattern
			// 
			this.labelNegativePattern.Location = new System.Drawing.Point(0, 294);
			this.labelNegativePattern.Name = "labelNegativePattern";
			this.labelNegativePattern.Size = new System.Drawing.Size(144, 21);
			this.labelNegativePattern.TabIndex = 17;
			this.labelNegativePattern.Text = "NegativePattern";
			this.labelNegativePattern.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupLineSeparator
			// 
			this.groupLineSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.groupLineSeparator.Location = new System.Drawing.Point(2, 147);
			this.groupLineSeparator.Name = "groupLineSeparator";
			this.groupLineSeparator.Size = new System.Drawing.Size(258, 8);
			this.groupLineSeparator.TabIndex = 4;
			this.groupLineSeparator.TabStop = false;
			// 
			// checkBoxNegativePattern
			// 
			this.checkBoxNegativePattern.BackFill = Stimulsoft.Controls.StiFill.Transparent;
			this.checkBoxNegativePattern.Location = new System.Drawing.Point(147, 294);
			this.checkBoxNegativePattern.Name = "checkBoxNegativePattern";
			this.checkBoxNegativePattern.Size = new System.Drawing.Size(19, 24);
			this.checkBoxNegativePattern.TabIndex = 18;
			this.checkBoxNegativePattern.Text = " ";
			this.checkBoxNegativePattern.CheckedChanged += new System.EventHandler(this.CheckBoxState_CheckedChanged);
			// 
			// checkBoxGroupSize
			// 
			this.checkBoxGroupSize.BackFill = Stimulsoft.Controls.StiFill.Transparent;
			this.checkBoxGroupSize.Location = new System.Drawing.Point(147, 261);
			this.checkBoxGroupSize.Name = "checkBoxGroupSize";
			this.checkBoxGroupSize.Size = new System.Drawing.Size(19, 24);
			this.checkBoxGroupSize.TabIndex = 15;
			this.checkBoxGroupSize.Text = " ";
			this.checkBoxGroupSize.CheckedChanged += new System.EventHandler(this.CheckBoxState_CheckedChanged);
			// 
			// checkBoxGroupSeparator
			// 
			this.checkBoxGroupSeparator.BackFill = Stimulsoft.Controls.StiFill.Transparent;
			this.checkBoxGroupSeparator.Location = new System.Drawing.Point(147, 228);
			this.checkBoxGroupSeparator.Name = "checkBoxGroupSeparator";
			this.checkBoxGroupSeparator.Size = new System.Drawing.Size(19, 24);
			this.checkBoxGroupSeparator.TabIndex = 12;
			this.checkBoxGroupSeparator.Text = " ";
			this.checkBoxGroupSeparator.CheckedChanged += new System.EventHandler(this.CheckBoxState_CheckedChanged);
			// 
			// checkBoxDecimalSeparator
			// 
			this.checkBoxDecimalSeparator.BackFill = Stimulsoft.Controls.StiFill.Transparent;
			this.checkBoxDecimalSeparator.Location = new System.Drawing.Point(147, 194);
			this.checkBoxDecimalSeparator.Name = "checkBoxDecimalSeparator";
			this.checkBoxDecimalSeparator.Size = new System.Drawing.Size(19, 24);
			this.checkBoxDecimalSeparator.TabIndex = 9;
			this.checkBoxDecimalSeparator.Text = " ";
			this.checkBoxDecimalSeparator.CheckedChanged += new System.EventHandler(this.CheckBoxState_CheckedChanged);
			// 
			// checkBoxDecimalDigits
			// 
			this.checkBoxDecimalDigits.BackFill = Stimulsoft.Controls.StiFill.Transparent;
			this.checkBoxDecimalDigits.Location = new System.Drawing.Point(147, 161);
			this.checkBoxDecimalDigits.Name = "checkBoxDecimalDigits";
			this.checkBoxDecimalDigits.Size = new System.Drawing.Size(19, 24);
			this.checkBoxDecimalDigits.TabIndex = 6;
			this.checkBoxDecimalDigits.Text = " ";
			this.checkBoxDecimalDigits.CheckedChanged += new System.EventHandler(this.CheckBoxState_CheckedChanged);
			// 
			// checkBoxUseAbbreviation
			// 
			this.checkBoxUseAbbreviation.BackFill = Stimulsoft.Controls.StiFill.Transparent;
			this.checkBoxUseAbbreviation.Location = new System.Drawing.Point(0, 79);
			this.checkBoxUseAbbreviation.Name = "checkBoxUseAbbreviation";
			this.checkBoxUseAbbreviation.Size = new System.Drawing.Size(258, 24);
			this.checkBoxUseAbbreviation.TabIndex = 2;
			this.checkBoxUseAbbreviation.Text = "Use Abbreviation";
			this.checkBoxUseAbbreviation.CheckedChanged += new System.EventHandler(this.CheckBoxState_CheckedChanged);
			// 
			// checkBoxNegativeInRed
			// 
			this.checkBoxNegativeInRed.BackFill = Stimulsoft.Controls.StiFill.Transparent;
			this.checkBoxNegativeInRed.Location = new System.Drawing.Point(0, 112);
			this.checkBoxNegativeInRed.Name = "checkBoxNegativeInRed";
			this.checkBoxNegativeInRed.Size = new System.Drawing.Size(258, 24);
			this.checkBoxNegativeInRed.TabIndex = 3;
			this.checkBoxNegativeInRed.Text = "Negative in Red";
			this.checkBoxNegativeInRed.CheckedChanged += new System.EventHandler(this.CheckBoxState_CheckedChanged);
			// 
			// StiNumberEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.checkBoxNegativeInRed);
			this.Controls.Add(this.checkBoxNegativePattern);
			this.Controls.Add(this.checkBoxGroupSize);
			this.Controls.Add(this.checkBoxGroupSeparator);
			this.Controls.Add(this.checkBoxDecimalSeparator);
			this.Controls.Add(this.checkBoxDecimalDigits);
			this.Controls.Add(this.groupLineSeparator);
			this.Controls.Add(this.comboBoxNegativePattern);
			this.Controls.Add(this.labelNegativePattern);
			this.Controls.Add(this.comboBoxGroupSeparator);
			this.Controls.Add(this.comboBoxDecimalSeparator);
			this.Controls.Add(this.numericUpDownDecimalDigits);
			this.Controls.Add(this.numericUpDownGroupSize);
			this.Controls.Add(this.labelDecimalDigits);
			this.Controls.Add(this.labelGroupSize);
			this.Controls.Add(this.labelGroupSeparator);
			this.Controls.Add(this.labelDecimalSeparator);
			this.Controls.Add(this.checkBoxUseAbbreviation);
			this.Controls.Add(this.checkBoxUseLocalSetting);
			this.Controls.Add(this.checkBoxUseGroupSeparator);
			this.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
			this.Name = "StiNumberEditor";
			this.Size = new System.Drawing.Size(258, 326);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownGroupSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDecimalDigits)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
