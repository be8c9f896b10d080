using System.Windows.Forms;
namespace Stimulsoft.Report.Components.Design
{
    partial class StiIconSetConditionZoneControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public Stimulsoft.Controls.StiTreeViewBox cbColumn;
        private Stimulsoft.Controls.StiLabel labelColumn;
        private Stimulsoft.Controls.StiLabel labelIconSet;
        public Stimulsoft.Controls.StiComboBox comboBoxType1;
        private Stimulsoft.Controls.StiLabel labelType;
        public Stimulsoft.Controls.StiTextBox textBoxValue1;
        private Stimulsoft.Controls.StiButton buttonReverse;
        public Stimulsoft.Controls.StiComboBox comboBoxOperation1;
        private Stimulsoft.Controls.StiLabel labelOperation;
        public Stimulsoft.Report.Design.Controls.StiToolButtonX buttonIcon1;
        private Stimulsoft.Controls.StiLabel labelIcon;
        private Stimulsoft.Controls.StiLabel labelItem1;
        public System.Windows.Forms.Panel panelItems;
        public System.Windows.Forms.Panel panelItem1;
        public System.Windows.Forms.Panel panelItem5;
        public Stimulsoft.Report.Design.Controls.StiToolButtonX buttonIcon5;
        private Stimulsoft.Controls.StiLabel labelItem5;
        public Stimulsoft.Controls.StiTextBox textBoxValue5;
        public Stimulsoft.Controls.StiComboBox comboBoxOperation5;
        public Stimulsoft.Controls.StiComboBox comboBoxType5;
        public System.Windows.Forms.Panel panelItem4;
        public Stimulsoft.Report.Design.Controls.StiToolButtonX buttonIcon4;
        private Stimulsoft.Controls.StiLabel labelItem4;
        public Stimulsoft.Controls.StiTextBox textBoxValue4;
        public Stimulsoft.Controls.StiComboBox comboBoxOperation4;
        public Stimulsoft.Controls.StiComboBox comboBoxType4;
        public System.Windows.Forms.Panel panelItem3;
        public Stimulsoft.Report.Design.Controls.StiToolButtonX buttonIcon3;
        private Stimulsoft.Controls.StiLabel labelItem3;
        public Stimulsoft.Controls.StiTextBox textBoxValue3;
        public Stimulsoft.Controls.StiComboBox comboBoxOperation3;
        public Stimulsoft.Controls.StiComboBox comboBoxType3;
        public System.Windows.Forms.Panel panelItem2;
        public Stimulsoft.Report.Design.Controls.StiToolButtonX buttonIcon2;
        private Stimulsoft.Controls.StiLabel labelItem2;
        public Stimulsoft.Controls.StiTextBox textBoxValue2;
        public Stimulsoft.Controls.StiComboBox comboBoxOperation2;
        public Stimulsoft.Controls.StiComboBox comboBoxType2;
        private Stimulsoft.Controls.StiLabel labelAlignment;
        public Stimulsoft.Controls.StiComboBox comboBoxAlignment;
        public Stimulsoft.Report.Design.Controls.StiToolButtonX buttonIconSet;
        private Stimulsoft.Controls.StiLabel labelValue;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbColumn = new Stimulsoft.Controls.StiTreeViewBox();
            this.labelColumn = new Stimulsoft.Controls.StiLabel();
            this.labelIconSet = new Stimulsoft.Controls.StiLabel();
            this.comboBoxType1 = new Stimulsoft.Controls.StiComboBox();
            this.labelType = new Stimulsoft.Controls.StiLabel();
            this.textBoxValue1 = new Stimulsoft.Controls.StiTextBox();
            this.labelValue = new Stimulsoft.Controls.StiLabel();
            this.buttonReverse = new Stimulsoft.Controls.StiButton();
            this.comboBoxOperation1 = new Stimulsoft.Controls.StiComboBox();
            this.labelOperation = new Stimulsoft.Controls.StiLabel();
            this.buttonIcon1 = new Stimulsoft.Report.Design.Controls.StiToolButtonX();
            this.labelIcon = new Stimulsoft.Controls.StiLabel();
            this.labelItem1 = new Stimulsoft.Controls.StiLabel();
            this.panelItems = new System.Windows.Forms.Panel();
            this.panelItem5 = new System.Windows.Forms.Panel();
            this.buttonIcon5 = new Stimulsoft.Report.Design.Controls.StiToolButtonX();
            this.labelItem5 = new Stimulsoft.Controls.StiLabel();
            this.textBoxValue5 = new Stimulsoft.Controls.StiTextBox();
            this.comboBoxOperation5 = new Stimulsoft.Controls.StiComboBox();
            this.comboBoxType5 = new Stimulsoft.Controls.StiComboBox();
            this.panelItem4 = new System.Windows.Forms.Panel();
            this.buttonIcon4 = new Stimulsoft.Report.Design.Controls.StiToolButtonX();
            this.labelItem4 = new Stimulsoft.Controls.StiLabel();
            this.textBoxValue4 = new Stimulsoft.Controls.StiTextBox();
            this.comboBoxOperation4 = new Stimulsoft.Controls.StiComboBox();
            this.comboBoxType4 = new Stimulsoft.Controls.StiComboBox();
            this.panelItem3 = new System.Windows.Forms.Panel();
            this.buttonIcon3 = new Stimulsoft.Report.Design.Controls.StiToolButtonX();
            this.labelItem3 = new Stimulsoft.Controls.StiLabel();
            this.textBoxValue3 = new Stimulsoft.Controls.StiTextBox();
            this.comboBoxOperation3 = new Stimulsoft.Controls.StiComboBox();
            this.comboBoxType3 = new Stimulsoft.Controls.StiComboBox();
            this.panelItem2 = new System.Windows.Forms.Panel();
            this.buttonIcon2 = new Stimulsoft.Report.Design.Controls.StiToolButtonX();
            this.labelItem2 = new Stimulsoft.Controls.StiLabel();
            this.textBoxValue2 = new Stimulsoft.Controls.StiTextBox();
            this.comboBoxOperation2 = new Stimulsoft.Controls.StiComboBox();
            this.comboBoxType2 = new Stimulsoft.Controls.StiComboBox();
            this.panelItem1 = new System.Windows.Forms.Panel();
            this.labelAlignment = new Stimulsoft.Controls.StiLabel();
            this.comboBoxAlignment = new Stimulsoft.Controls.StiComboBox();
            this.buttonIconSet = new Stimulsoft.Report.Design.Controls.StiToolButtonX();
            this.panelItems.SuspendLayout();
            this.panelItem5.SuspendLayout();
            this.panelItem4.SuspendLayout();
            this.panelItem3.SuspendLayout();
            this.panelItem2.SuspendLayout();
            this.panelItem1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbColumn
            // 
            this.cbColumn.DropDownWidth = 400;
            this.cbColumn.Location = new System.Drawing.Point(222, 12);
            this.cbColumn.MaxDropDownHeight = 300;
            this.cbColumn.Name = "cbColumn";
            this.cbColumn.Size = new System.Drawing.Size(264, 24);
            this.cbColumn.TabIndex = 0;
            // 
            // labelColumn
            // 
            this.labelColumn.Location = new System.Drawing.Point(12, 12);
            this.labelColumn.Name = "labelColumn";
            this.labelColumn.Size = new System.Drawing.Size(204, 24);
            this.labelColumn.TabIndex = 8;
            this.labelColumn.Text = "Column";
            this.labelColumn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelColumn.UseCompatibleTextRendering = true;
            this.labelColumn.Click += new System.EventHandler(this.LabelColumn_Click);
            // 
            // labelIconSet
            // 
            this.labelIconSet.Location = new System.Drawing.Point(12, 45);
            this.labelIconSet.Name = "labelIconSet";
            this.labelIconSet.Size = new System.Drawing.Size(204, 26);
            this.labelIconSet.TabIndex = 22;
            this.labelIconSet.Text = "Icon Set";
            this.labelIconSet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelIconSet.UseCompatibleTextRendering = true;
            this.labelIconSet.Click += new System.EventHandler(this.LabelColumn_Click);
            // 
            // comboBoxType1
            // 
            this.comboBoxType1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType1.FormattingEnabled = true;
            this.comboBoxType1.Location = new System.Drawing.Point(325, 6);
            this.comboBoxType1.Name = "comboBoxType1";
            this.comboBoxType1.Size = new System.Drawing.Size(130, 24);
            this.comboBoxType1.TabIndex = 2;
            // 
            // labelType
            // 
            this.labelType.Location = new System.Drawing.Point(330, 116);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(136, 14);
            this.labelType.TabIndex = 32;
            this.labelType.Text = "Type";
            this.labelType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelType.UseCompatibleTextRendering = true;
            this.labelType.Click += new System.EventHandler(this.LabelColumn_Click);
            // 
            // textBoxValue1
            // 
            this.textBoxValue1.Location = new System.Drawing.Point(467, 6);
            this.textBoxValue1.Name = "textBoxValue1";
            this.textBoxValue1.Size = new System.Drawing.Size(119, 24);
            this.textBoxValue1.TabIndex = 3;
            this.textBoxValue1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxValue1.TextChanged += new System.EventHandler(this.TextBoxValue1_TextChanged);
            // 
            // labelValue
            // 
            this.labelValue.Location = new System.Drawing.Point(473, 117);
            this.labelValue.Name = "labelValue";
            this.labelValue.Size = new System.Drawing.Size(126, 13);
            this.labelValue.TabIndex = 34;
            this.labelValue.Text = "Value";
            this.labelValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelValue.UseCompatibleTextRendering = true;
            this.labelValue.Click += new System.EventHandler(this.LabelColumn_Click);
            // 
            // buttonReverse
            // 
            this.buttonReverse.AutoWidth = true;
            this.buttonReverse.FixedHeight = true;
            this.buttonReverse.Location = new System.Drawing.Point(416, 44);
            this.buttonReverse.Name = "buttonReverse";
            this.buttonReverse.Size = new System.Drawing.Size(71, 26);
            this.buttonReverse.TabIndex = 2;
            this.buttonReverse.Text = "Reverse";
            this.buttonReverse.UseVisualStyleBackColor = true;
            this.buttonReverse.Click += new System.EventHandler(this.ButtonReverse_Click);
            // 
            // comboBoxOperation1
            // 
            this.comboBoxOperation1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOperation1.FormattingEnabled = true;
            this.comboBoxOperation1.Items.AddRange(new object[] {
            ">=",
            ">"});
            this.comboBoxOperation1.Location = new System.Drawing.Point(216, 6);
            this.comboBoxOperation1.Name = "comboBoxOperation1";
            this.comboBoxOperation1.Size = new System.Drawing.Size(98, 24);
            this.comboBoxOperation1.TabIndex = 1;
            this.comboBoxOperation1.SelectedIndexChanged += new System.EventHandler(this.ComboBoxOperation1_SelectedIndexChanged);
            // 
            // labelOperation
            // 
            this.labelOperation.Location = new System.Drawing.Point(222, 116);
            this.labelOperation.Name = "labelOperation";
            this.labelOperation.Size = new System.Drawing.Size(84, 14);
            this.labelOperation.TabIndex = 42;
            this.labelOperation.Text = "Operation";
            this.labelOperation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelOperation.UseCompatibleTextRendering = true;
            this.labelOperation.Click += new System.EventHandler(this.LabelColumn_Click);
            // 
            // buttonIcon1
            // 
            this.buttonIcon1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonIcon1.AutoExpandOnClick = true;
            this.buttonIcon1.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.BlueWithBackground;
            this.buttonIcon1.DrawBorder = true;
            this.buttonIcon1.Location = new System.Drawing.Point(7, 5);
            this.buttonIcon1.LockClosePopup = false;
            this.buttonIcon1.Name = "buttonIcon1";
            this.buttonIcon1.ShowArrow = true;
            this.buttonIcon1.Size = new System.Drawing.Size(48, 26);
            this.buttonIcon1.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonIcon1.TabIndex = 0;
            this.buttonIcon1.ThemeAware = true;
            this.buttonIcon1.PopupOpen += new System.EventHandler(this.ButtonIcon1_PopupOpen);
            // 
            // labelIcon
            // 
            this.labelIcon.Location = new System.Drawing.Point(12, 116);
            this.labelIcon.Name = "labelIcon";
            this.labelIcon.Size = new System.Drawing.Size(209, 14);
            this.labelIcon.TabIndex = 42;
            this.labelIcon.Text = "Icon";
            this.labelIcon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelIcon.UseCompatibleTextRendering = true;
            this.labelIcon.Click += new System.EventHandler(this.LabelColumn_Click);
            // 
            // labelItem1
            // 
            this.labelItem1.Location = new System.Drawing.Point(61, 6);
            this.labelItem1.Name = "labelItem1";
            this.labelItem1.Size = new System.Drawing.Size(155, 24);
            this.labelItem1.TabIndex = 44;
            this.labelItem1.Text = "when value is";
            this.labelItem1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelItem1.Click += new System.EventHandler(this.LabelColumn_Click);
            // 
            // panelItems
            // 
            this.panelItems.BackColor = System.Drawing.Color.Transparent;
            this.panelItems.Controls.Add(this.panelItem5);
            this.panelItems.Controls.Add(this.panelItem4);
            this.panelItems.Controls.Add(this.panelItem3);
            this.panelItems.Controls.Add(this.panelItem2);
            this.panelItems.Controls.Add(this.panelItem1);
            this.panelItems.Location = new System.Drawing.Point(5, 133);
            this.panelItems.Name = "panelItems";
            this.panelItems.Size = new System.Drawing.Size(597, 182);
            this.panelItems.TabIndex = 4;
            // 
            // panelItem5
            // 
            this.panelItem5.BackColor = System.Drawing.Color.Transparent;
            this.panelItem5.Controls.Add(this.buttonIcon5);
            this.panelItem5.Controls.Add(this.labelItem5);
            this.panelItem5.Controls.Add(this.textBoxValue5);
            this.panelItem5.Controls.Add(this.comboBoxOperation5);
            this.panelItem5.Controls.Add(this.comboBoxType5);
            this.panelItem5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelItem5.Location = new System.Drawing.Point(0, 144);
            this.panelItem5.Name = "panelItem5";
            this.panelItem5.Size = new System.Drawing.Size(597, 36);
            this.panelItem5.TabIndex = 4;
            this.panelItem5.VisibleChanged += new System.EventHandler(this.PanelItem1_VisibleChanged);
            // 
            // buttonIcon5
            // 
            this.buttonIcon5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonIcon5.AutoExpandOnClick = true;
            this.buttonIcon5.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.BlueWithBackground;
            this.buttonIcon5.DrawBorder = true;
            this.buttonIcon5.Location = new System.Drawing.Point(7, 5);
            this.buttonIcon5.LockClosePopup = false;
            this.buttonIcon5.Name = "buttonIcon5";
            this.buttonIcon5.ShowArrow = true;
            this.buttonIcon5.Size = new System.Drawing.Size(48, 26);
            this.buttonIcon5.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonIcon5.TabIndex = 0;
            this.buttonIcon5.ThemeAware = true;
            this.buttonIcon5.PopupOpen += new System.EventHandler(this.ButtonIcon5_PopupOpen);
            // 
            // labelItem5
            // 
            this.labelItem5.Location = new System.Drawing.Point(61, 6);
            this.labelItem5.Name = "labelItem5";
            this.labelItem5.Size = new System.Drawing.Size(155, 24);
            this.labelItem5.TabIndex = 44;
            this.labelItem5.Text = "when value is";
            this.labelItem5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelItem5.Click += new System.EventHandler(this.LabelColumn_Click);
            // 
            // textBoxValue5
            // 
            this.textBoxValue5.Location = new System.Drawing.Point(467, 6);
            this.textBoxValue5.Name = "textBoxValue5";
            this.textBoxValue5.Size = new System.Drawing.Size(119, 24);
            this.textBoxValue5.TabIndex = 3;
            this.textBoxValue5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxValue5.TextChanged += new System.EventHandler(this.TextBoxValue1_TextChanged);
            // 
            // comboBoxOperation5
            // 
            this.comboBoxOperation5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOperation5.FormattingEnabled = true;
            this.comboBoxOperation5.Items.AddRange(new object[] {
            ">=",
            ">"});
            this.comboBoxOperation5.Location = new System.Drawing.Point(216, 6);
            this.comboBoxOperation5.Name = "comboBoxOperation5";
            this.comboBoxOperation5.Size = new System.Drawing.Size(98, 24);
            this.comboBoxOperation5.TabIndex = 1;
            this.comboBoxOperation5.SelectedIndexChanged += new System.EventHandler(this.ComboBoxOperation1_SelectedIndexChanged);
            // 
            // comboBoxType5
            // 
            this.comboBoxType5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType5.FormattingEnabled = true;
            this.comboBoxType5.Location = new System.Drawing.Point(325, 6);
            this.comboBoxType5.Name = "comboBoxType5";
            this.comboBoxType5.Size = new System.Drawing.Size(130, 24);
            this.comboBoxType5.TabIndex = 2;
            // 
            // panelItem4
            // 
            this.panelItem4.BackColor = System.Drawing.Color.Transparent;
            this.panelItem4.Controls.Add(this.buttonIcon4);
            this.panelItem4.Controls.Add(this.labelItem4);
            this.panelItem4.Controls.Add(this.textBoxValue4);
            this.panelItem4.Controls.Add(this.comboBoxOperation4);
            this.panelItem4.Controls.Add(this.comboBoxType4);
            this.panelItem4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelItem4.Location = new System.Drawing.Point(0, 108);
            this.panelItem4.Name = "panelItem4";
            this.panelItem4.Size = new System.Drawing.Size(597, 36);
            this.panelItem4.TabIndex = 3;
            this.panelItem4.VisibleChanged += new System.EventHandler(this.PanelItem1_VisibleChanged);
            // 
            // buttonIcon4
            // 
            this.buttonIcon4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonIcon4.AutoExpandOnClick = true;
            this.buttonIcon4.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.BlueWithBackground;
            this.buttonIcon4.DrawBorder = true;
            this.buttonIcon4.Location = new System.Drawing.Point(7, 5);
            this.buttonIcon4.LockClosePopup = false;
            this.buttonIcon4.Name = "buttonIcon4";
            this.buttonIcon4.ShowArrow = true;
            this.buttonIcon4.Size = new System.Drawing.Size(48, 26);
            this.buttonIcon4.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonIcon4.TabIndex = 0;
            this.buttonIcon4.ThemeAware = true;
            this.buttonIcon4.PopupOpen += new System.EventHandler(this.ButtonIcon4_PopupOpen);
            // 
            // labelItem4
            // 
            this.labelItem4.Location = new System.Drawing.Point(61, 6);
            this.labelItem4.Name = "labelItem4";
            this.labelItem4.Size = new System.Drawing.Size(155, 24);
            this.labelItem4.TabIndex = 1;
            this.labelItem4.Text = "when value is";
            this.labelItem4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelItem4.Click += new System.EventHandler(this.LabelColumn_Click);
            // 
            // textBoxValue4
            // 
            this.textBoxValue4.Location = new System.Drawing.Point(467, 6);
            this.textBoxValue4.Name = "textBoxValue4";
            this.textBoxValue4.Size = new System.Drawing.Size(119, 24);
            this.textBoxValue4.TabIndex = 4;
            this.textBoxValue4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxValue4.TextChanged += new System.EventHandler(this.TextBoxValue1_TextChanged);
            // 
            // comboBoxOperation4
            // 
            this.comboBoxOperation4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOperation4.FormattingEnabled = true;
            this.comboBoxOperation4.Items.AddRange(new object[] {
            ">=",
            ">"});
            this.comboBoxOperation4.Location = new System.Drawing.Point(216, 6);
            this.comboBoxOperation4.Name = "comboBoxOperation4";
            this.comboBoxOperation4.Size = new System.Drawing.Size(98, 24);
            this.comboBoxOperation4.TabIndex = 2;
            this.comboBoxOperation4.SelectedIndexChanged += new System.EventHandler(this.ComboBoxOperation1_SelectedIndexChanged);
            // 
            // comboBoxType4
            // 
            this.comboBoxType4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType4.FormattingEnabled = true;
            this.comboBoxType4.Location = new System.Drawing.Point(325, 6);
            this.comboBoxType4.Name = "comboBoxType4";
            this.comboBoxType4.Size = new System.Drawing.Size(130, 24);
            this.comboBoxType4.TabIndex = 3;
            // 
            // panelItem3
            // 
            this.panelItem3.BackColor = System.Drawing.Color.Transparent;
            this.panelItem3.Controls.Add(this.buttonIcon3);
            this.panelItem3.Controls.Add(this.labelItem3);
            this.panelItem3.Controls.Add(this.textBoxValue3);
            this.panelItem3.Controls.Add(this.comboBoxOperation3);
            this.panelItem3.Controls.Add(this.comboBoxType3);
            this.panelItem3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelItem3.Location = new System.Drawing.Point(0, 72);
            this.panelItem3.Name = "panelItem3";
            this.panelItem3.Size = new System.Drawing.Size(597, 36);
            this.panelItem3.TabIndex = 2;
            this.panelItem3.VisibleChanged += new System.EventHandler(this.PanelItem1_VisibleChanged);
            // 
            // buttonIcon3
            // 
            this.buttonIcon3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonIcon3.AutoExpandOnClick = true;
            this.buttonIcon3.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.BlueWithBackground;
            this.buttonIcon3.DrawBorder = true;
            this.buttonIcon3.Location = new System.Drawing.Point(7, 5);
            this.buttonIcon3.LockClosePopup = false;
            this.buttonIcon3.Name = "buttonIcon3";
            this.buttonIcon3.ShowArrow = true;
            this.buttonIcon3.Size = new System.Drawing.Size(48, 26);
            this.buttonIcon3.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonIcon3.TabIndex = 0;
            this.buttonIcon3.ThemeAware = true;
            this.buttonIcon3.PopupOpen += new System.EventHandler(this.ButtonIcon3_PopupOpen);
            // 
            // labelItem3
            // 
            this.labelItem3.Location = new System.Drawing.Point(61, 6);
            this.labelItem3.Name = "labelItem3";
            this.labelItem3.Size = new System.Drawing.Size(155, 24);
            this.labelItem3.TabIndex = 44;
            this.labelItem3.Text = "when value is";
            this.labelItem3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelItem3.Click += new System.EventHandler(this.LabelColumn_Click);
            // 
            // textBoxValue3
            // 
            this.textBoxValue3.Location = new System.Drawing.Point(467, 6);
            this.textBoxValue3.Name = "textBoxValue3";
            this.textBoxValue3.Size = new System.Drawing.Size(119, 24);
            this.textBoxValue3.TabIndex = 3;
            this.textBoxValue3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxValue3.TextChanged += new System.EventHandler(this.TextBoxValue1_TextChanged);
            // 
            // comboBoxOperation3
            // 
            this.comboBoxOperation3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOperation3.FormattingEnabled = true;
            this.comboBoxOperation3.Items.AddRange(new object[] {
            ">=",
            ">"});
            this.comboBoxOperation3.Location = new System.Drawing.Point(216, 6);
            this.comboBoxOperation3.Name = "comboBoxOperation3";
            this.comboBoxOperation3.Size = new System.Drawing.Size(98, 24);
            this.comboBoxOperation3.TabIndex = 1;
            this.comboBoxOperation3.SelectedIndexChanged += new System.EventHandler(this.ComboBoxOperation1_SelectedIndexChanged);
            // 
            // comboBoxType3
            // 
            this.comboBoxType3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType3.FormattingEnabled = true;
            this.comboBoxType3.Location = new System.Drawing.Point(325, 6);
            this.comboBoxType3.Name = "comboBoxType3";
            this.comboBoxType3.Size = new System.Drawing.Size(130, 24);
            this.comboBoxType3.TabIndex = 2;
            // 
            // panelItem2
            // 
            this.panelItem2.BackColor = System.Drawing.Color.Transparent;
            this.panelItem2.Controls.Add(this.buttonIcon2);
            this.panelItem2.Controls.Add(this.labelItem2);
            this.panelItem2.Controls.Add(this.textBoxValue2);
            this.panelItem2.Controls.Add(this.comboBoxOperation2);
            this.panelItem2.Controls.Add(this.comboBoxType2);
            this.panelItem2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelItem2.Location = new System.Drawing.Point(0, 36);
            this.panelItem2.Name = "panelItem2";
            this.panelItem2.Size = new System.Drawing.Size(597, 36);
            this.panelItem2.TabIndex = 1;
            this.panelItem2.VisibleChanged += new System.EventHandler(this.PanelItem1_VisibleChanged);
            // 
            // buttonIcon2
            // 
            this.buttonIcon2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonIcon2.AutoExpandOnClick = true;
            this.buttonIcon2.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.BlueWithBackground;
            this.buttonIcon2.DrawBorder = true;
            this.buttonIcon2.Location = new System.Drawing.Point(7, 5);
            this.buttonIcon2.LockClosePopup = false;
            this.buttonIcon2.Name = "buttonIcon2";
            this.buttonIcon2.ShowArrow = true;
            this.buttonIcon2.Size = new System.Drawing.Size(48, 26);
            this.buttonIcon2.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonIcon2.TabIndex = 0;
            this.buttonIcon2.ThemeAware = true;
            this.buttonIcon2.PopupOpen += new System.EventHandler(this.ButtonIcon2_PopupOpen);
            // 
            // labelItem2
            // 
            this.labelItem2.Location = new System.Drawing.Point(61, 6);
            this.labelItem2.Name = "labelItem2";
            this.labelItem2.Size = new System.Drawing.Size(155, 24);
            this.labelItem2.TabIndex = 1;
            this.labelItem2.Text = "when value is";
            this.labelItem2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelItem2.Click += new System.EventHandler(this.LabelColumn_Click);
            // 
            // textBoxValue2
            // 
            this.textBoxValue2.Location = new System.Drawing.Point(467, 6);
            this.textBoxValue2.Name = "textBoxValue2";
            this.textBoxValue2.Size = new System.Drawing.Size(119, 24);
            this.textBoxValue2.TabIndex = 4;
            this.textBoxValue2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxValue2.TextChanged += new System.EventHandler(this.TextBoxValue1_TextChanged);
            // 
            // comboBoxOperation2
            // 
            this.comboBoxOperation2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOperation2.FormattingEnabled = true;
            this.comboBoxOperation2.Items.AddRange(new object[] {
            ">=",
            ">"});
            this.comboBoxOperation2.Location = new System.Drawing.Point(216, 6);
            this.comboBoxOperation2.Name = "comboBoxOperation2";
            this.comboBoxOperation2.Size = new System.Drawing.Size(98, 24);
            this.comboBoxOperation2.TabIndex = 2;
            this.comboBoxOperation2.SelectedIndexChanged += new System.EventHandler(this.ComboBoxOperation1_SelectedIndexChanged);
            // 
            // comboBoxType2
            // 
            this.comboBoxType2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType2.FormattingEnabled = true;
            this.comboBoxType2.Location = new System.Drawing.Point(325, 6);
            this.comboBoxType2.Name = "comboBoxType2";
            this.comboBoxType2.Size = new System.Drawing.Size(130, 24);
            this.comboBoxType2.TabIndex = 3;
            // 
            // panelItem1
            // 
            this.panelItem1.BackColor = System.Drawing.Color.Transparent;
            this.panelItem1.Controls.Add(this.buttonIcon1);
            this.panelItem1.Controls.Add(this.labelItem1);
            this.panelItem1.Controls.Add(this.textBoxValue1);
            this.panelItem1.Controls.Add(this.comboBoxOperation1);
            this.panelItem1.Controls.Add(this.comboBoxType1);
            this.panelItem1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelItem1.Location = new System.Drawing.Point(0, 0);
            this.panelItem1.Name = "panelItem1";
            this.panelItem1.Size = new System.Drawing.Size(597, 36);
            this.panelItem1.TabIndex = 0;
            this.panelItem1.VisibleChanged += new System.EventHandler(this.PanelItem1_VisibleChanged);
            // 
            // labelAlignment
            // 
            this.labelAlignment.Location = new System.Drawing.Point(12, 80);
            this.labelAlignment.Name = "labelAlignment";
            this.labelAlignment.Size = new System.Drawing.Size(209, 24);
            this.labelAlignment.TabIndex = 22;
            this.labelAlignment.Text = "Alignment";
            this.labelAlignment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelAlignment.UseCompatibleTextRendering = true;
            this.labelAlignment.Click += new System.EventHandler(this.LabelColumn_Click);
            // 
            // comboBoxAlignment
            // 
            this.comboBoxAlignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAlignment.FormattingEnabled = true;
            this.comboBoxAlignment.Items.AddRange(new object[] {
            "No Borders",
            "Solid Borders"});
            this.comboBoxAlignment.Location = new System.Drawing.Point(222, 79);
            this.comboBoxAlignment.MaxDropDownItems = 9;
            this.comboBoxAlignment.Name = "comboBoxAlignment";
            this.comboBoxAlignment.Size = new System.Drawing.Size(182, 24);
            this.comboBoxAlignment.TabIndex = 3;
            // 
            // buttonIconSet
            // 
            this.buttonIconSet.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonIconSet.AutoExpandOnClick = true;
            this.buttonIconSet.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.BlueWithBackground;
            this.buttonIconSet.DrawBorder = true;
            this.buttonIconSet.FillBackground = Stimulsoft.Controls.StiFill.OldStyle;
            this.buttonIconSet.FillButton = Stimulsoft.Controls.StiFill.OldStyle;
            this.buttonIconSet.InputBorder = true;
            this.buttonIconSet.Location = new System.Drawing.Point(222, 45);
            this.buttonIconSet.LockClosePopup = false;
            this.buttonIconSet.Name = "buttonIconSet";
            this.buttonIconSet.ShowArrow = true;
            this.buttonIconSet.Size = new System.Drawing.Size(182, 25);
            this.buttonIconSet.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonIconSet.TabIndex = 1;
            this.buttonIconSet.ThemeAware = true;
            this.buttonIconSet.UseInputBackground = true;
            this.buttonIconSet.UseInputBorderColor = true;
            this.buttonIconSet.PopupOpen += new System.EventHandler(this.ButtonIconSet_PopupOpen);
            // 
            // StiIconSetConditionZoneControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.buttonIconSet);
            this.Controls.Add(this.comboBoxAlignment);
            this.Controls.Add(this.panelItems);
            this.Controls.Add(this.buttonReverse);
            this.Controls.Add(this.labelValue);
            this.Controls.Add(this.cbColumn);
            this.Controls.Add(this.labelIcon);
            this.Controls.Add(this.labelColumn);
            this.Controls.Add(this.labelAlignment);
            this.Controls.Add(this.labelIconSet);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.labelOperation);
            this.Margin = new System.Windows.Forms.Padding(3);
            this.Name = "StiIconSetConditionZoneControl";
            this.ShowClose = true;
            this.Size = new System.Drawing.Size(608, 324);
            this.panelItems.ResumeLayout(false);
            this.panelItem5.ResumeLayout(false);
            this.panelItem4.ResumeLayout(false);
            this.panelItem3.ResumeLayout(false);
            this.panelItem2.ResumeLayout(false);
            this.panelItem1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
