/*
 * Edits the properties of a currency text format in a WinForms panel: the constructor loads a
 * StiCurrencyFormatService into check boxes, combo boxes and spin boxes, and each later user
 * change is written straight back to that service before InvokeUpdateSample is called. The locked
 * flag is the shared guard that keeps value handlers from writing back while the constructor fills
 * the controls. The nine flag check boxes mirror StiTextFormatState bits, and CheckEnabledState
 * rebuilds service.State from them while also enabling the value controls. ApplyChanges copies the
 * numeric and text values once more from the controls.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Design;
using System.Drawing.Drawing2D;
using System.Globalization;
namespace Stimulsoft.Report.Components.TextFormats.Design
{
	[ToolboxItem(false)]
	public class StiCurrencyEditor : StiFormatEditor
	{
		#region Fields
		/// <summary>
		/// The format being edited; handlers change its properties directly, so edits take effect
		/// before ApplyChanges runs.
		/// </summary>
		private StiCurrencyFormatService service;
		/// <summary>
		/// While true, the value handlers and CheckEnabledState return at once, so programmatic
		/// control updates are not echoed back into the service.
		/// </summary>
		private bool locked;
		private System.ComponentModel.IContainer components = null;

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
		private Stimulsoft.Controls.StiComboBox comboBoxPositivePattern;
		private Stimulsoft.Controls.StiLabel labelPositivePattern;
		private Stimulsoft.Controls.StiComboBox comboBoxCurrencySymbol;
		private Stimulsoft.Controls.StiLabel labelCurrencySymbol;
		private Stimulsoft.Controls.StiGroupPanel stiGroupLine1;
		private Stimulsoft.Controls.StiCheckBox checkBoxDecimalDigits;
		private Stimulsoft.Controls.StiCheckBox checkBoxDecimalSeparator;
		private Stimulsoft.Controls.StiCheckBox checkBoxGroupSeparator;
		private Stimulsoft.Controls.StiCheckBox checkBoxGroupSize;
		private Stimulsoft.Controls.StiCheckBox checkBoxPositivePattern;
		private Stimulsoft.Controls.StiCheckBox checkBoxNegativePattern;
		private Stimulsoft.Controls.StiCheckBox checkBoxCurrencySymbol;
		private Stimulsoft.Controls.StiCheckBox checkBoxUseAbbreviation;
		private Stimulsoft.Controls.StiCheckBox checkBoxNegativeInRed;
		#endregion Fields

		public StiCurrencyEditor(StiCurrencyFormatService service, StiDesignerControl designer) : base(designer)
		{
			this.service = service;
			locked = true;
			InitializeComponent();

			// When DesignMode is true, the controls keep the defaults set in InitializeComponent
			// and nothing is read from the service.
			if (DesignMode) return;

			// Each box is checked when its bit is set in service.State; for example, State holding
			// DecimalDigits and CurrencySymbol checks only those two boxes.
			checkBoxDecimalDigits.Checked = (service.State & StiTextFormatState.DecimalDigits) > 0;
			checkBoxDecimalSeparator.Checked = (service.State & StiTextFormatState.DecimalSeparator) > 0;
			checkBoxGroupSeparator.Checked = (service.State & StiTextFormatState.GroupSeparator) > 0;
			checkBoxGroupSize.Checked = (service.State & StiTextFormatState.GroupSize) > 0;
			checkBoxPositivePattern.Checked = (service.State & StiTextFormatState.PositivePattern) > 0;
			checkBoxNegativePattern.Checked = (service.State & StiTextFormatState.NegativePattern) > 0;
			checkBoxCurrencySymbol.Checked = (service.State & StiTextFormatState.CurrencySymbol) > 0;
			checkBoxUseAbbreviation.Checked = (service.State & StiTextFormatState.UseAbbreviation) > 0;
			checkBoxNegativeInRed.Checked = (service.State & StiTextFormatState.NegativeInRed) > 0;

			// Unlocked here so the two handlers run if the assigned value differs from the current
			// Checked state; a true UseLocalSetting then disables the value controls, shows the
			// override boxes and rebuilds State from the boxes loaded above.
			locked = false;

			checkBoxUseGroupSeparator.Checked = service.UseGroupSeparator;
			checkBoxUseLocalSetting.Checked = service.UseLocalSetting;

			// Locked again so the assignments below, which raise TextChanged, ValueChanged or
			// SelectedIndexChanged, do not write the same values back or refresh the sample.
			locked = true;

			comboBoxDecimalSeparator.Text = service.DecimalSeparator;
			numericUpDownDecimalDigits.Value = (decimal)service.DecimalDigits;
			comboBoxGroupSeparator.Text = service.GroupSeparator;
			numericUpDownGroupSize.Value = service.GroupSize;
			comboBoxCurrencySymbol.Text = service.Symbol;
			// The pattern indexes are positions in the fixed item lists, four positive and sixteen
			// negative patterns.
			comboBoxPositivePattern.SelectedIndex = service.PositivePattern;
			comboBoxNegativePattern.SelectedIndex = service.NegativePattern;

			// The current culture's symbol is offered first; the list is filled after Text was
			// set, so the loaded symbol stays in the box.
			string currency = CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;

			comboBoxCurrencySymbol.Items.Add(currency);
			comboBoxCurrencySymbol.Items.Add('$');
			comboBoxCurrencySymbol.Items.Add('€');
			comboBoxCurrencySymbol.Items.Add('¢');
			comboBoxCurrencySymbol.Items.Add('£');
			comboBoxCurrencySymbol.Items.Add('¤');
			comboBoxCurrencySymbol.Items.Add('¥');
			comboBoxCurrencySymbol.Items.Add('₣');
			comboBoxCurrencySymbol.Items.Add('₤');
			comboBoxCurrencySymbol.Items.Add('₧');
			comboBoxCurrencySymbol.Items.Add('₪');
			comboBoxCurrencySymbol.Items.Add('₫');
			comboBoxCurrencySymbol.Items.Add('฿');
			comboBoxCurrencySymbol.Items.Add('₠');
			comboBoxCurrencySymbol.Items.Add('₡');
			comboBoxCurrencySymbol.Items.Add('₢');
			comboBoxCurrencySymbol.Items.Add('₥');
			comboBoxCurrencySymbol.Items.Add('₦');
			comboBoxCurrencySymbol.Items.Add('₨');
			comboBoxCurrencySymbol.Items.Add('₹');
			comboBoxCurrencySymbol.Items.Add('₩');
			comboBoxCurrencySymbol.Items.Add('₽');
			comboBoxCurrencySymbol.Items.Add('₿');
			comboBoxCurrencySymbol.Items.Add('Ξ');
			comboBoxCurrencySymbol.Items.Add("R$");
			comboBoxCurrencySymbol.Items.Add('⃁');

			// Called directly because the UseLocalSetting handler only runs when its Checked value
			// actually changed above.
			CheckVisibleState();

			// Localization runs while still locked, so refilling the group separator list cannot
			// push text into the service.
			Localize();
			locked = false;

			DoScaling();
		}

		#region Methods
		/// <summary>
		/// Replaces the designer captions with entries from the FormFormatEditor localization
		/// section.
		/// </summary>
		private void Localize()
		{
			checkBoxUseGroupSeparator.Text = StiLocalization.Get("FormFormatEditor", "UseGroupSeparator");
			checkBoxUseLocalSetting.Text = StiLocalization.Get("FormFormatEditor", "UseLocalSetting");
			checkBoxUseAbbreviation.Text = StiLocalization.Get("FormFormatEditor", "UseAbbreviation");
			checkBoxNegativeInRed.Text = StiLocalization.Get("FormFormatEditor", "NegativeInRed");
			labelCurrencySymbol.Text = Loc.GetCleaned("FormFormatEditor", "CurrencySymbol");
			labelDecimalDigits.Text = Loc.GetCleaned("FormFormatEditor", "DecimalDigits");
			labelDecimalSeparator.Text = Loc.GetCleaned("FormFormatEditor", "DecimalSeparator");
			labelGroupSeparator.Text = Loc.GetCleaned("FormFormatEditor", "GroupSeparator");
			labelGroupSize.Text = Loc.GetCleaned("FormFormatEditor", "GroupSize");
			labelNegativePattern.Text = Loc.GetCleaned("FormFormatEditor", "NegativePattern");
			labelPositivePattern.Text = Loc.GetCleaned("FormFormatEditor", "PositivePattern");

			// BeginUpdate and EndUpdate must stay paired; the list is rebuilt with the same three
			// separators the designer set.
			comboBoxGroupSeparator.BeginUpdate();
			comboBoxGroupSeparator.Items.Clear();
			comboBoxGroupSeparator.Items.AddRange(new string[]
				{
					" ",
					".",
					","
				});
			comboBoxGroupSeparator.EndUpdate();
		}

		/// <summary>
		/// Only the digit counts and the three text values are copied here; patterns, flags and the
		/// two boolean options reach the service through their handlers. Casting the decimal to int
		/// drops any fraction.
		/// </summary>
		public override void ApplyChanges()
		{
			service.DecimalDigits = (int)numericUpDownDecimalDigits.Value;
			service.GroupSize = (int)numericUpDownGroupSize.Value;

			service.GroupSeparator = comboBoxGroupSeparator.Text;
			service.DecimalSeparator = comboBoxDecimalSeparator.Text;
			service.Symbol = comboBoxCurrencySymbol.Text;
		}

		#region Events
		/// <summary>
		/// Every value handler follows the same order: skip while locked, write one service
		/// property, then refresh the sample.
		/// </summary>
		private void CheckBoxUseGroupSeparator_CheckedChanged(object sender, System.EventArgs e)
		{
			if (locked) return;

			service.UseGroupSeparator = checkBoxUseGroupSeparator.Checked;
			InvokeUpdateSample();
		}

		/// <summary>
		/// Also wired to TextChanged in InitializeComponent, so typing in the spin box triggers
		/// this write as well.
		/// </summary>
		private void NumericUpDownDecimalDigits_ValueChanged(object sender, System.EventArgs e)
		{
			if (locked) return;

			service.DecimalDigits = (int)numericUpDownDecimalDigits.Value;
			InvokeUpdateSample();
		}

		private void NumericUpDownGroupSize_ValueChanged(object sender, System.EventArgs e)
		{
			if (locked) return;

			service.GroupSize = (int)numericUpDownGroupSize.Value;
			InvokeUpdateSample();
		}

        /// <summary>
        /// Turning local settings on disables all seven value controls and shows their override
        /// boxes; CheckEnabledState then re-enables only those whose override box is checked.
        /// </summary>
        private void CheckBoxUseLocalSetting_CheckedChanged(object sender, System.EventArgs e)
        {
            if (locked) return;

            comboBoxNegativePattern.Enabled = comboBoxPositivePattern.Enabled =
                comboBoxCurrencySymbol.Enabled = comboBoxDecimalSeparator.Enabled =
                comboBoxGroupSeparator.Enabled = numericUpDownDecimalDigits.Enabled =
                numericUpDownGroupSize.Enabled = !checkBoxUseLocalSetting.Checked;

            CheckVisibleState();

            // Must precede CheckEnabledState, which reads service.UseLocalSetting rather than the
            // check box. For example, with local settings on and only the decimal digits box
            // checked, only the decimal digits spin box stays enabled.
            service.UseLocalSetting = checkBoxUseLocalSetting.Checked;
            InvokeUpdateSample();
            CheckEnabledState();
        }

		private void ComboBoxGroupSeparator_TextChanged(object sender, System.EventArgs e)
		{
			if (locked) return;

			service.GroupSeparator = comboBoxGroupSeparator.Text;
			InvokeUpdateSample();
		}

		private void ComboBoxDecimalSeparator_TextChanged(object sender, System.EventArgs e)
		{
			if (locked) return;

			service.DecimalSeparator = comboBoxDecimalSeparator.Text;
			InvokeUpdateSample();
		}

		/// <summary>
		/// The list is DropDownList, so the index is a list position or -1 when nothing is
		/// selected; TextChanged is routed here too.
		/// </summary>
		private void ComboBoxNegativePattern_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (locked) return;

			service.NegativePattern = comboBoxNegativePattern.SelectedIndex;
			InvokeUpdateSample();
		}

		private void ComboBoxPositivePattern_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (locked) return;

			service.PositivePattern = comboBoxPositivePattern.SelectedIndex;
			InvokeUpdateSample();
		}

		private void ComboBoxCurrencySymbol_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (locked) return;

			service.Symbol = comboBoxCurrencySymbol.Text;
			InvokeUpdateSample();
		}

		/// <summary>
		/// Free text is accepted, so any string typed, including an empty one, becomes the symbol.
		/// </summary>
		private void ComboBoxCurrencySymbol_TextChanged(object sender, System.EventArgs e)
		{
            if (locked) return;

            service.Symbol = comboBoxCurrencySymbol.Text;
            InvokeUpdateSample();
        }

		/// <summary>
		/// Shared by all nine flag boxes and has no locked check; during construction
		/// CheckEnabledState returns early, but InvokeUpdateSample still runs.
		/// </summary>
		private void CheckBoxState_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckEnabledState();
			InvokeUpdateSample();
		}

		#endregion

		/// <summary>
		/// Gives both pattern combo boxes the group separator combo's width.
		/// </summary>
		private void DoScaling()
		{
			comboBoxNegativePattern.Width = comboBoxPositivePattern.Width = comboBoxGroupSeparator.Width;
		}

        /// <summary>
        /// Only the seven per-value override boxes depend on local settings; the abbreviation and
        /// negative-in-red boxes stay visible.
        /// </summary>
        private void CheckVisibleState()
        {
            checkBoxNegativePattern.Visible = checkBoxPositivePattern.Visible =
                checkBoxCurrencySymbol.Visible = checkBoxDecimalSeparator.Visible =
                checkBoxGroupSeparator.Visible = checkBoxGroupSize.Visible =
                checkBoxDecimalDigits.Visible = checkBoxUseLocalSetting.Checked;
        }

		/// <summary>
		/// A value control is enabled when its override box is checked or local settings are off.
		/// The whole State is then rebuilt from all nine boxes, hidden ones included, replacing the
		/// previous value.
		/// </summary>
		private void CheckEnabledState()
		{
			if (locked) return;

            numericUpDownDecimalDigits.Enabled = checkBoxDecimalDigits.Checked || !service.UseLocalSetting;
            comboBoxDecimalSeparator.Enabled = checkBoxDecimalSeparator.Checked || !service.UseLocalSetting;
            comboBoxGroupSeparator.Enabled = checkBoxGroupSeparator.Checked || !service.UseLocalSetting;
            numericUpDownGroupSize.Enabled = checkBoxGroupSize.Checked || !service.UseLocalSetting;
            comboBoxPositivePattern.Enabled = checkBoxPositivePattern.Checked || !service.UseLocalSetting;
            comboBoxNegativePattern.Enabled = checkBoxNegativePattern.Checked || !service.UseLocalSetting;
            comboBoxCurrencySymbol.Enabled = checkBoxCurrencySymbol.Checked || !service.UseLocalSetting;

            // Starts with no flags, so any box left unchecked clears its bit in the service.
            StiTextFormatState state = 0;
			if (checkBoxDecimalDigits.Checked) state |= StiTextFormatState.DecimalDigits;
			if (checkBoxDecimalSeparator.Checked) state |= StiTextFormatState.DecimalSeparator;
			if (checkBoxGroupSeparator.Checked) state |= StiTextFormatState.GroupSeparator;
			if (checkBoxGroupSize.Checked) state |= StiTextFormatState.GroupSize;
			if (checkBoxNegativePattern.Checked) state |= StiTextFormatState.NegativePattern;
			if (checkBoxPositivePattern.Checked) state |= StiTextFormatState.PositivePattern;
			if (checkBoxCurrencySymbol.Checked) state |= StiTextFormatState.CurrencySymbol;
			if (checkBoxUseAbbreviation.Checked) state |= StiTextFormatState.UseAbbreviation;
			if (checkBoxNegativeInRed.Checked) state |= StiTextFormatState.NegativeInRed;

			service.State = state;
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Releases the designer component container only on an explicit dispose, then lets the
			// base class dispose the child controls.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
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
			this.comboBoxPositivePattern = new Stimulsoft.Controls.StiComboBox();
			this.labelPositivePattern = new Stimulsoft.Controls.StiLabel();
			this.comboBoxCurrencySymbol = new Stimulsoft.Controls.StiComboBox();
			this.labelCurrencySymbol = new Stimulsoft.Controls.StiLabel();
			this.stiGroupLine1 = new Stimulsoft.Controls.StiGroupPanel();
			this.checkBoxDecimalDigits = new Stimulsoft.Controls.StiCheckBox();
			this.checkBoxDecimalSeparator = new Stimulsoft.Controls.StiCheckBox();
			this.checkBoxGroupSeparator = new Stimulsoft.Controls.StiCheckBox();
			this.checkBoxGroupSize = new Stimulsoft.Controls.StiCheckBox();
			this.checkBoxPositivePattern = new Stimulsoft.Controls.StiCheckBox();
			this.checkBoxNegativePattern = new Stimulsoft.Controls.StiCheckBox();
			this.checkBoxCurrencySymbol = new Stimulsoft.Controls.StiCheckBox();
			this.checkBoxUseAbbreviation = new Stimulsoft.Controls.StiCheckBox();
			this.checkBoxNegativeInRed = new Stimulsoft.Controls.StiCheckBox();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownGroupSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDecimalDigits)).BeginInit();
			this.SuspendLayout();
			// 
			// checkBoxUseGroupSeparator
			// 
			this.checkBoxUseGroupSeparator.BackFill = StiFill.Transparent;
			this.checkBoxUseGroupSeparator.Location = new System.Drawing.Point(0, 12);
			this.checkBoxUseGroupSeparator.Name = "checkBoxUseGroupSeparator";
			this.checkBoxUseGroupSeparator.Size = new System.Drawing.Size(256, 24);
			this.checkBoxUseGroupSeparator.TabIndex = 0;
			this.checkBoxUseGroupSeparator.Text = "Use Group Separator";
			this.checkBoxUseGroupSeparator.CheckedChanged += new System.EventHandler(this.CheckBoxUseGroupSeparator_CheckedChanged);
			// 
			// checkBoxUseLocalSetting
			// 
			this.checkBoxUseLocalSetting.BackFill = StiFill.Transparent;
			this.checkBoxUseLocalSetting.Location = new System.Drawing.Point(0, 46);
			this.checkBoxUseLocalSetting.Name = "checkBoxUseLocalSetting";
			this.checkBoxUseLocalSetting.Size = new System.Drawing.Size(256, 24);
			this.checkBoxUseLocalSetting.TabIndex = 1;
			this.checkBoxUseLocalSetting.Text = "Use Local Setting";
			this.checkBoxUseLocalSetting.CheckedChanged += new System.EventHandler(this.CheckBoxUseLocalSetting_CheckedChanged);
			// 
			// labelDecimalSeparator
			// 
			this.labelDecimalSeparator.Location = new System.Drawing.Point(0, 194);
			this.labelDecimalSeparator.Name = "labelDecimalSeparator";
			this.labelDecimalSeparator.Size = new System.Drawing.Size(148, 21);
			this.labelDecimalSeparator.TabIndex = 8;
			this.labelDecimalSeparator.Text = "DecimalSeparator";
			this.labelDecimalSeparator.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelGroupSeparator
			// 
			this.labelGroupSeparator.Location = new System.Drawing.Point(0, 228);
			this.labelGroupSeparator.Name = "labelGroupSeparator";
			this.labelGroupSeparator.Size = new System.Drawing.Size(148, 21);
			this.labelGroupSeparator.TabIndex = 11;
			this.labelGroupSeparator.Text = "GroupSeparator";
			this.labelGroupSeparator.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelGroupSize
			// 
			this.labelGroupSize.Location = new System.Drawing.Point(0, 261);
			this.labelGroupSize.Name = "labelGroupSize";
			this.labelGroupSize.Size = new System.Drawing.Size(148, 20);
			this.labelGroupSize.TabIndex = 14;
			this.labelGroupSize.Text = "GroupSize";
			this.labelGroupSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelDecimalDigits
			// 
			this.labelDecimalDigits.Location = new System.Drawing.Point(0, 161);
			this.labelDecimalDigits.Name = "labelDecimalDigits";
			this.labelDecimalDigits.Size = new System.Drawing.Size(148, 25);
			this.labelDecimalDigits.TabIndex = 5;
			this.labelDecimalDigits.Text = "DecimalDigits";
			this.labelDecimalDigits.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// numericUpDownGroupSize
			// 
			this.numericUpDownGroupSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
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
			this.numericUpDownGroupSize.Text = "1";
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
			this.numericUpDownDecimalDigits.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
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
			this.numericUpDownDecimalDigits.Text = "1";
			this.numericUpDownDecimalDigits.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownDecimalDigits.ValueChanged += new System.EventHandler(this.NumericUpDownDecimalDigits_ValueChanged);
			this.numericUpDownDecimalDigits.TextChanged += new System.EventHandler(this.NumericUpDownDecimalDigits_ValueChanged);
			// 
			// comboBoxDecimalSeparator
			// 
			this.comboBoxDecimalSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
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
			this.comboBoxGroupSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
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
			this.comboBoxNegativePattern.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxNegativePattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxNegativePattern.Items.AddRange(new object[] {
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
			this.comboBoxNegativePattern.Location = new System.Drawing.Point(168, 328);
			this.comboBoxNegativePattern.Name = "comboBoxNegativePattern";
			this.comboBoxNegativePattern.Size = new System.Drawing.Size(82, 24);
			this.comboBoxNegativePattern.TabIndex = 22;
			this.comboBoxNegativePattern.SelectedIndexChanged += new System.EventHandler(this.ComboBoxNegativePattern_SelectedIndexChanged);
			this.comboBoxNegativePattern.TextChanged += new System.EventHandler(this.ComboBoxNegativePattern_SelectedIndexChanged);
			// 
			// labelNegativePattern
			// 
			this.labelNegativePattern.Location = new System.Drawing.Point(0, 328);
			this.labelNegativePattern.Name = "labelNegativePattern";
			this.labelNegativePattern.Size = new System.Drawing.Size(148, 21);
			this.labelNegativePattern.TabIndex = 20;
			this.labelNegativePattern.Text = "NegativePattern";
			this.labelNegativePattern.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// comboBoxPositivePattern
			// 
			this.comboBoxPositivePattern.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxPositivePattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPositivePattern.Items.AddRange(new object[] {
            "$n",
            "n$",
            "$ n",
            "n $"});
			this.comboBoxPositivePattern.Location = new System.Drawing.Point(168, 294);
			this.comboBoxPositivePattern.Name = "comboBoxPositivePattern";
			this.comboBoxPositivePattern.Size = new System.Drawing.Size(82, 24);
			this.comboBoxPositivePattern.TabIndex = 19;
			this.comboBoxPositivePattern.SelectedIndexChanged += new System.EventHandler(this.ComboBoxPositivePattern_SelectedIndexChanged);
			this.comboBoxPositivePattern.TextChanged += new System.EventHandler(this.ComboBoxPositivePattern_SelectedIndexChanged);
			// 
			// labelPositivePattern
			// 
			this.labelPositivePattern.Location = new System.Drawing.Point(0, 294);
			this.labelPositivePattern.Name = "labelPositivePattern";
			this.labelPositivePattern.Size = new System.Drawing.Size(148, 21);
			this.labelPositivePattern.TabIndex = 17;
			this.labelPositivePattern.Text = "PositivePattern";
			this.labelPositivePattern.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// comboBoxCurrencySymbol
			// 
			this.comboBoxCurrencySymbol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxCurrencySymbol.Location = new System.Drawing.Point(168, 361);
			this.comboBoxCurrencySymbol.Name = "comboBoxCurrencySymbol";
			this.comboBoxCurrencySymbol.Size = new System.Drawing.Size(82, 24);
			this.comboBoxCurrencySymbol.TabIndex = 25;
			this.comboBoxCurrencySymbol.Text = "stiComboBox2";
			this.comboBoxCurrencySymbol.TextChanged += new System.EventHandler(this.ComboBoxCurrencySymbol_TextChanged);
			// 
			// labelCurrencySymbol
			// 
			this.labelCurrencySymbol.Location = new System.Drawing.Point(0, 361);
			this.labelCurrencySymbol.Name = "labelCurrencySymbol";
			this.labelCurrencySymbol.Size = new System.Drawing.Size(148, 21);
			this.labelCurrencySymbol.TabIndex = 23;
			this.labelCurrencySymbol.Text = "CurrencySymbol";
			this.labelCurrencySymbol.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// stiGroupLine1
			// 
			this.stiGroupLine1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.stiGroupLine1.Font = new System.Drawing.Font("Arial", 8.25F);
			this.stiGroupLine1.Location = new System.Drawing.Point(2, 147);
			this.stiGroupLine1.Name = "stiGroupLine1";
			this.stiGroupLine1.Size = new System.Drawing.Size(254, 8);
			this.stiGroupLine1.TabIndex = 4;
			this.stiGroupLine1.TabStop = false;
			// 
			// checkBoxDecimalDigits
			// 
			this.checkBoxDecimalDigits.BackFill = StiFill.Transparent;
			this.checkBoxDecimalDigits.Location = new System.Drawing.Point(147, 161);
			this.checkBoxDecimalDigits.Name = "checkBoxDecimalDigits";
			this.checkBoxDecimalDigits.Size = new System.Drawing.Size(19, 24);
			this.checkBoxDecimalDigits.TabIndex = 6;
			this.checkBoxDecimalDigits.Text = "  ";
			this.checkBoxDecimalDigits.CheckedChanged += new System.EventHandler(this.CheckBoxState_CheckedChanged);
			// 
			// checkBoxDecimalSeparator
			// 
			this.checkBoxDecimalSeparator.BackFill = StiFill.Transparent;
			this.checkBoxDecimalSeparator.Location = new System.Drawing.Point(147, 194);
			this.checkBoxDecimalSeparator.Name = "checkBoxDecimalSeparator";
			this.checkBoxDecimalSeparator.Size = new System.Drawing.Size(19, 24);
			this.checkBoxDecimalSeparator.TabIndex = 9;
			this.checkBoxDecimalSeparator.Text = " ";
			this.checkBoxDecimalSeparator.CheckedChanged += new System.EventHandler(this.CheckBoxState_CheckedChanged);
			// 
			// checkBoxGroupSeparator
			// 
			this.checkBoxGroupSeparator.BackFill = StiFill.Transparent;
			this.checkBoxGroupSeparator.Location = new System.Drawing.Point(147, 228);
			this.checkBoxGroupSeparator.Name = "checkBoxGroupSeparator";
			this.checkBoxGroupSeparator.Size = new System.Drawing.Size(19, 24);
			this.checkBoxGroupSeparator.TabIndex = 12;
			this.checkBoxGroupSeparator.Text = " ";
			this.checkBoxGroupSeparator.CheckedChanged += new System.EventHandler(this.CheckBoxState_CheckedChanged);
			// 
			// checkBoxGroupSize
			// 
			this.checkBoxGroupSize.BackFill = StiFill.Transparent;
			this.checkBoxGroupSize.Location = new System.Drawing.Point(147, 261);
			this.checkBoxGroupSize.Name = "checkBoxGroupSize";
			this.checkBoxGroupSize.Size = new System.Drawing.Size(19, 24);
			this.checkBoxGroupSize.TabIndex = 15;
			this.checkBoxGroupSize.Text = " ";
			this.checkBoxGroupSize.CheckedChanged += new System.EventHandler(this.CheckBoxState_CheckedChanged);
			// 
			// checkBoxPositivePattern
			// 
			this.checkBoxPositivePattern.BackFill = StiFill.Transparent;
			this.checkBoxPositivePattern.Location = new System.Drawing.Point(147, 294);
			this.checkBoxPositivePattern.Name = "checkBoxPositivePattern";
			this.checkBoxPositivePattern.Size = new System.Drawing.Size(19, 24);
			this.checkBoxPositivePattern.TabIndex = 18;
			this.checkBoxPositivePattern.Text = " ";
			this.checkBoxPositivePattern.CheckedChanged += new System.EventHandler(this.CheckBoxState_CheckedChanged);
			// 
			// checkBoxNegativePattern
			// 
			this.checkBoxNegativePattern.BackFill = StiFill.Transparent;
			this.checkBoxNegativePattern.Location = new System.Drawing.Point(147, 328);
			this.checkBoxNegativePattern.Name = "checkBoxNegativePattern";
			this.checkBoxNegativePattern.Size = new System.Drawing.Size(19, 24);
			this.checkBoxNegativePattern.TabIndex = 21;
			this.checkBoxNegativePattern.Text = " ";
			this.checkBoxNegativePattern.CheckedChanged += new System.EventHandler(this.CheckBoxState_CheckedChanged);
			// 
			// checkBoxCurrencySymbol
			// 
			this.checkBoxCurrencySymbol.BackFill = StiFill.Transparent;
			this.checkBoxCurrencySymbol.Location = new System.Drawing.Point(147, 361);
			this.checkBoxCurrencySymbol.Name = "checkBoxCurrencySymbol";
			this.checkBoxCurrencySymbol.Size = new System.Drawing.Size(19, 24);
			this.checkBoxCurrencySymbol.TabIndex = 24;
			this.checkBoxCurrencySymbol.Text = " ";
			this.checkBoxCurrencySymbol.CheckedChanged += new System.EventHandler(this.CheckBoxState_CheckedChanged);
			// 
			// checkBoxUseAbbreviation
			// 
			this.checkBoxUseAbbreviation.BackFill = StiFill.Transparent;
			this.checkBoxUseAbbreviation.Location = new System.Drawing.Point(0, 79);
			this.checkBoxUseAbbreviation.Name = "checkBoxUseAbbreviation";
			this.checkBoxUseAbbreviation.Size = new System.Drawing.Size(258, 24);
			this.checkBoxUseAbbreviation.TabIndex = 2;
			this.checkBoxUseAbbreviation.Text = "Use Abbreviation";
			this.checkBoxUseAbbreviation.CheckedChanged += new System.EventHandler(this.CheckBoxState_CheckedChanged);
			// 
			// checkBoxNegativeInRed
			// 
			this.checkBoxNegativeInRed.BackFill = StiFill.Transparent;
			this.checkBoxNegativeInRed.Location = new System.Drawing.Point(0, 112);
			this.checkBoxNegativeInRed.Name = "checkBoxNegativeInRed";
			this.checkBoxNegativeInRed.Size = new System.Drawing.Size(258, 24);
			this.checkBoxNegativeInRed.TabIndex = 3;
			this.checkBoxNegativeInRed.Text = "Negative in Red";
			this.checkBoxNegativeInRed.CheckedChanged += new System.EventHandler(this.CheckBoxState_CheckedChanged);
			// 
			// StiCurrencyEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.checkBoxNegativeInRed);
			this.Controls.Add(this.checkBoxUseAbbreviation);
			this.Controls.Add(this.checkBoxCurrencySymbol);
			this.Controls.Add(this.checkBoxNegativePattern);
			this.Controls.Add(this.checkBoxPositivePattern);
			this.Controls.Add(this.checkBoxGroupSize);
			this.Controls.Add(this.checkBoxGroupSeparator);
			this.Controls.Add(this.checkBoxDecimalSeparator);
			this.Controls.Add(this.checkBoxDecimalDigits);
			this.Controls.Add(this.stiGroupLine1);
			this.Controls.Add(this.comboBoxCurrencySymbol);
			this.Controls.Add(this.labelCurrencySymbol);
			this.Controls.Add(this.comboBoxPositivePattern);
			this.Controls.Add(this.labelPositivePattern);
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
			this.Controls.Add(this.checkBoxUseLocalSetting);
			this.Controls.Add(this.checkBoxUseGroupSeparator);
			this.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
			this.Name = "StiCurrencyEditor";
			this.Size = new System.Drawing.Size(258, 396);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownGroupSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDecimalDigits)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
