/*
 * Edits a gauge in place from a small tool window: every control change is written straight into
 * the live gauge and the designer is refreshed. The constructor snapshots the gauge as a clone
 * first, and the close handler swaps that clone back into the parent's component list unless OK
 * was pressed. While lockInit is set during construction, the type buttons can be set to the
 * current type without reinitializing the gauge. The type buttons rebuild the gauge through
 * StiGaugeV2InitHelper. The mode combo switches between the helper's ranges and the
 * Minimum/Maximum fields, and resizes the window, which in turn repositions it beside the gauge.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Gauge.Helpers;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Base;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Images;
using System.Linq;

namespace Stimulsoft.Gauge.Design
{
    public partial class StiGaugeEditorFormV2 : StiInplaceToolForm
    {
        #region Fields
        /// <summary>
        /// The live component being edited; all handlers modify it directly rather than a copy.
        /// </summary>
        private StiGauge gauge;
        /// <summary>
        /// Snapshot taken in the constructor before any edit, including the V2 conversion; it is
        /// put back on close unless OK was clicked.
        /// </summary>
        private StiGauge cloneGauge;
        /// <summary>
        /// Set only by the OK click; Escape, Cancel and the window close box all leave it false,
        /// which makes This_Closed roll back.
        /// </summary>
        private bool dialogResult;
        /// <summary>
        /// True during construction so that checking the initial type button does not rerun Init on
        /// the gauge.
        /// </summary>
        private bool lockInit;
        #endregion

        #region Properties
        public override bool AllowResize => false;

        internal StiDesignerControl DesignerControl { get; private set; }

        /// <summary>
        /// Reads or writes the Value expression of the first StiIndicatorBase item in the first
        /// scale, so the gauge needs at least one scale holding such an item.
        /// </summary>
        private string IndicatorColumn
        {
            get
            {
                var indicator = gauge.Scales[0].Items.ToArray().FirstOrDefault(x => x is StiIndicatorBase) as StiIndicatorBase;
                return indicator.Value.Value;
            }

            set
            {
                var indicator = gauge.Scales[0].Items.ToArray().FirstOrDefault(x => x is StiIndicatorBase) as StiIndicatorBase;
                indicator.Value.Value = value;
            }
        }
        #endregion

        #region Events Methods

        /// <summary>
        /// Called once from the constructor; the combo receives Auto then Custom in that order, and
        /// the constructor's SelectedIndex 0/1 and the mode checks rely on it.
        /// </summary>
        public override void Localize()
        {
            Text = Loc.Get("Components", "StiGauge");
            labelValue.Text = Loc.Get("PropertyMain", "Value");
            labelType.Text = Loc.Get("PropertyMain", "Type");
            labelCalculationMode.Text = Loc.Get("PropertyMain", "Mode");
            // Cyrillic localizations take these captions from the filter enum texts instead of the
            // main Minimum/Maximum strings.
            labelMinimum.Text = Loc.IsCyrillic ? Loc.GetEnum("StiFilterItemValueLow") : Loc.GetMain("Minimum");
            labelMaximum.Text = Loc.IsCyrillic ? Loc.GetEnum("StiFilterItemValueHigh") : Loc.GetMain("Maximum");

            toolTip.SetToolTip(this.buttonFullCircular, Loc.Get("PropertyEnum", "StiGaugeTypeFullCircular"));
            toolTip.SetToolTip(this.buttonHalfCircular, Loc.Get("PropertyEnum", "StiGaugeTypeHalfCircular"));
            toolTip.SetToolTip(this.buttonLinear, Loc.Get("PropertyEnum", "StiGaugeTypeLinear"));
            toolTip.SetToolTip(this.buttonHorizontalLinear, Loc.GetEnum("StiGaugeTypeHorizontalLinear"));
            toolTip.SetToolTip(this.buttonBullet, Loc.GetEnum("StiGaugeTypeBullet"));

            this.comboBoxCalculationMode.Items.Add(Loc.Get("PropertyEnum", "StiGaugeCalculationModeAuto"));
            this.comboBoxCalculationMode.Items.Add(Loc.Get("PropertyEnum", "StiGaugeCalculationModeCustom"));

            // Strips the '&' mnemonic markers that the localized button captions carry.
            this.btOk.Text = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        /// <summary>
        /// Runs last in the constructor, after CalculateWindowHeight; it resizes controls for the
        /// current DPI through StiScale and replaces the resource images.
        /// </summary>
        private void DoScaling()
        {
            // Buttons
            this.buttonBullet.Size = new Size(StiScale.XXI(26), StiScale.YYI(26));
            this.buttonHorizontalLinear.Size = new Size(StiScale.XXI(26), StiScale.YYI(26));
            this.buttonLinear.Size = new Size(StiScale.XXI(26), StiScale.YYI(26));
            this.buttonHalfCircular.Size = new Size(StiScale.XXI(26), StiScale.YYI(26));
            this.buttonFullCircular.Size = new Size(StiScale.XXI(26), StiScale.YYI(26));

            // Panels
            this.panelType.Size = new Size(StiScale.XXI(289), StiScale.YYI(36));

            // Calculation Mode Panel
            this.numericMaximum.Location = new Point(this.numericMaximum.Location.X - StiScale.XXI(3), this.numericMaximum.Location.Y);
            this.numericMaximum.Size = new Size(StiScale.XXI(75), StiScale.YYI(20));
            this.numericMinimum.Size = new Size(StiScale.XXI(75), StiScale.YYI(20));
            this.labelMaximum.Size = new Size(StiScale.XXI(75), StiScale.YYI(17));
            this.labelMinimum.Size = new Size(StiScale.XXI(75), StiScale.YYI(17));

            // Footer
            this.panelFooter.Size = new Size(StiScale.XXI(289), StiScale.YYI(46));
            this.btOk.Size = new Size(StiScale.XXI(75), StiScale.YYI(24));
            this.btOk.Location = new Point(StiScale.XXI(133), StiScale.YYI(12));
            this.btCancel.Size = new Size(StiScale.XXI(75), StiScale.YYI(24));
            this.btCancel.Location = new Point(StiScale.XXI(214), StiScale.YYI(12));

            // Images
            this.buttonExpressionMenu.Image = StiReportDesignImages.Actions.Edit();
            this.buttonFullCircular.Image = StiReportDesignImages.Gauge.RadialBar();
            this.buttonHalfCircular.Image = StiReportDesignImages.Gauge.HalfDonuts();
            this.buttonLinear.Image = StiReportDesignImages.Gauge.VerticalLinear();
            this.buttonHorizontalLinear.Image = StiReportDesignImages.Gauge.HorizontalLinear();
            this.buttonBullet.Image = StiReportDesignImages.Gauge.Bullet();
        }

        /// <summary>
        /// Places the form beside the gauge, judged against the primary screen only. The gauge
        /// rectangle is converted to screen coordinates in two steps, first through the designer
        /// control and then through the current page view. If the form would overflow the right
        /// edge, it goes to the left of the gauge instead.
        /// </summary>
        private void UpdateFormPosition()
        {
            #region Check for Nulls
            if (DesignerControl == null)
                return;
            if (gauge == null)
                return;
            #endregion

            Size size = Size;
            Rectangle rect = StiConvert.RectangleToScreen(DesignerControl, gauge.GetDisplayRectangle());
            rect = DesignerControl.PageView.GetCurrentPageView().View.RectangleToScreen(rect);

            bool upSide = (rect.Right + StiInplaceEditor.ButtonMargin + StiInplaceEditor.ButtonSize) > Screen.PrimaryScreen.Bounds.Right;
            var p = upSide ?
                new Point(rect.Left - size.Width - StiScale.I2, rect.Top) :
                new Point(rect.Right + StiScale.I2, rect.Top);

            // Example: with a screen bottom of 1080, a form height of 300 and p.Y 900, the sum
            // 1200 overflows, so p.Y becomes 1080 minus StiScale.I20 minus 300.
            if (p.Y + size.Height > Screen.PrimaryScreen.Bounds.Bottom)
                p.Y = Screen.PrimaryScreen.Bounds.Bottom - StiScale.I20 - size.Height;

            Location = p;
        }

        /// <summary>
        /// The height is the sum of the four docked panels, so a change to panelMode's height in
        /// the mode handler changes the window; the width is fixed at a scaled 302.
        /// </summary>
        protected override void CalculateWindowHeight()
        {
            int heightClient = this.panelFooter.Height + this.panelType.Height + this.panelMode.Height + this.panelValue.Height;
            this.ClientSize = new Size(StiScale.XXI(302), heightClient);
        }

        /// <summary>
        /// Each resize, including the one caused by CalculateWindowHeight, re-anchors the window
        /// next to the gauge.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateFormPosition();
        }
        #endregion

        #region Events

        private void This_Load(object sender, EventArgs e)
        {
            this.panelBoxExpression.Focus();
            this.textBoxExpression.Focus();
        }

        /// <summary>
        /// KeyPreview lets the form see Escape before child controls; closing this way keeps
        /// dialogResult false, so edits are reverted.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        /// <summary>
        /// Unless OK was pressed, the edited gauge is replaced at the same index by the clone. A
        /// gauge with no parent returns before the refresh, and one not found in its parent's list
        /// is left as edited.
        /// </summary>
        private void This_Closed(object sender, FormClosedEventArgs e)
        {
            if (this.dialogResult)
                return;

            var p = gauge.Parent;
            if (p == null)
                return;

            int index = p.Components.IndexOf(gauge);
            if (index != -1)
            {
                p.Components.RemoveAt(index);
                p.Components.Insert(index, cloneGauge);
                cloneGauge.Mode = StiScaleMode.Collapse;
            }

            this.DesignerControl.Refresh();
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            // The flag must be set before Close, because Close raises FormClosed, whose handler
            // reads it.
            this.dialogResult = true;
            Close();
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Enter commits the expression; the indicator is written and the designer refreshed only
        /// when the text actually differs.
        /// </summary>
        private void TextBoxExpression_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                if (this.IndicatorColumn != this.textBoxExpression.Text)
                {
                    this.IndicatorColumn = this.textBoxExpression.Text;
                    this.DesignerControl.Refresh();
                }
            }
        }

        private void TextBoxExpression_LostFocus(object sender, EventArgs e)
        {
            if (this.IndicatorColumn != this.textBoxExpression.Text)
            {
                this.IndicatorColumn = this.textBoxExpression.Text;
                this.DesignerControl.Refresh();
            }
        }

        /// <summary>
        /// Applied immediately with no comparison against Maximum. ValueChanged fires only on a
        /// real change, so the constructor's initial assignment usually does nothing.
        /// </summary>
        private void NumericMinimum_ValueChanged(object sender, EventArgs e)
        {
            this.gauge.Minimum = this.numericMinimum.Value;
            this.DesignerControl.Refresh();
        }

        private void NumericMaximum_ValueChanged(object sender, EventArgs e)
        {
            this.gauge.Maximum = this.numericMaximum.Value;
            this.DesignerControl.Refresh();
        }

        /// <summary>
        /// The mode is recognised by comparing the selected text with the localized Auto caption.
        /// Auto collapses the panel to just below the combo and sets the first scale to 0..180 for
        /// FullCircular, 0..150 for HalfCircular and 0..100 for the linear types; Bullet keeps its
        /// scale maximum. Custom shows the fields and takes the range from GetScaleMinMax.
        /// </summary>
        private void ComboBoxCalculationMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool isModeAuto = (string)this.comboBoxCalculationMode?.SelectedItem == Loc.Get("PropertyEnum", "StiGaugeCalculationModeAuto");
            gauge.CalculationMode = isModeAuto ? StiGaugeCalculationMode.Auto : StiGaugeCalculationMode.Custom;

            this.panelMode.Height = isModeAuto ? this.comboBoxCalculationMode.Bottom + StiScale.I12 + Padding.Bottom : this.numericMaximum.Bottom + StiScale.I12;
            this.numericMaximum.Visible = !isModeAuto;
            this.numericMinimum.Visible = !isModeAuto;
            this.labelMaximum.Visible = !isModeAuto;
            this.labelMinimum.Visible = !isModeAuto;

            var scale = gauge.Scales[0];
            if (isModeAuto)
            {
                scale.Minimum = 0;
                switch (this.gauge.Type)
                {
                    case StiGaugeType.FullCircular:
                        scale.Maximum = 180;
                        break;
                    case StiGaugeType.HalfCircular:
                        scale.Maximum = 150;
                        break;
                    case StiGaugeType.Linear:
                    case StiGaugeType.HorizontalLinear:
                        scale.Maximum = 100;
                        break;
                }
            }
            else
            {
                StiGaugeV2InitHelper.GetScaleMinMax(gauge.Type, out var min, out var max);
                scale.Minimum = min;
                scale.Maximum = max;
            }

            CalculateWindowHeight();
            this.DesignerControl.Refresh();
        }

        /// <summary>
        /// Each radio switch raises CheckedChanged for both the old and new button; only the newly
        /// checked one proceeds.
        /// </summary>
        private void ButtonGaugeType_CheckedChanged(object sender, EventArgs e)
        {
            if (this.lockInit)
                return;

            var button = (RadioButton)sender;
            if (!button.Checked)
                return;

            // FullCircular is the fallback when none of the other four buttons is checked.
            var type = StiGaugeType.FullCircular;
            if (this.buttonHalfCircular.Checked) type = StiGaugeType.HalfCircular;
            else if (this.buttonLinear.Checked) type = StiGaugeType.Linear;
            else if (this.buttonHorizontalLinear.Checked) type = StiGaugeType.HorizontalLinear;
            else if (this.buttonBullet.Checked) type = StiGaugeType.Bullet;

            gauge.Type = type;
            StiGaugeV2InitHelper.Init(gauge, type, true, false);
            // Reapplies the text box expression to the indicator after Init.
            this.IndicatorColumn = this.textBoxExpression.Text;

            var isModeAuto = (string)this.comboBoxCalculationMode?.SelectedItem == Loc.Get("PropertyEnum", "StiGaugeCalculationModeAuto");
            gauge.CalculationMode = isModeAuto ? StiGaugeCalculationMode.Auto : StiGaugeCalculationMode.Custom;
            // Auto takes the helper's default range for the new type; Custom keeps the user's
            // numeric values.
            if (isModeAuto)
            {
                StiGaugeV2InitHelper.GetScaleMinMax(gauge.Type, out var min, out var max);
                gauge.Minimum = (decimal)min;
                gauge.Maximum = (decimal)max;
            }
            else
            {
                gauge.Minimum = this.numericMinimum.Value;
                gauge.Maximum = this.numericMaximum.Value;
            }
            this.DesignerControl.Refresh();
        }

        /// <summary>
        /// Opens the expression editor on the current text; the text box and indicator change only
        /// on OK with a different result.
        /// </summary>
        private void ButtonExpressionMenu_Click(object sender, EventArgs e)
        {
            string expression = this.textBoxExpression.Text;
            var res = StiTextEditor.EditText(gauge.Report, ref expression, StiCodeEditorMode.EditorExpression);
            if (res == DialogResult.OK && this.textBoxExpression.Text != expression)
            {
                this.textBoxExpression.Text = expression;
                this.IndicatorColumn = expression;
                this.textBoxExpression.Focus();
                // Leaves the caret at the start with nothing selected.
                this.textBoxExpression.Select(0, 0);
            }
        }
        #endregion

        #region IDisposable
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Constructor
        public StiGaugeEditorFormV2(StiGauge gauge)
        {
            this.DoubleBuffered = true;

            // Raised before InitializeComponent and the button setup below, and cleared once the
            // current type has been reflected.
            lockInit = true;
            InitializeComponent();

            this.gauge = gauge;
            // Cloned before the V2 conversion, so a cancel also restores the unconverted gauge.
            this.cloneGauge = (StiGauge)gauge.Clone();
            this.DesignerControl = gauge.Report.Designer.DesignerControl as StiDesignerControl;

            // The designer sets a MinimumSize of 339x56, so the form starts at that size until
            // CalculateWindowHeight runs.
            if (!this.MinimumSize.IsEmpty)
            {
                Size = this.MinimumSize;
            }

            // Must precede the SelectedIndex assignment, because Localize fills the combo items.
            Localize();

            if (!StiGaugeV2InitHelper.IsGaugeV2(this.gauge))
            {
                StiGaugeV2InitHelper.Init(this.gauge, this.gauge.Type, true, false);
            }

            this.numericMinimum.Value = this.gauge.Minimum;
            this.numericMaximum.Value = this.gauge.Maximum;
            // Setting the index raises the mode handler, which resizes the mode panel and applies
            // the scale range for the current type.
            this.comboBoxCalculationMode.SelectedIndex = this.gauge.CalculationMode == StiGaugeCalculationMode.Auto ? 0 : 1;
            // Linear is the fallback for any type not matched above.
            if (this.gauge.Type == StiGaugeType.FullCircular)
            {
                this.buttonFullCircular.Checked = true;
            }
            else if (this.gauge.Type == StiGaugeType.HalfCircular)
            {
                this.buttonHalfCircular.Checked = true;
            }
            else if (this.gauge.Type == StiGaugeType.Bullet)
            {
                this.buttonBullet.Checked = true;
            }
            else if (this.gauge.Type == StiGaugeType.HorizontalLinear)
            {
                this.buttonHorizontalLinear.Checked = true;
            }
            else
            {
                this.buttonLinear.Checked = true;
            }

            lockInit = false;

            // Read after the V2 conversion so the box shows the indicator's current expression; a
            // null or empty expression leaves the box as it is.
            string exp = this.IndicatorColumn;
            if (!string.IsNullOrEmpty(exp))
            {
                this.textBoxExpression.Text = exp;
            }

            // Hooked here, after initialization, so setting the initial text does not commit
            // anything.
            this.textBoxExpression.LostFocus += new EventHandler(TextBoxExpression_LostFocus);
            this.textBoxExpression.KeyDown += new KeyEventHandler(TextBoxExpression_KeyDown);

            CalculateWindowHeight();
            this.textBoxExpression.Focus();
            DoScaling();
        }
        #endregion
    }
}
