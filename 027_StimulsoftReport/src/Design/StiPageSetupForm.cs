#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;

#endregion

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// The page setup of a report page: its paper (size, orientation, margins), its columns, its background and its
    /// watermark text. OK saves an undo point and writes every setting to the page; Cancel leaves the page as it was.
    /// </summary>
    public class StiPageSetupForm : StiForm
    {
        #region enum StiActiveTabIndex
        /// <summary>
        /// The tab that the form shows first.
        /// </summary>
        public enum StiActiveTabIndex
        {
            PageTab,
            ColumnsTab,
            BackgroundTab,
            WatermarkTab
        }
        #endregion

        #region Fields
        private readonly StiPage page;
        private readonly IStiDesignerBase designer;

        private TabControl tabControl;
        private TabPage tabPage;
        private TabPage tabColumns;
        private TabPage tabBackground;
        private TabPage tabWatermark;

        internal NumericUpDown numericWidth;
        internal NumericUpDown numericHeight;
        internal RadioButton radioPortrait;
        internal RadioButton radioLandscape;
        internal NumericUpDown numericLeft;
        internal NumericUpDown numericRight;
        internal NumericUpDown numericTop;
        internal NumericUpDown numericBottom;
        internal CheckBox checkMirrorMargins;

        internal NumericUpDown numericColumns;
        internal NumericUpDown numericColumnWidth;
        internal NumericUpDown numericColumnGaps;
        internal CheckBox checkRightToLeft;

        internal Button buttonBackColor;
        internal Color backColor;

        internal CheckBox checkWatermarkEnabled;
        internal TextBox textWatermark;
        internal NumericUpDown numericWatermarkAngle;
        internal CheckBox checkWatermarkRightToLeft;
        internal CheckBox checkWatermarkShowBehind;

        private Label labelError;
        internal Button buttonOk;
        private Button buttonCancel;
        #endregion

        #region Methods
        private static NumericUpDown CreateNumeric(decimal min, decimal max, int decimals)
        {
            return new NumericUpDown { Minimum = min, Maximum = max, DecimalPlaces = decimals, Width = 90 };
        }

        private static void AddRow(TableLayoutPanel panel, string text, Control control)
        {
            panel.Controls.Add(new Label { Text = text, AutoSize = true, Anchor = AnchorStyles.Left });
            panel.Controls.Add(control);
        }

        private static TableLayoutPanel CreatePanel()
        {
            return new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
        }

        private void InitializeComponent()
        {
            this.tabControl = new TabControl { Dock = DockStyle.Fill };

            this.numericWidth = CreateNumeric(0, 100000, 2);
            this.numericHeight = CreateNumeric(0, 100000, 2);
            this.radioPortrait = new RadioButton { Text = StiLocalization.Get("FormPageSetup", "PageOrientationPortrait"), AutoSize = true };
            this.radioLandscape = new RadioButton { Text = StiLocalization.Get("FormPageSetup", "PageOrientationLandscape"), AutoSize = true };
            this.radioPortrait.CheckedChanged += this.RadioOrientation_CheckedChanged;
            this.numericLeft = CreateNumeric(0, 100000, 2);
            this.numericRight = CreateNumeric(0, 100000, 2);
            this.numericTop = CreateNumeric(0, 100000, 2);
            this.numericBottom = CreateNumeric(0, 100000, 2);
            this.checkMirrorMargins = new CheckBox { Text = StiLocalization.Get("PropertyMain", "MirrorMargins"), AutoSize = true };

            var panelPage = CreatePanel();
            AddRow(panelPage, StiLocalization.Get("FormPageSetup", "Width"), this.numericWidth);
            AddRow(panelPage, StiLocalization.Get("FormPageSetup", "Height"), this.numericHeight);
            AddRow(panelPage, StiLocalization.Get("FormPageSetup", "Orientation"), this.radioPortrait);
            AddRow(panelPage, string.Empty, this.radioLandscape);
            AddRow(panelPage, StiLocalization.Get("FormPageSetup", "Left"), this.numericLeft);
            AddRow(panelPage, StiLocalization.Get("FormPageSetup", "Right"), this.numericRight);
            AddRow(panelPage, StiLocalization.Get("FormPageSetup", "Top"), this.numericTop);
            AddRow(panelPage, StiLocalization.Get("FormPageSetup", "Bottom"), this.numericBottom);
            AddRow(panelPage, string.Empty, this.checkMirrorMargins);
            this.tabPage = new TabPage(StiLocalization.Get("FormPageSetup", "Paper"));
            this.tabPage.Controls.Add(panelPage);

            this.numericColumns = CreateNumeric(0, 100, 0);
            this.numericColumnWidth = CreateNumeric(0, 100000, 2);
            this.numericColumnGaps = CreateNumeric(0, 100000, 2);
            this.checkRightToLeft = new CheckBox { Text = StiLocalization.Get("PropertyMain", "RightToLeft"), AutoSize = true };
            var panelColumns = CreatePanel();
            AddRow(panelColumns, StiLocalization.Get("FormPageSetup", "NumberOfColumns"), this.numericColumns);
            AddRow(panelColumns, StiLocalization.Get("FormPageSetup", "labelColumnWidth"), this.numericColumnWidth);
            AddRow(panelColumns, StiLocalization.Get("FormPageSetup", "labelColumnGaps"), this.numericColumnGaps);
            AddRow(panelColumns, string.Empty, this.checkRightToLeft);
            this.tabColumns = new TabPage(StiLocalization.Get("FormPageSetup", "Columns"));
            this.tabColumns.Controls.Add(panelColumns);

            this.buttonBackColor = new Button { Width = 90 };
            this.buttonBackColor.Click += this.ButtonBackColor_Click;
            var panelBackground = CreatePanel();
            AddRow(panelBackground, StiLocalization.Get("PropertyMain", "Brush"), this.buttonBackColor);
            this.tabBackground = new TabPage(StiLocalization.Get("PropertyMain", "Brush"));
            this.tabBackground.Controls.Add(panelBackground);

            this.checkWatermarkEnabled = new CheckBox { Text = StiLocalization.Get("PropertyMain", "Enabled"), AutoSize = true };
            this.textWatermark = new TextBox { Width = 200 };
            this.numericWatermarkAngle = CreateNumeric(-360, 360, 0);
            this.checkWatermarkRightToLeft = new CheckBox { Text = StiLocalization.Get("PropertyMain", "RightToLeft"), AutoSize = true };
            this.checkWatermarkShowBehind = new CheckBox { Text = StiLocalization.Get("PropertyMain", "ShowBehind"), AutoSize = true };
            var panelWatermark = CreatePanel();
            AddRow(panelWatermark, string.Empty, this.checkWatermarkEnabled);
            AddRow(panelWatermark, StiLocalization.Get("PropertyMain", "Text"), this.textWatermark);
            AddRow(panelWatermark, StiLocalization.Get("FormPageSetup", "labelAngle"), this.numericWatermarkAngle);
            AddRow(panelWatermark, string.Empty, this.checkWatermarkRightToLeft);
            AddRow(panelWatermark, string.Empty, this.checkWatermarkShowBehind);
            this.tabWatermark = new TabPage(StiLocalization.Get("PropertyMain", "Watermark"));
            this.tabWatermark.Controls.Add(panelWatermark);

            this.tabControl.TabPages.AddRange(new[] { this.tabPage, this.tabColumns, this.tabBackground, this.tabWatermark });

            this.labelError = new Label { ForeColor = Color.Red, AutoSize = true, Anchor = AnchorStyles.Left };
            this.buttonOk = new Button { Text = StiLocalization.Get("Buttons", "Ok"), Width = 80 };
            this.buttonOk.Click += this.ButtonOk_Click;
            this.buttonCancel = new Button { Text = StiLocalization.Get("Buttons", "Cancel"), Width = 80, DialogResult = DialogResult.Cancel };
            var panelButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(4) };
            panelButtons.Controls.AddRange(new Control[] { this.buttonCancel, this.buttonOk, this.labelError });

            this.Controls.Add(this.tabControl);
            this.Controls.Add(panelButtons);

            this.AcceptButton = this.buttonOk;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(380, 360);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = StiLocalization.Get("FormPageSetup", "title");
        }

        private void FillFromPage()
        {
            this.numericWidth.Value = ToDecimal(this.page.PageWidth, this.numericWidth);
            this.numericHeight.Value = ToDecimal(this.page.PageHeight, this.numericHeight);
            this.radioPortrait.Checked = this.page.Orientation == StiPageOrientation.Portrait;
            this.radioLandscape.Checked = this.page.Orientation == StiPageOrientation.Landscape;
            this.numericLeft.Value = ToDecimal(this.page.Margins.Left, this.numericLeft);
            this.numericRight.Value = ToDecimal(this.page.Margins.Right, this.numericRight);
            this.numericTop.Value = ToDecimal(this.page.Margins.Top, this.numericTop);
            this.numericBottom.Value = ToDecimal(this.page.Margins.Bottom, this.numericBottom);
            this.checkMirrorMargins.Checked = this.page.MirrorMargins;

            this.numericColumns.Value = ToDecimal(this.page.Columns, this.numericColumns);
            this.numericColumnWidth.Value = ToDecimal(this.page.ColumnWidth, this.numericColumnWidth);
            this.numericColumnGaps.Value = ToDecimal(this.page.ColumnGaps, this.numericColumnGaps);
            this.checkRightToLeft.Checked = this.page.RightToLeft;

            this.backColor = StiBrush.ToColor(this.page.Brush);
            this.buttonBackColor.BackColor = this.backColor;

            this.checkWatermarkEnabled.Checked = this.page.Watermark.Enabled;
            this.textWatermark.Text = this.page.Watermark.Text;
            this.numericWatermarkAngle.Value = ToDecimal(this.page.Watermark.Angle, this.numericWatermarkAngle);
            this.checkWatermarkRightToLeft.Checked = this.page.Watermark.RightToLeft;
            this.checkWatermarkShowBehind.Checked = this.page.Watermark.ShowBehind;
        }

        private static decimal ToDecimal(double value, NumericUpDown numeric)
        {
            var result = (decimal)Math.Round(value, numeric.DecimalPlaces);
            return Math.Max(numeric.Minimum, Math.Min(numeric.Maximum, result));
        }

        /// <summary>
        /// Checks that the margins leave room on the paper, then writes every setting to the page after one undo point.
        /// Returns false, with the reason shown, when the margins do not fit.
        /// </summary>
        internal bool ApplyToPage()
        {
            var width = (double)this.numericWidth.Value;
            var height = (double)this.numericHeight.Value;
            var left = (double)this.numericLeft.Value;
            var right = (double)this.numericRight.Value;
            var top = (double)this.numericTop.Value;
            var bottom = (double)this.numericBottom.Value;

            if (left + right >= width)
            {
                this.labelError.Text = "Left and Right value is not a valid.";
                return false;
            }

            if (top + bottom >= height)
            {
                this.labelError.Text = "Top and Bottom value is not a valid.";
                return false;
            }

            this.designer?.UndoRedoSave(StiLocalization.Get("FormPageSetup", "title"), true);

            // The orientation is set first: setting it swaps the page's width and height, which are set after it.
            this.page.Orientation = this.radioLandscape.Checked ? StiPageOrientation.Landscape : StiPageOrientation.Portrait;
            this.page.PageWidth = width;
            this.page.PageHeight = height;
            this.page.Margins = new StiMargins(left, right, top, bottom);
            this.page.MirrorMargins = this.checkMirrorMargins.Checked;

            this.page.Columns = (int)this.numericColumns.Value;
            this.page.ColumnWidth = (double)this.numericColumnWidth.Value;
            this.page.ColumnGaps = (double)this.numericColumnGaps.Value;
            this.page.RightToLeft = this.checkRightToLeft.Checked;

            if (this.backColor != StiBrush.ToColor(this.page.Brush))
                this.page.Brush = new StiSolidBrush(this.backColor);

            this.page.Watermark.Enabled = this.checkWatermarkEnabled.Checked;
            this.page.Watermark.Text = this.textWatermark.Text;
            this.page.Watermark.Angle = (float)this.numericWatermarkAngle.Value;
            this.page.Watermark.RightToLeft = this.checkWatermarkRightToLeft.Checked;
            this.page.Watermark.ShowBehind = this.checkWatermarkShowBehind.Checked;

            return true;
        }
        #endregion

        #region Handlers
        private void RadioOrientation_CheckedChanged(object sender, EventArgs e)
        {
            // Turning the paper swaps its sides, as the page does when its orientation changes.
            var isLandscape = this.radioLandscape.Checked;
            var isWide = this.numericWidth.Value > this.numericHeight.Value;
            if (isLandscape == isWide) return;

            var width = this.numericWidth.Value;
            this.numericWidth.Value = this.numericHeight.Value;
            this.numericHeight.Value = width;
        }

        private void ButtonBackColor_Click(object sender, EventArgs e)
        {
            using (var dialog = new ColorDialog { Color = this.backColor, FullOpen = true })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK) return;

                this.backColor = dialog.Color;
                this.buttonBackColor.BackColor = this.backColor;
            }
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            if (!ApplyToPage()) return;

            this.DialogResult = DialogResult.OK;
        }
        #endregion

        #region Constructors
        public StiPageSetupForm(StiPage page, IStiDesignerBase designer, StiActiveTabIndex activeTab) : this(page, designer, StiPageSetupFormPagesSelection.All)
        {
            this.tabControl.SelectedTab = this.tabControl.TabPages[(int)activeTab];
        }

        public StiPageSetupForm(StiPage page, IStiDesignerBase designer, StiPageSetupFormPagesSelection pagesSelection)
        {
            this.page = page;
            this.designer = designer;

            this.InitializeComponent();

            if (pagesSelection == StiPageSetupFormPagesSelection.BackgroundAndWatermark)
            {
                this.tabControl.TabPages.Remove(this.tabPage);
                this.tabControl.TabPages.Remove(this.tabColumns);
            }

            this.FillFromPage();
        }
        #endregion
    }
}
