/*
 * Zone control that edits a color-scale condition. It has a column picker, a scale type, and type,
 * value and color inputs for the minimum, mid and maximum points. A sample panel previews the
 * gradient built from those colors. Scale-type index 1 shows the mid inputs and index 0 hides
 * them. At index 0 of each point's type combo, that point's value box is disabled. Color and
 * scale-type changes call UpdateSample, which invalidates the panel so that PanelSample_Paint
 * redraws it. The public controls let outside code load and read the condition.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public class StiColorScaleConditionZoneControl : StiZoneControl
    {
        #region Fields
        internal bool blockUpdateSample = false;
        #endregion

        #region Controls
        private IContainer components = null;
        public StiColorBoxUX colorBoxMinimum;
        public StiTreeViewBox cbColumn;
        private StiLabel labelColumn;
        private Panel panelSample;
        private StiLabel labelSample;
        private StiLabel labelScaleType;
        public StiComboBox comboBoxScaleType;
        public StiColorBoxUX colorBoxMaximum;
        public StiComboBox comboBoxMinimum;
        private StiLabel labelMinimum;
        public StiComboBox comboBoxMaximum;
        private StiLabel labelMaximum;
        private StiLabel labelType;
        public StiTextBox textBoxMinimum;
        public StiTextBox textBoxMaximum;
        private StiLabel labelMid;
        public StiColorBoxUX colorBoxMid;
        public StiTextBox textBoxMid;
        public StiComboBox comboBoxMid;
        private StiLabel labelColor;
        private StiLabel labelValue;
        #endregion

        #region Methods
        /// <summary>
        /// Localized strings replace the English placeholder texts set in InitializeComponent.
        /// </summary>
        private void Localize()
        {
            Text = StiLocalization.Get("FormConditions", "title");

            this.labelColumn.Text = Loc.GetCleaned("PropertyMain", "Column");
            this.labelSample.Text = Loc.GetCleaned("FormFormatEditor", "Sample");
            this.labelType.Text = Loc.GetCleaned("PropertyMain", "Type");
            this.labelValue.Text = Loc.GetCleaned("PropertyMain", "Value");
            this.labelColor.Text = Loc.GetCleaned("PropertyMain", "Color");
            this.labelScaleType.Text = Loc.GetCleaned("PropertyMain", "ColorScaleType");
            this.labelMinimum.Text = Loc.GetCleaned("PropertyMain", "Minimum");
            this.labelMid.Text = Loc.GetCleaned("PropertyMain", "Mid");
            this.labelMaximum.Text = Loc.GetCleaned("PropertyMain", "Maximum");
        }

        /// <summary>
        /// Invalidating queues a repaint, so PanelSample_Paint draws with the current colors.
        /// </summary>
        internal void UpdateSample()
        {
            this.panelSample.Invalidate();
        }

        /// <summary>
        /// Width-matching runs after the layout is built, so the combos line up with the boxes
        /// beneath them at any UI scale.
        /// </summary>
        private void DoScaling()
        {
            this.comboBoxMaximum.Width = this.textBoxMaximum.Width;
            this.comboBoxMinimum.Width = this.textBoxMinimum.Width;
            this.comboBoxScaleType.Width = this.cbColumn.Width;
        }

        /// <summary>
        /// Draws the sample: background fill, then a horizontal gradient, then a border on top.
        /// </summary>
        private void PanelSample_Paint(object sender, PaintEventArgs e)
        {
            Graphics gpaint = e.Graphics;

            var r = new Rectangle(0, 0, this.panelSample.Width, this.panelSample.Height);

            StiDrawing.FillRectangle(gpaint, StiUX.Background, r);

            // Shrinking by one pixel keeps the border inside the panel, so a 415x25 panel gives a
            // 414x24 border rectangle.
            r.Width--;
            r.Height--;

            var sampleRectangle = r;
            // The gradient is inset by StiScaleUI.I2 on each side. The following increments add
            // one pixel back so the fill meets the border's inner edge.
            sampleRectangle.Inflate(-(int)StiScaleUI.I2, -(int)StiScaleUI.I2);
            sampleRectangle.Width++;
            sampleRectangle.Height++;

            // Index 0 blends the minimum color straight into the maximum color.
            if (this.comboBoxScaleType.SelectedIndex == 0)
            {
                var brush = new LinearGradientBrush(sampleRectangle, this.colorBoxMinimum.SelectedColor, this.colorBoxMaximum.SelectedColor, 0f);

                gpaint.FillRectangle(brush, sampleRectangle);

                brush.Dispose();
            }
            else
            {
                Color[] colors = { this.colorBoxMinimum.SelectedColor, this.colorBoxMid.SelectedColor, this.colorBoxMaximum.SelectedColor};
                // The mid color sits exactly halfway, at 0.5, between the end colors.
                float[] positions = { 0.0f, 0.5f, 1.0f };

                var interpolationColors = new ColorBlend()
                {
                    Colors = colors,
                    Positions = positions
                };

                // The two end colors passed here are overridden by the three-stop
                // InterpolationColors on the next line.
                var brush = new LinearGradientBrush(sampleRectangle, this.colorBoxMinimum.SelectedColor, this.colorBoxMaximum.SelectedColor, 0f);
                brush.InterpolationColors = interpolationColors;

                gpaint.FillRectangle(brush, sampleRectangle);

                brush.Dispose();
            }

            // The border is drawn last so the gradient cannot paint over it.
            StiButtonHelper.DrawButtonBorder(gpaint, r, StiUX.InputBorder, false, false, false);
        }

        private void ColorBoxColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateSample();
        }

        private void ColorBoxNegativeColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateSample();
        }

        private void ColorBoxMid_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateSample();
        }

        /// <summary>
        /// Index 0 of the minimum type disables its value box; every other index enables it.
        /// </summary>
        private void ComboBoxMinimal_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.textBoxMinimum.Enabled = this.comboBoxMinimum.SelectedIndex != 0;
        }

        private void ComboBoxMaximal_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.textBoxMaximum.Enabled = this.comboBoxMaximum.SelectedIndex != 0;
        }

        private void ComboBoxMid_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.textBoxMid.Enabled = this.comboBoxMid.SelectedIndex != 0;
        }

        /// <summary>
        /// Mid inputs are shown only for scale type 1. Because a repaint follows, the sample
        /// switches between two and three stops at once.
        /// </summary>
        private void ComboBoxScaleType_SelectedIndexChanged(object sender, EventArgs e)
        {
            labelMid.Visible = comboBoxScaleType.SelectedIndex == 1;
            comboBoxMid.Visible = comboBoxScaleType.SelectedIndex == 1;
            textBoxMid.Visible = comboBoxScaleType.SelectedIndex == 1;
            colorBoxMid.Visible = comboBoxScaleType.SelectedIndex == 1;
            UpdateSample();
        }

        /// <summary>
        /// All labels share this handler, which moves focus to the zone itself.
        /// </summary>
        private void LabelColumn_Click(object sender, EventArgs e)
        {
            this.Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Lays out the child controls and wires every change handler that the methods above depend
        /// on.
        /// </summary>
        private void InitializeComponent()
        {
            this.colorBoxMinimum = new StiColorBoxUX();
            this.cbColumn = new StiTreeViewBox();
            this.labelColumn = new StiLabel();
            this.panelSample = new Panel();
            this.labelSample = new StiLabel();
            this.labelScaleType = new StiLabel();
            this.comboBoxScaleType = new StiComboBox();
            this.colorBoxMaximum = new StiColorBoxUX();
            this.comboBoxMinimum = new StiComboBox();
            this.labelMinimum = new StiLabel();
            this.comboBoxMaximum = new StiComboBox();
            this.labelMaximum = new StiLabel();
            this.labelType = new StiLabel();
            this.textBoxMinimum = new StiTextBox();
            this.textBoxMaximum = new StiTextBox();
            this.labelValue = new StiLabel();
            this.labelMid = new StiLabel();
            this.colorBoxMid = new StiColorBoxUX();
            this.textBoxMid = new StiTextBox();
            this.comboBoxMid = new StiComboBox();
            this.labelColor = new StiLabel();
            this.SuspendLayout();
            // 
            // colorBoxMinimum
            // 
            this.colorBoxMinimum.Location = new Point(178, 165);
            this.colorBoxMinimum.Name = "colorBoxMinimum";
            this.colorBoxMinimum.Size = new Size(131, 24);
            this.colorBoxMinimum.TabIndex = 8;
            this.colorBoxMinimum.SelectedColorChanged += new EventHandler(this.ColorBoxColor_SelectedIndexChanged);
            // 
            // cbColumn
            // 
            this.cbColumn.DropDownWidth = 400;
            this.cbColumn.Location = new Point(178, 12);
            this.cbColumn.MaxDropDownHeight = 300;
            this.cbColumn.Name = "cbColumn";
            this.cbColumn.Size = new Size(232, 24);
            this.cbColumn.TabIndex = 0;
            // 
            // labelColumn
            // 
            this.labelColumn.Location = new Point(12, 15);
            this.labelColumn.Name = "labelColumn";
            this.labelColumn.Size = new Size(160, 21);
            this.labelColumn.TabIndex = 8;
            this.labelColumn.Text = "Column";
            this.labelColumn.TextAlign = ContentAlignment.MiddleLeft;
            this.labelColumn.UseCompatibleTextRendering = true;
            this.labelColumn.Click += new EventHandler(this.LabelColumn_Click);
            // 
            // panelSample
            // 
            this.panelSample.Location = new Point(178, 198);
            this.panelSample.Name = "panelSample";
            this.panelSample.Padding = new Padding(1);
            this.panelSample.Size = new Size(415, 25);
            this.panelSample.TabIndex = 11;
            this.panelSample.Paint += new PaintEventHandler(this.PanelSample_Paint);
            // 
            // labelSample
            // 
            this.labelSample.Location = new Point(12, 200);
            this.labelSample.Name = "labelSample";
            this.labelSample.Size = new Size(160, 21);
            this.labelSample.TabIndex = 20;
            this.labelSample.Text = "Sample";
            this.labelSample.TextAlign = ContentAlignment.MiddleLeft;
            this.labelSample.UseCompatibleTextRendering = true;
            this.labelSample.Click += new EventHandler(this.LabelColumn_Click);
            // 
            // labelScaleType
            // 
            this.labelScaleType.Location = new Point(12, 48);
            this.labelScaleType.Name = "labelScaleType";
            this.labelScaleType.Size = new Size(160, 21);
            this.labelScaleType.TabIndex = 22;
            this.labelScaleType.Text = "Scale Style";
            this.labelScaleType.TextAlign = ContentAlignment.MiddleLeft;
            this.labelScaleType.UseCompatibleTextRendering = true;
            this.labelScaleType.Click += new EventHandler(this.LabelColumn_Click);
            // 
            // comboBoxScaleType
            // 
            this.comboBoxScaleType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxScaleType.FormattingEnabled = true;
            this.comboBoxScaleType.Items.AddRange(new object[] {
            "No Borders",
            "Solid Borders"});
            this.comboBoxScaleType.Location = new Point(178, 46);
            this.comboBoxScaleType.Name = "comboBoxScaleType";
            this.comboBoxScaleType.Size = new Size(232, 24);
            this.comboBoxScaleType.TabIndex = 1;
            this.comboBoxScaleType.SelectedIndexChanged += new EventHandler(this.ComboBoxScaleType_SelectedIndexChanged);
            // 
            // colorBoxMaximum
            // 
            this.colorBoxMaximum.Location = new Point(463, 165);
            this.colorBoxMaximum.Name = "colorBoxMaximum";
            this.colorBoxMaximum.Size = new Size(130, 24);
            this.colorBoxMaximum.TabIndex = 10;
            this.colorBoxMaximum.SelectedColorChanged += new EventHandler(this.ColorBoxNegativeColor_SelectedIndexChanged);
            // 
            // comboBoxMinimum
            // 
            this.comboBoxMinimum.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxMinimum.FormattingEnabled = true;
            this.comboBoxMinimum.Items.AddRange(new object[] {
            "Solid Brush",
            "Gradient Brush"});
            this.comboBoxMinimum.Location = new Point(178, 98);
            this.comboBoxMinimum.Name = "comboBoxMinimum";
            this.comboBoxMinimum.Size = new Size(131, 24);
            this.comboBoxMinimum.TabIndex = 2;
            this.comboBoxMinimum.SelectedIndexChanged += new EventHandler(this.ComboBoxMinimal_SelectedIndexChanged);
            // 
            // labelMinimum
            // 
            this.labelMinimum.Location = new Point(179, 82);
            this.labelMinimum.Name = "labelMinimum";
            this.labelMinimum.Size = new Size(130, 13);
            this.labelMinimum.TabIndex = 29;
            this.labelMinimum.Text = "Minimal";
            this.labelMinimum.Click += new EventHandler(this.LabelColumn_Click);
            // 
            // comboBoxMaximum
            // 
            this.comboBoxMaximum.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxMaximum.FormattingEnabled = true;
            this.comboBoxMaximum.Items.AddRange(new object[] {
            "Solid Brush",
            "Gradient Brush"});
            this.comboBoxMaximum.Location = new Point(463, 98);
            this.comboBoxMaximum.Name = "comboBoxMaximum";
            this.comboBoxMaximum.Size = new Size(130, 24);
            this.comboBoxMaximum.TabIndex = 4;
            this.comboBoxMaximum.SelectedIndexChanged += new EventHandler(this.ComboBoxMaximal_SelectedIndexChanged);
            // 
            // labelMaximum
            // 
            this.labelMaximum.Location = new Point(463, 83);
            this.labelMaximum.Name = "labelMaximum";
            this.labelMaximum.Size = new Size(130, 13);
            this.labelMaximum.TabIndex = 31;
            this.labelMaximum.Text = "Maximal";
            this.labelMaximum.Click += new EventHandler(this.LabelColumn_Click);
            // 
            // labelType
            // 
            this.labelType.Location = new Point(12, 100);
            this.labelType.Name = "labelType";
            this.labelType.Size = new Size(160, 21);
            this.labelType.TabIndex = 32;
            this.labelType.Text = "Type";
            this.labelType.TextAlign = ContentAlignment.MiddleLeft;
            this.labelType.UseCompatibleTextRendering = true;
            this.labelType.Click += new EventHandler(this.LabelColumn_Click);
            // 
            // textBoxMinimum
            // 
            this.textBoxMinimum.Location = new Point(178, 132);
            this.textBoxMinimum.Name = "textBoxMinimum";
            this.textBoxMinimum.Size = new Size(131, 24);
            this.textBoxMinimum.TabIndex = 5;
            this.textBoxMinimum.TextAlign = HorizontalAlignment.Right;
            // 
            // textBoxMaximum
            // 
            this.textBoxMaximum.Location = new Point(463, 132);
            this.textBoxMaximum.Name = "textBoxMaximum";
            this.textBoxMaximum.Size = new Size(130, 24);
            this.textBoxMaximum.TabIndex = 7;
            this.textBoxMaximum.TextAlign = HorizontalAlignment.Right;
            // 
            // labelValue
            // 
            this.labelValue.Location = new Point(12, 134);
            this.labelValue.Name = "labelValue";
            this.labelValue.Size = new Size(160, 20);
            this.labelValue.TabIndex = 34;
            this.labelValue.Text = "Value";
            this.labelValue.TextAlign = ContentAlignment.MiddleLeft;
            this.labelValue.UseCompatibleTextRendering = true;
            this.labelValue.Click += new EventHandler(this.LabelColumn_Click);
            // 
            // labelMid
            // 
            this.labelMid.Location = new Point(321, 83);
            this.labelMid.Name = "labelMid";
            this.labelMid.Size = new Size(130, 13);
            this.labelMid.TabIndex = 38;
            this.labelMid.Text = "Mid";
            this.labelMid.Click += new EventHandler(this.LabelColumn_Click);
            // 
            // colorBoxMid
            // 
            this.colorBoxMid.Location = new Point(321, 165);
            this.colorBoxMid.Name = "colorBoxMid";
            this.colorBoxMid.Size = new Size(130, 24);
            this.colorBoxMid.TabIndex = 9;
            this.colorBoxMid.SelectedColorChanged += new EventHandler(this.ColorBoxMid_SelectedIndexChanged);
            // 
            // textBoxMid
            // 
            this.textBoxMid.Location = new Point(321, 132);
            this.textBoxMid.Name = "textBoxMid";
            this.textBoxMid.Size = new Size(130, 24);
            this.textBoxMid.TabIndex = 6;
            this.textBoxMid.TextAlign = HorizontalAlignment.Right;
            // 
            // comboBoxMid
            // 
            this.comboBoxMid.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxMid.FormattingEnabled = true;
            this.comboBoxMid.Items.AddRange(new object[] {
            "Solid Brush",
            "Gradient Brush"});
            this.comboBoxMid.Location = new Point(321, 98);
            this.comboBoxMid.Name = "comboBoxMid";
            this.comboBoxMid.Size = new Size(130, 24);
            this.comboBoxMid.TabIndex = 3;
            this.comboBoxMid.SelectedIndexChanged += new EventHandler(this.ComboBoxMid_SelectedIndexChanged);
            // 
            // labelColor
            // 
            this.labelColor.Location = new Point(12, 167);
            this.labelColor.Name = "labelColor";
            this.labelColor.Size = new Size(160, 20);
            this.labelColor.TabIndex = 39;
            this.labelColor.Text = "Color";
            this.labelColor.TextAlign = ContentAlignment.MiddleLeft;
            this.labelColor.UseCompatibleTextRendering = true;
            this.labelColor.Click += new EventHandler(this.LabelColumn_Click);
            // 
            // StiColorScaleConditionZoneControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.Controls.Add(this.labelColor);
            this.Controls.Add(this.labelMid);
            this.Controls.Add(this.colorBoxMid);
            this.Controls.Add(this.textBoxMid);
            this.Controls.Add(this.comboBoxMid);
            this.Controls.Add(this.cbColumn);
            this.Controls.Add(this.labelSample);
            this.Controls.Add(this.panelSample);
            this.Controls.Add(this.comboBoxMinimum);
            this.Controls.Add(this.colorBoxMinimum);
            this.Controls.Add(this.labelMaximum);
            this.Controls.Add(this.labelColumn);
            this.Controls.Add(this.labelScaleType);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.colorBoxMaximum);
            this.Controls.Add(this.textBoxMinimum);
            this.Controls.Add(this.labelMinimum);
            this.Controls.Add(this.comboBoxScaleType);
            this.Controls.Add(this.textBoxMaximum);
            this.Controls.Add(this.labelValue);
            this.Controls.Add(this.comboBoxMaximum);
            this.Margin = new Padding(4);
            this.Name = "StiColorScaleConditionZoneControl";
            this.ShowClose = true;
            this.Size = new Size(602, 236);
            this.ResumeLayout(false);
        }
        #endregion

        public StiColorScaleConditionZoneControl()
        {
            InitializeComponent();

            // In the designer, the English placeholder texts and the designed widths are kept.
            if (DesignMode) return;

            Localize();
            DoScaling();
        }
    }
}
