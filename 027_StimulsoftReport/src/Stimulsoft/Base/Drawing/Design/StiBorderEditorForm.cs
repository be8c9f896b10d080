using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Base.Drawing.Design
{
    /// <summary>
    /// The border dialog of the property grid (written from its editor StiBorderEditor and the simple border's dialog beside
    /// it): the sides, style, size and color of the border, and its shadow (drop shadow, size, color) and topmost switch.
    /// Border holds the result; it is replaced only when the user confirms with OK.
    /// </summary>
    [ToolboxItem(false)]
    public class StiBorderEditorForm : StiForm
    {
        #region Fields
        private readonly StiBrush shadowBrush;
        private readonly Color shadowColor;

        private StiCheckBox checkBoxLeft;
        private StiCheckBox checkBoxTop;
        private StiCheckBox checkBoxRight;
        private StiCheckBox checkBoxBottom;
        private StiLabel labelStyle;
        private StiComboBox comboBoxStyle;
        private StiLabel labelSize;
        private StiNumericUpDown numericSize;
        private StiLabel labelColor;
        private StiColorBoxUX colorBoxColor;
        private StiCheckBox checkBoxDropShadow;
        private StiLabel labelShadowSize;
        private StiNumericUpDown numericShadowSize;
        private StiLabel labelShadowColor;
        private StiColorBoxUX colorBoxShadowColor;
        private StiCheckBox checkBoxTopmost;
        private StiButtonPanel panelButtons;
        private StiButton btOk;
        private StiButton btCancel;
        #endregion

        #region Properties
        /// <summary>
        /// This is only set by the constructor and by OK.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiBorder Border { get; private set; }
        #endregion

        #region Methods
        private void InitializeComponent()
        {
            this.checkBoxLeft = new StiCheckBox { Text = "Left", Location = new Point(12, 12), Size = new Size(90, 20), TabIndex = 0 };
            this.checkBoxTop = new StiCheckBox { Text = "Top", Location = new Point(108, 12), Size = new Size(90, 20), TabIndex = 1 };
            this.checkBoxRight = new StiCheckBox { Text = "Right", Location = new Point(204, 12), Size = new Size(90, 20), TabIndex = 2 };
            this.checkBoxBottom = new StiCheckBox { Text = "Bottom", Location = new Point(300, 12), Size = new Size(90, 20), TabIndex = 3 };
            this.labelStyle = new StiLabel { Text = "Style:", Location = new Point(12, 46), Size = new Size(120, 20) };
            this.comboBoxStyle = new StiComboBox { Location = new Point(140, 44), Size = new Size(150, 24), DropDownStyle = ComboBoxStyle.DropDownList, TabIndex = 4 };
            this.labelSize = new StiLabel { Text = "Size:", Location = new Point(12, 78), Size = new Size(120, 20) };
            this.numericSize = new StiNumericUpDown { Location = new Point(140, 76), Size = new Size(80, 24), DecimalPlaces = 1, Minimum = 0, Maximum = 100, TabIndex = 5 };
            this.labelColor = new StiLabel { Text = "Color:", Location = new Point(12, 110), Size = new Size(120, 20) };
            this.colorBoxColor = new StiColorBoxUX { Location = new Point(140, 108), Size = new Size(150, 24), TabIndex = 6 };
            this.checkBoxDropShadow = new StiCheckBox { Text = "Drop Shadow", Location = new Point(12, 148), Size = new Size(200, 20), TabIndex = 7 };
            this.labelShadowSize = new StiLabel { Text = "Shadow Size:", Location = new Point(12, 180), Size = new Size(120, 20) };
            this.numericShadowSize = new StiNumericUpDown { Location = new Point(140, 178), Size = new Size(80, 24), DecimalPlaces = 1, Minimum = 0, Maximum = 100, TabIndex = 8 };
            this.labelShadowColor = new StiLabel { Text = "Shadow Color:", Location = new Point(12, 212), Size = new Size(120, 20) };
            this.colorBoxShadowColor = new StiColorBoxUX { Location = new Point(140, 210), Size = new Size(150, 24), TabIndex = 9 };
            this.checkBoxTopmost = new StiCheckBox { Text = "Topmost", Location = new Point(12, 248), Size = new Size(200, 20), TabIndex = 10 };
            this.btOk = new StiButton { Text = "Ok", Dock = DockStyle.Right, Size = new Size(75, 26), TabIndex = 11 };
            this.btCancel = new StiButton { Text = "Cancel", Dock = DockStyle.Right, Size = new Size(75, 26), TabIndex = 12, DialogResult = DialogResult.Cancel };
            this.panelButtons = new StiButtonPanel { Dock = DockStyle.Bottom, Height = 50 };

            this.panelButtons.Controls.Add(this.btOk);
            this.panelButtons.Controls.Add(this.btCancel);

            foreach (StiPenStyle style in Enum.GetValues(typeof(StiPenStyle)))
                this.comboBoxStyle.Items.Add(style);

            this.btOk.Click += this.This_OkClick;
            this.checkBoxDropShadow.CheckedChanged += (sender, e) => this.UpdateShadowControls();
            this.HelpButtonClicked += (sender, e) => Report.Help.StiHelpProvider.ShowHelpInBrowser(Report.Help.StiHelpProvider.Report.SimpleBorders);

            this.AcceptButton = this.btOk;
            this.CancelButton = this.btCancel;
            this.ClientSize = new Size(404, 330);
            this.Controls.AddRange(new Control[]
            {
                this.checkBoxLeft, this.checkBoxTop, this.checkBoxRight, this.checkBoxBottom, this.labelStyle, this.comboBoxStyle,
                this.labelSize, this.numericSize, this.labelColor, this.colorBoxColor, this.checkBoxDropShadow, this.labelShadowSize,
                this.numericShadowSize, this.labelShadowColor, this.colorBoxShadowColor, this.checkBoxTopmost, this.panelButtons
            });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "StiBorderEditorForm";
        }

        private void Localize()
        {
            this.Text = StiLocalization.Get("PropertyMain", "Border");
            this.checkBoxLeft.Text = StiLocalization.Get("PropertyEnum", "StiBorderSidesLeft");
            this.checkBoxTop.Text = StiLocalization.Get("PropertyEnum", "StiBorderSidesTop");
            this.checkBoxRight.Text = StiLocalization.Get("PropertyEnum", "StiBorderSidesRight");
            this.checkBoxBottom.Text = StiLocalization.Get("PropertyEnum", "StiBorderSidesBottom");
            this.labelStyle.Text = Loc.GetCleaned("PropertyMain", "Style");
            this.labelSize.Text = Loc.GetCleaned("PropertyMain", "Size");
            this.labelColor.Text = Loc.GetCleaned("PropertyMain", "Color");
            this.checkBoxDropShadow.Text = StiLocalization.Get("PropertyMain", "DropShadow");
            this.labelShadowSize.Text = Loc.GetCleaned("PropertyMain", "ShadowSize");
            this.labelShadowColor.Text = Loc.GetCleaned("PropertyMain", "ShadowBrush");
            this.checkBoxTopmost.Text = StiLocalization.Get("PropertyMain", "Topmost");

            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        /// <summary>
        /// Loads Border into the controls; with no border they show a new border.
        /// </summary>
        private void SetBorder()
        {
            var border = this.Border ?? new StiBorder();

            this.checkBoxLeft.Checked = border.IsLeftBorderSidePresent;
            this.checkBoxTop.Checked = border.IsTopBorderSidePresent;
            this.checkBoxRight.Checked = border.IsRightBorderSidePresent;
            this.checkBoxBottom.Checked = border.IsBottomBorderSidePresent;
            this.comboBoxStyle.SelectedIndex = this.comboBoxStyle.Items.IndexOf(border.Style);
            this.numericSize.Value = ToDecimal(border.Size, this.numericSize);
            this.colorBoxColor.SelectedColor = border.Color;

            this.checkBoxDropShadow.Checked = border.DropShadow;
            this.numericShadowSize.Value = ToDecimal(border.ShadowSize, this.numericShadowSize);
            this.colorBoxShadowColor.SelectedColor = this.shadowColor;
            this.checkBoxTopmost.Checked = border.Topmost;

            this.UpdateShadowControls();
        }

        private StiBorder GetBorder()
        {
            var side = StiBorderSides.None;
            if (this.checkBoxLeft.Checked) side |= StiBorderSides.Left;
            if (this.checkBoxTop.Checked) side |= StiBorderSides.Top;
            if (this.checkBoxRight.Checked) side |= StiBorderSides.Right;
            if (this.checkBoxBottom.Checked) side |= StiBorderSides.Bottom;

            var style = this.comboBoxStyle.SelectedItem is StiPenStyle penStyle ? penStyle : StiPenStyle.Solid;

            // The shadow keeps its brush (a gradient or a hatch too) unless another color was chosen.
            var brush = this.colorBoxShadowColor.SelectedColor == this.shadowColor && this.shadowBrush != null
                ? this.shadowBrush.Clone() as StiBrush
                : new StiSolidBrush(this.colorBoxShadowColor.SelectedColor);

            return new StiBorder(side, this.colorBoxColor.SelectedColor, (double)this.numericSize.Value, style,
                this.checkBoxDropShadow.Checked, (double)this.numericShadowSize.Value, brush, this.checkBoxTopmost.Checked);
        }

        /// <summary>
        /// The size and color of the shadow are asked only for a border that drops one.
        /// </summary>
        private void UpdateShadowControls()
        {
            this.numericShadowSize.Enabled = this.colorBoxShadowColor.Enabled = this.checkBoxDropShadow.Checked;
        }

        private static decimal ToDecimal(double value, StiNumericUpDown numeric)
        {
            return Math.Max(numeric.Minimum, Math.Min(numeric.Maximum, (decimal)value));
        }
        #endregion

        #region Handlers
        private void This_OkClick(object sender, EventArgs e)
        {
            // The border is rebuilt from the controls at confirmation time. Cancel leaves Border as the object passed to
            // the constructor.
            this.Border = GetBorder();
            this.DialogResult = DialogResult.OK;
        }
        #endregion

        #region Constructors
        public StiBorderEditorForm(StiBorder border)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.InitializeComponent();
            if (this.DesignMode) return;

            if (Report.StiOptions.Appearance.ShowFormsHelp) this.HelpButton = true;

            this.Border = border;
            this.shadowBrush = border?.ShadowBrush;
            this.shadowColor = this.shadowBrush != null ? StiBrush.ToColor(this.shadowBrush) : Color.Black;

            this.Localize();
            this.SetBorder();
        }
        #endregion
    }
}
