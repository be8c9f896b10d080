/*
 * Provides a small in-place designer window for a gauge, where the user picks the gauge type, its
 * calculation mode with an optional minimum and maximum, and the expression that drives its
 * indicators. Each change is written straight to the live gauge, and the designer is refreshed so
 * the result shows at once. A clone of the gauge is taken when the form opens. Closing without OK
 * swaps that clone back into the parent container, which undoes every edit. The lockInit flag
 * keeps the change handlers quiet while the constructor loads the controls from the gauge.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Gauge.Helpers;
using Stimulsoft.Report.Help;
namespace Stimulsoft.Report.Design.Gauge;

public class StiGaugeEditorFormV2 : StiInplaceToolForm
{
    #region Properties
    /// <summary>
    /// The form cannot be resized by the user; CalculateWindowHeight sets its size from the heights
    /// of the docked panels.
    /// </summary>
    public override bool AllowResize => false;

    internal StiDesignerControl DesignerControl { get; private set; }

    /// <summary>
    /// Reads the expression from the first indicator on the first scale, so at least one indicator
    /// must exist there. Writing sets the same expression on every indicator of that scale and
    /// resets each cached ValueObj to 0.
    /// </summary>
    private string IndicatorColumn
    {
        get
        {
            var indicator = gauge.Scales[0].Items
                .ToArray()
                .FirstOrDefault(x => x is StiIndicatorBase) as StiIndicatorBase;

            return indicator.Value.Value;
        }
        set
        {
            var indicators = gauge.Scales[0].Items
                .ToArray()
                .Where(x => x is StiIndicatorBase);

            foreach (var item in indicators)
            {
                var indicatorBase = (StiIndicatorBase)item;
                indicatorBase.Value.Value = value;
                indicatorBase.ValueObj = 0f;
            }
        }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Rebuilding the mode list clears its selection to -1, so the previous index is saved first
    /// and restored afterwards. This keeps Auto at index 0 and Custom at index 1, the order the
    /// constructor relies on.
    /// </summary>
    public override void Localize()
    {
        Text = Base.Localization.Loc.Get("Components", "StiGauge");
        labelValue.Text = Base.Localization.Loc.Get("PropertyMain", "Value");
        labelType.Text = Base.Localization.Loc.Get("PropertyMain", "Type");
        labelCalculationMode.Text = Base.Localization.Loc.Get("PropertyMain", "Mode");
        // Cyrillic locales take their low and high bound captions from the filter enum strings
        // instead of the main Minimum and Maximum strings.
        labelMinimum.Text = Base.Localization.Loc.IsCyrillic ? Base.Localization.Loc.GetEnum("StiFilterItemValueLow") : Base.Localization.Loc.GetMain("Minimum");
        labelMaximum.Text = Base.Localization.Loc.IsCyrillic ? Base.Localization.Loc.GetEnum("StiFilterItemValueHigh") : Base.Localization.Loc.GetMain("Maximum");
        toolTip.SetToolTip(buttonFullCircular, Base.Localization.Loc.Get("PropertyEnum", "StiGaugeTypeFullCircular"));
        toolTip.SetToolTip(buttonHalfCircular, Base.Localization.Loc.Get("PropertyEnum", "StiGaugeTypeHalfCircular"));
        toolTip.SetToolTip(buttonLinear, Base.Localization.Loc.Get("PropertyEnum", "StiGaugeTypeLinear"));
        toolTip.SetToolTip(buttonHorizontalLinear, Base.Localization.Loc.GetEnum("StiGaugeTypeHorizontalLinear"));
        toolTip.SetToolTip(buttonBullet, Base.Localization.Loc.GetEnum("StiGaugeTypeBullet"));

        var selectedIndex = comboBoxCalculationMode.SelectedIndex;
        comboBoxCalculationMode.BeginUpdate();
        comboBoxCalculationMode.Items.Clear();
        comboBoxCalculationMode.Items.Add(Base.Localization.Loc.Get("PropertyEnum", "StiGaugeCalculationModeAuto"));
        comboBoxCalculationMode.Items.Add(Base.Localization.Loc.Get("PropertyEnum", "StiGaugeCalculationModeCustom"));
        comboBoxCalculationMode.EndUpdate();
        comboBoxCalculationMode.SelectedIndex = selectedIndex;
        // Ampersands are removed so the captions show no mnemonic marker.
        btOk.Text = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
        btCancel.Text = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
    }

    /// <summary>
    /// Applies DPI-scaled sizes and positions to the fixed layout and loads the button images. The
    /// type buttons are always 26 by 26 scaled units.
    /// </summary>
    public override void DoScaling()
    {
        buttonBullet.Size = new Size(StiScale.XXI(26d), StiScale.YYI(26d));
        buttonHorizontalLinear.Size = new Size(StiScale.XXI(26d), StiScale.YYI(26d));
        buttonLinear.Size = new Size(StiScale.XXI(26d), StiScale.YYI(26d));
        buttonHalfCircular.Size = new Size(StiScale.XXI(26d), StiScale.YYI(26d));
        buttonFullCircular.Size = new Size(StiScale.XXI(26d), StiScale.YYI(26d));

        panelType.Size = new Size(StiScale.XXI(289d), StiScale.YYI(36d));
        // Shifts the maximum box 3 scaled units to the left of its current position on each call.
        numericMaximum.Location = new Point(numericMaximum.Location.X - StiScale.XXI(3d), numericMaximum.Location.Y);
        numericMaximum.Size = new Size(StiScale.XXI(75d), StiScale.YYI(20d));
        numericMinimum.Size = new Size(StiScale.XXI(75d), StiScale.YYI(20d));
        labelMaximum.Size = new Size(StiScale.XXI(75d), StiScale.YYI(17d));
        labelMinimum.Size = new Size(StiScale.XXI(75d), StiScale.YYI(17d));


        panelFooter.Size = new Size(StiScale.XXI(289d), StiScale.YYI(46d));
        btOk.Size = new Size(StiScale.XXI(75d), StiScale.YYI(24d));
        btOk.Location = new Point(StiScale.XXI(133d), StiScale.YYI(12d));
        btCancel.Size = new Size(StiScale.XXI(75d), StiScale.YYI(24d));
        btCancel.Location = new Point(StiScale.XXI(214d), StiScale.YYI(12d));
        textBoxExpression.ButtonBitmap = StiReportDesignImages.Actions.EditSmall();
        buttonFullCircular.Image = StiReportDesignImages.Gauge.RadialBar();
        buttonHalfCircular.Image = StiReportDesignImages.Gauge.HalfDonuts();
        buttonLinear.Image = StiReportDesignImages.Gauge.VerticalLinear();
        buttonHorizontalLinear.Image = StiReportDesignImages.Gauge.HorizontalLinear();
        buttonBullet.Image = StiReportDesignImages.Gauge.Bullet();
    }
    #endregion

    #region Fields
    /// <summary>
    /// The gauge being edited live; all handlers write to it directly.
    /// </summary>
    private StiGauge gauge;
    /// <summary>
    /// Snapshot taken in the constructor, before any V2 initialisation; it is restored on any close
    /// other than OK.
    /// </summary>
    private StiGauge cloneGauge;
    /// <summary>
    /// While true, the value, mode and type handlers return at once, so loading the controls does
    /// not write back into the gauge.
    /// </summary>
    private bool lockInit = false;
    /// <summary>
    /// Set only by the OK button; This_FormClosed reads it to decide whether the edits are kept.
    /// </summary>
    private bool dialogResult;

    private IContainer components;
    private StiPanel panelMode;
    private ToolTip toolTip;
    private StiLabel labelCalculationMode;
    private StiNumericUpDown numericMaximum;
    private StiNumericUpDown numericMinimum;
    private StiLabel labelMaximum;
    private StiLabel labelMinimum;
    private StiLabel label1;
    private StiComboBox comboBoxCalculationMode;
    private StiLabel labelValue;
    private StiPanel panelType;
    private StiLabel labelType;
    private StiOperationRadioButton buttonHalfCircular;
    private StiOperationRadioButton buttonFullCircular;
    private StiOperationRadioButton buttonLinear;
    private StiOperationRadioButton buttonHorizontalLinear;
    private StiOperationRadioButton buttonBullet;
    private StiPanel panelValue;
    private StiButtonPanel panelFooter;
    private StiButton btOk;
    private StiButton btCancel;
    private StiEditBox textBoxExpression;
    private StiToolButton separatorButtons;
    #endregion

    /// <summary>
    /// The clone is taken before the gauge is converted to V2, so a cancel restores the gauge as it
    /// was when the editor opened. lockInit stays true until every control has been filled, which
    /// stops the handlers from firing during setup.
    /// </summary>
    public StiGaugeEditorFormV2(StiGauge gauge)
    {
        lockInit = true;
        this.DoubleBuffered = true;
        this.InitializeComponent();
        this.gauge = gauge;
        this.cloneGauge = (StiGauge)gauge.Clone();

        this.DesignerControl = gauge.Report.Designer.DesignerControl as StiDesignerControl;

        if (StiOptions.Appearance.ShowFormsHelp)
            HelpButton = true;
        if (!this.MinimumSize.IsEmpty)
            Size = this.MinimumSize;

        Localize();

        // Gauges not yet in V2 form get rebuilt for their current type before their scale values
        // are read.
        if (!StiGaugeV2InitHelper.IsGaugeV2(this.gauge))
            StiGaugeV2InitHelper.Init(this.gauge, this.gauge.Type, true, false);

        var scale = this.gauge.Scales[0];
        numericMinimum.Value = (decimal)scale.Minimum;
        numericMaximum.Value = (decimal)scale.Maximum;
        // Any mode other than Auto selects the Custom entry at index 1.
        comboBoxCalculationMode.SelectedIndex = this.gauge.CalculationMode != StiGaugeCalculationMode.Auto ? 1 : 0;
        // modeCustom is true when the mode is Auto. In that case the minimum and maximum editors
        // are hidden and the mode panel shrinks to the combo row.
        bool modeCustom = this.gauge.CalculationMode == StiGaugeCalculationMode.Auto;
        // Normalises every mode that is not Auto to Custom.
        this.gauge.CalculationMode = modeCustom ? StiGaugeCalculationMode.Auto : StiGaugeCalculationMode.Custom;
        panelMode.Height = !modeCustom ? numericMaximum.Bottom + StiScaleUI.I12 : comboBoxCalculationMode.Bottom + StiScaleUI.I12 + base.Padding.Bottom;
        numericMaximum.Visible = !modeCustom;
        numericMinimum.Visible = !modeCustom;
        labelMaximum.Visible = !modeCustom;
        labelMinimum.Visible = !modeCustom;

        // Any type without a matching button falls back to the vertical linear button.
        if (this.gauge.Type == StiGaugeType.FullCircular)
            buttonFullCircular.Checked = true;
        else if (this.gauge.Type == StiGaugeType.HalfCircular)
            buttonHalfCircular.Checked = true;
        else if (this.gauge.Type == StiGaugeType.Bullet)
            buttonBullet.Checked = true;
        else if (this.gauge.Type == StiGaugeType.HorizontalLinear)
            buttonHorizontalLinear.Checked = true;
        else
            buttonLinear.Checked = true;
        this.lockInit = false;

        // An empty expression leaves the text box as it is.
        string indicatorExpression = this.IndicatorColumn;
        if (!string.IsNullOrEmpty(indicatorExpression))
            textBoxExpression.Text = indicatorExpression;
        textBoxExpression.LostFocus += TextBoxExpression_LostFocus;
        textBoxExpression.KeyDown += TextBoxExpression_KeyDown;

        // Runs after the mode panel height is set, because that height is part of the client
        // height.
        this.CalculateWindowHeight();
        textBoxExpression.Focus();
        this.DoScaling();
    }

    /// <summary>
    /// Client height is the sum of the four docked panels. For example, footer 46, type 36, mode 40
    /// and value 60 give 182. The width is fixed at 302 scaled units.
    /// </summary>
    protected override void CalculateWindowHeight()
    {
        var height = this.panelFooter.Height + this.panelType.Height + this.panelMode.Height + this.panelValue.Height;

        this.ClientSize = new Size(StiScaleUI.XXI(302d), height);
    }
    #region Handlers
    private void This_Load(object sender, EventArgs e)
    {
        textBoxExpression.Focus();
    }

    private void This_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Escape)
        {
            e.Handled = true;
            Close();
        }
    }

    /// <summary>
    /// Runs on every close path: OK, Cancel, Escape and the window close box.
    /// </summary>
    private void This_FormClosed(object sender, FormClosedEventArgs e)
    {
        if (dialogResult)
            return;

        // A gauge with no parent cannot be swapped back, so the edits stay and no refresh happens.
        var container = this.gauge.Parent;
        if (container is null)
            return;

        // The clone goes in at the same index, so the order of the components is kept. If the
        // gauge is not found, nothing is replaced, but the designer is still refreshed.
        int index = container.Components.IndexOf(this.gauge);
        if (index != -1)
        {
            container.Components.RemoveAt(index);
            container.Components.Insert(index, this.cloneGauge);
            // The designer gives a gauge the V2 mode before this editor opens (StiGaugeDesigner).
            this.cloneGauge.Mode = StiScaleMode.V2;
        }

        this.DesignerControl.Refresh();
    }

    private void This_OkClick(object sender, EventArgs e)
    {
        // The flag is set before Close so that This_FormClosed keeps the edits.
        dialogResult = true;
        Close();
    }

    private void This_CancelClick(object sender, EventArgs e)
    {
        Close();
    }

    private void This_HelpButtonClicked(object sender, CancelEventArgs e)
    {
        StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.SimpleGauge);
    }

    /// <summary>
    /// Enter applies the typed expression and refreshes only when the text differs from the current
    /// indicator expression.
    /// </summary>
    private void TextBoxExpression_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Enter)
        {
            e.Handled = true;
            if (this.IndicatorColumn != textBoxExpression.Text)
            {
                this.IndicatorColumn = textBoxExpression.Text;
                this.DesignerControl.Refresh();
            }
        }
    }

    /// <summary>
    /// Losing focus commits the expression the same way as Enter.
    /// </summary>
    private void TextBoxExpression_LostFocus(object sender, EventArgs e)
    {
        if (this.IndicatorColumn != textBoxExpression.Text)
        {
            this.IndicatorColumn = textBoxExpression.Text;
            this.DesignerControl.Refresh();
        }
    }

    /// <summary>
    /// A minimum that is not below the scale maximum is rejected by putting the box back to the
    /// current scale minimum. For example, with a scale of 0 to 100, typing 150 reverts the box to
    /// 0. That reset raises this event again and rewrites the same valid value.
    /// </summary>
    private void NumericMinimum_ValueChanged(object sender, EventArgs e)
    {
        if (lockInit)
            return;

        var scale = this.gauge.Scales[0];

        if (numericMinimum.Value >= (decimal)scale.Maximum)
        {
            numericMinimum.Value = (decimal)scale.Minimum;
            return;
        }

        // The scale stores a float and the gauge stores a decimal, so both are updated to keep
        // them in step.
        scale.Minimum = (float)numericMinimum.Value;
        this.gauge.Minimum = numericMinimum.Value;
        this.DesignerControl.Refresh();
    }

    /// <summary>
    /// Mirrors the minimum check. With a scale of 0 to 100, typing -5 reverts the box to 100,
    /// because the maximum must stay above the scale minimum.
    /// </summary>
    private void NumericMaximum_ValueChanged(object sender, EventArgs e)
    {
        if (lockInit)
            return;

        var scale = this.gauge.Scales[0];

        if (numericMaximum.Value <= (decimal)scale.Minimum)
        {
            numericMaximum.Value = (decimal)scale.Maximum;
            return;
        }

        scale.Maximum = (float)numericMaximum.Value;
        this.gauge.Maximum = numericMaximum.Value;
        this.DesignerControl.Refresh();
    }

    /// <summary>
    /// Decides the mode by comparing the selected text with the localized Auto caption. It then
    /// resizes the mode panel, shows or hides the bound editors, and sets the range. Auto takes the
    /// default range for the gauge type from GetScaleMinMax; Custom takes the numbers in the two
    /// boxes.
    /// </summary>
    private void ComboBoxCalculationMode_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (lockInit)
            return;

        bool modeCustom = (string)this.comboBoxCalculationMode?.SelectedItem == Loc.Get("PropertyEnum", "StiGaugeCalculationModeAuto");
        gauge.CalculationMode = modeCustom ? StiGaugeCalculationMode.Auto : StiGaugeCalculationMode.Custom;
        panelMode.Height = !modeCustom ? numericMaximum.Bottom + StiScaleUI.I12 : comboBoxCalculationMode.Bottom + StiScaleUI.I12 + base.Padding.Bottom;
        numericMaximum.Visible = !modeCustom;
        numericMinimum.Visible = !modeCustom;
        labelMaximum.Visible = !modeCustom;
        labelMinimum.Visible = !modeCustom;

        var scale = gauge.Scales[0];
        if (modeCustom)
        {
            StiGaugeV2InitHelper.GetScaleMinMax(gauge.Type, out float min, out float max);
            gauge.Minimum = (decimal)min;
            gauge.Maximum = (decimal)max;
            scale.Minimum = min;
            scale.Maximum = max;
        }
        else
        {
            gauge.Minimum = numericMinimum.Value;
            gauge.Maximum = numericMaximum.Value;
            scale.Minimum = (float)numericMinimum.Value;
            scale.Maximum = (float)numericMaximum.Value;
        }

        // The mode panel height changed, so the window height is recalculated.
        CalculateWindowHeight();
        this.DesignerControl.Refresh();
    }

    /// <summary>
    /// Radio buttons raise CheckedChanged both when unchecked and when checked. The early return on
    /// the unchecked button means the gauge is rebuilt once per switch.
    /// </summary>
    private void ButtonGaugeType_CheckedChanged(object sender, EventArgs e)
    {
        if (this.lockInit)
            return;

        var rb = (RadioButton)sender;
        if (!rb.Checked)
            return;

        // Full circular is the fallback when none of the other four buttons is checked.
        StiGaugeType newType = StiGaugeType.FullCircular;
        if (buttonHalfCircular.Checked)
            newType = StiGaugeType.HalfCircular;
        else if (buttonLinear.Checked)
            newType = StiGaugeType.Linear;
        else if (buttonHorizontalLinear.Checked)
            newType = StiGaugeType.HorizontalLinear;
        else if (buttonBullet.Checked)
            newType = StiGaugeType.Bullet;

        this.gauge.Type = newType;

        // Re-initialising rebuilds the scale and its indicators for the new type.
        StiGaugeV2InitHelper.Init(this.gauge, newType, true, false);

        // The rebuilt indicators lose the expression, so the text box value is written to them
        // again.
        this.IndicatorColumn = textBoxExpression.Text;

        // The range is applied again to the rebuilt scale using the same rules as the mode
        // handler: the type default in Auto, and the box values in Custom.
        bool modeCustom = (string)this.comboBoxCalculationMode?.SelectedItem == Loc.Get("PropertyEnum", "StiGaugeCalculationModeAuto");
        gauge.CalculationMode = modeCustom ? StiGaugeCalculationMode.Auto : StiGaugeCalculationMode.Custom;

        var scale = gauge.Scales[0];
        if (modeCustom)
        {
            StiGaugeV2InitHelper.GetScaleMinMax(gauge.Type, out float min, out float max);
            gauge.Minimum = (decimal)min;
            gauge.Maximum = (decimal)max;
            scale.Minimum = min;
            scale.Maximum = max;
        }
        else
        {
            gauge.Minimum = numericMinimum.Value;
            gauge.Maximum = numericMaximum.Value;
            scale.Minimum = (float)numericMinimum.Value;
            scale.Maximum = (float)numericMaximum.Value;
        }

        this.DesignerControl.Refresh();
    }

    private void ButtonExpressionMenu_Click(object sender, EventArgs e)
    {
        // The expression dialog works on a copy of the text: the gauge changes only on OK.
        string expression = this.textBoxExpression.Text;
        // After OK, both the text box and the indicators take the edited expression. No designer
        // refresh follows here, unlike the Enter and focus-loss paths.
        if (StiTextEditor.EditText(this.gauge.Report, ref expression, StiCodeEditorMode.EditorExpression) == DialogResult.OK)
        {
            this.textBoxExpression.Text = expression;
            this.IndicatorColumn = expression;
        }
    }
    #endregion

    #region Dispose
    /// <summary>
    /// Disposes the components container, which owns the tooltip, before the base form cleanup.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #endregion

    #region Designer generated code
    /// <summary>
    /// Builds the four docked panels and wires the handlers. The mode, value and type handlers
    /// check lockInit, which the constructor sets before this call. OK and Cancel are also the
    /// form's Accept and Cancel buttons, so Enter and Escape close the form through the same click
    /// handlers.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.panelMode = new Stimulsoft.Controls.StiPanel();
        this.label1 = new Stimulsoft.Controls.StiLabel();
        this.numericMaximum = new Stimulsoft.Controls.StiNumericUpDown();
        this.numericMinimum = new Stimulsoft.Controls.StiNumericUpDown();
        this.labelMaximum = new Stimulsoft.Controls.StiLabel();
        this.labelMinimum = new Stimulsoft.Controls.StiLabel();
        this.labelCalculationMode = new Stimulsoft.Controls.StiLabel();
        this.comboBoxCalculationMode = new Stimulsoft.Controls.StiComboBox();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.labelValue = new Stimulsoft.Controls.StiLabel();
        this.panelType = new Stimulsoft.Controls.StiPanel();
        this.labelType = new Stimulsoft.Controls.StiLabel();
        this.buttonBullet = new Stimulsoft.Controls.StiOperationRadioButton();
        this.buttonHorizontalLinear = new Stimulsoft.Controls.StiOperationRadioButton();
        this.buttonLinear = new Stimulsoft.Controls.StiOperationRadioButton();
        this.buttonHalfCircular = new Stimulsoft.Controls.StiOperationRadioButton();
        this.buttonFullCircular = new Stimulsoft.Controls.StiOperationRadioButton();
        this.panelValue = new Stimulsoft.Controls.StiPanel();
        this.textBoxExpression = new Stimulsoft.Controls.StiEditBox();
        this.panelFooter = new Stimulsoft.Controls.StiButtonPanel();
        this.btOk = new Stimulsoft.Controls.StiButton();
        this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
        this.btCancel = new Stimulsoft.Controls.StiButton();

        base.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);

        this.panelMode.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.numericMaximum)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericMinimum)).BeginInit();
        this.panelType.SuspendLayout();
        this.panelValue.SuspendLayout();
        this.panelFooter.SuspendLayout();
        this.SuspendLayout();

        this.panelMode.Controls.Add(this.label1);
        this.panelMode.Controls.Add(this.numericMaximum);
        this.panelMode.Controls.Add(this.numericMinimum);
        this.panelMode.Controls.Add(this.labelMaximum);
        this.panelMode.Controls.Add(this.labelMinimum);
        this.panelMode.Controls.Add(this.labelCalculationMode);
        this.panelMode.Controls.Add(this.comboBoxCalculationMode);
        this.panelMode.Dock = System.Windows.Forms.DockStyle.Top;
        this.panelMode.Location = new System.Drawing.Point(0, 194);
        this.panelMode.Margin = new System.Windows.Forms.Padding(4);
        this.panelMode.Name = "panelMode";
        this.panelMode.Size = new System.Drawing.Size(646, 164);
        this.panelMode.TabIndex = 2;
        // 
        // label1
        // 
        this.label1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.label1.Location = new System.Drawing.Point(366, 119);
        this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(26, 38);
        this.label1.TabIndex = 6;
        this.label1.Text = "-";
        this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // numericMaximum
        // 
        this.numericMaximum.Location = new System.Drawing.Point(400, 115);
        this.numericMaximum.Margin = new System.Windows.Forms.Padding(4);
        this.numericMaximum.Maximum = new decimal(new int[] {
            -1,
            -1,
            -1,
            0});
        this.numericMaximum.Minimum = new decimal(new int[] {
            -1,
            -1,
            -1,
            -2147483648});
        this.numericMaximum.Name = "numericMaximum";
        this.numericMaximum.Size = new System.Drawing.Size(150, 48);
        this.numericMaximum.TabIndex = 5;
        this.numericMaximum.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
        this.numericMaximum.ValueChanged += this.NumericMaximum_ValueChanged;
        // 
        // numericMinimum
        // 
        this.numericMinimum.Location = new System.Drawing.Point(200, 115);
        this.numericMinimum.Margin = new System.Windows.Forms.Padding(4);
        this.numericMinimum.Maximum = new decimal(new int[] {
            -1,
            -1,
            -1,
            0});
        this.numericMinimum.Minimum = new decimal(new int[] {
            -1,
            -1,
            -1,
            -2147483648});
        this.numericMinimum.Name = "numericMinimum";
        this.numericMinimum.Size = new System.Drawing.Size(158, 48);
        this.numericMinimum.TabIndex = 4;
        this.numericMinimum.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
        this.numericMinimum.ValueChanged += this.NumericMinimum_ValueChanged;
        // 
        // labelMaximum
        // 
        this.labelMaximum.Location = new System.Drawing.Point(398, 77);
        this.labelMaximum.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.labelMaximum.Name = "labelMaximum";
        this.labelMaximum.Size = new System.Drawing.Size(158, 33);
        this.labelMaximum.TabIndex = 3;
        this.labelMaximum.Text = "Maximum";
        this.labelMaximum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // labelMinimum
        // 
        this.labelMinimum.Location = new System.Drawing.Point(198, 77);
        this.labelMinimum.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.labelMinimum.Name = "labelMinimum";
        this.labelMinimum.Size = new System.Drawing.Size(158, 33);
        this.labelMinimum.TabIndex = 2;
        this.labelMinimum.Text = "Minimum";
        this.labelMinimum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // labelCalculationMode
        // 
        this.labelCalculationMode.Location = new System.Drawing.Point(20, 17);
        this.labelCalculationMode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.labelCalculationMode.Name = "labelCalculationMode";
        this.labelCalculationMode.Size = new System.Drawing.Size(170, 33);
        this.labelCalculationMode.TabIndex = 1;
        this.labelCalculationMode.Text = "Mode";
        this.labelCalculationMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // comboBoxCalculationMode
        // 
        this.comboBoxCalculationMode.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.comboBoxCalculationMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.comboBoxCalculationMode.FormattingEnabled = true;
        this.comboBoxCalculationMode.Location = new System.Drawing.Point(200, 13);
        this.comboBoxCalculationMode.Margin = new System.Windows.Forms.Padding(4);
        this.comboBoxCalculationMode.Name = "comboBoxCalculationMode";
        this.comboBoxCalculationMode.Size = new System.Drawing.Size(354, 48);
        this.comboBoxCalculationMode.TabIndex = 1;
        this.comboBoxCalculationMode.SelectedIndexChanged += this.ComboBoxCalculationMode_SelectedIndexChanged;
        // 
        // labelValue
        // 
        this.labelValue.Location = new System.Drawing.Point(22, 21);
        this.labelValue.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.labelValue.Name = "labelValue";
        this.labelValue.Size = new System.Drawing.Size(496, 46);
        this.labelValue.TabIndex = 0;
        this.labelValue.Text = "Value";
        // 
        // panelType
        // 
        this.panelType.Controls.Add(this.labelType);
        this.panelType.Controls.Add(this.buttonBullet);
        this.panelType.Controls.Add(this.buttonHorizontalLinear);
        this.panelType.Controls.Add(this.buttonLinear);
        this.panelType.Controls.Add(this.buttonHalfCircular);
        this.panelType.Controls.Add(this.buttonFullCircular);
        this.panelType.Dock = System.Windows.Forms.DockStyle.Top;
        this.panelType.Location = new System.Drawing.Point(0, 123);
        this.panelType.Margin = new System.Windows.Forms.Padding(4);
        this.panelType.Name = "panelType";
        this.panelType.Size = new System.Drawing.Size(646, 71);
        this.panelType.TabIndex = 1;
        // 
        // labelType
        // 
        this.labelType.Location = new System.Drawing.Point(20, 12);
        this.labelType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.labelType.Name = "labelType";
        this.labelType.Size = new System.Drawing.Size(164, 48);
        this.labelType.TabIndex = 1;
        this.labelType.Text = "Type";
        this.labelType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // buttonBullet
        // 
        this.buttonBullet.Appearance = System.Windows.Forms.Appearance.Button;
        this.buttonBullet.FlatAppearance.BorderSize = 0;
        this.buttonBullet.Image = StiReportDesignImages.Gauge.Bullet();
        this.buttonBullet.Location = new System.Drawing.Point(444, 12);
        this.buttonBullet.Margin = new System.Windows.Forms.Padding(4);
        this.buttonBullet.Name = "buttonBullet";
        this.buttonBullet.Size = new System.Drawing.Size(52, 52);
        this.buttonBullet.TabIndex = 0;
        this.buttonBullet.TabStop = true;
        this.buttonBullet.CheckedChanged += this.ButtonGaugeType_CheckedChanged;
        // 
        // buttonHorizontalLinear
        // 
        this.buttonHorizontalLinear.Appearance = System.Windows.Forms.Appearance.Button;
        this.buttonHorizontalLinear.FlatAppearance.BorderSize = 0;
        this.buttonHorizontalLinear.Image = StiReportDesignImages.Gauge.HorizontalLinear();
        this.buttonHorizontalLinear.Location = new System.Drawing.Point(382, 12);
        this.buttonHorizontalLinear.Margin = new System.Windows.Forms.Padding(4);
        this.buttonHorizontalLinear.Name = "buttonHorizontalLinear";
        this.buttonHorizontalLinear.Size = new System.Drawing.Size(52, 52);
        this.buttonHorizontalLinear.TabIndex = 0;
        this.buttonHorizontalLinear.TabStop = true;
        this.buttonHorizontalLinear.CheckedChanged += this.ButtonGaugeType_CheckedChanged;
        // 
        // buttonLinear
        // 
        this.buttonLinear.Appearance = System.Windows.Forms.Appearance.Button;
        this.buttonLinear.FlatAppearance.BorderSize = 0;
        this.buttonLinear.Image = StiReportDesignImages.Gauge.VerticalLinear();
        this.buttonLinear.Location = new System.Drawing.Point(320, 12);
        this.buttonLinear.Margin = new System.Windows.Forms.Padding(4);
        this.buttonLinear.Name = "buttonLinear";
        this.buttonLinear.Size = new System.Drawing.Size(52, 52);
        this.buttonLinear.TabIndex = 0;
        this.buttonLinear.TabStop = true;
        this.buttonLinear.CheckedChanged += this.ButtonGaugeType_CheckedChanged;
        // 
        // buttonHalfCircular
        // 
        this.buttonHalfCircular.Appearance = System.Windows.Forms.Appearance.Button;
        this.buttonHalfCircular.FlatAppearance.BorderSize = 0;
        this.buttonHalfCircular.Image = StiReportDesignImages.Gauge.HalfDonuts();
        this.buttonHalfCircular.Location = new System.Drawing.Point(260, 12);
        this.buttonHalfCircular.Margin = new System.Windows.Forms.Padding(4);
        this.buttonHalfCircular.Name = "buttonHalfCircular";
        this.buttonHalfCircular.Size = new System.Drawing.Size(52, 52);
        this.buttonHalfCircular.TabIndex = 1;
        this.buttonHalfCircular.CheckedChanged += this.ButtonGaugeType_CheckedChanged;
        // 
        // buttonFullCircular
        // 
        this.buttonFullCircular.Appearance = System.Windows.Forms.Appearance.Button;
        this.buttonFullCircular.FlatAppearance.BorderSize = 0;
        this.buttonFullCircular.Image = StiReportDesignImages.Gauge.RadialBar();
        this.buttonFullCircular.Location = new System.Drawing.Point(200, 12);
        this.buttonFullCircular.Margin = new System.Windows.Forms.Padding(4);
        this.buttonFullCircular.Name = "buttonFullCircular";
        this.buttonFullCircular.Size = new System.Drawing.Size(52, 52);
        this.buttonFullCircular.TabIndex = 0;
        this.buttonFullCircular.TabStop = true;
        this.buttonFullCircular.CheckedChanged += this.ButtonGaugeType_CheckedChanged;
        // 
        // panelValue
        // 
        this.panelValue.Controls.Add(this.textBoxExpression);
        this.panelValue.Controls.Add(this.labelValue);
        this.panelValue.Dock = System.Windows.Forms.DockStyle.Top;
        this.panelValue.Location = new System.Drawing.Point(0, 0);
        this.panelValue.Margin = new System.Windows.Forms.Padding(4);
        this.panelValue.Name = "panelValue";
        this.panelValue.Size = new System.Drawing.Size(646, 123);
        this.panelValue.TabIndex = 0;
        // 
        // textBoxExpression
        // 
        this.textBoxExpression.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.textBoxExpression.Location = new System.Drawing.Point(24, 63);
        this.textBoxExpression.Margin = new System.Windows.Forms.Padding(4);
        this.textBoxExpression.Name = "textBoxExpression";
        this.textBoxExpression.Size = new System.Drawing.Size(598, 48);
        this.textBoxExpression.TabIndex = 0;
        this.textBoxExpression.ButtonClick += this.ButtonExpressionMenu_Click;
        // 
        // panelFooter
        // 
        this.panelFooter.Controls.Add(this.btOk);
        this.panelFooter.Controls.Add(this.separatorButtons);
        this.panelFooter.Controls.Add(this.btCancel);
        this.panelFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panelFooter.Location = new System.Drawing.Point(0, 447);
        this.panelFooter.Margin = new System.Windows.Forms.Padding(6);
        this.panelFooter.Name = "panelFooter";
        this.panelFooter.Size = new System.Drawing.Size(646, 100);
        this.panelFooter.TabIndex = 3;
        // 
        // btOk
        // 
        this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.btOk.Dock = System.Windows.Forms.DockStyle.Right;
        this.btOk.FixedHeight = true;
        this.btOk.Location = new System.Drawing.Point(306, 24);
        this.btOk.Margin = new System.Windows.Forms.Padding(6);
        this.btOk.Name = "btOk";
        this.btOk.Size = new System.Drawing.Size(150, 52);
        this.btOk.TabIndex = 0;
        this.btOk.Text = "Ok";
        this.btOk.UseVisualStyleBackColor = true;
        this.btOk.Click += this.This_OkClick;
        // 
        // separatorButtons
        // 
        this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
        this.separatorButtons.Location = new System.Drawing.Point(456, 24);
        this.separatorButtons.Name = "separatorButtons";
        this.separatorButtons.Size = new System.Drawing.Size(16, 52);
        this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
        this.separatorButtons.TabIndex = 11;
        // 
        // btCancel
        // 
        this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btCancel.Dock = System.Windows.Forms.DockStyle.Right;
        this.btCancel.FixedHeight = true;
        this.btCancel.Location = new System.Drawing.Point(472, 24);
        this.btCancel.Margin = new System.Windows.Forms.Padding(6);
        this.btCancel.Name = "btCancel";
        this.btCancel.Size = new System.Drawing.Size(150, 52);
        this.btCancel.TabIndex = 1;
        this.btCancel.Text = "Cancel";
        this.btCancel.UseVisualStyleBackColor = true;
        this.btCancel.Click += this.This_CancelClick;
        // 
        // StiGaugeEditorFormV2
        // 
        this.AcceptButton = this.btOk;
        this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.btCancel;
        this.ClientSize = new System.Drawing.Size(646, 547);
        this.Controls.Add(this.panelFooter);
        this.Controls.Add(this.panelMode);
        this.Controls.Add(this.panelType);
        this.Controls.Add(this.panelValue);
        this.Margin = new System.Windows.Forms.Padding(4);
        this.MinimumSize = new System.Drawing.Size(652, 71);
        this.Name = "StiGaugeEditorFormV2";
        this.Text = "Gauge";
        this.FormClosed += this.This_FormClosed;
        this.Load += this.This_Load;
        this.KeyDown += this.This_KeyDown;
        this.panelMode.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.numericMaximum)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.numericMinimum)).EndInit();
        this.panelType.ResumeLayout(false);
        this.panelValue.ResumeLayout(false);
        this.panelFooter.ResumeLayout(false);
        this.ResumeLayout(false);

    }
    #endregion Designer generated code
}
