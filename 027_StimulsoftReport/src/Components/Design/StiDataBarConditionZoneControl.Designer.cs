using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Components;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Painters;
namespace Stimulsoft.Report.Components.Design
{
    #region StiDataBarConditionZoneControl
    [ToolboxItem(false)]
    public class StiDataBarConditionZoneControl : StiZoneControl
    {
        public StiDataBarConditionZoneControl(StiText component)
        {
            this.InitializeComponent();
            if (this.DesignMode) return;

            this.optionsControl = new StiDataBarConditionOptionsControl();
            var controlContainerItem1 = new StiControlContainerItemX();
            controlContainerItem1.DrawDelimiter = false;
            controlContainerItem1.AllowItemResize = false;
            controlContainerItem1.GlobalItem = false;
            controlContainerItem1.MenuVisibility = eMenuVisibility.VisibleAlways;
            controlContainerItem1.Name = "controlContainerItem1";
            controlContainerItem1.ThemeAware = true;
            controlContainerItem1.Control = this.optionsControl;
            this.buttonMoreOptions.SubItems.Add(controlContainerItem1);

            this.optionsControl.SampleUpdate += new EventHandler(this.OptionsControl_SampleUpdate);

            this.component = component;
        
            this.comboBoxShape.SelectedIndexChanged += new EventHandler(ComboBoxShape_SelectedIndexChanged);

            this.Localize();
            this.DoScaling();
        }

        #region Fields
        private StiText component;
        internal StiDataBarConditionOptionsControl optionsControl;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public StiColorBoxUX colorBoxPositiveColor;
        public StiColorBoxUX colorBoxPositiveBorderColor;
        public StiTreeViewBox cbColumn;
        private StiLabel labelColumn;
        public StiComboBox comboBoxBrush;
        private StiLabel labelBorders;
        public StiComboBox comboBoxBorders;
        private System.Windows.Forms.Panel panelSample;
        private StiLabel labelSample;
        private StiLabel labelDirection;
        public StiComboBox comboBoxDirection;
        private StiLabel labelPositive;
        private StiLabel labelNegative;
        public StiColorBoxUX colorBoxNegativeColor;
        public StiColorBoxUX colorBoxNegativeBorderColor;
        private StiGroupLine stiGroupLine1;
        public StiComboBox comboBoxMinimum;
        private StiLabel labelMinimum;
        public StiComboBox comboBoxMaximum;
        private StiLabel labelMaximum;
        private StiLabel labelType;
        public StiTextBox textBoxMinimum;
        public StiTextBox textBoxMaximum;
        private StiLabel labelValue;
        private StiLabel labelBrush;
        private StiToolButtonX buttonMoreOptions;
        public StiComboBox comboBoxShape;
        #endregion

        #region Methods
        private void Localize()
        {
            this.Text = StiLocalization.Get("FormConditions", "title");
            this.labelColumn.Text = Loc.GetMain("Column");
            this.labelPositive.Text = Loc.GetMain("Positive");
            this.labelNegative.Text = Loc.GetMain("Negative");
            this.labelBrush.Text = Loc.GetMain("BrushType");
            this.labelBorders.Text = Loc.GetMain("Borders");
            this.labelSample.Text = Loc.Get("FormFormatEditor", "Sample");
            this.labelDirection.Text = Loc.GetMain("Direction");
            this.labelType.Text = Loc.GetMain("Type");
            this.labelValue.Text = Loc.GetMain("Value");
            this.labelMinimum.Text = Loc.GetMain("Minimum");
            this.labelMaximum.Text = Loc.GetMain("Maximum");            
            this.buttonMoreOptions.Text = StiLocalization.Get("Buttons", "MoreOptions");            
        }

        internal void UpdateSample()
        {
            this.panelSample.Invalidate();
        }

        private void DoScaling()
        {
            this.comboBoxMaximum.Width = this.textBoxMaximum.Width;
            this.comboBoxMinimum.Width = this.textBoxMinimum.Width;            
            this.comboBoxBrush.Width =  this.comboBoxBorders.Width = this.textBoxMinimum.Width;            
        }
        #endregion

        private void OptionsControl_SampleUpdate(object sender, EventArgs e)
        {
            this.UpdateSample();
        }
        
        #region Handlers
        private void ComboBoxBorders_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.colorBoxPositiveBorderColor.Enabled = this.comboBoxBorders.SelectedIndex == 1;
            this.colorBoxNegativeBorderColor.Enabled = this.comboBoxBorders.SelectedIndex == 1;
            this.UpdateSample();
        }

        private void PanelSample_Paint(object sender, PaintEventArgs e)
        {
            var graphics = e.Graphics;
            var rect = new Rectangle(0, 0, this.panelSample.Width, this.panelSample.Height);
            StiDrawing.FillRectangle(graphics, StiUX.Background, rect);
            StiButtonHelper.DrawButtonBorder(graphics, rect, StiUX.InputBorder);

            var oldIndicator = this.component.Indicator as StiDataBarIndicator;

            try
            {
                var brushType = StiBrushType.Solid;
                if (this.comboBoxBrush.SelectedIndex == 0) brushType = StiBrushType.Solid;
                else if (this.comboBoxBrush.SelectedIndex == 1) brushType = StiBrushType.Gradient;
                else brushType = StiBrushType.NoBrush;

                var showBorder = this.comboBoxBorders.SelectedIndex != 0;
                var direction = StiDataBarDirection.Default;
                if (this.comboBoxDirection.SelectedIndex == 1) direction = StiDataBarDirection.LeftToRight;
                if (this.comboBoxDirection.SelectedIndex == 2) direction = StiDataBarDirection.RightToLeft;

                StiDataBarShape shape = StiDataBarShape.Default;
                if (this.comboBoxShape.SelectedIndex == 1) shape = StiDataBarShape.Rounded;
                if (this.comboBoxShape.SelectedIndex == 2) shape = StiDataBarShape.Cylinder;

                component.Indicator = new StiDataBarIndicator
                {
                    PositiveColor = this.colorBoxPositiveColor.SelectedColor,
                    NegativeColor = this.colorBoxNegativeColor.SelectedColor,
                    BrushType = brushType,
                    ShowBorder = showBorder,
                    PositiveBorderColor = this.colorBoxPositiveBorderColor.SelectedColor,
                    NegativeBorderColor = this.colorBoxNegativeBorderColor.SelectedColor,
                    Minimum = 0,
                    Value = 75,
                    Maximum = 100,
                    Direction = direction,
                    CornerRadius = this.optionsControl.IndicatorCornerRadius,
                    Padding = this.optionsControl.IndicatorPadding,
                    Shape = shape,
                };

                var painter = new StiDataBarGdiIndicatorTypePainter();
                if (showBorder)
                    painter.Paint(e.Graphics, this.component, new RectangleD(0, 0, this.panelSample.Width - 1, this.panelSample.Height - 1));
                else
                    painter.Paint(e.Graphics, this.component, new RectangleD(0, 0, this.panelSample.Width, this.panelSample.Height));
            }
            finally
            {
                this.component.Indicator = oldIndicator;
            }
        }

        private void ColorBoxColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateSample();
        }

        private void ColorBoxBorderColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateSample();
        }

        private void ComboBoxBrush_SelectedIndexChanged(object sender, EventArgs e)
        {            
            this.colorBoxPositiveColor.Enabled = this.colorBoxNegativeColor.Enabled = !(comboBoxBrush.SelectedIndex == 2);
            this.UpdateSample();
        }

        private void ComboBoxDirection_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateSample();
        }

        private void ColorBoxNegativeColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateSample();
        }

        private void ColorBoxNegativeBorderColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateSample();
        }

        private void ComboBoxMinimal_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.textBoxMinimum.Enabled = this.comboBoxMinimum.SelectedIndex == 1 || this.comboBoxMinimum.SelectedIndex == 2;
        }

        private void ComboBoxMaximal_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.textBoxMaximum.Enabled = this.comboBoxMaximum.SelectedIndex == 1 || this.comboBoxMaximum.SelectedIndex == 2;
        }

        private void LabelColumn_Click(object sender, EventArgs e)
        {
            this.Focus();
        }

        private void ComboBoxShape_SelectedIndexChanged(object sender, EventArgs e)
        {
            var value = this.comboBoxShape.SelectedIndex;
            if (value == 0)
            {
                optionsControl.numBoxCornerRadius.Enabled = true;
            }
            else
            {
                optionsControl.numBoxCornerRadius.Enabled = false;
            }

            this.UpdateSample();
        }

        #endregion

        #region Ui
        private void StiDataBarConditionZoneControl_Paint(object sender, PaintEventArgs e)
        {
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxBrush = new StiComboBox();            
            this.cbColumn = new StiTreeViewBox();            
            this.labelSample = new StiLabel();
            this.stiGroupLine1 = new StiGroupLine();
            this.panelSample = new System.Windows.Forms.Panel();            
            this.comboBoxMinimum = new StiComboBox();
            this.colorBoxPositiveColor = new StiColorBoxUX();            
            this.colorBoxNegativeBorderColor = new StiColorBoxUX();
            this.labelMaximum = new StiLabel();
            this.labelPositive = new StiLabel();
            this.labelColumn = new StiLabel();                        
            this.labelNegative = new StiLabel();
            this.labelDirection = new StiLabel();
            this.labelBrush = new StiLabel();
            this.labelType = new StiLabel();
            this.colorBoxNegativeColor = new StiColorBoxUX();            
            this.textBoxMinimum = new StiTextBox();
            this.comboBoxBorders = new StiComboBox();
            this.labelMinimum = new StiLabel();
            this.colorBoxPositiveBorderColor = new StiColorBoxUX();            
            this.comboBoxDirection = new StiComboBox();
            this.labelBorders = new StiLabel();
            this.textBoxMaximum = new StiTextBox();
            this.labelValue = new StiLabel();
            this.comboBoxMaximum = new StiComboBox();
            this.buttonMoreOptions = new StiToolButtonX();
            this.comboBoxShape = new StiComboBox();            
            this.SuspendLayout();            
            // 
            // comboBoxBrush
            // 
            this.comboBoxBrush.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBrush.FormattingEnabled = true;
            this.comboBoxBrush.Items.AddRange(new object[] {
            "Solid Brush",
            "Gradient Brush"});
            this.comboBoxBrush.Location = new System.Drawing.Point(178, 196);
            this.comboBoxBrush.Name = "comboBoxBrush";
            this.comboBoxBrush.Size = new System.Drawing.Size(147, 24);
            this.comboBoxBrush.TabIndex = 6;
            this.comboBoxBrush.SelectedIndexChanged += new System.EventHandler(this.ComboBoxBrush_SelectedIndexChanged);
            // 
            // cbColumn
            // 
            this.cbColumn.DropDownWidth = 400;
            this.cbColumn.Location = new System.Drawing.Point(178, 12);
            this.cbColumn.MaxDropDownHeight = 300;
            this.cbColumn.Name = "cbColumn";
            this.cbColumn.Size = new System.Drawing.Size(232, 24);
            this.cbColumn.TabIndex = 0;
            // 
            // labelSample
            // 
            this.labelSample.Location = new System.Drawing.Point(12, 265);
            this.labelSample.Name = "labelSample";
            this.labelSample.Size = new System.Drawing.Size(160, 21);
            this.labelSample.TabIndex = 20;
            this.labelSample.Text = "Sample";
            this.labelSample.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelSample.UseCompatibleTextRendering = true;
            this.labelSample.Click += new System.EventHandler(this.LabelColumn_Click);
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.stiGroupLine1.Location = new System.Drawing.Point(10, 165);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new System.Drawing.Size(602, 10);
            this.stiGroupLine1.TabIndex = 27;
            // 
            // panelSample
            // 
            this.panelSample.Location = new System.Drawing.Point(178, 263);
            this.panelSample.Name = "panelSample";
            this.panelSample.Padding = new System.Windows.Forms.Padding(1);
            this.panelSample.Size = new System.Drawing.Size(147, 25);
            this.panelSample.TabIndex = 12;
            this.panelSample.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelSample_Paint);
            // 
            // comboBoxMinimum
            // 
            this.comboBoxMinimum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMinimum.FormattingEnabled = true;
            this.comboBoxMinimum.Items.AddRange(new object[] {
            "Solid Brush",
            "Gradient Brush"});
            this.comboBoxMinimum.Location = new System.Drawing.Point(178, 61);
            this.comboBoxMinimum.Name = "comboBoxMinimum";
            this.comboBoxMinimum.Size = new System.Drawing.Size(147, 24);
            this.comboBoxMinimum.TabIndex = 1;
            this.comboBoxMinimum.SelectedIndexChanged += new System.EventHandler(this.ComboBoxMinimal_SelectedIndexChanged);
            // 
            // colorBoxPositiveColor
            // 
            this.colorBoxPositiveColor.Location = new System.Drawing.Point(337, 196);
            this.colorBoxPositiveColor.Name = "colorBoxPositiveColor";
            this.colorBoxPositiveColor.Size = new System.Drawing.Size(131, 24);
            this.colorBoxPositiveColor.TabIndex = 7;
            this.colorBoxPositiveColor.SelectedColorChanged += new System.EventHandler(this.ColorBoxColor_SelectedIndexChanged);
            // 
            // colorBoxNegativeBorderColor
            // 
            this.colorBoxNegativeBorderColor.Location = new System.Drawing.Point(480, 229);
            this.colorBoxNegativeBorderColor.Name = "colorBoxNegativeBorderColor";
            this.colorBoxNegativeBorderColor.Size = new System.Drawing.Size(131, 24);
            this.colorBoxNegativeBorderColor.TabIndex = 11;
            this.colorBoxNegativeBorderColor.SelectedColorChanged += new System.EventHandler(this.ColorBoxNegativeBorderColor_SelectedIndexChanged);
            // 
            // labelMaximum
            // 
            this.labelMaximum.AutoSize = true;
            this.labelMaximum.Location = new System.Drawing.Point(337, 46);
            this.labelMaximum.Name = "labelMaximum";
            this.labelMaximum.Size = new System.Drawing.Size(45, 13);
            this.labelMaximum.TabIndex = 31;
            this.labelMaximum.Text = "Maximal";
            this.labelMaximum.Click += new System.EventHandler(this.LabelColumn_Click);
            // 
            // labelPositive
            // 
            this.labelPositive.AutoSize = true;
            this.labelPositive.Location = new System.Drawing.Point(334, 179);
            this.labelPositive.Name = "labelPositive";
            this.labelPositive.Size = new System.Drawing.Size(44, 13);
            this.labelPositive.TabIndex = 8;
            this.labelPositive.Text = "Positive";
            this.labelPositive.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelPositive.Click += new System.EventHandler(this.LabelColumn_Click);
            // 
            // labelColumn
            // 
            this.labelColumn.Location = new System.Drawing.Point(12, 14);
            this.labelColumn.Name = "labelColumn";
            this.labelColumn.Size = new System.Drawing.Size(160, 21);
            this.labelColumn.TabIndex = 8;
            this.labelColumn.Text = "Column";
            this.labelColumn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelColumn.UseCompatibleTextRendering = true;
            this.labelColumn.Click += new System.EventHandler(this.LabelColumn_Click);
            // 
            // labelNegative
            // 
            this.labelNegative.AutoSize = true;
            this.labelNegative.Location = new System.Drawing.Point(477, 179);
            this.labelNegative.Name = "labelNegative";
            this.labelNegative.Size = new System.Drawing.Size(50, 13);
            this.labelNegative.TabIndex = 24;
            this.labelNegative.Text = "Negative";
            this.labelNegative.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelNegative.Click += new System.EventHandler(this.LabelColumn_Click);
            // 
            // labelDirection
            // 
            this.labelDirection.Location = new System.Drawing.Point(12, 129);
            this.labelDirection.Name = "labelDirection";
            this.labelDirection.Size = new System.Drawing.Size(160, 21);
            this.labelDirection.TabIndex = 22;
            this.labelDirection.Text = "Direction";
            this.labelDirection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelDirection.UseCompatibleTextRendering = true;
            this.labelDirection.Click += new System.EventHandler(this.LabelColumn_Click);
            // 
            // labelBrush
            // 
            this.labelBrush.Location = new System.Drawing.Point(12, 198);
            this.labelBrush.Name = "labelBrush";
            this.labelBrush.Size = new System.Drawing.Size(160, 21);
            this.labelBrush.TabIndex = 15;
            this.labelBrush.Text = "Brush";
            this.labelBrush.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelBrush.UseCompatibleTextRendering = true;
            this.labelBrush.Click += new System.EventHandler(this.LabelColumn_Click);
            // 
            // labelType
            // 
            this.labelType.Location = new System.Drawing.Point(12, 64);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(160, 21);
            this.labelType.TabIndex = 32;
            this.labelType.Text = "Type";
            this.labelType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelType.UseCompatibleTextRendering = true;
            this.labelType.Click += new System.EventHandler(this.LabelColumn_Click);
            // 
            // colorBoxNegativeColor
            // 
            this.colorBoxNegativeColor.Location = new System.Drawing.Point(480, 196);
            this.colorBoxNegativeColor.Name = "colorBoxNegativeColor";
            this.colorBoxNegativeColor.Size = new System.Drawing.Size(131, 24);
            this.colorBoxNegativeColor.TabIndex = 8;
            this.colorBoxNegativeColor.SelectedColorChanged += new System.EventHandler(this.ColorBoxNegativeColor_SelectedIndexChanged);
            // 
            // textBoxMinimum
            // 
            this.textBoxMinimum.Location = new System.Drawing.Point(178, 95);
            this.textBoxMinimum.Name = "textBoxMinimum";
            this.textBoxMinimum.Size = new System.Drawing.Size(147, 24);
            this.textBoxMinimum.TabIndex = 3;
            this.textBoxMinimum.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // comboBoxBorders
            // 
            this.comboBoxBorders.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBorders.FormattingEnabled = true;
            this.comboBoxBorders.Items.AddRange(new object[] {
            "No Borders",
            "Solid Borders"});
            this.comboBoxBorders.Location = new System.Drawing.Point(178, 229);
            this.comboBoxBorders.Name = "comboBoxBorders";
            this.comboBoxBorders.Size = new System.Drawing.Size(147, 24);
            this.comboBoxBorders.TabIndex = 9;
            this.comboBoxBorders.SelectedIndexChanged += new System.EventHandler(this.ComboBoxBorders_SelectedIndexChanged);
            // 
            // labelMinimum
            // 
            this.labelMinimum.AutoSize = true;
            this.labelMinimum.Location = new System.Drawing.Point(177, 46);
            this.labelMinimum.Name = "labelMinimum";
            this.labelMinimum.Size = new System.Drawing.Size(42, 13);
            this.labelMinimum.TabIndex = 29;
            this.labelMinimum.Text = "Minimal";
            this.labelMinimum.Click += new System.EventHandler(this.LabelColumn_Click);
            // 
            // colorBoxPositiveBorderColor
            // 
            this.colorBoxPositiveBorderColor.Location = new System.Drawing.Point(337, 229);
            this.colorBoxPositiveBorderColor.Name = "colorBoxPositiveBorderColor";
            this.colorBoxPositiveBorderColor.Size = new System.Drawing.Size(131, 24);
            this.colorBoxPositiveBorderColor.TabIndex = 10;
            this.colorBoxPositiveBorderColor.SelectedColorChanged += new System.EventHandler(this.ColorBoxBorderColor_SelectedIndexChanged);
            // 
            // comboBoxDirection
            // 
            this.comboBoxDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDirection.FormattingEnabled = true;
            this.comboBoxDirection.Items.AddRange(new object[] {
            "No Borders",
            "Solid Borders"});
            this.comboBoxDirection.Location = new System.Drawing.Point(178, 128);
            this.comboBoxDirection.Name = "comboBoxDirection";
            this.comboBoxDirection.Size = new System.Drawing.Size(105, 24);
            this.comboBoxDirection.TabIndex = 5;
            this.comboBoxDirection.SelectedIndexChanged += new System.EventHandler(this.ComboBoxDirection_SelectedIndexChanged);
            // 
            // labelBorders
            // 
            this.labelBorders.Location = new System.Drawing.Point(12, 231);
            this.labelBorders.Name = "labelBorders";
            this.labelBorders.Size = new System.Drawing.Size(160, 21);
            this.labelBorders.TabIndex = 17;
            this.labelBorders.Text = "Borders";
            this.labelBorders.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelBorders.UseCompatibleTextRendering = true;
            this.labelBorders.Click += new System.EventHandler(this.LabelColumn_Click);
            // 
            // textBoxMaximum
            // 
            this.textBoxMaximum.Location = new System.Drawing.Point(337, 95);
            this.textBoxMaximum.Name = "textBoxMaximum";
            this.textBoxMaximum.Size = new System.Drawing.Size(147, 24);
            this.textBoxMaximum.TabIndex = 4;
            this.textBoxMaximum.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // labelValue
            // 
            this.labelValue.Location = new System.Drawing.Point(12, 97);
            this.labelValue.Name = "labelValue";
            this.labelValue.Size = new System.Drawing.Size(160, 20);
            this.labelValue.TabIndex = 34;
            this.labelValue.Text = "Value";
            this.labelValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelValue.UseCompatibleTextRendering = true;
            this.labelValue.Click += new System.EventHandler(this.LabelColumn_Click);
            // 
            // comboBoxMaximum
            // 
            this.comboBoxMaximum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMaximum.FormattingEnabled = true;
            this.comboBoxMaximum.Items.AddRange(new object[] {
            "Solid Brush",
            "Gradient Brush"});
            this.comboBoxMaximum.Location = new System.Drawing.Point(337, 61);
            this.comboBoxMaximum.Name = "comboBoxMaximum";
            this.comboBoxMaximum.Size = new System.Drawing.Size(147, 24);
            this.comboBoxMaximum.TabIndex = 2;
            this.comboBoxMaximum.SelectedIndexChanged += new System.EventHandler(this.ComboBoxMaximal_SelectedIndexChanged);
            // 
            // buttonMoreOptions
            // 
            this.buttonMoreOptions.AccessibleRole = System.Windows.Forms.AccessibleRole.ButtonDropDown;
            this.buttonMoreOptions.AutoExpandOnClick = true;
            this.buttonMoreOptions.AutoWidth = true;
            this.buttonMoreOptions.DrawBorder = true;
            this.buttonMoreOptions.FixedHeight = true;
            this.buttonMoreOptions.InputBorder = true;
            this.buttonMoreOptions.Location = new System.Drawing.Point(480, 262);
            this.buttonMoreOptions.LockClosePopup = false;
            this.buttonMoreOptions.MinimumSize = new System.Drawing.Size(131, 0);
            this.buttonMoreOptions.Name = "buttonMoreOptions";
            this.buttonMoreOptions.ShowArrow = true;
            this.buttonMoreOptions.Size = new System.Drawing.Size(131, 26);
            this.buttonMoreOptions.TabIndex = 35;
            this.buttonMoreOptions.Text = "More Options";
            this.buttonMoreOptions.Paint += new System.Windows.Forms.PaintEventHandler(this.StiDataBarConditionZoneControl_Paint);
            // 
            // comboBoxShape
            // 
            this.comboBoxShape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxShape.FormattingEnabled = true;
            this.comboBoxShape.Items.AddRange(new object[] {
            "No Borders",
            "Solid Borders"});
            this.comboBoxShape.Location = new System.Drawing.Point(337, 262);
            this.comboBoxShape.MaxDropDownItems = 3;
            this.comboBoxShape.Name = "comboBoxShape";
            this.comboBoxShape.Size = new System.Drawing.Size(131, 24);
            this.comboBoxShape.TabIndex = 36;
            // 
            // StiDataBarConditionZoneControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.comboBoxShape);
            this.Controls.Add(this.buttonMoreOptions);            
            this.Controls.Add(this.comboBoxBrush);            
            this.Controls.Add(this.cbColumn);            
            this.Controls.Add(this.labelSample);
            this.Controls.Add(this.stiGroupLine1);
            this.Controls.Add(this.panelSample);            
            this.Controls.Add(this.comboBoxMinimum);
            this.Controls.Add(this.colorBoxPositiveColor);
            this.Controls.Add(this.colorBoxNegativeBorderColor);
            this.Controls.Add(this.labelMaximum);
            this.Controls.Add(this.labelPositive);
            this.Controls.Add(this.labelColumn);            
            this.Controls.Add(this.labelNegative);
            this.Controls.Add(this.labelDirection);
            this.Controls.Add(this.labelBrush);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.colorBoxNegativeColor);            
            this.Controls.Add(this.textBoxMinimum);
            this.Controls.Add(this.comboBoxBorders);
            this.Controls.Add(this.labelMinimum);
            this.Controls.Add(this.colorBoxPositiveBorderColor);           
            this.Controls.Add(this.comboBoxDirection);            
            this.Controls.Add(this.labelBorders);            
            this.Controls.Add(this.textBoxMaximum);
            this.Controls.Add(this.labelValue);
            this.Controls.Add(this.comboBoxMaximum);            
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "StiDataBarConditionZoneControl";
            this.ShowClose = true;
            this.Size = new System.Drawing.Size(622, 301);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
    #endregion
}
