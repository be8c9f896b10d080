/*
 * Provides a dialog for editing the TopN settings of a dashboard element: the mode (none, top or
 * bottom), the count, the "others" options and, for pivot tables only, the measure. The
 * constructor finds the TopN object, snapshots it for Cancel, builds the lists, copies the TopN
 * values into the controls and runs the mode and show-others handlers once to set which controls
 * are enabled. Each handler then writes one control's value straight into the TopN object and
 * redraws the element. The shared LockRefresh flag is set while code fills controls, so the
 * handlers ignore those changes and do not write them back.
 */
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.PivotTable;
using Stimulsoft.Data;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Help;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CTT = Stimulsoft.Dashboard.Components.Table;
using Card = Stimulsoft.Dashboard.Components.Cards;

namespace Stimulsoft.Dashboard.Design.Editors
{
    public class StiDataTopNEditorForm : StiElementEditorForm
    {
        #region Fields
        /// <summary>
        /// TopN target. It is the element passed to the constructor, or else the edited element
        /// itself when that implements IStiDataTopN.
        /// </summary>
        internal IStiDataTopN DataTopNElement;

        /// <summary>
        /// TopN state saved before editing, which Cancel restores.
        /// </summary>
        private JObject storedState;

        /// <summary>
        /// True for pivot tables. It shows the measure panel and the OK/Cancel buttons, and it
        /// changes how closing is handled.
        /// </summary>
        private bool isPivot;

        /// <summary>
        /// False for cards and table elements, which hides the others panel.
        /// </summary>
        private bool showOthers;
        #endregion

        #region Constructors
        public StiDataTopNEditorForm() : this(null)
        {
        }

        public StiDataTopNEditorForm(StiElement element, IStiDataTopN topNElement = null)
            : base(element)
        {
            this.InitializeComponent();

            if (StiOptions.Appearance.ShowFormsHelp)
            {
                this.HelpButton = true;
            }

            this.DataTopNElement = topNElement ?? this.Element as IStiDataTopN;
            this.isPivot = this.Element is StiPivotTableElement;

            this.LocalizeInternal();

            // The snapshot for Cancel is taken from the resolved TopN element. When there is none,
            // storedState stays null and Cancel leaves the edits in place.
            this.storedState = this.DataTopNElement?.TopN.SaveToJsonObject(StiJsonSaveMode.Report);

            // Overrides the designer minimum so the count cannot go below zero.
            this.numericUpDownCount.Minimum = 0;

            this.showOthers = !(this.Element is Card.StiCardsElement) && !(this.Element is CTT.StiTableElement);

            this.FillMeasure();
            this.RefreshUiPanel();
            // Called with null arguments to apply the enabled state for the current mode. The mode
            // runs before show-others so that the others-text state is set last.
            this.ComboBoxMode_SelectedIndexChanged(null, null);
            this.CheckBoxShowOther_CheckedChanged(null, null);

            this.DoScaling();
        }
        #endregion

        #region Properties
        /// <summary>
        /// These three strings are both the mode combo items and the values the mode handler and
        /// RefreshUiPanel compare against, so they must stay in step.
        /// </summary>
        private string LocModeNone => Loc.GetEnum("SelectionModeNone");

        private string LocModeTop => Loc.GetMain("Top");

        private string LocModeBottom => Loc.GetMain("Bottom");
        #endregion

        #region Methods
        /// <summary>
        /// Null when no IStiDataTopN target was found. Each handler checks for this before writing.
        /// </summary>
        internal StiDataTopN TopN => this.DataTopNElement?.TopN;

        /// <summary>
        /// The height is set by CalculateWindowHeight instead.
        /// </summary>
        public override bool AllowResize => false;

        public override void Localize()
        {
            this.LocalizeInternal();
        }

        private void LocalizeInternal()
        {
            Text = Loc.Get("PropertyMain", "TopN");
            this.labelMode.Text = Loc.GetMain("Mode");
            this.labelOthersText.Text = Loc.Get("PropertyMain", "OthersText");
            this.checkBoxShowOthers.Text = Loc.Get("PropertyMain", "ShowOthers");
            this.labelMeasure.Text = Loc.Get("Dashboard", "Measure");
            this.labelCount.Text =  Loc.GetMain("Count");

            // Clearing the items sets the selection to -1, which raises SelectedIndexChanged.
            // Without the lock, the mode handler would reset TopN.Mode to None while the list is
            // rebuilt.
            this.LockRefresh = true;
            this.comboBoxMode.BeginUpdate();
            var index = this.comboBoxMode.SelectedIndex;
            this.comboBoxMode.Items.Clear();
            this.comboBoxMode.Items.Add(this.LocModeNone);
            this.comboBoxMode.Items.Add(this.LocModeTop);
            this.comboBoxMode.Items.Add(this.LocModeBottom);
            // Restores the old position, so a language change keeps the chosen mode. On first use
            // there is none, so the list falls back to the None item.
            this.comboBoxMode.SelectedIndex = index;
            if (this.comboBoxMode.SelectedIndex == -1)
            {
                this.comboBoxMode.SelectedIndex = 0;
            }
            this.comboBoxMode.EndUpdate();
            this.LockRefresh = false;
        }

        public override void DoScaling()
        {
            // AutoSize is turned off so the box can take the scaled height of 20.
            this.textBoxOthersText.AutoSize = false;
            this.textBoxOthersText.Size = new Size(this.textBoxOthersText.Width, StiScaleUI.I(20));
        }

        /// <summary>
        /// The measure list shows each summary's label, or a generated label when that is empty.
        /// TopN.MeasureField stores that same text, and RefreshUiPanel matches against it.
        /// </summary>
        private void FillMeasure()
        {
            this.panelMeasure.Visible = this.isPivot;
            this.groupLineButtons.Visible = this.isPivot;
            this.panelOtherText.Visible = this.showOthers;

            if (!this.isPivot)
            {
                return;
            }

            var pivotElement = this.Element as StiPivotTableElement;

            this.LockRefresh = true;
            this.comboBoxMeasure.BeginUpdate();
            this.comboBoxMeasure.Items.Clear();
            foreach (var summary in pivotElement.Summaries)
            {
                this.comboBoxMeasure.Items.Add(!string.IsNullOrEmpty(summary.Label) ? summary.Label : StiLabelHelper.GetLabel(summary));
            }
            this.comboBoxMeasure.EndUpdate();
            this.LockRefresh = false;
        }

        /// <summary>
        /// Each handler has already written its change into TopN, so only a redraw is needed here.
        /// </summary>
        public override void WritePropertiesToElement()
        {
            this.RefreshElementView();
        }

        /// <summary>
        /// Copies the TopN values into the controls. It is also the last step of each handler. The
        /// early return and the lock stop the control changes made here from running the handlers
        /// again.
        /// </summary>
        public override void RefreshUiPanel()
        {
            if (this.LockRefresh)
            {
                return;
            }

            this.LockRefresh = true;
            this.SuspendLayout();
            try
            {
                this.LockRefresh = true;
                switch (this.TopN.Mode)
                {
                    case StiDataTopNMode.Top:
                        this.comboBoxMode.SelectedItem = this.LocModeTop;
                        break;

                    case StiDataTopNMode.Bottom:
                        this.comboBoxMode.SelectedItem = this.LocModeBottom;
                        break;

                    default:
                        this.comboBoxMode.SelectedItem = this.LocModeNone;
                        break;
                }
                this.checkBoxShowOthers.Checked = this.TopN.ShowOthers;
                this.textBoxOthersText.Text = this.TopN.OthersText;
                this.numericUpDownCount.Value = this.TopN.Count;
                this.comboBoxMeasure.SelectedItem = this.TopN.MeasureField;
                // When the stored measure matches no item, the first summary is chosen and written
                // back to TopN. For non-pivot elements the list is empty, so this is skipped.
                if (this.comboBoxMeasure.SelectedIndex == -1 && this.comboBoxMeasure.Items.Count > 0)
                {
                    this.comboBoxMeasure.SelectedIndex = 0;
                    this.TopN.MeasureField = this.comboBoxMeasure.Text;
                }

                this.CalculateWindowHeight();
                this.LockRefresh = false;
            }
            finally
            {
                this.ResumeLayout();
                this.LockRefresh = false;
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Sets the height to the sum of the visible top-level controls plus padding, plus a scaled
        /// 12 when the buttons show. With the designer heights and every panel visible, that is 78
        /// + 35 + 65 + 50 = 228, plus the extra.
        /// </summary>
        protected override void CalculateWindowHeight()
        {
            this.ClientSize = new Size(
                base.ClientSize.Width,
                this.PaddingCorrection + this.Controls.Cast<Control>().Where(c => c.Visible).Select(c => c.Height).Sum() + (this.groupLineButtons.Visible ? StiScaleUI.YYI(12) : 0));
        }

        private void ComboBoxMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.LockRefresh || this.TopN == null)
            {
                return;
            }

            // Matches on the localized display text, not the index.
            if (this.comboBoxMode.Text == this.LocModeTop)
            {
                this.TopN.Mode = StiDataTopNMode.Top;
            }
            else if (this.comboBoxMode.Text == this.LocModeBottom)
            {
                this.TopN.Mode = StiDataTopNMode.Bottom;
            }
            else
            {
                this.TopN.Mode = StiDataTopNMode.None;
            }

            // Every input is enabled only while a mode other than None is chosen. The show-others
            // handler narrows this further for the others text.
            this.labelCount.Enabled = 
                this.numericUpDownCount.Enabled = 
                    this.labelOthersText.Enabled =
                        this.textBoxOthersText.Enabled =
                                this.labelMeasure.Enabled =
                                    this.comboBoxMeasure.Enabled =
                                        this.checkBoxShowOthers.Enabled =
                                            this.TopN.Mode != StiDataTopNMode.None;

            this.RefreshElementView();
            this.RefreshUiPanel();
        }

        private void ComboBoxMeasure_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.LockRefresh || this.TopN == null)
            {
                return;
            }

            this.TopN.MeasureField = this.comboBoxMeasure.Text;
        }

        private void CheckBoxShowOther_CheckedChanged(object sender, EventArgs e)
        {
            if (this.LockRefresh || this.TopN == null)
            {
                return;
            }

            this.TopN.ShowOthers = this.checkBoxShowOthers.Checked;

            // The others text can be edited only when Show Others is checked and the mode is not
            // None.
            this.labelOthersText.Enabled = this.textBoxOthersText.Enabled = this.checkBoxShowOthers.Checked && this.TopN.Mode != StiDataTopNMode.None;

            if (this.checkBoxShowOthers.Checked)
            {
                this.textBoxOthersText.Focus();
            }

            this.RefreshElementView();
            this.RefreshUiPanel();
        }

        private void NumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (this.LockRefresh || this.TopN == null)
            {
                return;
            }

            // The designer maximum exceeds int, so the value is limited to int before the cast.
            // Zero is allowed by the minimum set in the constructor.
            this.TopN.Count = (int)Math.Min(this.numericUpDownCount.Value, int.MaxValue);
            this.RefreshElementView();
            this.RefreshUiPanel();
        }

        private void TextBoxOtherText_TextChanged(object sender, EventArgs e)
        {
            if (this.LockRefresh || this.TopN == null)
            {
                return;
            }

            this.TopN.OthersText = this.textBoxOthersText.Text;
            this.RefreshElementView();
            this.RefreshUiPanel();
        }

        /// <summary>
        /// For pivot tables the base call is skipped, so the form's FormClosed event is not raised
        /// on close.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (!this.isPivot)
            {
                base.OnFormClosed(e);
            }
        }

        /// <summary>
        /// Set as the form's CancelButton, so pressing Escape also runs this restore.
        /// </summary>
        private void This_Cancel_Click(object sender, EventArgs e)
        {
            // This is null when there is no TopN element, and then nothing is restored. The snapshot
            // leaves out default values, so it is loaded into a new TopN rather than over the edited one.
            if (this.storedState != null)
            {
                this.DataTopNElement.TopN = StiDataTopN.CreateFromJsonObject(this.storedState);
            }
        }

        /// <summary>
        /// Runs only when the help button was turned on by StiOptions.Appearance.ShowFormsHelp.
        /// </summary>
        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Dashboard.DataFilteringTopN);
        }
        #endregion

        #region Methods.Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The panels are docked by collection order. The buttons dock at the bottom first, then
        /// the mode, measure and others panels stack from the top in that order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.toolTip = new ToolTip(this.components);
            this.checkBoxShowOthers = new StiCheckBox();
            this.textBoxOthersText = new StiTextBox();
            this.numericUpDownCount = new StiNumericUpDown();
            this.labelOthersText = new StiLabel();
            this.labelCount = new StiLabel();
            this.labelMode = new StiLabel();
            this.comboBoxMode = new StiComboBox();
            this.labelMeasure = new StiLabel();
            this.comboBoxMeasure = new StiComboBox();
            this.groupLineButtons = new StiButtonPanel();
            this.buttonOk = new StiButton();
            this.separatorButtons = new StiToolButton();
            this.buttonCancel = new StiButton();
            this.panelMode = new StiPanel();
            this.panelMeasure = new StiPanel();
            this.panelOtherText = new StiPanel();
            ((ISupportInitialize)this.numericUpDownCount).BeginInit();
            this.groupLineButtons.SuspendLayout();
            this.panelMode.SuspendLayout();
            this.panelMeasure.SuspendLayout();
            this.panelOtherText.SuspendLayout();
            this.SuspendLayout();

            // 
            // checkBoxShowOthers
            // 
            this.checkBoxShowOthers.Location = new Point(126, 0);
            this.checkBoxShowOthers.Name = "checkBoxShowOthers";
            this.checkBoxShowOthers.Size = new Size(192, 24);
            this.checkBoxShowOthers.TabIndex = 0;
            this.checkBoxShowOthers.Text = " " + "Show Others";
            this.checkBoxShowOthers.CheckedChanged += this.CheckBoxShowOther_CheckedChanged;
            // 
            // textBoxOthersText
            // 
            this.textBoxOthersText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textBoxOthersText.Location = new Point(126, 31);
            this.textBoxOthersText.Margin = new Padding(2, 2, 2, 2);
            this.textBoxOthersText.Name = "textBoxOthersText";
            this.textBoxOthersText.Size = new Size(207, 24);
            this.textBoxOthersText.TabIndex = 1;
            this.textBoxOthersText.TextChanged += this.TextBoxOtherText_TextChanged;
            // 
            // numericUpDownCount
            // 
            this.numericUpDownCount.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownCount.Location = new Point(126, 45);
            this.numericUpDownCount.Margin = new Padding(2, 2, 2, 2);
            this.numericUpDownCount.Maximum = new decimal(new int[] {
            -1,
            -1,
            -1,
            0});
            this.numericUpDownCount.Minimum = new decimal(new int[] {
            -1,
            -1,
            -1,
            -2147483648});
            this.numericUpDownCount.Name = "numericUpDownCount";
            this.numericUpDownCount.Size = new Size(79, 24);
            this.numericUpDownCount.TabIndex = 1;
            this.numericUpDownCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownCount.ValueChanged += this.NumericUpDown_ValueChanged;
            // 
            // labelOthersText
            // 
            this.labelOthersText.Location = new Point(12, 30);
            this.labelOthersText.Name = "labelOthersText";
            this.labelOthersText.Size = new Size(109, 26);
            this.labelOthersText.TabIndex = 2;
            this.labelOthersText.Text = "Others Text";
            this.labelOthersText.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelCount
            // 
            this.labelCount.Location = new Point(12, 49);
            this.labelCount.Name = "labelCount";
            this.labelCount.Size = new Size(109, 16);
            this.labelCount.TabIndex = 3;
            this.labelCount.Text = "Count";
            this.labelCount.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelMode
            // 
            this.labelMode.Location = new Point(12, 14);
            this.labelMode.Name = "labelMode";
            this.labelMode.Size = new Size(106, 21);
            this.labelMode.TabIndex = 2;
            this.labelMode.Text = "Mode";
            this.labelMode.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboBoxMode
            // 
            this.comboBoxMode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxMode.DropDownWidth = 200;
            this.comboBoxMode.Location = new Point(126, 12);
            this.comboBoxMode.Name = "comboBoxMode";
            this.comboBoxMode.Size = new Size(147, 24);
            this.comboBoxMode.TabIndex = 0;
            this.comboBoxMode.SelectedIndexChanged += this.ComboBoxMode_SelectedIndexChanged;
            // 
            // labelMeasure
            // 
            this.labelMeasure.Location = new Point(12, 4);
            this.labelMeasure.Name = "labelMeasure";
            this.labelMeasure.Size = new Size(106, 17);
            this.labelMeasure.TabIndex = 1;
            this.labelMeasure.Text = "Measure";
            this.labelMeasure.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboBoxMeasure
            // 
            this.comboBoxMeasure.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxMeasure.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxMeasure.DropDownWidth = 200;
            this.comboBoxMeasure.Location = new Point(126, 0);
            this.comboBoxMeasure.Name = "comboBoxMeasure";
            this.comboBoxMeasure.Size = new Size(207, 24);
            this.comboBoxMeasure.TabIndex = 0;
            this.comboBoxMeasure.SelectedIndexChanged += this.ComboBoxMeasure_SelectedIndexChanged;
            // 
            // groupLineButtons
            // 
            this.groupLineButtons.Controls.Add(this.buttonOk);
            this.groupLineButtons.Controls.Add(this.separatorButtons);
            this.groupLineButtons.Controls.Add(this.buttonCancel);
            this.groupLineButtons.Dock = DockStyle.Bottom;
            this.groupLineButtons.Location = new Point(0, 183);
            this.groupLineButtons.Name = "groupLineButtons";
            this.groupLineButtons.Size = new Size(345, 50);
            this.groupLineButtons.TabIndex = 3;
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Dock = DockStyle.Right;
            this.buttonOk.FixedHeight = true;
            this.buttonOk.Location = new Point(175, 12);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 26);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = DockStyle.Right;
            this.separatorButtons.Location = new Point(250, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new Size(8, 26);
            this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 10;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Dock = DockStyle.Right;
            this.buttonCancel.FixedHeight = true;
            this.buttonCancel.Location = new Point(258, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 26);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += this.This_Cancel_Click;
            // 
            // panelMode
            // 
            this.panelMode.Controls.Add(this.comboBoxMode);
            this.panelMode.Controls.Add(this.labelCount);
            this.panelMode.Controls.Add(this.labelMode);
            this.panelMode.Controls.Add(this.numericUpDownCount);
            this.panelMode.Dock = DockStyle.Top;
            this.panelMode.Location = new Point(0, 0);
            this.panelMode.Margin = new Padding(2, 2, 2, 2);
            this.panelMode.Name = "panelMode";
            this.panelMode.Size = new Size(345, 78);
            this.panelMode.TabIndex = 0;
            // 
            // panelMeasure
            // 
            this.panelMeasure.Controls.Add(this.comboBoxMeasure);
            this.panelMeasure.Controls.Add(this.labelMeasure);
            this.panelMeasure.Dock = DockStyle.Top;
            this.panelMeasure.Location = new Point(0, 78);
            this.panelMeasure.Margin = new Padding(2, 2, 2, 2);
            this.panelMeasure.Name = "panelMeasure";
            this.panelMeasure.Size = new Size(345, 35);
            this.panelMeasure.TabIndex = 1;
            // 
            // panelOtherText
            // 
            this.panelOtherText.Controls.Add(this.checkBoxShowOthers);
            this.panelOtherText.Controls.Add(this.labelOthersText);
            this.panelOtherText.Controls.Add(this.textBoxOthersText);
            this.panelOtherText.Dock = DockStyle.Top;
            this.panelOtherText.Location = new Point(0, 113);
            this.panelOtherText.Margin = new Padding(2, 2, 2, 2);
            this.panelOtherText.Name = "panelOtherText";
            this.panelOtherText.Size = new Size(345, 65);
            this.panelOtherText.TabIndex = 2;
            // 
            // StiDataTopNEditorForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(345, 233);
            this.Controls.Add(this.panelOtherText);
            this.Controls.Add(this.panelMeasure);
            this.Controls.Add(this.panelMode);
            this.Controls.Add(this.groupLineButtons);
            this.Margin = new Padding(2, 2, 2, 2);
            this.Name = "StiDataTopNEditorForm";
            this.Text = "TopN";
            this.HelpButtonClicked += this.This_HelpButtonClicked;
            ((ISupportInitialize)this.numericUpDownCount).EndInit();
            this.groupLineButtons.ResumeLayout(false);
            this.groupLineButtons.PerformLayout();
            this.panelMode.ResumeLayout(false);
            this.panelMeasure.ResumeLayout(false);
            this.panelOtherText.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Controles
        /// <summary>
        /// Created by InitializeComponent and owned through components, which Dispose releases.
        /// </summary>
        private ToolTip toolTip;
        private IContainer components;
        /// <summary>
        /// The mode, show-others and measure controls are public, while the other controls stay
        /// private.
        /// </summary>
        public StiComboBox comboBoxMode;
        private StiLabel labelMode;
        private StiNumericUpDown numericUpDownCount;
        private StiLabel labelCount;
        private StiTextBox textBoxOthersText;
        private StiLabel labelOthersText;
        public StiCheckBox checkBoxShowOthers;
        private StiLabel labelMeasure;
        public StiComboBox comboBoxMeasure;
        private StiButtonPanel groupLineButtons;
        private StiButton buttonCancel;
        private StiButton buttonOk;
        private StiPanel panelMode;
        private StiPanel panelMeasure;
        private StiPanel panelOtherText;
        private StiToolButton separatorButtons;
        #endregion
    }
}
