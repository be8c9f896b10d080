/*
 * A WinForms panel that edits the percentage text format held by a StiPercentageFormatService. The
 * constructor copies the service's State flags, two switches and format values into the controls
 * while the locked flag holds back the handlers. After that, each handler writes its control's
 * value straight to the service and calls InvokeUpdateSample. CheckEnabledState enables each input
 * from its flag box and the local-setting switch, and rebuilds the service's State from the eight
 * flag boxes. ApplyChanges writes every value input to the service in one pass.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Controls;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Components.TextFormats.Design {
    [ToolboxItem(false)]
    public class StiPercentageEditor : StiFormatEditor {

        // Fields
        private StiPercentageFormatService service;
        /// <summary>
        /// While true, every value handler returns before touching the service, and
        /// CheckEnabledState returns before changing Enabled or State.
        /// </summary>
        private bool locked;
        private StiLabel labelDecimalSeparator;		
        private StiComboBox comboBoxDecimalSeparator;
        private StiComboBox comboBoxGroupSeparator;
        private StiLabel labelGroupSeparator;       
        private StiLabel labelDecimalDigits;
        private StiNumericUpDown numericUpDownDecimalDigits;        
        private Stimulsoft.Controls.StiCheckBox checkBoxUseGroupSeparator;
        private Stimulsoft.Controls.StiCheckBox checkBoxUseLocalSetting;
        private StiLabel labelGroupSize;
        private StiNumericUpDown numericUpDownGroupSize;
        private StiComboBox comboBoxNegativePattern;
        private StiLabel labelNegativePattern;
        private StiComboBox comboBoxPositivePattern;
        private StiLabel labelPositivePattern;
        private StiComboBox comboBoxPercentageSymbol;
        private StiLabel labelPercentageSymbol;
        private StiGroupPanel stiGroupLine1;
        private Stimulsoft.Controls.StiCheckBox checkBoxPercentageSymbol;
        private Stimulsoft.Controls.StiCheckBox checkBoxNegativePattern;
        private Stimulsoft.Controls.StiCheckBox checkBoxPositivePattern;
        private Stimulsoft.Controls.StiCheckBox checkBoxGroupSize;
        private Stimulsoft.Controls.StiCheckBox checkBoxGroupSeparator;
        private Stimulsoft.Controls.StiCheckBox checkBoxDecimalSeparator;
        private Stimulsoft.Controls.StiCheckBox checkBoxDecimalDigits;
        private Stimulsoft.Controls.StiCheckBox checkBoxNegativeInRed;
        private System.ComponentModel.IContainer components = null;

        public StiPercentageEditor(StiPercentageFormatService service, Stimulsoft.Report.Design.StiDesignerControl designer) : base(designer) {
            this.service = service;

            // This is set before InitializeComponent wires the handlers, so the loading
            // assignments below don't write half-loaded values back into the service.
            this.locked = true;	
            this.InitializeComponent();
            // When hosted by the forms designer the constructor stops here. Controls keep their
            // designer values, and locked stays true, so the handlers do nothing.
            if (this.DesignMode) return;

            // A flag box is checked when its bit is present in State. For example, State =
            // DecimalDigits | NegativeInRed checks only those two boxes.
            this.checkBoxDecimalDigits.Checked = (this.service.State & StiTextFormatState.DecimalDigits) > 0;
            this.checkBoxDecimalSeparator.Checked = (this.service.State & StiTextFormatState.DecimalSeparator) > 0;
            this.checkBoxGroupSeparator.Checked = (this.service.State & StiTextFormatState.GroupSeparator) > 0;
            this.checkBoxGroupSize.Checked = (this.service.State & StiTextFormatState.GroupSize) > 0;
            this.checkBoxNegativePattern.Checked = (this.service.State & StiTextFormatState.NegativePattern) > 0;
            this.checkBoxPercentageSymbol.Checked = (this.service.State & StiTextFormatState.PercentageSymbol) > 0;
            this.checkBoxPositivePattern.Checked = (this.service.State & StiTextFormatState.PositivePattern) > 0;
            this.checkBoxNegativeInRed.Checked = (this.service.State & StiTextFormatState.NegativeInRed) > 0;

            // The lock is lifted so the two switches' handlers run, but they fire only if Checked
            // really changes. Turning local setting on runs its handler, which disables the inputs
            // and then re-enables those whose flag box was just loaded as checked.
            this.locked = false;
            this.checkBoxUseGroupSeparator.Checked = this.service.UseGroupSeparator;
            this.checkBoxUseLocalSetting.Checked = this.service.UseLocalSetting;
            // Locked again before the value inputs are filled, so their TextChanged and
            // ValueChanged handlers don't push each intermediate value back.
            this.locked = true;

            this.comboBoxDecimalSeparator.Text = this.service.DecimalSeparator;
            this.numericUpDownDecimalDigits.Value = (decimal)this.service.DecimalDigits;
            this.comboBoxGroupSeparator.Text = this.service.GroupSeparator;
            this.numericUpDownGroupSize.Value = (decimal)this.service.GroupSize;
            this.comboBoxPercentageSymbol.Text = this.service.Symbol;
            // The index is the pattern number in list order: 0 is "n %", 1 is "n%", 2 is "%n". The
            // negative list follows the same order with a leading minus.
            this.comboBoxPositivePattern.SelectedIndex = this.service.PositivePattern;
            this.comboBoxNegativePattern.SelectedIndex = this.service.NegativePattern;

            this.Localize();
            // Called here because the switch handler above fires only when the loaded value
            // differs from the control's initial state.
            this.CheckVisibleState();
            // Unlocked only after loading, localizing and visibility are done. From here on, user
            // edits reach the service.
            this.locked = false;
            this.DoScaling();
        }

        /// <summary>
        /// Check box captions come from StiLocalization.Get, and label captions from
        /// Loc.GetCleaned.
        /// </summary>
        private void Localize() {
            this.checkBoxUseGroupSeparator.Text = StiLocalization.Get("FormFormatEditor", "UseGroupSeparator");
            this.checkBoxUseLocalSetting.Text = StiLocalization.Get("FormFormatEditor", "UseLocalSetting");
            this.checkBoxNegativeInRed.Text = StiLocalization.Get("FormFormatEditor", "NegativeInRed");

            this.labelPercentageSymbol.Text = Loc.GetCleaned("FormFormatEditor", "PercentageSymbol");
            this.labelDecimalDigits.Text = Loc.GetCleaned("FormFormatEditor", "DecimalDigits");
            this.labelDecimalSeparator.Text = Loc.GetCleaned("FormFormatEditor", "DecimalSeparator");
            this.labelGroupSeparator.Text = Loc.GetCleaned("FormFormatEditor", "GroupSeparator");
            this.labelGroupSize.Text = Loc.GetCleaned("FormFormatEditor", "GroupSize");
            this.labelNegativePattern.Text = Loc.GetCleaned("FormFormatEditor", "NegativePattern");
            this.labelPositivePattern.Text = Loc.GetCleaned("FormFormatEditor", "PositivePattern");

            #region Items
            // BeginUpdate and EndUpdate keep the list from redrawing while it is cleared and
            // refilled with the space, point and comma choices.
            this.comboBoxGroupSeparator.BeginUpdate();
            this.comboBoxGroupSeparator.Items.Clear();
            this.comboBoxGroupSeparator.Items.AddRange(new object[] { " ", ".", ",", });
            this.comboBoxGroupSeparator.EndUpdate();
            #endregion
        }

        /// <summary>
        /// Copies only the value inputs. UseGroupSeparator, UseLocalSetting and State are written
        /// by their handlers as soon as they change.
        /// </summary>
        public override void ApplyChanges() {
            this.service.DecimalDigits = (int)this.numericUpDownDecimalDigits.Value;
            this.service.GroupSize = (int)this.numericUpDownGroupSize.Value;
            this.service.GroupSeparator = this.comboBoxGroupSeparator.Text;
            this.service.DecimalSeparator = this.comboBoxDecimalSeparator.Text;
            this.service.NegativePattern = this.comboBoxNegativePattern.SelectedIndex;
            this.service.PositivePattern = this.comboBoxPositivePattern.SelectedIndex;
            this.service.Symbol = this.comboBoxPercentageSymbol.Text;
            this.service.Symbol = this.comboBoxPercentageSymbol.Text;
        }

        #region Event handlers
        private void CheckBoxUseGroupSeparator_CheckedChanged(object sender, EventArgs e) {
            if (this.locked) return;
            this.service.UseGroupSeparator = this.checkBoxUseGroupSeparator.Checked;
            this.InvokeUpdateSample();
        }

        /// <summary>
        /// Also wired to TextChanged. The int cast drops any fraction, and the designer limits the
        /// range to 0–99.
        /// </summary>
        private void NumericUpDownDecimalDigits_ValueChanged(object sender, EventArgs e) {
            if (this.locked) return;
            this.service.DecimalDigits = (int)this.numericUpDownDecimalDigits.Value;
            this.InvokeUpdateSample();
        }

        /// <summary>
        /// Like the decimal-digits handler, this is bound to both ValueChanged and TextChanged. The
        /// designer range is 0–9.
        /// </summary>
        private void NumericUpDownGroupSize_ValueChanged(object sender, EventArgs e) {
            if (this.locked) return;
            this.service.GroupSize = (int)this.numericUpDownGroupSize.Value;
            this.InvokeUpdateSample();
        }

        /// <summary>
        /// Order matters here. All inputs are first enabled or disabled from the switch. The
        /// service flag is set next, because CheckEnabledState reads service.UseLocalSetting.
        /// CheckEnabledState runs last and re-enables inputs whose flag box is checked.
        /// </summary>
        private void CheckBoxUseLocalSetting_CheckedChanged(object sender, EventArgs e) {
            if (this.locked) return;
            this.numericUpDownDecimalDigits.Enabled = 
                this.comboBoxPercentageSymbol.Enabled =
                this.comboBoxDecimalSeparator.Enabled =
                this.comboBoxNegativePattern.Enabled =
                this.comboBoxPositivePattern.Enabled =
                this.comboBoxGroupSeparator.Enabled =
                this.numericUpDownGroupSize.Enabled = !this.checkBoxUseLocalSetting.Checked;
            this.CheckVisibleState();
            this.service.UseLocalSetting = this.checkBoxUseLocalSetting.Checked;
            this.InvokeUpdateSample();
            this.CheckEnabledState();
        }

        private void ComboBoxGroupSeparator_TextChanged(object sender, EventArgs e) {
            if (this.locked) return;
            this.service.GroupSeparator = this.comboBoxGroupSeparator.Text;
            this.InvokeUpdateSample();
        }

        private void ComboBoxDecimalSeparator_TextChanged(object sender, EventArgs e) {
            if (this.locked) return;
            this.service.DecimalSeparator = this.comboBoxDecimalSeparator.Text;
            this.InvokeUpdateSample();
        }

        /// <summary>
        /// Also bound to TextChanged. Since the list is DropDownList, its text changes only along
        /// with the selection.
        /// </summary>
        private void ComboBoxNegativePattern_SelectedIndexChanged(object sender, EventArgs e) {
            if (this.locked) return;
            this.service.NegativePattern = this.comboBoxNegativePattern.SelectedIndex;
            this.InvokeUpdateSample();
        }

        private void ComboBoxPositivePattern_SelectedIndexChanged(object sender, EventArgs e) {
            if (this.locked) return;
            this.service.PositivePattern = this.comboBoxPositivePattern.SelectedIndex;
            this.InvokeUpdateSample();
        }

        private void ComboBoxPercentageSymbol_SelectedIndexChanged(object sender, EventArgs e) {
            if (this.locked) return;
            this.service.Symbol = this.comboBoxPercentageSymbol.Text;
            this.InvokeUpdateSample();
        }

        /// <summary>
        /// The symbol box is editable, so any typed text, including an empty string, becomes the
        /// service's Symbol.
        /// </summary>
        private void ComboBoxPercentageSymbol_TextChanged(object sender, EventArgs e) {
            if (this.locked) return;
            this.service.Symbol = this.comboBoxPercentageSymbol.Text;
            this.InvokeUpdateSample();
        }

        /// <summary>
        /// Shared by all eight flag boxes, NegativeInRed included. It does no lock check of its
        /// own; CheckEnabledState makes that check, while the sample refresh always runs.
        /// </summary>
        private void CheckBoxState_CheckedChanged(object sender, EventArgs e) {
            this.CheckEnabledState();
            this.InvokeUpdateSample();
        }
        #endregion

        /// <summary>
        /// Делает размеры комбобоксов одной ширины
        /// </summary>
        private void DoScaling()
        {
            this.comboBoxNegativePattern.Width = this.comboBoxPositivePattern.Width = this.comboBoxGroupSeparator.Width;
        }

        #region Methods
        /// <summary>
        /// The seven per-field flag boxes appear only when local setting is on. NegativeInRed and
        /// the two switches are never hidden here.
        /// </summary>
        private void CheckVisibleState() {
            this.checkBoxNegativePattern.Visible =
                this.checkBoxPositivePattern.Visible = this.checkBoxPercentageSymbol.Visible =
                this.checkBoxDecimalDigits.Visible = this.checkBoxDecimalSeparator.Visible =
                this.checkBoxGroupSeparator.Visible = this.checkBoxGroupSize.Visible = this.checkBoxUseLocalSetting.Checked;
        }

        /// <summary>
        /// An input is enabled when its flag box is checked or when local setting is off. For
        /// example, with local setting on and the group-size box unchecked, the group-size input is
        /// disabled.
        /// </summary>
        private void CheckEnabledState() {
            if (this.locked) return;
            this.numericUpDownDecimalDigits.Enabled = this.checkBoxDecimalDigits.Checked || !service.UseLocalSetting;
            this.comboBoxDecimalSeparator.Enabled = this.checkBoxDecimalSeparator.Checked || !service.UseLocalSetting;
            this.comboBoxGroupSeparator.Enabled = this.checkBoxGroupSeparator.Checked || !service.UseLocalSetting;
            this.numericUpDownGroupSize.Enabled = this.checkBoxGroupSize.Checked || !service.UseLocalSetting;
            this.comboBoxPositivePattern.Enabled = this.checkBoxPositivePattern.Checked || !service.UseLocalSetting;
            this.comboBoxNegativePattern.Enabled = this.checkBoxNegativePattern.Checked || !service.UseLocalSetting;
            this.comboBoxPercentageSymbol.Enabled = this.checkBoxPercentageSymbol.Checked || !service.UseLocalSetting;

            // State is rebuilt from scratch on every call, so it always mirrors exactly the eight
            // boxes. For example, checking DecimalDigits and NegativeInRed gives DecimalDigits |
            // NegativeInRed.
            StiTextFormatState state = StiTextFormatState.None;

            if (this.checkBoxDecimalDigits.Checked) state |= StiTextFormatState.DecimalDigits;
            if (this.checkBoxDecimalSeparator.Checked) state |= StiTextFormatState.DecimalSeparator;
            if (this.checkBoxGroupSeparator.Checked) state |= StiTextFormatState.GroupSeparator;
            if (this.checkBoxGroupSize.Checked) state |= StiTextFormatState.GroupSize;
            if (this.checkBoxNegativePattern.Checked) state |= StiTextFormatState.NegativePattern;
            if (this.checkBoxPositivePattern.Checked) state |= StiTextFormatState.PositivePattern;
            if (this.checkBoxPercentageSymbol.Checked) state |= StiTextFormatState.PercentageSymbol;
            if (this.checkBoxNegativeInRed.Checked) state |= StiTextFormatState.NegativeInRed;

            this.service.State = state;
        }
        #endregion

        #region IDisposable override
        /// <summary>
        /// Disposes the components container when there is one, then lets the base class release
        /// the controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region Code generated by the designer IDE
        /// <summary>
        /// Creates, places and wires every control. This runs while locked is true, so the handlers
        /// attached here ignore the designer's initial values.
        /// </summary>
        private void InitializeComponent() {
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
			this.comboBoxPercentageSymbol = new Stimulsoft.Controls.StiComboBox();
			this.labelPercentageSymbol = new Stimulsoft.Controls.StiLabel();
			this.stiGroupLine1 = new Stimulsoft.Controls.StiGroupPanel();
			this.checkBoxPercentageSymbol = new Stimulsoft.Controls.StiCheckBox();
			this.checkBoxNegativePattern = new Stimulsoft.Controls.StiCheckBox();
			this.checkBoxPositivePattern = new Stimulsoft.Controls.StiCheckBox();
			this.checkBoxGroupSize = new Stimulsoft.Controls.StiCheckBox();
			this.checkBoxGroupSeparator = new Stimulsoft.Controls.StiCheckBox();
			this.checkBoxDecimalSeparator = new Stimulsoft.Controls.StiCheckBox();
			this.checkBoxDecimalDigits = new Stimulsoft.Controls.StiCheckBox();
			this.checkBoxNegativeInRed = new Stimulsoft.Controls.StiCheckBox();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownGroupSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDecimalDigits)).BeginInit();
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
			this.checkBoxUseLocalSetting.Size = new System.Drawing.Size(260, 24);
			this.checkBoxUseLocalSetting.TabIndex = 1;
			this.checkBoxUseLocalSetting.Text = "Use Local Setting";
			this.checkBoxUseLocalSetting.CheckedChanged += new System.EventHandler(this.CheckBoxUseLocalSetting_CheckedChanged);
			// 
			// labelDecimalSeparator
			// 
			this.labelDecimalSeparator.Location = new System.Drawing.Point(0, 159);
			this.labelDecimalSeparator.Name = "labelDecimalSeparator";
			this.labelDecimalSeparator.Size = new System.Drawing.Size(141, 21);
			this.labelDecimalSeparator.TabIndex = 7;
			this.labelDecimalSeparator.Text = "DecimalSeparator";
			this.labelDecimalSeparator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelGroupSeparator
			// 
			this.labelGroupSeparator.Location = new System.Drawing.Point(0, 192);
			this.labelGroupSeparator.Name = "labelGroupSeparator";
			this.labelGroupSeparator.Size = new System.Drawing.Size(141, 21);
			this.labelGroupSeparator.TabIndex = 10;
			this.labelGroupSeparator.Text = "GroupSeparator";
			this.labelGroupSeparator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelGroupSize
			// 
			this.labelGroupSize.Location = new System.Drawing.Point(0, 225);
			this.labelGroupSize.Name = "labelGroupSize";
			this.labelGroupSize.Size = new System.Drawing.Size(141, 20);
			this.labelGroupSize.TabIndex = 13;
			this.labelGroupSize.Text = "GroupSize";
			this.labelGroupSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelDecimalDigits
			// 
			this.labelDecimalDigits.Location = new System.Drawing.Point(0, 125);
			this.labelDecimalDigits.Name = "labelDecimalDigits";
			this.labelDecimalDigits.Size = new System.Drawing.Size(141, 18);
			this.labelDecimalDigits.TabIndex = 4;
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
			this.numericUpDownGroupSize.Location = new System.Drawing.Point(168, 225);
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
			this.numericUpDownGroupSize.TabIndex = 15;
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
			this.numericUpDownDecimalDigits.Location = new System.Drawing.Point(168, 125);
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
			this.numericUpDownDecimalDigits.TabIndex = 6;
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
			this.comboBoxDecimalSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxDecimalSeparator.Items.AddRange(new object[] {
            ".",
            ","});
			this.comboBoxDecimalSeparator.Location = new System.Drawing.Point(168, 159);
			this.comboBoxDecimalSeparator.Name = "comboBoxDecimalSeparator";
			this.comboBoxDecimalSeparator.Size = new System.Drawing.Size(82, 24);
			this.comboBoxDecimalSeparator.TabIndex = 9;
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
			this.comboBoxGroupSeparator.Location = new System.Drawing.Point(168, 192);
			this.comboBoxGroupSeparator.Name = "comboBoxGroupSeparator";
			this.comboBoxGroupSeparator.Size = new System.Drawing.Size(82, 24);
			this.comboBoxGroupSeparator.TabIndex = 12;
			this.comboBoxGroupSeparator.Text = "stiComboBox2";
			this.comboBoxGroupSeparator.TextChanged += new System.EventHandler(this.ComboBoxGroupSeparator_TextChanged);
			// 
			// comboBoxNegativePattern
			// 
			this.comboBoxNegativePattern.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxNegativePattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxNegativePattern.Items.AddRange(new object[] {
            "-n %",
            "-n%",
            "-%n"});
			this.comboBoxNegativePattern.Location = new System.Drawing.Point(168, 292);
			this.comboBoxNegativePattern.Name = "comboBoxNegativePattern";
			this.comboBoxNegativePattern.Size = new System.Drawing.Size(82, 24);
			this.comboBoxNegativePattern.TabIndex = 21;
			this.comboBoxNegativePattern.SelectedIndexChanged += new System.EventHandler(this.ComboBoxNegativePattern_SelectedIndexChanged);
			this.comboBoxNegativePattern.TextChanged += new System.EventHandler(this.ComboBoxNegativePattern_SelectedIndexChanged);
			// 
			// labelNegativePattern
			// 
			this.labelNegativePattern.Location = new System.Drawing.Point(0, 292);
			this.labelNegativePattern.Name = "labelNegativePattern";
			this.labelNegativePattern.Size = new System.Drawing.Size(141, 21);
			this.labelNegativePattern.TabIndex = 19;
			this.labelNegativePattern.Text = "NegativePattern";
			this.labelNegativePattern.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxPositivePattern
			// 
			this.comboBoxPositivePattern.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxPositivePattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPositivePattern.Items.AddRange(new object[] {
            "n %",
            "n%",
            "%n"});
			this.comboBoxPositivePattern.Location = new System.Drawing.Point(168, 258);
			this.comboBoxPositivePattern.Name = "comboBoxPositivePattern";
			this.comboBoxPositivePattern.Size = new System.Drawing.Size(82, 24);
			this.comboBoxPositivePattern.TabIndex = 18;
			this.comboBoxPositivePattern.SelectedIndexChanged += new System.EventHandler(this.ComboBoxPositivePattern_SelectedIndexChanged);
			this.comboBoxPositivePattern.TextChanged += new System.EventHandler(this.ComboBoxPositivePattern_SelectedIndexChanged);
			// 
			// labelPositivePattern
			// 
			this.labelPositivePattern.Location = new System.Drawing.Point(0, 258);
			this.labelPositivePattern.Name = "labelPositivePattern";
			this.labelPositivePattern.Size = new System.Drawing.Size(141, 21);
			this.labelPositivePattern.TabIndex = 16;
			this.labelPositivePattern.Text = "PositivePattern";
			this.labelPositivePattern.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxPercentageSymbol
			// 
			this.comboBoxPercentageSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxPercentageSymbol.Items.AddRange(new object[] {
            "",
            "%"});
			this.comboBoxPercentageSymbol.Location = new System.Drawing.Point(168, 325);
			this.comboBoxPercentageSymbol.Name = "comboBoxPercentageSymbol";
			this.comboBoxPercentageSymbol.Size = new System.Drawing.Size(82, 24);
			this.comboBoxPercentageSymbol.TabIndex = 24;
			this.comboBoxPercentageSymbol.Text = "stiComboBox2";
			this.comboBoxPercentageSymbol.TextChanged += new System.EventHandler(this.ComboBoxPercentageSymbol_TextChanged);
			// 
			// labelPercentageSymbol
			// 
			this.labelPercentageSymbol.Location = new System.Drawing.Point(0, 325);
			this.labelPercentageSymbol.Name = "labelPercentageSymbol";
			this.labelPercentageSymbol.Size = new System.Drawing.Size(141, 21);
			this.labelPercentageSymbol.TabIndex = 22;
			this.labelPercentageSymbol.Text = "PercentageSymbol";
			this.labelPercentageSymbol.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// stiGroupLine1
			// 
			this.stiGroupLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.stiGroupLine1.Location = new System.Drawing.Point(2, 112);
			this.stiGroupLine1.Name = "stiGroupLine1";
			this.stiGroupLine1.Size = new System.Drawing.Size(258, 8);
			this.stiGroupLine1.TabIndex = 3;
			this.stiGroupLine1.TabStop = false;
			// 
			// checkBoxPercentageSymbol
			// 
			this.checkBoxPercentageSymbol.BackFill = Stimulsoft.Controls.StiFill.Transparent;
			this.checkBoxPercentageSymbol.Location = new System.Drawing.Point(147, 325);
			this.checkBoxPercentageSymbol.Name = "checkBoxPercentageSymbol";
			this.checkBoxPercentageSymbol.Size = new System.Drawing.Size(19, 24);
			this.checkBoxPercentageSymbol.TabIndex = 23;
			this.checkBoxPercentageSymbol.Text = " ";
			this.checkBoxPercentageSymbol.CheckedChanged += new System.EventHandler(this.CheckBoxState_CheckedChanged);
			// 
			// checkBoxNegativePattern
			// 
			this.checkBoxNegativePattern.BackFill = Stimulsoft.Controls.StiFill.Transparent;
			this.checkBoxNegativePattern.Location = new System.Drawing.Point(147, 292);
			this.checkBoxNegativePattern.Name = "checkBoxNegativePattern";
			this.checkBoxNegativePattern.Size = new System.Drawing.Size(19, 24);
			this.checkBoxNegativePattern.TabIndex = 20;
			this.checkBoxNegativePattern.Text = " ";
			this.checkBoxNegativePattern.CheckedChanged += new System.EventHandler(this.CheckBoxState_CheckedChanged);
			// 
			// checkBoxPositivePattern
			// 
			this.checkBoxPositivePattern.BackFill = Stimulsoft.Controls.StiFill.Transparent;
			this.checkBoxPositivePattern.Location = new System.Drawing.Point(147, 258);
			this.checkBoxPositivePattern.Name = "checkBoxPositivePattern";
			this.checkBoxPositivePattern.Size = new System.Drawing.Size(19, 24);
			this.checkBoxPositivePattern.TabIndex = 17;
			this.checkBoxPositivePattern.Text = " ";
			this.checkBoxPositivePattern.CheckedChanged += new System.EventHandler(this.CheckBoxState_CheckedChanged);
			// 
			// checkBoxGroupSize
			// 
			this.checkBoxGroupSize.BackFill = Stimulsoft.Controls.StiFill.Transparent;
			this.checkBoxGroupSize.Location = new System.Drawing.Point(147, 225);
			this.checkBoxGroupSize.Name = "checkBoxGroupSize";
			this.checkBoxGroupSize.Size = new System.Drawing.Size(19, 24);
			this.checkBoxGroupSize.TabIndex = 14;
			this.checkBoxGroupSize.Text = " ";
			this.checkBoxGroupSize.CheckedChanged += new System.EventHandler(this.CheckBoxState_CheckedChanged);
			// 
			// checkBoxGroupSeparator
			// 
			this.checkBoxGroupSeparator.BackFill = Stimulsoft.Controls.StiFill.Transparent;
			this.checkBoxGroupSeparator.Location = new System.Drawing.Point(147, 192);
			this.checkBoxGroupSeparator.Name = "checkBoxGroupSeparator";
			this.checkBoxGroupSeparator.Size = new System.Drawing.Size(19, 24);
			this.checkBoxGroupSeparator.TabIndex = 11;
			this.checkBoxGroupSeparator.Text = " ";
			this.checkBoxGroupSeparator.CheckedChanged += new System.EventHandler(this.CheckBoxState_CheckedChanged);
			// 
			// checkBoxDecimalSeparator
			// 
			this.checkBoxDecimalSeparator.BackFill = Stimulsoft.Controls.StiFill.Transparent;
			this.checkBoxDecimalSeparator.Location = new System.Drawing.Point(147, 159);
			this.checkBoxDecimalSeparator.Name = "checkBoxDecimalSeparator";
			this.checkBoxDecimalSeparator.Size = new System.Drawing.Size(19, 24);
			this.checkBoxDecimalSeparator.TabIndex = 8;
			this.checkBoxDecimalSeparator.Text = " ";
			this.checkBoxDecimalSeparator.CheckedChanged += new System.EventHandler(this.CheckBoxState_CheckedChanged);
			// 
			// checkBoxDecimalDigits
			// 
			this.checkBoxDecimalDigits.BackFill = Stimulsoft.Controls.StiFill.Transparent;
			this.checkBoxDecimalDigits.Location = new System.Drawing.Point(147, 125);
			this.checkBoxDecimalDigits.Name = "checkBoxDecimalDigits";
			this.checkBoxDecimalDigits.Size = new System.Drawing.Size(19, 24);
			this.checkBoxDecimalDigits.TabIndex = 5;
			this.checkBoxDecimalDigits.Text = " ";
			this.checkBoxDecimalDigits.CheckedChanged += new System.EventHandler(this.CheckBoxState_CheckedChanged);
			// 
			// checkBoxNegativeInRed
			// 
			this.checkBoxNegativeInRed.BackFill = Stimulsoft.Controls.StiFill.Transparent;
			this.checkBoxNegativeInRed.Location = new System.Drawing.Point(0, 79);
			this.checkBoxNegativeInRed.Name = "checkBoxNegativeInRed";
			this.checkBoxNegativeInRed.Size = new System.Drawing.Size(258, 24);
			this.checkBoxNegativeInRed.TabIndex = 2;
			this.checkBoxNegativeInRed.Text = "Negative in Red";
			this.checkBoxNegativeInRed.CheckedChanged += new System.EventHandler(this.CheckBoxState_CheckedChanged);
			// 
			// StiPercentageEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.checkBoxNegativeInRed);
			this.Controls.Add(this.checkBoxPercentageSymbol);
			this.Controls.Add(this.checkBoxNegativePattern);
			this.Controls.Add(this.checkBoxPositivePattern);
			this.Controls.Add(this.checkBoxGroupSize);
			this.Controls.Add(this.checkBoxGroupSeparator);
			this.Controls.Add(this.checkBoxDecimalSeparator);
			this.Controls.Add(this.checkBoxDecimalDigits);
			this.Controls.Add(this.stiGroupLine1);
			this.Controls.Add(this.comboBoxPercentageSymbol);
			this.Controls.Add(this.labelPercentageSymbol);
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
			this.Name = "StiPercentageEditor";
			this.Size = new System.Drawing.Size(258, 360);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownGroupSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDecimalDigits)).EndInit();
			this.ResumeLayout(false);

        }
        #endregion
    }
}
